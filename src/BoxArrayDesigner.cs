/*
 * Edits a list of Box values in an IDataDialog, built on ShapeDesignerBase. The list goes out as
 * Amr data before showing and is refilled by ToBoxList from the accepted data.
 */
using TallaRo.Data.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BravaRex.Designers {
  public sealed class BoxArrayDesigner : ShapeDesignerBase {
    private readonly List<Box> m_BoxArray;

    public Box[] BoxArray {
      get {
        AssertIsDisposed();
        return m_BoxArray.ToArray();
      }
      set {
        AssertIsDisposed();
        m_BoxArray.Clear();
        // Null or empty input leaves the list empty after the Clear above.
        if (value != null && value.Any()) {
          m_BoxArray.AddRange(value);
        }
      }
    }

    protected override string DefaultTitle => "Box Array";

    /// <summary>
    /// Uses this(null), not base(null), so the list below is always initialized.
    /// </summary>
    public BoxArrayDesigner() : this(null) { }
    public BoxArrayDesigner(IContainer container) : base(container) {
      m_BoxArray = new List<Box>();
    }

    protected override void OnFormAccepted() {
      Amr.Convert.ToBoxList((Editor as IDataDialog).GetData() as global::Amr.Data, true, m_BoxArray);
    }

    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(
        Amr.Convert.ToAmr(m_BoxArray, false), Title);
    }
  }
}
