/*
 * Returns the Ethernet-interface-unavailable resource through FormatNewline only. It is never
 * passed to string.Format, so any braces stay literal.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class EthernetInterfaceIsNotAvailableError : DeviceActionError
    {
        #region Public properties

        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgEthernetInterfaceNotAvailable_CAT_MESSAGE);
            }
        }

        #endregion
    }
}
