/*
 * Holds one ShapeRegionDeprecated for editing in an IDataDialog, converting it to Amr data when
 * the dialog opens and replacing it with the converted dialog data once the form is accepted.
 */
using TallaRo.Data.Dialogs;
using System.ComponentModel;

namespace BravaRex.Designers {
  public sealed class ShapeRegionDeprecatedDesigner : CustomSystemDesigner {
    private ShapeRegionDeprecated m_ShapeRegionDeprecated;

    public ShapeRegionDeprecated ShapeRegionDeprecated {
      get {
        AssertIsDisposed();
        return m_ShapeRegionDeprecated;
      }
      set {
        AssertIsDisposed();
        m_ShapeRegionDeprecated = value;
      }
    }

    protected override string DefaultTitle => "ShapeRegionDeprecated";

    public ShapeRegionDeprecatedDesigner() : base(null) { }
    public ShapeRegionDeprecatedDesigner(IContainer container) : base(container) { }

    protected override void OnFormAccepted() {
      // Assigns through the property, so AssertIsDisposed runs here as well.
      ShapeRegionDeprecated = Amr.Convert.ToShapeRegionDeprecated((Editor as IDataDialog).GetData() as global::Amr.Data, true);
    }

    /// <summary>
    /// When the value is null, the dialog gets new data from Env.NewData for the
    /// ShapeRegionDeprecated type; otherwise it gets the converted value.
    /// </summary>
    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData((
        ShapeRegionDeprecated == null ?
        global::Amr.Type.Env.NewData("ShapeRegionDeprecated") :
        Amr.Convert.ToAmr(ShapeRegionDeprecated, false)), Title);
    }
  }
}
