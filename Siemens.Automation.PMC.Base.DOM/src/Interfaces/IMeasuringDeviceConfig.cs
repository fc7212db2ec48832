namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// The IDeviceConfig of a measuring device.
    /// </summary>
    public interface IMeasuringDeviceConfig : IDeviceConfig
    {
    }
}
