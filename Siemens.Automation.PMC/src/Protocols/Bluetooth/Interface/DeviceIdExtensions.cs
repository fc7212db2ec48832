/*
 * IsValid and IsNotValid apply the StringExtensions not-null-or-empty and null-or-empty checks to
 * a device id string.
 */
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.Interface
{
    public static class DeviceIdExtensions
    {
        public static bool IsValid(this string deviceId)
        {
            return StringExtensions.IsNotNullOrEmpty(deviceId);
        }
        public static bool IsNotValid(this string deviceId)
        {
            return StringExtensions.IsNullOrEmpty(deviceId);
        }
    }
}
