/*
 * Holds one PathFittingField for editing in an IDataDialog, converting it to Amr data when the
 * dialog opens and back from the dialog's data when the form is accepted.
 */
using TallaRo.Data.Dialogs;
using System.ComponentModel;

namespace BravaRex.Designers {
  public sealed class PathFittingFieldDesigner : CustomSystemDesigner {
    private PathFittingField m_PathFittingField;

    public PathFittingField PathFittingField {
      get {
        AssertIsDisposed();
        return m_PathFittingField;
      }
      set {
        AssertIsDisposed();
        m_PathFittingField = value;
      }
    }

    protected override string DefaultTitle => "PathFittingField";

    public PathFittingFieldDesigner() : base(null) { }
    public PathFittingFieldDesigner(IContainer container) : base(container) { }

    protected override void OnFormAccepted() {
      PathFittingField = Amr.Convert.ToPathFittingField((Editor as IDataDialog).GetData() as global::Amr.Data, true);
    }

    /// <summary>
    /// When no field is set, new data from Env.NewData for the PathFittingField type goes to the
    /// dialog in place of a converted value.
    /// </summary>
    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData((
        PathFittingField == null ?
        global::Amr.Type.Env.NewData("PathFittingField") :
        Amr.Convert.ToAmr(PathFittingField, false)), Title);
    }
  }
}
