/*
 * Reports that another task is already working with the device. The headline puts the
 * cannot-process phrase before the resource text, and the details name the interface in use.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Another task which works with the DEVICE is used right now.
    /// </summary>
    public class OtherActionUseTheMasterError : DeviceActionError
    {
        #region Members
       

        public override string Text
        {
            get { return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + Resource.ErrorMsgNoOtherCommunicationAllowed_CAT_MESSAGE; }
        }

        public override string Details
        {
            get
            {
                string protocolText;
                // The DeviceInterface parameter value is compared as a string: "0" selects the
                // Ethernet interface label and "1" the PROFINET module label.
                switch (DeviceAction.Device.ParameterSetProperties.Get<IProperty>("DeviceInterface").Value.ToString())
                {
                    case "0":
                        protocolText = Resource.DeviceEthernetInterface;
                        break;
                    case "1":
                        protocolText = Resource.ProfinetModule;
                        break;
                    // For any other value, an empty protocol text is passed to the details
                    // composer.
                    default:
                        protocolText = string.Empty;
                        break;
                }
                return DeviceAction.FeedbackComposer.NotSupportedCommunicationMessageDetails(protocolText);
            }
        }
        #endregion
    }
}
