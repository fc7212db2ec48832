/*
 * Set of supported Modbus function codes, one bit each, combined with bitwise or.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using System;

    [Flags]
    public enum ModbusFunctionCodes : uint
    {
        None = 0,
        /// <summary>
        /// The bit position is not the Modbus code; the trailing number in each name is the code,
        /// so WriteMultipleCoils15 is bit 7, value 128.
        /// </summary>
        ReadCoils1 = 1 << 0,
        ReadDescreteInputs2 = 1 << 1,
        ReadHoldingRegisters3 = 1 << 2,
        ReadInputRegisters4 = 1 << 3,
        WriteSingleCoil5 = 1 << 4,
        WriteSingleRegister6 = 1 << 5,
        ReadExceptionStatus7 = 1 << 6,
        WriteMultipleCoils15 = 1 << 7,
        WriteMultipleRegisters16 = 1 << 8,
        ReportSlaveId17 = 1 << 9,
        ReadFileRecord20 = 1 << 10,
        WriteFileRecord21 = 1 << 11,
        ReadDeviceIdentification43 = 1 << 12
    }
}
