/*
 * Returns the undefined-serial-gateway-interface resource through FormatNewline only, with no
 * substitution or ActionCannotProcess prefix.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class SerialGatewayInterfaceIsUndefinedError : DeviceActionError
    {
        #region Public properties

        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgSerialGatewayInterfaceUndefined_CAT_MESSAGE);
            }
        }

        #endregion
    }
}
