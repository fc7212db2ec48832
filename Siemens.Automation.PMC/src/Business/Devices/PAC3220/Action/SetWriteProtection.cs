/*
 * Sets the device's write protection level, either through a dialog or directly. When Silent is
 * false, Execute opens SetProtectionDialog with two status bits read from the parameter set. If
 * the dialog's Init fails it shows a "device is busy" warning instead. In both cases it then
 * resets the action status. When Silent is true, the level in SetProtection is written without any
 * UI as the two-word command {0, level} to address 65291.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    using Siemens.Automation.PMC.Properties;

	public class SetWriteProtection : PAC3220DeviceAction, IProtectionCommand
    {

        /// <summary>
        /// Selects the path through Execute: true skips all dialogs and uses SetProtection
        /// directly.
        /// </summary>
        public bool Silent { get; set; }
        /// <summary>
        /// Only read on the silent path, so callers must set it before Execute when Silent is true.
        /// </summary>
        public ushort SetProtection { get; set; }

        public SetWriteProtection(Device device, string text) : base(device, text)
        {
            DisableProgressBar = true;
        }

        public override void Execute()
        {
            if (!Silent)
            {
                var dialog = new SetProtectionDialog(
                    this,
                    Device.ParameterSetChannels.Get<ICompoundElement>("Global_Device_Status/GDS_Bit6_"),
                    Device.ParameterSetChannels.Get<ICompoundElement>("Local_Device_Status/LDS_Bit7_"));

                // Initialze Dialog
                if (dialog.Init())
                {
                    dialog.ShowDialog();
                }
                else
                {
                    FeedbackHandler.Show(Resource.ProtectionDeviceIsBusy_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                }

                // Clears the action status after the dialog path whatever the dialog or the busy
                // warning produced.
                Status.Reset();
            }
            else
            {
                ushort protectLevel = SetProtection;
                var address = new Address(65291);
                // The first word is always 0 and the second carries the level, e.g. level 2 gives
                // {0, 2}.
                var command = new ActionCommand(new ushort[] { 0, protectLevel });
                SendToDevice(address, command);
            }
        }
    }
}
