using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Warns before a bootloader update; Cancel stops the update.
    /// </summary>
    public class BootloaderWarningDialog : SimpleDialog
    {
        public BootloaderWarningDialog()
        {
            Text = "Bootloader update";
            AddRow(new Label { Text = "The device must not be switched off while its bootloader is updated; an interruption can leave it unusable.", AutoSize = true, MaximumSize = new System.Drawing.Size(360, 0) });
        }
    }
}
