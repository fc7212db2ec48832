/*
 * Describes a command rejected over the device Ethernet interface. Text is ActionCannotProcess, a
 * space, and the not-accepted resource formatted with the interface's display name, while Details
 * asks the composer for the matching not-supported message.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class CommandViaDeviceEthernetInterfaceError : DeviceActionError
    {

        #region Public properties

        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgNotAcceptedCommandViaModul_CAT_MESSAGE,
                    Resource.DeviceEthernetInterface);
            }
        }

        public override string Details
        {
            get
            {
                return DeviceAction.FeedbackComposer.NotSupportedCommunicationMessageDetails(Resource.DeviceEthernetInterface);
            }
        }

        #endregion
    }
}
