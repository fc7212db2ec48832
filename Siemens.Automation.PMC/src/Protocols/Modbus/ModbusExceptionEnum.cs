namespace Siemens.Automation.PMC.Protocols.Modbus
{
    /// <summary>
    /// Exception codes a Modbus slave returns.
    /// </summary>
    public enum ModbusExceptionEnum : byte
    {
        None = 0x00,
        Ok = 0x00,
        OK = 0x00,
        NONE = 0x00,
        NO_EXCEPTION = 0x00,
        NotAvailable = 0x00,
        IllegalFunction = 0x01,
        IllegalDataAddress = 0x02,
        IllegalDataValue = 0x03,
        SlaveDeviceFailure = 0x04,
        ServerDeviceFailure = 0x04,
        Acknowledge = 0x05,
        SlaveDeviceBusy = 0x06,
        /// <summary>
        /// Negative acknowledge: the device refuses the programming write (it is write-protected).
        /// </summary>
        DeviceIsWriteProtected = 0x07,
        MemoryParityError = 0x08,
        GatewayPathUnavailable = 0x0A,
        GatewayTargetDeviceFailedToRespond = 0x0B
    }
}
