/*
 * Reboots an ATC6300 device through the base class's RebootDevice and, unlike KeyStrokeSim or
 * ResetEventLog, does not override Confirmation.
 */
using log4net;
using Siemens.Automation.PMC.Protocols.Modbus;
using System;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    /// <summary>
    /// Action to Reboot the Device
    /// </summary>
    public class Reboot : ATC6300DeviceAction
    {
        public Reboot(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
            RebootDevice();           
        }
    }
}
