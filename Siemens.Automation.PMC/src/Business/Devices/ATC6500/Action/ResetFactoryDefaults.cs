/*
 * Restores factory defaults by sending CommandMenuCmd value 13 without waiting for a reply, then
 * updates the program's password state and reboots the device. A failed send or a failed reboot
 * sets a ModbusExceptionError.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    public class ResetFactoryDefaults : ATC6500DeviceAction
    {
        public ResetFactoryDefaults(Device device, string actionText)
            : base(device, actionText)
        {
            // Keeps the confirmation step switched on for this action.
            DisableConfirmation = false;
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // No response is expected, so success means only that the command was sent.
            var command = DeviceCommandFactory.CreateCommandTuple(Device, "CommandMenuCmd", (ushort)13);
            if (SendToDeviceNoResponse(command))
            {
                // After a reset the device is recorded as protected with the fixed password set on
                // the next line.
                PasswordProtected = true;
                Device.Password = "3000";
                if (RebootDevice()) return;
            }
            // Reached when the send fails or the reboot reports failure.
            Status.SetError<ModbusExceptionError>();
        }
    }
}
