#region Imports

using System;
using System.IO.Ports;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business;
using System.Net;
using System.Net.NetworkInformation;

#endregion Imports

namespace Siemens.Automation.PMC.Business.Devices.UniversalModbusGateway.Action
{
    /// <summary>
    /// Class Ping.
    /// </summary>
    public class Ping : DeviceAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ping"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="text">The device action name.</param>
        public Ping(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// Pings the device and sets a network error if it cannot be reached.
        /// </summary>
        public override void Execute()
        {
            // Written out in full because this class is itself named Ping, and a bare "Ping" here
            // would refer to this device action rather than the network class.
            IPAddress ipAddress;
            PingReply pingStatus;
            using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
            {
                ipAddress = this.Device.Handle.Communication.Tcp.HostAddress.GetIpAddress();
                pingStatus = ping.Send(ipAddress);
            }
            // Any one of these conditions counts as unreachable: the address equal to
            // IPAddress.None, no reply, or a reply whose status is not Success. Each leads to the
            // same error.
            if (ipAddress.Equals(IPAddress.None) || pingStatus == null || pingStatus.Status != IPStatus.Success)
            {
                // The error goes on Status because Execute returns nothing. Callers must read
                // Status to learn that the ping failed.
                Status.SetError<NetworkBrokenError>();
                return;
            }
        }
    }
}
