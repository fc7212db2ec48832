namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Values of a device's "DeviceInterface" (the interface the device is reached through).
    /// </summary>
    public static class DeviceInterfaceEnum
    {
        public const int ETHERNET_PAC = 0;
        public const int ETHERNET_PROFINET = 2;
    }
}
