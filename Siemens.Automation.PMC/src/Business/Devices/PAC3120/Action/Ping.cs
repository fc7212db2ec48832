/*
 * A PAC3120 action that only checks whether the connected device reports the PAC3120 type, and
 * records a hardware configuration error if it does not.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class Ping : PAC3120DeviceAction
    {
        public Ping(Device device, string text) : base(device, text)
        {
        }

        /// <summary>
        /// Returns true for every instance, without looking at the device or its state.
        /// </summary>
        public override bool CheckPasswordRequirement()
        {
            return true;
        }

        public override void Execute()
        {
            IMData typeId;
            // If the type matches, Execute ends without touching Status, so a successful ping
            // leaves no error.
            if (!CheckDeviceType("PAC3120", out typeId))
            {
                Status.SetError<WrongHardwareConfigurationError>();
            }
        }
    }
}
