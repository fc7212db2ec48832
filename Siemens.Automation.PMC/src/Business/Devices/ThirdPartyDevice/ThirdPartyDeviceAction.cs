/*
 * Device action for third-party devices; it only sets CommunicationSetupSteps to 3.
 */
namespace Siemens.Automation.PMC.Business.Devices.ThirdPartyDevice
{
    public class ThirdPartyDeviceAction : DeviceAction
    {
        public ThirdPartyDeviceAction(Device device, string text) : base(device, text)
        {
            CommunicationSetupSteps = 3;
        }
    }
}
