/*
 * Supplies PAC4200-specific Modbus calls over the TCP master: waveform reads, event and
 * load-profile memory reads, daily work counters, password-protected single and multiple register
 * writes with and without a reply, and holding-register reads behind an optional preselect write.
 * Each call returns StoppedByUser with no data when mStopCommunication is set. Otherwise it builds
 * one request, runs BeginRequest and EndRequest back to back under mTransportLock, and returns the
 * result. Typed read results pass through only in the Finished state and are otherwise replaced by
 * a wrapper with null data. mPreselectResponse carries the preselect outcome from
 * SendPreselectCommandWithPassword back to the read that triggered it.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Protocols;
using System.Collections.Generic;
using log4net;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus
{
    /// <summary>
    /// Has the same member set as the serial PAC4200 master. The two differ in the base master
    /// class and in where the preselect state is reset and which address fields decide it.
    /// </summary>
    public class PAC4200ModbusTcpMaster : ModbusTcpMaster, IPAC4200CustomMaster
    {
        /// <summary>
        /// Holds the preselect write's result for the read in progress, or null when no preselect
        /// was sent. It is only touched under mTransportLock.
        /// </summary>
        private IModbusResponse mPreselectResponse;

        public PAC4200ModbusTcpMaster(byte slaveId,IModbusTransport transport) :base(slaveId, transport)
        {
           
        }

        /// <summary>
        /// The transport call is synchronous: EndRequest blocks right after BeginRequest until a
        /// reply, timeout or failure.
        /// </summary>
        public IModbusResponseWithData<short[]> ReadWaveForm(byte[] frame)
        {
            IModbusResponse response;
            // Checked outside the lock, so a stopped master never waits on a busy transport.
            if (mStopCommunication)
            {
                response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<short[]>(response, null);
            }

            // Serialises this request with every other request sharing mTransport, so replies
            // cannot be mixed up.
            lock (mTransportLock)
            {
                PAC4200WaveFormRequest request = new PAC4200WaveFormRequest(mSlaveId, mResponseTimeout, frame);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }
            // If the call has not finished, return only the call state. Else return also the data.
            if (response.CallState != CallStateEnum.Finished)
            {
                return new ModbusResponseWithData<short[]>(response, null);
            }
            else
            {
                return (IModbusResponseWithData<short[]>)response;
            }
        }

        /// <summary>
        /// Requests numberOfRecords event-memory records for objectId; data is returned only for a
        /// Finished call.
        /// </summary>
        public IModbusResponseWithData<IList<byte[]>> ReadEventMemory(uint objectId, byte numberOfRecords)
        {
            IModbusResponse response;
            if (mStopCommunication)
            {
                response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<IList<byte[]>>(response, null);
            }

            lock (mTransportLock)
            {
                PAC4200EventMemoryRequest request = new PAC4200EventMemoryRequest(mSlaveId, mResponseTimeout, objectId, numberOfRecords);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }
            if (response.CallState != CallStateEnum.Finished)
            {
                return new ModbusResponseWithData<IList<byte[]>>(response, null);
            }
            else
            {
                return (IModbusResponseWithData<IList<byte[]>>)response;
            }
        }

        /// <summary>
        /// Same pattern as ReadEventMemory, with dataIdentifier also handed to the request.
        /// </summary>
        public IModbusResponseWithData<IList<byte[]>> ReadLoadProfileMemory(uint objectId, byte numberOfRecords, byte dataIdentifier)
        {
            IModbusResponse response;
            if (mStopCommunication)
            {
                response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<IList<byte[]>>(response, null);
            }

            lock (mTransportLock)
            {
                PAC4200LoadProfileMemoryRequest request = new PAC4200LoadProfileMemoryRequest(mSlaveId, mResponseTimeout, objectId, numberOfRecords, dataIdentifier);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }

            // If the call has not finished, return only the call state. Else return also the data.
            if (response.CallState != CallStateEnum.Finished)
            {
                return new ModbusResponseWithData<IList<byte[]>>(response, null);
            }
            else
            {
                return (IModbusResponseWithData<IList<byte[]>>)response;
            }

        }

        /// <summary>
        /// For compound addresses, the preselect write and the read share one lock hold, so nothing
        /// else reaches the device in between.
        /// </summary>
        public IModbusResponseWithData<ushort[]> ReadHoldingRegistersPasswordRequest(IAddress startAddress, ushort password)
        {
            IModbusResponse response;
            if (mStopCommunication)
            {
                response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<ushort[]>(response, null);
            }
            lock (mTransportLock)
            {
                // The ICompound test decides whether a preselect is attempted. However, the helper
                // reads PreSelectorAddress and PreSelectorId from IAddress, not from ICompound.
                if (startAddress is ICompound)
                {
                    // The field is cleared here because the helper leaves it untouched when it
                    // sends nothing. Without this, a failed preselect from an earlier call would
                    // block this read.
                    mPreselectResponse = null;
                    SendPreselectCommandWithPassword(startAddress, password);
                    if (mPreselectResponse != null && mPreselectResponse.CallState != CallStateEnum.Finished)
                    {
                        return new ModbusResponseWithData<ushort[]>(mPreselectResponse, null);
                    }
                }

                // A positive ModbusAddress replaces mSlaveId, truncated to a byte. The 1-based
                // register is shifted down, so register 40 is sent as 39.
                var request = new ReadHoldingRegistersRequest(
                    startAddress.ModbusAddress > 0 ? (Byte)startAddress.ModbusAddress : mSlaveId,
                    mResponseTimeout,
                    (ushort)(startAddress.RegisterAddress - 1),
                    startAddress.Count);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }

            // If the call has not finished, return only the call state. Else return also the data.
            if (response.CallState != CallStateEnum.Finished)
            {
                return new ModbusResponseWithData<ushort[]>(response, null);
            }
            else
            {
                return (IModbusResponseWithData<ushort[]>)response;
            }
        }

        /// <summary>
        /// Explicit interface implementation, callable only through IPAC4200CustomMaster. A
        /// startAddress of 0 becomes 65535 after the subtraction and UInt16 cast.
        /// </summary>
        IModbusResponse IPAC4200CustomMaster.WriteSingleRegisterWithPassword(UInt16 startAddress, UInt16 value, UInt16 password)
        {
            if (mStopCommunication)
            {
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                PAC4200WriteSingleRegPasswordRequest request = new PAC4200WriteSingleRegPasswordRequest(mSlaveId, mResponseTimeout, (UInt16)(startAddress - 1), value, password);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }
            return response;
        }

        /// <summary>
        /// Identical to the write above except for a response timeout of 0.
        /// </summary>
        IModbusResponse IPAC4200CustomMaster.WriteSingleRegisterWithPasswordNoResponse(UInt16 startAddress, UInt16 value, UInt16 password)
        {
            if (mStopCommunication)
            {
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                PAC4200WriteSingleRegPasswordRequest request = new PAC4200WriteSingleRegPasswordRequest(mSlaveId, 0, (UInt16)(startAddress - 1), value, password);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }
            return response;
        }

        /// <summary>
        /// More than 122 values makes the request constructor throw inside the lock, before
        /// anything is sent.
        /// </summary>
        public IModbusResponse WriteMultipleRegistersWithPassword(UInt16 startAddress, UInt16[] values, UInt16 password)
        {
            if (mStopCommunication)
            {
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                PAC4200WriteMultiRegsPasswordRequest request = new PAC4200WriteMultiRegsPasswordRequest(mSlaveId, mResponseTimeout, (UInt16)(startAddress - 1), values, password);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }
            return response;
        }

        /// <summary>
        /// A response timeout of 0 sets noResponse on the multi-register request.
        /// </summary>
        public IModbusResponse WriteMultipleRegistersWithPasswordNoResponse(UInt16 startAddress, UInt16[] values, UInt16 password)
        {
            if (mStopCommunication)
            {
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                PAC4200WriteMultiRegsPasswordRequest request = new PAC4200WriteMultiRegsPasswordRequest(mSlaveId, 0, (UInt16)(startAddress - 1), values, password);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }
            return response;
        }


        /// <summary>
        /// Counter request bounded by a start id and an end id; the overload below uses an entry
        /// count instead.
        /// </summary>
        public IModbusResponseWithData<IList<byte[]>> DailyWorkCounters(ulong dataID, ulong tarifStartID, ulong tarifEndID)
        {
            IModbusResponse response;
            if (mStopCommunication)
            {
                response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<IList<byte[]>>(response, null);
            }

            lock (mTransportLock)
            {
                PAC4200DailyWorkCounters request = new PAC4200DailyWorkCounters(mSlaveId, mResponseTimeout, dataID, tarifStartID, tarifEndID);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }

            // If the call has not finished, return only the call state. Else return also the data.
            if (response.CallState != CallStateEnum.Finished)
            {
                return new ModbusResponseWithData<IList<byte[]>>(response, null);
            }
            else
            {
                return (IModbusResponseWithData<IList<byte[]>>)response;
            }

        }

        /// <summary>
        /// Same as the overload above with numberOfEntries in place of the end id.
        /// </summary>
        public IModbusResponseWithData<IList<byte[]>> DailyWorkCounters(ulong dataID, ulong tarifStartID, int numberOfEntries)
        {
            IModbusResponse response;
            if (mStopCommunication)
            {
                response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<IList<byte[]>>(response, null);
            }

            lock (mTransportLock)
            {
                PAC4200DailyWorkCounters request = new PAC4200DailyWorkCounters(mSlaveId, mResponseTimeout, dataID, tarifStartID, numberOfEntries);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }

            // If the call has not finished, return only the call state. Else return also the data.
            if (response.CallState != CallStateEnum.Finished)
            {
                return new ModbusResponseWithData<IList<byte[]>>(response, null);
            }
            else
            {
                return (IModbusResponseWithData<IList<byte[]>>)response;
            }

        }

        /// <summary>
        /// Runs with mTransportLock held by the caller. The preselector address is written as is,
        /// with no one-down shift.
        /// </summary>
        private void SendPreselectCommandWithPassword(IAddress startAddress, UInt16 password)
        {
            // 0xFFFF and 0 both mean no preselect, so nothing is sent and mPreselectResponse keeps
            // the null set by the caller.
            if (startAddress.PreSelectorAddress != 0xFFFF && startAddress.PreSelectorAddress != 0)
            {
                var request = new PAC4200WriteSingleRegPasswordRequest(
                    startAddress.ModbusAddress > 0 ? (Byte)startAddress.ModbusAddress : mSlaveId,
                    mResponseTimeout,
                    startAddress.PreSelectorAddress,
                    startAddress.PreSelectorId,
                    password);

                // The outcome of the preselect is kept, so the caller skips the following read if
                // this write failed or timed out.
                IAsyncResult ar = mTransport.BeginRequest(request, null);
                mPreselectResponse = mTransport.EndRequest(ar);
            }
        }
    }
}
