/*
 * Edits a list of Line2D values in an IDataDialog: the list is converted to Amr data before
 * showing, and ToLine2DList writes the accepted data back into that list.
 */
using TallaRo.Data.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BravaRex.Designers {
  public sealed class Line2DArrayDesigner : CustomSystemDesigner {
    private readonly List<Line2D> m_Line2DArray;

    public Line2D[] Line2DArray {
      get {
        AssertIsDisposed();
        return m_Line2DArray.ToArray();
      }
      set {
        AssertIsDisposed();
        // Clearing first means null or empty input leaves an empty list, never a null one.
        m_Line2DArray.Clear();
        if (value != null && value.Any()) {
          m_Line2DArray.AddRange(value);
        }
      }
    }

    protected override string DefaultTitle => "Line2D Array";

    /// <summary>
    /// Chains to this(null) so the list gets created.
    /// </summary>
    public Line2DArrayDesigner() : this(null) { }
    public Line2DArrayDesigner(IContainer container) : base(container) {
      m_Line2DArray = new List<Line2D>();
    }

    /// <summary>
    /// Editor must implement IDataDialog, or the as-cast gives null and the call throws.
    /// </summary>
    protected override void OnFormAccepted() {
      Amr.Convert.ToLine2DList((Editor as IDataDialog).GetData() as global::Amr.Data, true, m_Line2DArray);
    }

    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(
        Amr.Convert.ToAmr(m_Line2DArray, false), Title);
    }
  }
}
