/*
 * Holds one CircleFittingField for editing in an IDataDialog, converting it to Amr data when the
 * dialog opens and back from the dialog's data when the form is accepted.
 */
using TallaRo.Data.Dialogs;
using System.ComponentModel;

namespace BravaRex.Designers {
  public sealed class CircleFittingFieldDesigner : CustomSystemDesigner {
    private CircleFittingField m_CircleFittingField;

    public CircleFittingField CircleFittingField {
      get {
        AssertIsDisposed();
        return m_CircleFittingField;
      }
      set {
        AssertIsDisposed();
        m_CircleFittingField = value;
      }
    }

    protected override string DefaultTitle => "CircleFittingField";

    public CircleFittingFieldDesigner() : base(null) { }
    public CircleFittingFieldDesigner(IContainer container) : base(container) { }

    protected override void OnFormAccepted() {
      CircleFittingField = Amr.Convert.ToCircleFittingField((Editor as IDataDialog).GetData() as global::Amr.Data, true);
    }

    /// <summary>
    /// Unlike some single-value designers here, this passes the stored value to ToAmr directly,
    /// with no Env.NewData fallback.
    /// </summary>
    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(Amr.Convert.ToAmr(CircleFittingField, false), Title);
    }
  }
}
