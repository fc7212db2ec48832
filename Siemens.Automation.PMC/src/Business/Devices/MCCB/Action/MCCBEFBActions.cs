/*
 * Switches the EFB test on or off. Each action advances the progress dialog, builds its command
 * with DeviceCommandFactory, passes the two items of the returned pair to SendToDevice, and then
 * advances the progress dialog again.
 */
using System;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    public class ActivateEFBTest : MCCBDeviceAction
    {
        public ActivateEFBTest(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(25);

            // Only an exact, case-sensitive match on "OverTD" wraps the build and the send in
            // RunActionWithTemporaryAddress. Any other interface value sends directly.
            if(this.Device.Handle.Communication.PCInterface == "OverTD")
            {
                // The command is built inside the lambda, so both the build and the send happen
                // within the wrapped call rather than before it.
                RunActionWithTemporaryAddress(10, () => {
                    var device_Command = DeviceCommandFactory.CreateEFBTestActivate(this.Device);
                    SendToDevice(device_Command.Item1, device_Command.Item2);
                });
            }
            else
            {
                var device_Command = DeviceCommandFactory.CreateEFBTestActivate(this.Device);
                SendToDevice(device_Command.Item1, device_Command.Item2);
            }

            ProgressBarDialog.PerformStep(75);
        }
    }
    public class DeactivateEFBTest : MCCBDeviceAction
    {
        public DeactivateEFBTest(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(25);

            // This mirrors the activation branch. Only the factory method is different.
            if (this.Device.Handle.Communication.PCInterface == "OverTD")
            {
                RunActionWithTemporaryAddress(10, () => {
                    var device_Command = DeviceCommandFactory.CreateEFBTestDeactivate(this.Device);
                    SendToDevice(device_Command.Item1, device_Command.Item2);
                });
            }
            else
            {
                var device_Command = DeviceCommandFactory.CreateEFBTestDeactivate(this.Device);
                SendToDevice(device_Command.Item1, device_Command.Item2);
            }

            // This step is reached only if the send returns without throwing.
            ProgressBarDialog.PerformStep(75);
        }
    }
}
