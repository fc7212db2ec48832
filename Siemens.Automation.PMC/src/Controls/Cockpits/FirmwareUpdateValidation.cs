using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Asks before a firmware update: names the device and the firmware file chosen for it. OK
    /// starts the update, Cancel leaves the device as it is. Without an existing file only Cancel
    /// is possible.
    /// </summary>
    public class FirmwareUpdateValidation : XtraForm
    {
        public FirmwareUpdateValidation(DeviceAction deviceAction)
        {
            string filePath = (deviceAction as IFirmwareFilePath)?.FilePath;
            Text = deviceAction.Text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 100);

            var label = new Label { Text = deviceAction.Device.Handle.Name + ": " + filePath, Location = new Point(12, 12), Size = new Size(396, 48) };
            var okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(252, 68), Size = new Size(75, 23), Enabled = File.Exists(filePath) };
            var cancelButton = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 68), Size = new Size(75, 23) };
            Controls.Add(label);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }
    }
}
