namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Values of a PAC's "DeviceInterface" property: the interface the device is reached through.
    /// </summary>
    public enum DeviceInterfaceEnum
    {
        ETHERNET_PAC = 0,
        ETHERNET_PROFINET = 2
    }
}
