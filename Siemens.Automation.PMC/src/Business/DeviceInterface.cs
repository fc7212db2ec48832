namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Values of CommunicationParameters.DeviceInterface (the interface a device is reached
    /// through), under the names the callers use; they follow DeviceIdentifier.
    /// </summary>
    public static class DeviceInterface
    {
        public const int ETHERNET = (int)DeviceIdentifier.LAN;
        public const int Ethernet = ETHERNET;
        public const int ET200_S = ETHERNET;

        public const int SERIAL = (int)DeviceIdentifier.RS232RS485;
        public const int Serial = SERIAL;
        public const int BD_RS485 = SERIAL;

        public const int PROFINET = (int)DeviceIdentifier.PROFINET;
        public const int Profinet = PROFINET;
        public const int IPDriver = PROFINET;

        public const int PROFIBUS = (int)DeviceIdentifier.PROFIBUS;
        public const int Profibus = PROFIBUS;
        public const int BD_PROFIBUS = PROFIBUS;

        public const int Front = (int)DeviceIdentifier.FrontInterface;

        public const int BD_COM_CAN = (int)DeviceIdentifier.DeviceInterface;
        public const int Serial_STEP7 = BD_COM_CAN;

        public const int UsbLogicalId = (int)DeviceIdentifier.FrontInterfaceOld;
        public const int Serial_IRDA = UsbLogicalId;

        public const int BluetoothLdn = 8;

        /// <summary>
        /// Slot values (the plugged module, see PacDeviceAction.ModuleTypeEnum).
        /// </summary>
        public const int Modbus_RS485 = 1;
    }
}
