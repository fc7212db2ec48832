using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC3200.Action;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// IP Address does not match.
    /// If PAC3200 under update -> configured compared to online.
    /// </summary>
    public class IPAddressDoesNotMatchError : DeviceActionError
    {
        #region Members

        /// <summary>
        /// Format the output text
        /// </summary>
        /// <returns>Formatted PAC3200 IP Address</returns>
        private string GetOnlineIPAddress()
        {
            return OnlineIPAddress;
        }

        /// <summary>
        /// The address the device answered with, set where the difference is found.
        /// </summary>
        internal string OnlineIPAddress { get; set; }

        public override string Text
        {
            // The inner format puts the online address first and the configured TCP address
            // second. The outer format then adds the device text and the "cannot process" phrase.
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(string.Format(Resource.ErrorMsgIPAddressIsDifferent, GetOnlineIPAddress(), DeviceAction.Device.Handle.Communication.Tcp.HostAddress.IpAddress)), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
        #endregion
    }
}
