using System;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Device time conversions behind Device.UtcToLocal, LocalToUtc and DeviceTimestampToString.
    /// The device clock carries no time zone, so its time stamps are shown as they come; device
    /// types whose clock runs in UTC override UtcToLocal.
    /// </summary>
    public static class DeviceTimeExtensions
    {
        public static DateTime ConvertUtcToDeviceDependentDateTime(this Device device, DateTime timestamp)
        {
            return DateTime.SpecifyKind(timestamp, DateTimeKind.Unspecified);
        }

        public static DateTime ConvertDeviceDependentDataTimeToUtc(this Device device, DateTime timestamp)
        {
            return DateTime.SpecifyKind(timestamp, DateTimeKind.Utc);
        }

        /// <summary>
        /// The time stamp in the device's local time, in the date format chosen for the device.
        /// </summary>
        public static string ConvertUtcToDeviceDependent(this Device device, DateTime timestamp)
        {
            return DateTimeFormater.ToString(device, device.UtcToLocal(timestamp));
        }
    }
}
