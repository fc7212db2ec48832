/*
 * Turns each ICommunicationMaster call into one or more Modbus requests sent through a shared
 * IModbusTransport. Every operation first checks the stop flag and, if it is set, returns a
 * StoppedByUser response without touching the transport. Otherwise the request is sent with a
 * BeginRequest/EndRequest pair held under mTransportLock, and a Finished response is cast to its
 * typed data form, while any other state is wrapped with null data. Register writes, read-write
 * and data log paging are delegated to ModbusHelper, which is built on the same transport. File
 * reads and writes run as device-side transactions: an init request returns a transaction id, the
 * data moves in 240-byte chunks, and a terminate request ends the transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Protocols.Modbus.Tcp
{
    /// <summary>
    ///     Implementation of a Tcp Modbus Master
    /// </summary>
    public class ModbusTcpMaster : ICommunicationMaster, IDisposable
    {
        /// <summary>
        /// Chunk size for file transfers. The chunk count is the ceiling of size / 240; for
        /// example, 500 bytes gives 2 full chunks plus a 20-byte chunk, so 3 requests.
        /// </summary>
        private const ushort MAX_MODBUS_PAYLOAD_LENGTH = 240;

        /// <summary>
        /// Guards Dispose so the transport is disposed at most once.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Serializes every request/response pair on the transport. File transfers take the lock
        /// per chunk, not for the whole transaction, so requests from other callers can run between
        /// chunks.
        /// </summary>
        protected object mTransportLock = new object();
        /// <summary>
        /// Default unit id. Per-address requests use it when the address's ModbusAddress is not
        /// positive. File, data log, identification and report-slave-id requests always use it.
        /// </summary>
        protected byte mSlaveId;
        protected IModbusTransport mTransport;
        /// <summary>
        /// Set by StopCommunication and cleared by ResumeCommunication. It is only checked before a
        /// request is sent, so a request already in progress is not interrupted. ReadFile also
        /// checks it between chunks, but WriteFile does not.
        /// </summary>
        protected bool mStopCommunication;

        /// <summary>
        /// Shares this master's transport. It performs the register writes, the read-write request
        /// and data log paging, and it holds the acknowledge settings exposed below.
        /// </summary>
        protected ModbusHelper mModbusHelper;

        /// <summary>
        /// Pure pass-through to the helper, so the value lives there and not in this class.
        /// </summary>
        public ushort AcknowledgeRegisterAddress
        {
            get { return mModbusHelper.AcknowledgeRegisterAddress; }
            set { 
                    mModbusHelper.AcknowledgeRegisterAddress = value;
            }
        }

        /// <summary>
        /// Also forwarded to the helper with no local storage.
        /// </summary>
        public ushort AcknowledgeStatusIndex
        {
            get { return mModbusHelper.AcknowledgeStatusIndex; }
            set { mModbusHelper.AcknowledgeStatusIndex = value; }
        }

        protected int mWaitAfterBusyState = 1000;
        /// <summary>
        /// Timeout value passed into most requests. It can be changed through
        /// ICommunicationMaster.ResponseTimeout, while the NoResponse coil write passes 0 instead.
        /// </summary>
        protected int mResponseTimeout = 4000;

        /// <summary>
        /// The helper receives the same transport instance, so requests it sends while a caller
        /// holds mTransportLock are covered by that lock.
        /// </summary>
        public ModbusTcpMaster(byte slaveId, IModbusTransport transport)
        {
            mSlaveId = slaveId;
            mTransport = transport;
            mModbusHelper = new ModbusHelper(transport, this);
        }

        IModbusTransport ICommunicationMaster.Transport
        {
            get { return mTransport; }
        }

        int ICommunicationMaster.ResponseTimeout
        {
            get { return mResponseTimeout; }
            set { mResponseTimeout = value; }
        }

        byte ICommunicationMaster.SlaveId
        {
            get { return mSlaveId; }
            set { mSlaveId = value; }
        }

        bool ICommunicationMaster.IsStopped
        {
            get { return mStopCommunication; }
        }

        /// <summary>
        /// Write, ProtectedWrite and the parameter set changes share one writer, which is given the
        /// command type. Any other request type yields null.
        /// </summary>
        ICommandExecutor ICommunicationMaster.GetExecutor(RequestTypeEnum commandType, DeviceAction deviceAction, IEnumerable<IAddress> data)
        {
            // Executors are built only from the device action and addresses; none of them receives
            // this master. Read gets a reader, and SingleWrite gets its own executor without the
            // command type.
            switch (commandType)
            {
                case RequestTypeEnum.Read:
                    return CreateReader(data, deviceAction);
                case RequestTypeEnum.Write:
                case RequestTypeEnum.ProtectedWrite:
                case RequestTypeEnum.ChangeSmallParameterSet:
                case RequestTypeEnum.ChangeLargeParameterSet:
                    return CreateWriter(deviceAction, data, commandType);
                case RequestTypeEnum.SingleWrite:
                    return CreateSingleWriter(deviceAction, data);
                default:
                    return null;
            }
        }

        void ICommunicationMaster.StopCommunication()
        {
            mStopCommunication = true;
        }

        void ICommunicationMaster.ResumeCommunication()
        {
            mStopCommunication = false;
        }

        IModbusResponseWithData<IList<byte[]>> ICommunicationMaster.ReadDeviceIdentification(byte objectID, byte category)
        {
            // When stopped, no request is sent and the caller gets StoppedByUser with null data.
            // The other operations follow the same rule.
            if (mStopCommunication)
            {
                var res = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<IList<byte[]>>(res, null);
            }

            IModbusResponse response;
            lock (mTransportLock)
            {
                // Always addressed to mSlaveId; the parameters select the identification object
                // and category.
                var result = mTransport.BeginRequest(new ReadDeviceIdentificationRequest(mSlaveId, mResponseTimeout, objectID, category), null);
                response = mTransport.EndRequest(result);
            }
            // The cast relies on the transport returning a typed response when the call finished.
            // For any other state, the original response is wrapped so its CallState reaches the
            // caller with null data.
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<IList<byte[]>>) response;
            }
            return new ModbusResponseWithData<IList<byte[]>>(response, null);
        }

        IModbusResponseWithData<bool[]> ICommunicationMaster.ReadCoils(IAddress startAddress)
        {
            if (mStopCommunication)
            {
                var res = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<bool[]>(res, null);
            }

            IModbusResponse response;
            lock (mTransportLock)
            {
                // A positive ModbusAddress on the address overrides mSlaveId as the unit id. The
                // one-based RegisterAddress is turned into a zero-based protocol address; for
                // example, register 1 is sent as 0.
                var result =
                    mTransport.BeginRequest(
                        new ReadCoilsRequest(startAddress.ModbusAddress > 0 ? (byte) startAddress.ModbusAddress : mSlaveId, mResponseTimeout, (ushort) (startAddress.RegisterAddress - 1), startAddress.Count), null);
                response = mTransport.EndRequest(result);
            }
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<bool[]>) response;
            }
            return new ModbusResponseWithData<bool[]>(response, null);
        }

        IModbusResponseWithData<bool[]> ICommunicationMaster.ReadDiscreteInputs(IAddress startAddress)
        {
            if (mStopCommunication)
            {
                var res = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<bool[]>(res, null);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                // Same unit-id choice and one-based to zero-based address conversion as ReadCoils.
                var result = mTransport.BeginRequest(new ReadDiscreteInputsRequest(
                    startAddress.ModbusAddress > 0 ? (byte)startAddress.ModbusAddress : mSlaveId, mResponseTimeout,
                    (ushort)(startAddress.RegisterAddress - 1), startAddress.Count), null);
                response = mTransport.EndRequest(result);
            }
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<bool[]>)response;
            }
            return new ModbusResponseWithData<bool[]>(response, null);
        }

        IModbusResponseWithData<ushort[]> ICommunicationMaster.ReadHoldingRegisters(IAddress startAddress)
        {
            if (mStopCommunication)
            {
                var res = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<ushort[]>(res, null);
            }

            IModbusResponse response;
            lock (mTransportLock)
            {
                // The selector write is sent inside the same lock as the read, so no other
                // caller's request can land between preselect and read. Its response is not
                // checked, and the read is sent even if the preselect failed.
                if (startAddress is ICompound)
                {
                    // Preselect registers from the compound address
                    SendPreselectCommand(startAddress);
                }
                var result = mTransport.BeginRequest(
                    new ReadHoldingRegistersRequest(
                        startAddress.ModbusAddress > 0 ? (byte) startAddress.ModbusAddress : mSlaveId, mResponseTimeout,
                        (ushort) (startAddress.RegisterAddress - 1), startAddress.Count), null);
                response = mTransport.EndRequest(result);
            }
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<ushort[]>) response;
            }
            return new ModbusResponseWithData<ushort[]>(response, null);
        }

        /// <summary>
        /// Public rather than an explicit interface member. It sends the read-file-record request
        /// with the code parameter from the address's SupportedModbusFunctions, after an optional
        /// compound preselect like the register reads.
        /// </summary>
        public IModbusResponseWithData<ushort[]> ReadFileRecord(IAddress startAddress)
        {
            if (mStopCommunication)
            {
                var res = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<ushort[]>(res, null);
            }

            IModbusResponse response;
            lock (mTransportLock)
            {
                if (startAddress is ICompound)
                {
                    // Preselect registers from the compound address
                    SendPreselectCommand(startAddress);
                }
                // Fully qualified because the class name equals this method's name.
                var result = mTransport.BeginRequest(
                    new Modbus.Functions.ReadFileRecord(
                        startAddress.ModbusAddress > 0 ? (byte) startAddress.ModbusAddress : mSlaveId, mResponseTimeout, startAddress.SupportedModbusFunctions.ModbusCodeParameter,
                        (ushort) (startAddress.RegisterAddress - 1), startAddress.Count), null);
                response = mTransport.EndRequest(result);
            }
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<ushort[]>)response;
            }
            return new ModbusResponseWithData<ushort[]>(response, null);
        }

        IModbusResponseWithData<ushort[]> ICommunicationMaster.ReadInputRegisters(IAddress startAddress)
        {
            if (mStopCommunication)
            {
                var res = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<ushort[]>(res, null);
            }

            IModbusResponse response;
            lock (mTransportLock)
            {
                // Preselect and read again share one lock hold, as in ReadHoldingRegisters.
                if (startAddress is ICompound)
                {
                    // Preselect registers from the compound address
                    SendPreselectCommand(startAddress);
                }
                var result = mTransport.BeginRequest(
                    new ReadInputRegistersRequest(startAddress.ModbusAddress > 0 ? (byte) startAddress.ModbusAddress : mSlaveId, mResponseTimeout,
                        (ushort) (startAddress.RegisterAddress - 1), startAddress.Count), null);
                response = mTransport.EndRequest(result);
            }
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<ushort[]>) response;
            }
            return new ModbusResponseWithData<ushort[]>(response, null);
        }

        /// <summary>
        /// Reads a whole file in chunks inside one device transaction. The callback sees each chunk
        /// index and the chunk total, and it can abort the transfer by returning false.
        /// </summary>
        IModbusResponseWithData<byte[]> ICommunicationMaster.ReadFile(SystemFileFileId fileId, Func<uint, uint, bool> callback)
        {
            if (mStopCommunication)
            {
                var res = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<byte[]>(res, null);
            }

            IModbusResponse response;
            InitReadFileRequest.Result partOneResult;
            ushort transactionId;
            IEnumerable<byte> fileContent = new byte[]{};

            lock (mTransportLock)
            {
                // The init request opens the transaction; its result supplies the file size and
                // the transaction id.
                var result = mTransport.BeginRequest(new InitReadFileRequest(mSlaveId, mResponseTimeout, fileId), null);
                response = mTransport.EndRequest(result);
            }

            // If init fails, no transaction was opened, so the method returns before the
            // try/finally and no terminate is sent.
            if (response.CallState != CallStateEnum.Finished) return new ModbusResponseWithData<byte[]>(response, null);
            
            partOneResult = new InitReadFileRequest.Result(response);
            transactionId = partOneResult.TransactionId;
            try
            {
                // Ceiling division into 240-byte chunks. A size of 0 gives no chunk requests, and
                // the result is then the init response with an empty array.
                var length = partOneResult.FileSize/MAX_MODBUS_PAYLOAD_LENGTH;
                if (partOneResult.FileSize%MAX_MODBUS_PAYLOAD_LENGTH != 0)
                {
                    length = length + 1;
                }

                for (uint i = 0; i < length; i++)
                {
                    // Stopping between chunks returns StoppedByUser; the finally block still
                    // terminates the transaction.
                    if (mStopCommunication)
                    {
                        var res = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                        return new ModbusResponseWithData<byte[]>(res, null);
                    }

                    lock (mTransportLock)
                    {
                        var result = mTransport.BeginRequest(new ReadFileRequest(mSlaveId, mResponseTimeout,
                            transactionId, i), null);
                        response = mTransport.EndRequest(result);
                    }

                    if (response.CallState != CallStateEnum.Finished)
                        return new ModbusResponseWithData<byte[]>(response, null);
                    // Concat only chains the payloads; the bytes are copied into one array at the
                    // final ToArray.
                    fileContent = fileContent.Concat(new ReadFileRequest.Result(response).Payload);
                    // A false return aborts the transfer and yields the last chunk's response with
                    // null data instead of the partial content.
                    if (callback != null && !callback(i, length))
                    {
                        return new ModbusResponseWithData<byte[]>(response, null);
                    }
                }
            }
            finally
            {
                // Runs on every exit after a successful init, including stop, chunk failure,
                // callback abort and exceptions. Its response is ignored, so it never changes the
                // value returned.
                lock (mTransportLock)
                {
                    var result =
                        mTransport.BeginRequest(
                            new TerminateFileTransactionRequest(mSlaveId, mResponseTimeout, transactionId), null);
                    mTransport.EndRequest(result);
                }
            }

            // Success pairs the last chunk's response with all the collected bytes.
            return new ModbusResponseWithData<byte[]>(response, fileContent.ToArray());
        }

        IModbusResponseWithData<IEnumerable<byte[]>> ICommunicationMaster.ReadDataLog(DataLogId id, uint startOid, uint endOid, int slot, Func<byte[], double, bool> processRecord)
        {
            if (mStopCommunication)
            {
                var res = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<IEnumerable<byte[]>>(res, null);
            }

            // The helper drives the paging and calls this lambda with the next start OID. Each
            // page is one request, taken under the lock separately, with the fixed last argument
            // 255.
            return mModbusHelper.ReadDataLog(startOid, endOid, processRecord, (currentStartOid, progress) =>
            {
                lock (mTransportLock)
                {
                    var result = mTransport.BeginRequest(new ReadDataLogRequest(mSlaveId, mResponseTimeout,
                     id.ToByte(), currentStartOid, 255), null);
                    return mTransport.EndRequest(result);
                }
            });
        }

        IModbusResponse ICommunicationMaster.WriteSingleCoil(IAddress address, ActionCommand command)
        {
            if (mStopCommunication)
            {
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                // The command becomes the coil state via ToBool, and the address is converted to
                // zero-based.
                var result =
                    mTransport.BeginRequest(
                        new WriteSingleCoilRequest(address.ModbusAddress > 0 ? (byte) address.ModbusAddress : mSlaveId, mResponseTimeout,
                            (ushort) (address.RegisterAddress - 1),
                            command.ToBool()), null);
                response = mTransport.EndRequest(result);
            }
            return response;
        }

        IModbusResponse ICommunicationMaster.WriteSingleCoilNoResponse(IAddress address, ActionCommand command)
        {
            if (mStopCommunication)
            {
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                var result =
                    mTransport.BeginRequest(
                        new WriteSingleCoilRequest(address.ModbusAddress > 0 ? (byte)address.ModbusAddress : mSlaveId, 0,
                            (ushort)(address.RegisterAddress - 1),
                            command.ToBool()), null);
                response = mTransport.EndRequest(result);
            }
            return response;
        }

        IModbusResponse ICommunicationMaster.WriteSingleRegister(IAddress address, ActionCommand command)
        {
            if (mStopCommunication)
            {
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                // The helper builds and sends the request itself; the lock here keeps its exchange
                // from interleaving with other callers.
                mModbusHelper.WriteSingle(address, command, out response);
            }
            return response;
        }

        IModbusResponse ICommunicationMaster.WriteSingleRegisterNoResponse(IAddress address, ActionCommand command)
        {
            if (mStopCommunication)
            {
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                mModbusHelper.WriteSingleNoResponse(address, command, out response);
            }
            return response;
        }


        IModbusResponse ICommunicationMaster.WriteMultipleCoils(IAddress startAddress, ActionCommand command)
        {
            // Coil block writes throw instead of returning a response state, so callers must avoid
            // these two members.
            throw new NotSupportedException();
        }

        IModbusResponse ICommunicationMaster.WriteMultipleCoilsNoResponse(IAddress startAddress, ActionCommand command)
        {
            throw new NotSupportedException();
        }

        IModbusResponse ICommunicationMaster.WriteMultipleRegisters(IAddress startAddress, ActionCommand command)
        {
            if (mStopCommunication)
            {
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                mModbusHelper.WriteMulti(startAddress, command, out response);
            }
            return response;
        }

        IModbusResponse ICommunicationMaster.WriteMultipleRegistersNoResponse(IAddress startAddress, ActionCommand command)
        {
            if (mStopCommunication)
            {
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                mModbusHelper.WriteMultiNoResponse(startAddress, command, out response);
            }
            return response;
        }

        IModbusResponse ICommunicationMaster.ReadWriteMultipleRegisters(IAddress writeAddress, IAddress readAddress, ushort[] datatoWrite)
        {
            if (mStopCommunication)
            {
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                // The helper performs the combined write and read on the given addresses.
                mModbusHelper.ReadWriteMultipleRegisters(writeAddress, readAddress, datatoWrite, out response);
            }
            // Declared as a plain IModbusResponse, but a finished call returns the typed ushort[]
            // response, so callers may cast to read the registers.
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<ushort[]>)response;
            }
            return new ModbusResponseWithData<ushort[]>(response, null);
        }

        /// <summary>
        /// Uploads a command's bytes as a file in one device transaction. The terminate request is
        /// sent explicitly on each exit after init succeeds, rather than from a finally block as in
        /// ReadFile.
        /// </summary>
        IModbusResponse ICommunicationMaster.WriteFile(SystemFileFileId fileId, ActionCommand command, Func<uint, uint, bool> callback)
        {
            if (mStopCommunication)
            {
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);
            }

            IModbusResponse response;
            // Serialized once; its total length is announced in the init request and then sliced
            // into chunks.
            var bytes = command.ToBytes();
            ushort transactionId;

            lock (mTransportLock)
            {
                var result =
                    mTransport.BeginRequest(
                        new InitWriteFileRequest(mSlaveId, mResponseTimeout, fileId, (uint) bytes.Length), null);
                response = mTransport.EndRequest(result);
            }

            // Init failure opens no transaction, so no terminate is sent.
            if (response.CallState != CallStateEnum.Finished) return new ModbusResponseWithData<byte[]>(response, null);

            // The last two bytes of the init result form a big-endian id. For a 6-byte result [a b
            // c d e f], Skip(4) gives [e f] and Reverse gives [f e]. On a little-endian machine,
            // BitConverter then reads e*256+f.
            transactionId = BitConverter.ToUInt16(((IModbusResponseWithData<byte[]>) response).Result.Skip(4).Reverse().ToArray(),0);
            // Ceiling division again; for example, 500 bytes gives 2 chunks plus 1 for the
            // remainder, so 3.
            var length = (ushort) (bytes.Length/MAX_MODBUS_PAYLOAD_LENGTH);
            if (bytes.Length%MAX_MODBUS_PAYLOAD_LENGTH != 0)
            {
                length++;
            }

            for (uint i = 0; i < length; i++)
            {
                // Full chunks are 240 bytes and the last partial chunk takes the remainder. For
                // 500 bytes and i = 2, 3*240 = 720 > 500, so the size is 500 % 240 = 20. For 480
                // bytes, the chunk at i = 1 has 480 <= 480, so it is 240 and a zero size never
                // occurs.
                var size = ((i + 1) * MAX_MODBUS_PAYLOAD_LENGTH <= bytes.Length)
                    ? MAX_MODBUS_PAYLOAD_LENGTH
                    : bytes.Length%MAX_MODBUS_PAYLOAD_LENGTH;

                var payload = new byte[size];
                Array.Copy(bytes, (i*MAX_MODBUS_PAYLOAD_LENGTH), payload, 0, size);

                lock (mTransportLock)
                {
                    // Each chunk is resent with the same index and payload until it finishes or
                    // about 10000 passes in total. SleepWithMessageQueue waits between attempts
                    // and returns the updated timeout. The lock is held through all retries, so
                    // other callers block for that time.
                    var timeout = new TimeoutInMs(10000);
                    do
                    {
                        var result = mTransport.BeginRequest(new WriteFileRequest(mSlaveId, mResponseTimeout,
                            transactionId, i, payload),
                            null);
                        response = mTransport.EndRequest(result);

                        if (response.CallState == CallStateEnum.Finished)
                            break;
                    } while (!(timeout = timeout.SleepWithMessageQueue()).IsElapsed);
                }

                // The last attempt's failure is returned after the transaction is terminated.
                if (response.CallState != CallStateEnum.Finished)
                {
                    SendTerminateFileTransaction(transactionId);
                    return new ModbusResponseWithData<byte[]>(response, null);
                }

                // An abort by the callback terminates the transaction and returns the finished
                // chunk response with null data.
                if (callback != null && !callback(i, length))
                {
                    SendTerminateFileTransaction(transactionId);
                    return new ModbusResponseWithData<byte[]>(response, null);
                }
            }

            // This terminate is reached only after all chunks were written. If it fails, that failure
            // is returned instead of the last chunk's response.
            lock (mTransportLock)
            {
                // Sent only after every chunk was written.
                var result =
                    mTransport.BeginRequest(
                        new TerminateFileTransactionRequest(mSlaveId, mResponseTimeout,
                            transactionId),
                        null);
                response = mTransport.EndRequest(result);
            }
            if (response.CallState != CallStateEnum.Finished)
                return new ModbusResponseWithData<byte[]>(response, null);

            // On success the caller receives the terminate response, not a chunk response.
            return response;
        }

        IModbusResponseWithData<byte[]> ICommunicationMaster.ReportSlaveID()
        {
            // Unlike the other reads, both non-success paths carry an empty array instead of null
            // data.
            if (mStopCommunication)
            {
                var res = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<byte[]>(res, new byte[] { });
            }

            IModbusResponse response;
            lock (mTransportLock)
            {
                var result = mTransport.BeginRequest(
                    new ReportSlaveIdRequest(mSlaveId, mResponseTimeout), null);
                response = mTransport.EndRequest(result);
            }
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<byte[]>)response;
            }
            return new ModbusResponseWithData<byte[]>(response, new byte[] { });
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Finalization is suppressed because the transport was already released here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag makes repeated calls do nothing. With disposing false, the transport is only
        /// dropped, not disposed.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing && mTransport != null)
                {
                    mTransport.Dispose();
                }

                // After this, mTransport is null for every later operation.
                mTransport = null;

                disposed = true;
            }
        }

        #endregion

        /// <summary>
        ///     Creates a Single Writer
        /// </summary>
        /// <param name="deviceAction">Action Class</param>
        /// <param name="data">Information for address/command/mask</param>
        /// <returns></returns>
        private static ICommandExecutor CreateSingleWriter(DeviceAction deviceAction, IEnumerable<IAddress> data)
        {
            // Static because the executor needs nothing from this master.
            return new ModbusSingleWriteExecutor(deviceAction, data);
        }

        /// <summary>
        ///     Creates a Modbus Writer
        /// </summary>
        /// <param name="deviceAction">Action Class</param>
        /// <param name="data">Information for address/command/mask</param>
        /// <param name="commandType">Type of Command</param>
        /// <returns></returns>
        private ICommandExecutor CreateWriter(DeviceAction deviceAction, IEnumerable<IAddress> data, RequestTypeEnum commandType)
        {
            return new ModbusWriteExecutor(deviceAction, data, commandType);
        }

        /// <summary>
        ///     Creates a Modbus Reader
        /// </summary>
        /// <param name="data">Information for address/command/mask</param>
        /// <param name="deviceAction">Action Class</param>
        /// <returns></returns>
        private ICommandExecutor CreateReader(IEnumerable<IAddress> data, DeviceAction deviceAction)
        {
            return new ModbusReadExecutor(data, deviceAction);
        }

        /// <summary>
        /// Sends the command that preselect's the compound register
        /// </summary>
        /// <param name="startAddress">Compound address to preselect from</param>
        private void SendPreselectCommand(IAddress startAddress)
        {
            // The cast relies on the caller having checked for ICompound, as the register reads
            // do.
            var compoundAddress = (ICompound) startAddress;
            // A selector address of 0 or ushort.MaxValue means no preselect is sent.
            if (compoundAddress.SelectorAddress == ushort.MaxValue || compoundAddress.SelectorAddress == 0) return;

            // Writes SelectorId to SelectorAddress as given, without the minus-one conversion
            // applied to RegisterAddress. No lock is taken here, so callers must already hold
            // mTransportLock, as the register reads do.
            var result = mTransport.BeginRequest(
                new WriteSingleRegisterRequest(
                    startAddress.ModbusAddress > 0 ? (byte) startAddress.ModbusAddress : mSlaveId, mResponseTimeout,
                    compoundAddress.SelectorAddress, compoundAddress.SelectorId), null);
            mTransport.EndRequest(result);
        }

        /// <summary>
        /// Ends a device-side file transaction. The response is not inspected.
        /// </summary>
        /// <param name="transactionId">Transaction to terminate</param>
        private void SendTerminateFileTransaction(ushort transactionId)
        {
            // Takes the lock itself, so WriteFile calls it after releasing its chunk lock.
            lock (mTransportLock)
            {
                var result = mTransport.BeginRequest(
                    new TerminateFileTransactionRequest(mSlaveId, mResponseTimeout, transactionId), null);
                mTransport.EndRequest(result);
            }
        }
    }
}
