/*
 * Extends ICustomMaster with custom reads and with register reads and writes that carry a
 * password. The custom reads cover a waveform from a raw frame, event memory and daily work
 * counters. Each write comes in a normal form and a NoResponse form.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Data;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus
{
    public interface IPAC4200CustomMaster : ICustomMaster
    {
        IModbusResponseWithData<short[]> ReadWaveForm(byte[] frame);
        IModbusResponseWithData<IList<byte[]>> ReadEventMemory(uint objectId, byte numberOfRecords);
        /// <summary>
        /// The two DailyWorkCounters overloads differ only in how the range ends: one takes an end
        /// tariff id, the other a count of entries from the start id.
        /// </summary>
        IModbusResponseWithData<IList<byte[]>> DailyWorkCounters(ulong dataID, ulong tarifStartID, ulong tarifEndID);
        IModbusResponseWithData<IList<byte[]>> DailyWorkCounters(ulong dataID, ulong tarifStartID, int numberOfEntries);
        IModbusResponseWithData<ushort[]> ReadHoldingRegistersPasswordRequest(IAddress startAddress, ushort password);
        IModbusResponse WriteSingleRegisterWithPassword(ushort startAddress, ushort value, ushort password);
        IModbusResponse WriteSingleRegisterWithPasswordNoResponse(ushort startAddress, ushort value, ushort password);
        IModbusResponse WriteMultipleRegistersWithPassword(ushort startAddress, ushort[] values, ushort password);
        IModbusResponse WriteMultipleRegistersWithPasswordNoResponse(ushort startAddress, ushort[] values, ushort password);
    }
}
