/*
 * Extends the base pcfg client with the IPAC4200CustomMaster calls. Supported calls are forwarded
 * to CommunicationMasterStep7Com32Server while holding the inherited lock, and each result is
 * converted to a typed response. The password-based register calls throw NotSupportedException
 * instead.
 */
using System.Collections.Generic;

using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Protocols.Com32
{
    using System;

    using Siemens.Automation.PMC.Protocols.Modbus;
    using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;

    /// <summary>
    /// The constructor passes all arguments to the base class unchanged. Com32.CreatePcfgClient
    /// chooses this class when the requested type implements IPAC4200CustomMaster.
    /// </summary>
    internal class CommunicationMasterPAC4200Step7PcfgClient : CommunicationMasterStep7PcfgClient, IPAC4200CustomMaster
    {
        public CommunicationMasterPAC4200Step7PcfgClient(string profibusMasterTypeName, string deviceReference, string commServerProgId, int timeout, int slaveAddress)
            : base(profibusMasterTypeName, deviceReference, commServerProgId, timeout, slaveAddress)
        {
        }

        public IModbusResponseWithData<short[]> ReadWaveForm(byte[] frame)
        {
            // Holding m_Lock keeps this request from interleaving with other calls on the same
            // client that take that lock. The type argument of ToModbusResponseWithData sets the
            // result's data type.
            lock (m_Lock) return CommunicationMasterStep7Com32Server.ReadWaveForm(frame).ToModbusResponseWithData<short[]>();
        }

        public IModbusResponseWithData<IList<byte[]>> ReadEventMemory(UInt32 objectId, byte numberOfRecords)
        {
            lock (m_Lock) return CommunicationMasterStep7Com32Server.ReadEventMemory(objectId, numberOfRecords).ToModbusResponseWithData<IList<byte[]>>();
        }

        public IModbusResponseWithData<IList<byte[]>> ReadLoadProfileMemory(UInt32 objectId, byte numberOfRecords, byte dataIdentifier)
        {
            lock (m_Lock) return CommunicationMasterStep7Com32Server.ReadLoadProfileMemory(objectId, numberOfRecords, dataIdentifier).ToModbusResponseWithData<IList<byte[]>>();
        }

        /// <summary>
        /// This overload bounds the range by an end tariff id, and the next overload bounds it by a
        /// number of entries.
        /// </summary>
        public IModbusResponseWithData<IList<byte[]>> DailyWorkCounters(UInt64 dataID, UInt64 tarifStartID, UInt64 tarifEndID)
        {
            lock (m_Lock) return CommunicationMasterStep7Com32Server.DailyWorkCounters(dataID, tarifStartID, tarifEndID).ToModbusResponseWithData<IList<byte[]>>();
        }

        public IModbusResponseWithData<IList<byte[]>> DailyWorkCounters(UInt64 dataID, UInt64 tarifStartID, Int32 numberOfEntries)
        {
            lock (m_Lock) return CommunicationMasterStep7Com32Server.DailyWorkCounters(dataID, tarifStartID, numberOfEntries).ToModbusResponseWithData<IList<byte[]>>();
        }

        /// <summary>
        /// This client does not offer reading or writing registers with a password, so callers get
        /// NotSupportedException rather than a failed response.
        /// </summary>
        public IModbusResponseWithData<ushort[]> ReadHoldingRegistersPasswordRequest(IAddress startAddress, ushort password)
        {
            throw new NotSupportedException();
        }

        public IModbusResponse WriteSingleRegisterWithPassword(ushort startAddress, ushort value, ushort password)
        {
            throw new NotSupportedException();
        }

        public IModbusResponse WriteSingleRegisterWithPasswordNoResponse(ushort startAddress, ushort value, ushort password)
        {
            throw new NotSupportedException();
        }

        public IModbusResponse WriteMultipleRegistersWithPassword(ushort startAddress, ushort[] values, ushort password)
        {
            throw new NotSupportedException();
        }

        public IModbusResponse WriteMultipleRegistersWithPasswordNoResponse(ushort startAddress, ushort[] values, ushort password)
        {
            throw new NotSupportedException();
        }
    }
}
