/*
 * Declares four Modbus requests. Two read a given number of records from event or load profile
 * memory and return them as a list of byte arrays. Two write a register block together with a
 * password, one of them named for not awaiting a response.
 */
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions.CustomModbusFunctions
{
    internal interface IPAC4200CustomMaster
    {
        IModbusResponseWithData<IList<byte[]>> ReadEventMemory(uint objectId, byte numberOfRecords);

        IModbusResponseWithData<IList<byte[]>> ReadLoadProfileMemory(ulong objectId, byte numberOfRecords);

        IModbusResponse WriteMultipleRegistersWithPassword(ushort startAddress, ushort[] values, ushort password);

        IModbusResponse WriteMultipleRegistersWithPasswordNoResponse(ushort startAddress, ushort[] values, ushort password);
    }
}
