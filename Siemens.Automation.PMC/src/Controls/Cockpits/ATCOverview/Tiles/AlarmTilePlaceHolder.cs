using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles
{
    /// <summary>
    /// Marks in the designer where the device-specific alarm tile goes; it is hidden and replaced
    /// when the cockpit starts.
    /// </summary>
    public class AlarmTilePlaceHolder : UserControl
    {
    }
}
