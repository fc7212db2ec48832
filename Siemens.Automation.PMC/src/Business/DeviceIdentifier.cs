namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Values of the "DeviceInterface" communication parameter: the interface of the device the
    /// PC talks to.
    /// </summary>
    public enum DeviceIdentifier
    {
        LAN = 0,
        RS232RS485 = 1,
        PROFINET = 2,
        PROFIBUS = 3,
        FrontInterface = 4,
        DeviceInterface = 5,
        FrontInterfaceOld = 6,
        BACnetMs = 7
    }

    /// <summary>
    /// The "DeviceInterface" values as the breaker and COM module parameters name them.
    /// </summary>
    public static class DeviceInterfaceProtocol
    {
        public const int Ethernet = (int)DeviceIdentifier.LAN;

        public const int RS485_Bus = (int)DeviceIdentifier.RS232RS485;

        // the ATC's RS232 port (its device check stores 6 for it, 1 for RS485) and its CX01 infrared
        // adapter (7, as choosing the PC interface CX01IR sets it)
        public const int RS232 = 6;

        public const int IR_USB = 7;
    }

    /// <summary>
    /// The "DeviceInterface" values the device tree tells apart; the gateway and three-phase
    /// kinds have no DeviceIdentifier value, so no device carries them.
    /// </summary>
    public static class DeviceInterfaceType
    {
        public const int TcpPmc = (int)DeviceIdentifier.LAN;

        public const int Modbus = (int)DeviceIdentifier.RS232RS485;

        public const int Profibus = (int)DeviceIdentifier.PROFIBUS;

        public const int EthernetCenter9000 = -1;

        public const int ModbusCenter9000 = -2;

        public const int ModbusThreePhaseMeasurement = -3;
    }
}
