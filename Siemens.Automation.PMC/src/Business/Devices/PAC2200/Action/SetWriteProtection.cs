/*
 * Sets the device's write-protection state in one of two ways. When Silent is set, it sends a
 * two-word command directly. Otherwise it opens a protection dialog that receives this action and
 * two status bits from the device's channel parameters. If the dialog can't initialise, a busy
 * warning is shown instead, and on that interactive path the action status is reset afterwards.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
    public class SetWriteProtection : PAC2200DeviceAction, IProtectionCommand
    {
        public bool Silent { get; set; }
        /// <summary>
        /// The protection value sent as the second word of the command when Silent is true; the
        /// caller sets it before Execute.
        /// </summary>
        public ushort SetProtection { get; set; }

        public SetWriteProtection(Device device, string text)
            : base(device, text)
        {
            DisableProgressBar = true;
        }

        public override void Execute()
        {
            if (Silent)
            {
                ushort setProtection = SetProtection;
                // The payload is a leading zero word followed by the requested protection value;
                // the send result isn't checked here.
                SendToDevice(new Address(65291), new ActionCommand(new[] { (ushort)0, setProtection }));
            }
            else
            {
                var dlg = new SetProtectionDialog(this, Device.ParameterSetChannels.Get<Business.Properties.ICompoundElement>("Global_Device_Status/GDS_Bit6_"),
                                                  Device.ParameterSetChannels.Get<Business.Properties.ICompoundElement>("Local_Device_Status/LDS_Bit7_"));

                // When Init returns false the dialog never opens and the busy warning appears in
                // its place.
                if (dlg.Init())
                {
                    dlg.ShowDialog();
                }
                else
                {
                    FeedbackHandler.Show(Resource.ProtectionDeviceIsBusy_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                }
                Status.Reset();
            }
        }

    }
}
