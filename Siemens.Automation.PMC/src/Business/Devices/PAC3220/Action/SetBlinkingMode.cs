/*
 * Makes the device blink so the user can identify it. StartBlinking sends command 1 and
 * StopBlinking sends command 0 to address 65326. Both return whether the send succeeded. In quiet
 * mode Execute blinks for about half a second. Otherwise it hands both methods to SetBlinkingBox,
 * which calls them. Confirmation and the progress bar are switched off.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using System;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    using Siemens.Automation.PMC.Properties;

	public class SetBlinkingMode : PAC3220DeviceAction, IBlinkingCommandProvider
    {
        public SetBlinkingMode(Device device, string actionText) : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        public override void Execute()
        {
            // The error is set only when both the General and the Display scope checks fail, so
            // either scope being writable is enough to blink.
            if (!CheckWriteProtection(WriteProtectionScopes.General) &&
                !CheckWriteProtection(WriteProtectionScopes.Display))
            {
                this.Status.SetError<FirmwareWriteProtectionError>();
                return;
            }

            if (IsQuiet)
            {
                StartBlinking();
                // Blocks the calling thread for 500 ms between start and stop, which sets how long
                // the quiet blink lasts.
                Thread.Sleep(500);
                StopBlinking();
            }
            else
            {
                // Passes the two methods as callbacks, so the dialog decides when blinking starts
                // and stops.
                SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
            }
        }

        public bool StartBlinking()
        {
            var address = new Address(65326);
            var command = new ActionCommand(1);
            return SendToDevice(address, command);
        }

        public bool StopBlinking()
        {
            var address = new Address(65326);
            var command = new ActionCommand(0);
            return SendToDevice(address, command);
        }
    }
}
