// Stand-in for the host's PluginListSelector editor plugin assembly: one public editor control,
// a list that selects items, for Designer.LoadControls to load and register.
using System.Windows.Forms;

namespace PluginListSelector
{
    public class ListSelector : ListBox
    {
    }
}
