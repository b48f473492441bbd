/*
 * Edits a list of CircleFittingField values in an IDataDialog. Before showing, the list is
 * converted to Amr data and given the title; after acceptance the dialog's data and the same list
 * go to ToCircleFittingFieldList.
 */
using TallaRo.Data.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BravaRex.Designers {
  public sealed class CircleFittingFieldArrayDesigner : CustomSystemDesigner {
    private readonly List<CircleFittingField> m_CircleFittingFieldArray;

    public CircleFittingField[] CircleFittingFieldArray {
      get {
        AssertIsDisposed();
        // Returns a fresh copy, so callers cannot change the stored list through the returned
        // array.
        return m_CircleFittingFieldArray.ToArray();
      }
      set {
        AssertIsDisposed();
        m_CircleFittingFieldArray.Clear();
        if (value != null && value.Any()) {
          m_CircleFittingFieldArray.AddRange(value);
        }
      }
    }

    protected override string DefaultTitle => "CircleFittingField Array";

    public CircleFittingFieldArrayDesigner() : this(null) { }
    public CircleFittingFieldArrayDesigner(IContainer container) : base(container) {
      m_CircleFittingFieldArray = new List<CircleFittingField>();
    }

    /// <summary>
    /// Passes the backing list itself as the destination, so the converted values end up in this
    /// field without a new assignment.
    /// </summary>
    protected override void OnFormAccepted() {
      Amr.Convert.ToCircleFittingFieldList((Editor as IDataDialog).GetData() as global::Amr.Data, true, m_CircleFittingFieldArray);
    }

    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(
        Amr.Convert.ToAmr(m_CircleFittingFieldArray, false), Title);
    }
  }
}
