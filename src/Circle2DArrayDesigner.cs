/*
 * Edits a list of Circle2D values through an IDataDialog: ToAmr fills the dialog before it opens,
 * and ToCircle2DList turns the accepted data back into the stored list.
 */
using TallaRo.Data.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BravaRex.Designers {
  public sealed class Circle2DArrayDesigner : CustomSystemDesigner {
    private readonly List<Circle2D> m_Circle2DArray;

    public Circle2D[] Circle2DArray {
      get {
        AssertIsDisposed();
        return m_Circle2DArray.ToArray();
      }
      set {
        AssertIsDisposed();
        m_Circle2DArray.Clear();
        if (value != null && value.Any()) {
          m_Circle2DArray.AddRange(value);
        }
      }
    }

    protected override string DefaultTitle => "Circle2D Array";

    /// <summary>
    /// Goes through this(null) so the list is created in the second constructor.
    /// </summary>
    public Circle2DArrayDesigner() : this(null) { }
    public Circle2DArrayDesigner(IContainer container) : base(container) {
      m_Circle2DArray = new List<Circle2D>();
    }

    /// <summary>
    /// Editor must be an IDataDialog; otherwise the as-cast gives null and the GetData call throws.
    /// </summary>
    protected override void OnFormAccepted() {
      Amr.Convert.ToCircle2DList((Editor as IDataDialog).GetData() as global::Amr.Data, true, m_Circle2DArray);
    }

    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(
        Amr.Convert.ToAmr(m_Circle2DArray, false), Title);
    }
  }
}
