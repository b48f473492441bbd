/*
 * Holds one Path for editing in an IDataDialog, converting it to Amr data when the dialog opens
 * and back from the dialog's data once the form is accepted.
 */
using TallaRo.Data.Dialogs;
using System.ComponentModel;

namespace BravaRex.Designers {
  public sealed class PathDesigner : CustomSystemDesigner {
    private Path m_Path;

    public Path Path {
      get {
        AssertIsDisposed();
        return m_Path;
      }
      set {
        AssertIsDisposed();
        m_Path = value;
      }
    }

    protected override string DefaultTitle => "Path";

    public PathDesigner() : base(null) { }
    public PathDesigner(IContainer container) : base(container) { }

    protected override void OnFormAccepted() {
      Path = Amr.Convert.ToPath((Editor as IDataDialog).GetData() as global::Amr.Data, true);
    }

    /// <summary>
    /// When Path is null, the dialog gets new data from Env.NewData for the Path type instead of a
    /// converted value.
    /// </summary>
    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData((
        Path == null ?
        global::Amr.Type.Env.NewData("Path") :
        Amr.Convert.ToAmr(Path, false)), Title);
    }
  }
}
