/*
 * Holds one ArcFittingField for editing in an IDataDialog, converting it to Amr data before the
 * dialog opens and back from the dialog's data when the form is accepted.
 */
using TallaRo.Data.Dialogs;
using System.ComponentModel;

namespace BravaRex.Designers {
  public sealed class ArcFittingFieldDesigner : CustomSystemDesigner {
    private ArcFittingField m_ArcFittingField;

    public ArcFittingField ArcFittingField {
      get {
        AssertIsDisposed();
        return m_ArcFittingField;
      }
      set {
        AssertIsDisposed();
        m_ArcFittingField = value;
      }
    }

    protected override string DefaultTitle => "ArcFittingField";

    public ArcFittingFieldDesigner() : base(null) { }
    public ArcFittingFieldDesigner(IContainer container) : base(container) { }

    protected override void OnFormAccepted() {
      ArcFittingField = Amr.Convert.ToArcFittingField((Editor as IDataDialog).GetData() as global::Amr.Data, true);
    }

    /// <summary>
    /// When no field is set, the dialog gets new data from Env.NewData for the ArcFittingField type
    /// instead of a converted value.
    /// </summary>
    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData((
        ArcFittingField == null ?
        global::Amr.Type.Env.NewData("ArcFittingField") :
        Amr.Convert.ToAmr(ArcFittingField, false)), Title);
    }
  }
}
