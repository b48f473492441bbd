/*
 * Edits a list of ArcFittingField values through an IDataDialog. Before showing, the list is
 * converted to Amr data with the title, and after acceptance the dialog's data and the list go to
 * ToArcFittingFieldList.
 */
using TallaRo.Data.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BravaRex.Designers {
  public sealed class ArcFittingFieldArrayDesigner : CustomSystemDesigner {
    private readonly List<ArcFittingField> m_ArcFittingFieldArray;

    public ArcFittingField[] ArcFittingFieldArray {
      get {
        AssertIsDisposed();
        // ToArray hands back a new array, so editing the returned array leaves the stored list
        // unchanged; assign the property to replace the contents.
        return m_ArcFittingFieldArray.ToArray();
      }
      set {
        AssertIsDisposed();
        m_ArcFittingFieldArray.Clear();
        if (value != null && value.Any()) {
          m_ArcFittingFieldArray.AddRange(value);
        }
      }
    }

    protected override string DefaultTitle => "ArcFittingField Array";

    public ArcFittingFieldArrayDesigner() : this(null) { }
    /// <summary>
    /// The list is created here, and the parameterless constructor reaches it through this(null).
    /// </summary>
    public ArcFittingFieldArrayDesigner(IContainer container) : base(container) {
      m_ArcFittingFieldArray = new List<ArcFittingField>();
    }

    protected override void OnFormAccepted() {
      Amr.Convert.ToArcFittingFieldList((Editor as IDataDialog).GetData() as global::Amr.Data, true, m_ArcFittingFieldArray);
    }

    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(
        Amr.Convert.ToAmr(m_ArcFittingFieldArray, false), Title);
    }
  }
}
