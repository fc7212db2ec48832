using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class GatewayServiceNotRunning : DeviceActionError
    {
        public override string Text
        {
            get
            {
                // If gateway service is not running there is no way to get the name of the device to display
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgGatewayServiceNotAvailable_CAT_MESSAGE), DeviceAction.GatewayDeviceName);
            }
        }
    }
}
