/*
 * Describes a command rejected over the Profinet module. It uses the same templates as the
 * Ethernet interface error; only the name passed in differs. Text prefixes ActionCannotProcess and
 * a space, and Details comes from the composer's not-supported message for that name.
 */
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business.Devices.PAC4200;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class CommandViaModuleError : DeviceActionError
    {
        #region Public properties

        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgNotAcceptedCommandViaModul_CAT_MESSAGE,
                    Resource.ProfinetModule);
            }
        }

        public override string Details
        {
            get
            {
                return DeviceAction.FeedbackComposer.NotSupportedCommunicationMessageDetails(Resource.ProfinetModule);
            }
        }

        #endregion
    }
}
