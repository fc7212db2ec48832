using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Common base of the Siemens text boxes (date, time, float editors).
    /// </summary>
    public class SiemensBaseTextEdit : TextBox
    {
    }
}
