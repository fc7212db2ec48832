/*
 * Declares WriteMultipleRegistersBLBug, a multiple-register write that takes a start address and
 * ushort values.
 */
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.PAC3100.Modbus
{
    public interface IPac3100ModbusMaster
    {
        IModbusResponse WriteMultipleRegistersBLBug(ushort startAddress, ushort[] values);
    }
}
