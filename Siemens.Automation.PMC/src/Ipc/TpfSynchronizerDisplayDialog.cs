/*
 * Extends the strict display by asking the user, through a modal dialog, which device id to use
 * for each new device with ident number "0x80C0". Cancelling any dialog ends the loop and marks
 * the result as cancelled.
 */
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Ipc
{
    public class TpfSynchronizerDisplayDialog : TpfSynchronizerDisplayStrict
    {
        protected override bool ResolveDevices(TpfSynchronizer sync)
        {
            foreach (var device in sync.NewDevices)
            {
                if (device.IdentNumber == "0x80C0")
                {
                    using (var dialog = new FormChooseBreakerType(device.IdentNumber, device.Label))
                    {
                        if (dialog.ShowDialog() != DialogResult.OK)
                        {
                            return false;
                        }

                        device.DeviceId = dialog.TpfDeviceId;
                    }
                }
            }
            return true;
        }
    }
}
