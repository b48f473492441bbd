/*
 * Edits a list of Arc2D values in an IDataDialog: the list is turned into Amr data before the
 * dialog opens, and the accepted dialog data is converted back into that same list.
 */
using TallaRo.Data.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BravaRex.Designers {
  public sealed class Arc2DArrayDesigner : CustomSystemDesigner {
    private readonly List<Arc2D> m_Arc2DArray;

    public Arc2D[] Arc2DArray {
      get {
        AssertIsDisposed();
        return m_Arc2DArray.ToArray();
      }
      set {
        AssertIsDisposed();
        // The list is cleared first, so a null or empty value leaves it empty rather than null.
        m_Arc2DArray.Clear();
        if (value != null && value.Any()) {
          m_Arc2DArray.AddRange(value);
        }
      }
    }

    protected override string DefaultTitle => "Arc2D Array";

    /// <summary>
    /// Chains to the other constructor so the list is always created.
    /// </summary>
    public Arc2DArrayDesigner() : this(null) { }
    public Arc2DArrayDesigner(IContainer container) : base(container) {
      m_Arc2DArray = new List<Arc2D>();
    }

    protected override void OnFormAccepted() {
      Amr.Convert.ToArc2DList((Editor as IDataDialog).GetData() as global::Amr.Data, true, m_Arc2DArray);
    }

    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(
        Amr.Convert.ToAmr(m_Arc2DArray, false), Title);
    }
  }
}
