/*
 * Adds PAC4200-specific Modbus calls on top of the serial master: waveform reads, event and
 * load-profile memory reads, daily work counters, password-protected register writes, and
 * holding-register reads that may first write a preselect value. Every public call has the same
 * shape. If mStopCommunication is set it returns StoppedByUser with no data; otherwise it builds
 * one request, runs it through mTransport while holding mTransportLock, and hands back the result.
 * Typed read results are passed through only when the call state is Finished; any other state is
 * wrapped with null data. The preselect helper leaves its outcome in mPreselectResponse, and the
 * holding-register read checks it before reading.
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

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus
{
    public class PAC4200ModbusSerialMaster : ModbusSerialMaster, IPAC4200CustomMaster
    {

        /// <summary>
        /// Outcome of the most recent preselect write, or null when none was sent. It is written
        /// and read only while mTransportLock is held, so one caller cannot pick up another
        /// caller's preselect result.
        /// </summary>
        private IModbusResponse mPreselectResponse;

        public PAC4200ModbusSerialMaster(byte slaveId,IModbusTransport transport) :base(slaveId, transport)
        {
        }

        /// <summary>
        /// Sends the caller's frame bytes inside a PAC4200WaveFormRequest. BeginRequest is followed
        /// at once by EndRequest, so the call blocks until the transport finishes, times out or
        /// fails.
        /// </summary>
        public IModbusResponseWithData<short[]> ReadWaveForm(byte[] frame)
        {
            IModbusResponse response;
            // The stop flag is checked before the lock is taken, so a stopped master answers
            // StoppedByUser without touching the transport.
            if (mStopCommunication)
            {
                response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<short[]>(response, null);
            }

            // Holding the lock keeps this request and its reply from interleaving with any other
            // request on the shared transport.
            lock (mTransportLock)
            {
                var request = new PAC4200WaveFormRequest(mSlaveId, mResponseTimeout, frame);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }
            // Only a Finished response is cast to the typed interface. The cast relies on the
            // transport returning the request's typed response in that state. Timeout, corrupted
            // data or an exception reply are wrapped with null data instead.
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
        /// Asks for numberOfRecords event-memory records of objectId; a finished reply carries its
        /// data as a list of byte arrays.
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
                var request = new PAC4200EventMemoryRequest(mSlaveId, mResponseTimeout, objectId, numberOfRecords);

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
        /// Same flow as ReadEventMemory, with dataIdentifier passed to the request as well.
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
                var request = new PAC4200LoadProfileMemoryRequest(mSlaveId, mResponseTimeout, objectId, numberOfRecords, dataIdentifier);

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
        /// Reads startAddress.Count holding registers. For a compound address, the selector write
        /// and the read run under one lock hold, so no other request reaches the device between
        /// them.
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
                // Only ICompound addresses get a preselect attempt; plain addresses go straight to
                // the read.
                if (startAddress is ICompound)
                {
                    this.SendPreselectCommandWithPassword(startAddress, password);
                    // A null response means the selector address was 0 or 0xFFFF and nothing was
                    // sent, so the read goes ahead.
                    if (mPreselectResponse != null && mPreselectResponse.CallState != CallStateEnum.Finished)
                    {
                        return new ModbusResponseWithData<ushort[]>(mPreselectResponse, null);
                    }
                }
                // A positive ModbusAddress overrides the master's slave id; the byte cast keeps
                // only the low byte of larger values. The register address is 1-based and shifted
                // down by one, so register 1 goes out as 0.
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
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IPAC4200CustomMaster reference. startAddress is 1-based: 1 is sent as 0, and 0 wraps to
        /// 65535 through the UInt16 cast.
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
                var request = new PAC4200WriteSingleRegPasswordRequest(mSlaveId, mResponseTimeout, (UInt16)(startAddress - 1), value, password);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }
            return response;
        }

        /// <summary>
        /// Differs from WriteSingleRegisterWithPassword only in passing a response timeout of 0
        /// instead of mResponseTimeout.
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
                var request = new PAC4200WriteSingleRegPasswordRequest(mSlaveId, 0, (UInt16)(startAddress - 1), value, password);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }
            return response;
        }

        /// <summary>
        /// The request constructor throws ArgumentOutOfRangeException for more than 122 values. The
        /// exception leaves the lock before any transport call is made.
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
                var request = new PAC4200WriteMultiRegsPasswordRequest(mSlaveId, mResponseTimeout, (UInt16)(startAddress - 1), values, password);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }
            return response;
        }

        /// <summary>
        /// The timeout of 0 sets the request's noResponse flag in
        /// PAC4200WriteMultiRegsPasswordRequest.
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
                var request = new PAC4200WriteMultiRegsPasswordRequest(mSlaveId, 0, (UInt16)(startAddress - 1), values, password);

                IAsyncResult ar = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(ar);
            }
            return response;
        }



        /// <summary>
        /// Bounds the counter request by a start id and an end id; the overload below takes a start
        /// id and an entry count instead.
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
                var request = new PAC4200DailyWorkCounters(mSlaveId, mResponseTimeout, dataID, tarifStartID, tarifEndID);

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
        /// Identical to the overload above except that numberOfEntries replaces the end id.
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
                var request = new PAC4200DailyWorkCounters(mSlaveId, mResponseTimeout, dataID, tarifStartID, numberOfEntries);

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
        /// Writes compound.SelectorId to compound.SelectorAddress with the password, addressed to
        /// the same slave as the read that follows. The selector address is sent as is, without the
        /// one-down shift the register writes apply. It takes no lock itself and is called with
        /// mTransportLock already held.
        /// </summary>
        private void SendPreselectCommandWithPassword(IAddress startAddress, UInt16 password)
        {
            var compound = (ICompound)startAddress;
            // Reset first, so a result left by an earlier call never counts when this call sends
            // nothing.
            mPreselectResponse = null;
            // Both 0xFFFF and 0 mean no preselect; the field then stays null and the caller reads
            // directly.
            if (compound.SelectorAddress != 0xFFFF && compound.SelectorAddress != 0)
            {
                var request = new PAC4200WriteSingleRegPasswordRequest(
                    startAddress.ModbusAddress > 0 ? (Byte)startAddress.ModbusAddress : mSlaveId,
                    mResponseTimeout,
                    compound.SelectorAddress,
                    compound.SelectorId,
                    password);

                // The preselect result is kept so the caller skips the read when it does not
                // finish.
                IAsyncResult ar = mTransport.BeginRequest(request, null);
                mPreselectResponse = mTransport.EndRequest(ar);
            }
        }
    }
}
