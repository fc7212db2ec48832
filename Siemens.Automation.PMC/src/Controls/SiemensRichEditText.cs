using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Rich text box of the property grid's description pane.
    /// </summary>
    public class SiemensRichEditText : RichTextBox
    {
    }
}
