/*
 * Declares WriteMultipleRegistersBLBug, a register write that takes a ushort start address and an
 * array of ushort values.
 */
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Modbus
{
    public interface IPac3120ModbusMaster
    {
        IModbusResponse WriteMultipleRegistersBLBug(ushort startAddress, ushort[] values);
    }
}
