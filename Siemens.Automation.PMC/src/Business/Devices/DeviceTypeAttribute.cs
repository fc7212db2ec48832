using System;

namespace Siemens.Automation.PMC.Business.Devices
{
    public enum DeviceType
    {
        BDS2000,
        LCP
    }

    /// <summary>
    /// Marks a message log entry class with a device type it belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DeviceTypeAttribute : Attribute
    {
        public DeviceTypeAttribute(DeviceType deviceType)
        {
            DeviceType = deviceType;
        }

        public DeviceType DeviceType { get; private set; }
    }
}
