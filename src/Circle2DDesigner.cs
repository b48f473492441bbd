/*
 * Holds one Circle2D for editing in an IDataDialog, sending it out as Amr data before the dialog
 * opens and replacing it with the converted result when the form is accepted.
 */
using TallaRo.Data.Dialogs;
using System.ComponentModel;

namespace BravaRex.Designers {
  public sealed class Circle2DDesigner : CustomSystemDesigner {
    private Circle2D m_Circle2D;

    public Circle2D Circle2D {
      get {
        AssertIsDisposed();
        return m_Circle2D;
      }
      set {
        AssertIsDisposed();
        m_Circle2D = value;
      }
    }

    protected override string DefaultTitle => "Circle2D";

    public Circle2DDesigner() : base(null) { }
    public Circle2DDesigner(IContainer container) : base(container) { }

    /// <summary>
    /// A GetData result that is not Amr.Data reaches ToCircle2D as null.
    /// </summary>
    protected override void OnFormAccepted() {
      Circle2D = Amr.Convert.ToCircle2D((Editor as IDataDialog).GetData() as global::Amr.Data, true);
    }

    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(Amr.Convert.ToAmr(Circle2D, false), Title);
    }
  }
}
