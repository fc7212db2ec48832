/*
 * Reads load profile memory for an object id. numberOfRecords is a byte, so a call asks for at
 * most 255 records.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.BDS
{
    public interface ICustomMaster
    {
        IModbusResponseWithData<IList<byte[]>> ReadLoadProfileMemory(uint objectId, byte numberOfRecords, byte dataIdentifier);
    }
}
