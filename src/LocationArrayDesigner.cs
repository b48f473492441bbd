/*
 * Edits a list of Location values in an IDataDialog on ShapeDesignerBase. The list goes out
 * through ToAmr with the title before showing, and ToLocationList refills it from the accepted
 * data.
 */
using TallaRo.Data.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BravaRex.Designers {
  public sealed class LocationArrayDesigner : ShapeDesignerBase {
    private readonly List<Location> m_LocationArray;

    public Location[] LocationArray {
      get {
        AssertIsDisposed();
        // ToArray copies the list, so the caller's array is independent of later edits.
        return m_LocationArray.ToArray();
      }
      set {
        AssertIsDisposed();
        m_LocationArray.Clear();
        if (value != null && value.Any()) {
          m_LocationArray.AddRange(value);
        }
      }
    }

    protected override string DefaultTitle => "Location Array";

    /// <summary>
    /// Uses this(null) rather than base(null) so the list is always created.
    /// </summary>
    public LocationArrayDesigner() : this(null) { }
    public LocationArrayDesigner(IContainer container) : base(container) {
      m_LocationArray = new List<Location>();
    }

    protected override void OnFormAccepted() {
      Amr.Convert.ToLocationList((Editor as IDataDialog).GetData() as global::Amr.Data, true, m_LocationArray);
    }

    /// <summary>
    /// The base preparation runs before the converted list is loaded into the dialog.
    /// </summary>
    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(
        Amr.Convert.ToAmr(m_LocationArray, false), Title);
    }
  }
}
