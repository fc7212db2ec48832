/*
 * Checks that the connected device identifies as a PAC1020 and sets a wrong-hardware error
 * otherwise. CheckPasswordRequirement always returns true.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

using System;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
    public class Ping : PAC1020DeviceAction
    {
        public Ping(Device device, string text)
            : base(device, text)
        {
        }

        public override bool CheckPasswordRequirement()
        {
            return true;
        }

        /// <summary>
        /// Executes the function related to a device.
        /// </summary>
        public override void Execute()
        {
            IMData deviceType;

            // A failed type check only sets the status error and then the action ends; nothing is
            // thrown.
            if (!CheckDeviceType("PAC1020", out deviceType))
            {
                Status.SetError<WrongHardwareConfigurationError>();
            }
        }
    }
}
