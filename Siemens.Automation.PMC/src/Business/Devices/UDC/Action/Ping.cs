/*
 * Checks that the UDC can be reached by running only the base DeviceValidation, with no command
 * and no status handling of its own.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.UdcClient;
using Siemens.Automation.PMC.UdcClient.Commands;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    /// <summary>
    /// The Ping command.
    /// </summary>
    public class Ping : UDCDeviceAction
    {
        public Ping(Device device, string text) : base(device, text)
        {
        }

        public override void Execute()
        {
            DeviceValidation();
        }
    }
}
