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
            // The cast throws InvalidCastException unless the owning action is an
            // UpdateDeviceFirmware, so this error may only be used for that action.
            return ((UpdateDeviceFirmware)DeviceAction).OnlineIPAddress;
        }

        public override string Text
        {
            // The inner format puts the online address first and the configured TCP address
            // second. The outer format then adds the device text and the "cannot process" phrase.
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(string.Format(Resource.ErrorMsgIPAddressIsDifferent, GetOnlineIPAddress(), DeviceAction.Device.Handle.Communication.Tcp.HostAddress.IpAddress)), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
        #endregion
    }
}
