using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Shown while a breaker runs its self test. Close leaves the test running on the device; Abort
    /// closes the box with Cancel, and the caller then sends the abort command.
    /// </summary>
    public class SelfTest : XtraForm
    {
        public SelfTest(DeviceAction deviceAction)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 100);

            var stateLabel = new Label { Text = deviceAction.Device.Handle.Name, Location = new Point(12, 12), Size = new Size(336, 48) };
            var closeButton = new SimpleButton { Text = "Close", DialogResult = DialogResult.OK, Location = new Point(192, 68), Size = new Size(75, 23) };
            var abortButton = new SimpleButton { Text = "Abort", DialogResult = DialogResult.Cancel, Location = new Point(273, 68), Size = new Size(75, 23) };
            Controls.Add(stateLabel);
            Controls.Add(closeButton);
            Controls.Add(abortButton);
            AcceptButton = closeButton;
            CancelButton = abortButton;
        }
    }
}
