/*
 * String keys that name a reset category: messages, the whole device, or the device while keeping
 * communication settings.
 */
namespace Siemens.Automation.PMC.Business.Devices.UDC
{
    public static class ResetCategoryType
    {
        public const string Messages = "messages";

        public const string ResetToFacotryDefault = "device";

        public const string ResetWithoutCommunicationSettings = "device_no_com";
    }
}
