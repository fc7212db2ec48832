#region Imports

using System.IO.Ports;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business;
using System.Net.NetworkInformation;

#endregion Imports

namespace Siemens.Automation.PMC.Business.Devices.UniversalModbusGateway
{
    /// <summary>
    /// Class UniversalModbusGatewayDeviceAction.
    /// </summary>
    public class UniversalModbusGatewayDeviceAction : DeviceAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UniversalModbusGatewayDeviceAction"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="text">The device action name.</param>
        public UniversalModbusGatewayDeviceAction(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// Validates the device.
        /// </summary>
        /// <returns><c>true</c> if valid, <c>false</c> otherwise.</returns>
        public override bool DeviceValidation()
        {
            // Ping the device to check if it exists in the network.
            PingReply pingStatus;
            using (Ping ping = new Ping())
            {
                pingStatus = ping.Send(this.Device.Handle.Communication.Tcp.HostAddress.GetIpAddress());
            }
            // Both a null reply and any status other than Success count as the device being absent
            // from the network.
            if (pingStatus == null || pingStatus.Status != IPStatus.Success)
            {
                // The error is set before returning false, so callers that see false can read
                // NetworkBrokenError from Status as the reason.
                Status.SetError<NetworkBrokenError>();
                return false;
            }

            // Reaching the host by ping is the only check here, so a reply proves the address
            // answers but not that Modbus works.
            return true;
        }
    }
}
