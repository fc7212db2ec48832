/*
 * After the standard confirmation, sends a reset command to a PAC3120, unless general write
 * protection refuses it.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class ResetDevice : PAC3120DeviceAction
    {
        public ResetDevice(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // While general write protection is active, the error is recorded and nothing is
            // written to the device.
            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }

            // Writes the single value 4711 to address 60002 through SendToDeviceNoResponse, not
            // SendToDevice.
            SendToDeviceNoResponse(new Address(60002), new ActionCommand(new ushort[] { 4711 }));
        }
    }
}
