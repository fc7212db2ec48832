/*
 * Offers the PROFINET firmware sender as a PAC4200 action, changing nothing in its base.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class UpdateModulePACProfinetlFirmwareSender : ProfinetFirmwareSender
    {
        public UpdateModulePACProfinetlFirmwareSender(Device device, string actionText) : base(device, actionText)
        {
        }
    }
}
