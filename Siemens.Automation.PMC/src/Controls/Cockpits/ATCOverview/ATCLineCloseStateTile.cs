using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview
{
    /// <summary>
    /// Marks in the designer where a line's close-state tile goes; the device-specific tile takes
    /// its place when the cockpit starts.
    /// </summary>
    public class ATCLineCloseStateTile : UserControl
    {
    }
}
