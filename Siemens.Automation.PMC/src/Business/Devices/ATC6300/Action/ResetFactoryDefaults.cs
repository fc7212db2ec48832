/*
 * Action that restores ATC6300 factory defaults after the standard confirmation prompt by sending
 * menu command code 10 and then rebooting the device.
 */
using Siemens.Automation.PMC.Business.Communication;
using ActionCommand = Siemens.Automation.PMC.Protocols.ActionCommand;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    public class ResetFactoryDefaults : ATC6300DeviceAction
    {
        public ResetFactoryDefaults(Device device, string actionText)
            : base(device, actionText)
        {
            // Confirmation is explicitly kept on for this action.
            DisableConfirmation = false;
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            var tuple = DeviceCommandFactory.CreateCommandTuple(Device, "CommandMenuCmd",
                                                                 (ushort)10);
            // The reset command expects no reply, and the reboot runs only if the send succeeds;
            // failure of either step records a Modbus exception error.
            if (!SendToDeviceNoResponse(tuple) ||
                !RebootDevice())
            {
                Status.SetError<DeviceActionError.ModbusExceptionError>();
            }
        }
    }
}
