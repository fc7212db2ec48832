namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    /// <summary>
    /// Modbus function codes a request is sent with. Read, Write, SingleWrite and ProtectedWrite name
    /// the code a device property uses for that request type.
    /// </summary>
    public enum ModbusFunctionCodeEnum : byte
    {
        ReadHoldingRegisters0x03 = 0x03,
        ReadInputRegisters0x04 = 0x04,
        WriteSingleRegister0x06 = 0x06,
        WriteMultipleRegisters0x10 = 0x10,
        UserDefinedFunction0x67 = 0x67,
        Read = ReadHoldingRegisters0x03,
        Write = WriteMultipleRegisters0x10,
        SingleWrite = WriteSingleRegister0x06,
        ProtectedWrite = UserDefinedFunction0x67
    }
}
