/*
 * Edits a list of Path values through an IDataDialog: the list becomes Amr data before showing,
 * and ToPathList turns the accepted data back into the same list.
 */
using TallaRo.Data.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BravaRex.Designers {
  public sealed class PathArrayDesigner : CustomSystemDesigner {
    private readonly List<Path> m_PathArray;

    public Path[] PathArray {
      get {
        AssertIsDisposed();
        return m_PathArray.ToArray();
      }
      set {
        AssertIsDisposed();
        // Null or empty input leaves the list empty after this Clear.
        m_PathArray.Clear();
        if (value != null && value.Any()) {
          m_PathArray.AddRange(value);
        }
      }
    }

    protected override string DefaultTitle => "Path Array";

    /// <summary>
    /// Goes through this(null) so the list is initialized.
    /// </summary>
    public PathArrayDesigner() : this(null) { }
    public PathArrayDesigner(IContainer container) : base(container) {
      m_PathArray = new List<Path>();
    }

    protected override void OnFormAccepted() {
      Amr.Convert.ToPathList((Editor as IDataDialog).GetData() as global::Amr.Data, true, m_PathArray);
    }

    /// <summary>
    /// The base step runs first, then the dialog receives the converted list and title.
    /// </summary>
    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(
        Amr.Convert.ToAmr(m_PathArray, false), Title);
    }
  }
}
