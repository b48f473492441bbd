/*
 * Edits a list of PathFittingField values in an IDataDialog. Before the dialog opens, the list is
 * converted to Amr data and given the title; after acceptance, the dialog's data and the list go
 * to ToPathFittingFieldList.
 */
using TallaRo.Data.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BravaRex.Designers {
  public sealed class PathFittingFieldArrayDesigner : CustomSystemDesigner {
    private readonly List<PathFittingField> m_PathFittingFieldArray;

    public PathFittingField[] PathFittingFieldArray {
      get {
        AssertIsDisposed();
        // Returns a copy, so editing the array does not touch the stored list.
        return m_PathFittingFieldArray.ToArray();
      }
      set {
        AssertIsDisposed();
        m_PathFittingFieldArray.Clear();
        if (value != null && value.Any()) {
          m_PathFittingFieldArray.AddRange(value);
        }
      }
    }

    protected override string DefaultTitle => "PathFittingField Array";

    /// <summary>
    /// Chains to this(null) so the list below is always created.
    /// </summary>
    public PathFittingFieldArrayDesigner() : this(null) { }
    public PathFittingFieldArrayDesigner(IContainer container) : base(container) {
      m_PathFittingFieldArray = new List<PathFittingField>();
    }

    /// <summary>
    /// A GetData result that is not Amr.Data reaches the converter as null.
    /// </summary>
    protected override void OnFormAccepted() {
      Amr.Convert.ToPathFittingFieldList((Editor as IDataDialog).GetData() as global::Amr.Data, true, m_PathFittingFieldArray);
    }

    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(
        Amr.Convert.ToAmr(m_PathFittingFieldArray, false), Title);
    }
  }
}
