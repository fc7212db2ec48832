namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Values of a device's "DeviceInterface" (the interface the device is reached through).
    /// </summary>
    public static class DeviceInterfaceEnum
    {
        public const int ETHERNET_PAC = 0;
        public const int ETHERNET_PROFINET = 2;

        // The 3WL10 names: its Modbus TCP module and a TCP gateway are both reached over the LAN (0),
        // the serial line (Interface31) is 1, as the communication settings set them.
        public const int Tcp = (int)DeviceIdentifier.LAN;
        public const int Ethernet = (int)DeviceIdentifier.LAN;
        public const int Com = (int)DeviceIdentifier.RS232RS485;
    }
}
