/*
 * Holds one Location for editing in an IDataDialog on ShapeDesignerBase, converting it to Amr data
 * when the dialog opens and back when the form is accepted.
 */
using TallaRo.Data.Dialogs;
using System.ComponentModel;

namespace BravaRex.Designers {
  public sealed class LocationDesigner : ShapeDesignerBase {
    private Location m_Location;

    public Location Location {
      get {
        AssertIsDisposed();
        return m_Location;
      }
      set {
        AssertIsDisposed();
        m_Location = value;
      }
    }

    protected override string DefaultTitle => "Location";

    public LocationDesigner() : base(null) { }
    public LocationDesigner(IContainer container) : base(container) { }

    protected override void OnFormAccepted() {
      // Assigns through the property, so AssertIsDisposed runs here too.
      Location = Amr.Convert.ToLocation((Editor as IDataDialog).GetData() as global::Amr.Data, true);
    }

    protected override void OnBeforeShowDialog() {
      base.OnBeforeShowDialog();
      (Editor as IDataDialog).SetData(
        Amr.Convert.ToAmr(Location, false), Title);
    }
  }
}
