/*
 * Joins ActionCannotProcess, a space and the module-firmware Profibus resource, formatted with an
 * empty argument array so nothing is substituted.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class ProfibusCommunicationNotSupportedByModuleFWError : DeviceActionError
    {
        #region Public properties

        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgProfibusCommunicationNotSupportedByModuleFirmware_CAT_MESSAGE, new object[] { });
            }
        }

        #endregion
    }
}
