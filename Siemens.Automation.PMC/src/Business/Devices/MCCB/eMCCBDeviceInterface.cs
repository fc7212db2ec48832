namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    /// <summary>
    /// "DeviceInterface" values of a breaker and its gateway: the RS485 line of a COM gateway (1)
    /// and the network route through a test device (4, "Interface33_TD400" of the communication
    /// settings).
    /// </summary>
    public enum eMCCBDeviceInterface
    {
        SerialCOM = 1,
        Network = 4
    }
}
