using System;
using System.Net.NetworkInformation;

using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.ThirdPartyDevice.Action
{
    /// <summary>
    /// Defines a ping action to determine if the endpoint of a device is reachable.
    /// </summary>
    public class Ping : ThirdPartyDeviceAction
    {
        /// <summary>
        /// Creates a new instance of <see cref="Ping" />.
        /// </summary>
        /// <param name="device">Device to which the action refers.</param>
        /// <param name="actionText">Action text.</param>
        public Ping(Device device, string actionText)
            : base(device, actionText)
        {
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        public override void Execute()
        {
            if (!this.CheckCommunication())
            {
                // An unreachable endpoint is reported as a changed device, the same error used by
                // identity validation.
                this.Status.SetError<Devices.DeviceActionError.DeviceChangedError>();
            }
        }

        private bool CheckCommunication()
        {
            try
            {
                using (var ping = new System.Net.NetworkInformation.Ping())
                {
                    // Waits at most 2000 milliseconds for the echo reply before the send returns.
                    var pingReply = ping.Send(this.Device.Handle.Communication.Tcp.HostAddress.IpAddress.ToString(), 2000);

                    return pingReply.Status == IPStatus.Success;
                }
            }
            catch
            {
                // Any exception, such as a missing address or a ping failure, counts as
                // unreachable rather than propagating.
                return false;
            }
        }
    }
}
