// Stand-in for the host's PluginSliderEditValue editor plugin assembly: one public editor control,
// a slider that edits a number, for Designer.LoadControls to load and register.
using System.Windows.Forms;

namespace PluginSliderEditValue
{
    public class SliderEditValue : TrackBar
    {
    }
}
