namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// enum determining the source of the time sync property
    /// </summary>
    public enum SntpPropertyType
    {
        /// <summary>
        /// The time sync property is a device property
        /// </summary>
        DeviceProperty,

        /// <summary>
        /// The time sync property is a component of a device property
        /// </summary>
        CompoundProperty,
    }
}
