/*
 * Sets the device's write protection. Interactively it opens SetProtectionDialog on the global and
 * local device status bits and leaves the work to it. When Silent is set, it writes SetProtection
 * straight into the global device status register.
 */
using System;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class SetWriteProtection : PAC3120DeviceAction, IProtectionCommand
    {
        /// <summary>
        /// The silent path writes two words starting here: 0, then the protection value.
        /// </summary>
        private const ushort GlobalDeviceStatusRegNumber = 65291;

        public bool Silent { get; set; }
        public ushort SetProtection { get; set; }

        public SetWriteProtection(Device device, string text) : base(device, text) 
        {
            DisableProgressBar = true;
        }

        public override void Execute()
        {
            if (!Silent)
            {
                //Device Status Write Enable
                var protectMode = Device.ParameterSetChannels.Get<ICompoundElement>("Global_Device_Status/GDS_Bit6_");
                //Communication Enable
                var protectModus = Device.ParameterSetChannels.Get<ICompoundElement>("Local_Device_Status/LDS_Bit7_");
                SetProtectionDialog protectionDialog = new SetProtectionDialog(this, protectMode, protectModus);
                // When Init returns false, the dialog is not shown and a device-busy warning
                // appears instead.
                if (protectionDialog.Init())
                {
                    protectionDialog.ShowDialog();
                }
                else
                {
                    FeedbackHandler.Show(Resource.ProtectionDeviceIsBusy_CAT_MESSAGE, string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                }
                // Status is reset on both branches, so the interactive path ends without an error
                // status from this action.
                Status.Reset();
                return;
            }

            var pdsValue = SetProtection;
            SendToDevice(new Address(GlobalDeviceStatusRegNumber), new ActionCommand(new ushort[] { 0, pdsValue }));
        }
    }
}
