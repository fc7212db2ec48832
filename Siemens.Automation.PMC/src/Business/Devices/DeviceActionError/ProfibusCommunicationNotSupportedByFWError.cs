/*
 * Reports that device firmware lacks Profibus support. It names a firmware version in the
 * resource's argument 0, after the ActionCannotProcess prefix and a space.
 */
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business.Devices.PAC3100;
using Siemens.Automation.PMC.Business.Devices.PAC4200;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class ProfibusCommunicationNotSupportedByFWError : DeviceActionError
    {
        #region Public properties

        public override string Text
        {
            get
            {
                // This default applies to any device that is not a PAC4200Device or a subclass of
                // it; such devices get V1.5 instead.
                string firmwareVersion = "V2.3";

                if (DeviceAction.Device is PAC4200Device)
                {
                    firmwareVersion = "V1.5";
                }

                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgProfibusCommunicationNotSupportedByFirmware_CAT_MESSAGE, firmwareVersion);
            }
        }

        #endregion
    }
}
