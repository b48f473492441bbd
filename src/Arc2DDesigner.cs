/*
 * Holds one Arc2D for editing in an IDataDialog, writing it out with Amr.Convert.ToAmr before the
 * dialog opens and replacing it with the converted dialog data once the form is accepted.
 */
using TallaRo.Data.Dialogs;
using System.ComponentModel;

namespace BravaRex.Designers {
  public sealed class Arc2DDesigner : CustomSystemDesigner {
    private Arc2D m_Arc2D;

    public Arc2D Arc2D {
      get {
        AssertIsDisposed();
        return m_Arc2D;
      }
      set {
        AssertIsDisposed();
        m_Arc2D = value;
      }
    }

    protected override string DefaultTitle => "Arc2D";

    public Arc2DDesigner() : base(null) { }
    public Arc2DDesigner(IContainer container) : base(container) { }

    protected override void OnFormAccepted() {
      // This assigns through the property, so its AssertIsDisposed call runs as well.
      Arc2D = Amr.Convert.ToArc2D((Editor as IDataDialog).GetData() as global::Amr.Data, true);
    }

    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(Amr.Convert.ToAmr(Arc2D, false), Title);
    }
  }
}
