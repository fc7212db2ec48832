/*
 * Pings the device by reading its type code, and sets an error on the action status when the
 * device answers with a type other than 97 or the read does not finish.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols.Modbus;
using System;

namespace Siemens.Automation.PMC.Business.Devices.ATC5300.Action
{
    public class Ping : ATC5300DeviceAction
    {
        public Ping(Device device, string actionText) : base(device, actionText) { }

        public override void Execute()
        {
            byte deviceType;

            var result = GetDeviceType(out deviceType);

            if (result == CallStateEnum.Finished)
            {
                if (deviceType != 97)
                {
                    Status.SetError<DeviceChangedError>();
                    return;
                }
            }
            else
            {
                // Any call state other than Finished is treated as a lost connection.
                Status.SetError<NetworkBrokenError>();
            }
        }
    }
}
