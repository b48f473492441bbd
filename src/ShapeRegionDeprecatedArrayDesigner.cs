/*
 * Edits a list of ShapeRegionDeprecated values in an IDataDialog. Before showing, the list is
 * converted with ToAmr and given the title; after acceptance, ToShapeRegionDeprecatedList receives
 * the dialog's data and the same list as its destination.
 */
using TallaRo.Data.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BravaRex.Designers {
  public sealed class ShapeRegionDeprecatedArrayDesigner : CustomSystemDesigner {
    private readonly List<ShapeRegionDeprecated> m_ShapeRegionDeprecatedArray;

    public ShapeRegionDeprecated[] ShapeRegionDeprecatedArray {
      get {
        AssertIsDisposed();
        // ToArray returns a new array, so callers cannot change the stored list through it.
        return m_ShapeRegionDeprecatedArray.ToArray();
      }
      set {
        AssertIsDisposed();
        // Null or empty input leaves the list empty after this Clear.
        m_ShapeRegionDeprecatedArray.Clear();
        if (value != null && value.Any()) {
          m_ShapeRegionDeprecatedArray.AddRange(value);
        }
      }
    }

    protected override string DefaultTitle => "ShapeRegionDeprecated Array";

    /// <summary>
    /// Chains to this(null) so the list is created.
    /// </summary>
    public ShapeRegionDeprecatedArrayDesigner() : this(null) { }
    public ShapeRegionDeprecatedArrayDesigner(IContainer container) : base(container) {
      m_ShapeRegionDeprecatedArray = new List<ShapeRegionDeprecated>();
    }

    protected override void OnFormAccepted() {
      Amr.Convert.ToShapeRegionDeprecatedList((Editor as IDataDialog).GetData() as global::Amr.Data, true, m_ShapeRegionDeprecatedArray);
    }

    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(
        Amr.Convert.ToAmr(m_ShapeRegionDeprecatedArray, false), Title);
    }
  }
}
