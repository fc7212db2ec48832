/*
 * Carries out the blinking command for an MCCB by sending it a ping command. In quiet mode the
 * ping is sent directly; otherwise SetBlinkingBox is shown with StartBlinking as its callback.
 */
using Siemens.Automation.PMC.Controls;
using System;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Protocols.Parameter;
    using Siemens.Automation.PMC.Runtime;

    /// <summary>
    /// PMCRT_IMPLEMENTED CMD_BLINKINGMODE
    /// </summary>
    public class SetBlinkingMode : MCCBDeviceAction, IBlinkingCommandProvider
    {
        public SetBlinkingMode(Device device, string actionText) : base(device, actionText)
        {
            this.DisableProgressBar = true;
            // This action shows neither a confirmation prompt nor a progress bar.
            this.DisableConfirmation = true;
        }

        public override void Execute()
        {
            if (IsQuiet)
            {
                this.StartBlinking();
                return;
            }

            SetBlinkingBox.Show(this.Device.Handle, this.StartBlinking, null);
        }

        public bool StartBlinking()
        {
            var command = DeviceCommandFactory.CreatePing(Device);
            return SendToDevice(command.Item1, command.Item2);
        }

        public bool StopBlinking()
        {
            // Sends nothing and always reports success.
            return true;
        }
    }
}
