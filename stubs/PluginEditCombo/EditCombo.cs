// Stand-in for the host's PluginEditCombo editor plugin assembly: one public editor control,
// a combo box that picks a value, for Designer.LoadControls to load and register.
using System.Windows.Forms;

namespace PluginEditCombo
{
    public class EditCombo : ComboBox
    {
    }
}
