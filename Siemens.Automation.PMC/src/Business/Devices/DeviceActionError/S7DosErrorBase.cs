/*
 * Base for S7Dos errors whose details come from the S7Dos communication properties instead of the
 * generic communication details.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public abstract class S7DosErrorBase : DeviceActionError
    {
        public override string Details
        {
            get { return DeviceAction.FeedbackComposer.GetS7DosCommunicationProperties(); }
        }
    }
}
