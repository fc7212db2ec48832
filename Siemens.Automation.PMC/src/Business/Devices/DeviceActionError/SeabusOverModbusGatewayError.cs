/*
 * Builds the message for a SEABUS device reached through a Modbus gateway. The device text and the
 * cannot-process phrase go into the newline-formatted resource template.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// SEABUS (isense) device is configured via DHCP.
    /// </summary>
    public class SeabusOverModbusGatewayError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgSeabusOverModbusGateway_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
        #endregion
    }
}
