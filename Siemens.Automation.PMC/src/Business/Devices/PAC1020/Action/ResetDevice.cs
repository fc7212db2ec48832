using System;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
    /// <summary>
    /// Reset is an action which picks up a certain PAC modbus address and sends the value 4711 to the device
    /// </summary>
    public class ResetDevice : PAC1020DeviceAction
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
            // The value 4711 goes to register 60002 without waiting for a response, because the
            // device may not answer once it restarts.
            SendToDeviceNoResponse(new Address(60002), new ActionCommand(new ushort[] { 4711 }));
        }
    }
}
