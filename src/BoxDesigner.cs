/*
 * Holds a single Box for editing in an IDataDialog on ShapeDesignerBase, converting it to Amr data
 * on open and back on acceptance.
 */
using TallaRo.Data.Dialogs;
using System.ComponentModel;

namespace BravaRex.Designers {
  public sealed class BoxDesigner : ShapeDesignerBase {
    private Box m_Box;

    public Box Box {
      get {
        AssertIsDisposed();
        return m_Box;
      }
      set {
        AssertIsDisposed();
        m_Box = value;
      }
    }

    protected override string DefaultTitle => "Box";

    public BoxDesigner() : base(null) { }
    public BoxDesigner(IContainer container) : base(container) { }

    protected override void OnFormAccepted() {
      Box = Amr.Convert.ToBox((Editor as IDataDialog).GetData() as global::Amr.Data, true);
    }

    /// <summary>
    /// The base step runs before the dialog receives the converted Box.
    /// </summary>
    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(
        Amr.Convert.ToAmr(Box, false), Title);
    }
  }
}
