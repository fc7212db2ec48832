namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// DeviceInterface values a device found by the search gets (see DeviceIdentifier and
    /// DeviceInterfaceProtocol).
    /// </summary>
    public static class CommunicationInterface
    {
        public const int Non = (int)DeviceIdentifier.LAN;

        public const int Com1 = DeviceInterfaceProtocol.RS485_Bus;

        public const int Com2 = DeviceInterfaceProtocol.RS232;

        public const int Front = (int)DeviceIdentifier.FrontInterface;

        public const int Profibus = (int)DeviceIdentifier.PROFIBUS;

        public const int ATC6x00_CX01InfraRed = DeviceInterfaceProtocol.IR_USB;
    }

    /// <summary>
    /// Slot values: the module plugged into a slot (see PacDeviceAction.ModuleTypeEnum).
    /// </summary>
    public static class CommunicationSlot
    {
        public const int RS485 = 1;

        public const int Profibus = 2;
    }
}
