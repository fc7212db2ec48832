/*
 * Acts as a Modbus serial master for one slave. Each operation checks a shared stop flag, builds
 * one request object and runs it on the shared transport as a BeginRequest/EndRequest pair inside
 * a lock on mTransportLock, so only one request is in flight at a time. A finished call returns
 * the transport's typed response; other outcomes are wrapped with default or null data. Register
 * reads and device identification retry up to MaxRetryNumber times, and compound addresses first
 * get a selector register write under the same lock. File reads and writes run as a transaction:
 * an init request yields a transaction id, data moves in 240-byte chunks, and a terminate request
 * closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Utils;
using DeviceAction = Siemens.Automation.PMC.Business.Devices.DeviceAction;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    /// <summary>
    /// This class implements the ModbusRTU/ASCII protocol suite.
    /// </summary>
    public class ModbusSerialMaster : IModbusSerialMaster, ICommunicationMaster, IDisposable
    {
        #region Fields
        /// <summary>
        /// Timeout passed into every request object. It starts from
        /// KernelSettings.Default.TimeoutForModbusRtu and can be changed through ResponseTimeout,
        /// which affects only requests built afterwards.
        /// </summary>
        protected int mResponseTimeout;
        protected IModbusTransport mTransport;
        /// <summary>
        /// Unit address put into every request. ReadFileRecord and the selector write are the
        /// exceptions: they use the address's own ModbusAddress when it is above zero.
        /// </summary>
        protected byte mSlaveId;
        bool disposed = false;
        /// <summary>
        /// Set by StopCommunication and cleared by ResumeCommunication. Operations read it before
        /// taking the lock, so a request already running is not interrupted. Retry loops and file
        /// transfers check it again before each attempt or chunk.
        /// </summary>
        protected bool mStopCommunication;
        /// <summary>
        /// Shares the transport and this master. Register writes are called through it while
        /// mTransportLock is held. Data-log paging runs through it too, but there the lock is taken
        /// only inside the request callback handed to it.
        /// </summary>
        protected ModbusHelper mModbusHelper;
        /// <summary>
        /// Number of attempts, not extra retries: with the value 4 a read is sent at most four
        /// times. The loops stop on equality with this value, so they rely on a non-negative
        /// override.
        /// </summary>
        protected virtual int MaxRetryNumber { get { return 4; } }
        /// <summary>
        /// Chunk size for file transfers: data is split into pieces of at most this many bytes. For
        /// example, 500 bytes take three chunks of 240, 240 and 20.
        /// </summary>
        private const ushort MAX_MODBUS_PAYLOAD_LENGTH = 240;

        /// <summary>
        /// Passes straight through to ModbusHelper; this class keeps no copy of its own.
        /// </summary>
        public ushort AcknowledgeRegisterAddress
        {
            get { return mModbusHelper.AcknowledgeRegisterAddress; }
            set { mModbusHelper.AcknowledgeRegisterAddress = value; }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// The helper is created last and receives both the transport and this instance.
        /// mTransportLock is already set, because field initializers run before the constructor
        /// body.
        /// </summary>
        public ModbusSerialMaster(byte slaveId, IModbusTransport transport)
        {
            mSlaveId = slaveId;
            mTransport = transport;
            mResponseTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            mModbusHelper = new ModbusHelper(transport, this);
        }

        #endregion

        #region Address Transport
        /// <summary>
        /// Guards every use of mTransport, including Dispose, so requests never overlap and the
        /// transport is not disposed while a request pair is running.
        /// </summary>
        protected object mTransportLock = new Object();

        /// <summary>
        /// Reads under the lock, so a caller waits for any request in progress and sees null after
        /// Dispose.
        /// </summary>
        public IModbusTransport Transport
        {
            get
            {
                lock (mTransportLock)
                {
                    return mTransport;
                }
            }
        }

        #endregion

        #region ResponseTimeout

        /// <summary>
        /// Gets or sets the time, in milliseconds, before a request is declared as timed out.
        /// </summary>

        public int ResponseTimeout
        {
            get { return mResponseTimeout; }
            // There is no range check, and a new value applies only to requests created after the
            // set.
            set { mResponseTimeout = value; }
        }
        #endregion

        #region ID

        public byte SlaveId
        {
            // Changing it retargets later requests; request objects already built keep the old id.
            set { mSlaveId = value; }
            get { return mSlaveId; }
        }

        #endregion

        public bool IsStopped
        {
            get { return mStopCommunication; }
        }

        /// <summary>
        /// Sends one request with no retry. A finished call returns the transport's response cast
        /// to the typed interface, so it relies on the transport producing that type. Any other
        /// state is wrapped with a data value of 0.
        /// </summary>
        public IModbusResponseWithData<byte> ReadExceptionStatus()
        {
            // A stop is reported as StoppedByUser without touching the transport.
            if (mStopCommunication)
            {
                IModbusResponse result = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<byte>(result, 0);
            }

            IModbusResponse response;
            lock (mTransportLock)
            {
                IAsyncResult asyncResult = mTransport.BeginRequest(new ReadExceptionStatusRequest(mSlaveId, mResponseTimeout), null);
                response = mTransport.EndRequest(asyncResult);
            }
            if (response.CallState == CallStateEnum.Finished)
                return (IModbusResponseWithData<byte>)response;
            return new ModbusResponseWithData<byte>(response, 0);
        }

        /// <summary>
        /// Same single-shot pattern as ReadExceptionStatus, with the sub-function code and the sent
        /// data word carried by the request. Non-finished results carry 0 as data.
        /// </summary>
        public IModbusResponseWithData<ushort> Diagnostics(DiagnosticsSubFuncCodeEnum subFunctionCode, ushort sentData)
        {
            if (mStopCommunication)
            {
                IModbusResponse result = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<ushort>(result, 0);
            }

            IModbusResponse response;
            lock (mTransportLock)
            {
                IAsyncResult asyncResult =
                    mTransport.BeginRequest(new DiagnosticsRequest(mSlaveId, mResponseTimeout, subFunctionCode, sentData), null);
                response = mTransport.EndRequest(asyncResult);
            }

            if (response.CallState == CallStateEnum.Finished)
                return (IModbusResponseWithData<ushort>)response;
            return new ModbusResponseWithData<ushort>(response, 0);
        }

        public IModbusResponseWithData<ushort> GetCommEventCounter()
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<byte[]> GetCommEventLog()
        {
            throw new NotImplementedException();
        }

        public IModbusResponse ReadWriteMultipleRegisters(IAddress writeAddress, IAddress readAddress, ushort[] datatoWrite)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Stopped or non-finished results carry an empty byte array rather than null, so callers
        /// can read its length without a null check.
        /// </summary>
        public IModbusResponseWithData<byte[]> ReportSlaveID()
        {

            if (mStopCommunication)
            {
                IModbusResponse result = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<byte[]>(result, new byte[0]);
            }
            IModbusResponse response;
            lock (mTransportLock)
            {
                IAsyncResult asyncResult =
                    mTransport.BeginRequest(new ReportSlaveIdRequest(mSlaveId, mResponseTimeout), null);
                response = mTransport.EndRequest(asyncResult);
            }

            if (response.CallState == CallStateEnum.Finished)
                return (IModbusResponseWithData<byte[]>)response;
            return new ModbusResponseWithData<byte[]>(response, new byte[0]);
        }

        #region ICommuncationMaster Members

        /// <summary>
        /// Only sets the flag; calls that already hold the lock run to their end.
        /// </summary>
        void ICommunicationMaster.StopCommunication()
        {
            mStopCommunication = true;
        }

        void ICommunicationMaster.ResumeCommunication()
        {
            mStopCommunication = false;
        }

        /// <summary>
        /// The helper fills response through its out parameter while the lock is held, so nothing
        /// else uses the transport until it returns.
        /// </summary>
        IModbusResponse ICommunicationMaster.WriteMultipleRegisters(IAddress startAddress, ActionCommand command)
        {
            if (mStopCommunication)
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);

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
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);

            IModbusResponse response;
            lock (mTransportLock)
            {
                mModbusHelper.WriteMultiNoResponse(startAddress, command, out response);
            }
            return response;
        }
        /// <summary>
        /// Single attempt with no retry. Non-finished results return null data, unlike
        /// ReadExceptionStatus, which uses a default value.
        /// </summary>
        IModbusResponseWithData<bool[]> ICommunicationMaster.ReadCoils(IAddress startAddress)
        {
            if (mStopCommunication)
            {
                IModbusResponse result = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<bool[]>(result, null);
            }

            IModbusResponse response;
            lock (mTransportLock)
            {
                // RegisterAddress is one-based and the request takes a zero-based offset, so
                // register 1 is sent as 0 and register 100 as 99. Count is passed unchanged.
                IAsyncResult asyncResult = mTransport.BeginRequest(new ReadCoilsRequest(mSlaveId, mResponseTimeout, (ushort)(startAddress.RegisterAddress - 1), startAddress.Count), null);
                response = mTransport.EndRequest(asyncResult);
            }
            if (response.CallState == CallStateEnum.Finished)
                return (IModbusResponseWithData<bool[]>)response;
            return new ModbusResponseWithData<bool[]>(response, null);
        }


        /// <summary>
        /// Same as ReadCoils but with a discrete-input request; the same one-based to zero-based
        /// shift applies.
        /// </summary>
        IModbusResponseWithData<bool[]> ICommunicationMaster.ReadDiscreteInputs(IAddress startAddress)
        {
            if (mStopCommunication)
            {
                IModbusResponse result = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<bool[]>(result, null);
            }

            IModbusResponse response;
            lock (mTransportLock)
            {
                IAsyncResult asyncResult = mTransport.BeginRequest(new ReadDiscreteInputsRequest(mSlaveId, mResponseTimeout, (ushort)(startAddress.RegisterAddress - 1), startAddress.Count), null);
                response = mTransport.EndRequest(asyncResult);
            }
            if (response.CallState == CallStateEnum.Finished)
                return (IModbusResponseWithData<bool[]>)response;
            return new ModbusResponseWithData<bool[]>(response, null);
        }

        /// <summary>
        /// Returns on the first finished reply. An IllegalDataAddress exception ends the loop at
        /// once, while timeouts and other failures are tried again. After the last attempt, the
        /// final failed response is returned with null data. With the default of 4, three timeouts
        /// followed by a success return the fourth reply.
        /// </summary>
        IModbusResponseWithData<ushort[]> ICommunicationMaster.ReadHoldingRegisters(IAddress startAddress)
        {
            IModbusResponse response = null;
            for (int nCnt = 0; nCnt != MaxRetryNumber; ++nCnt)
            {
                // Checked before each attempt, so a stop between retries ends the loop without
                // sending another request.
                if (mStopCommunication)
                {
                    response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                    return new ModbusResponseWithData<ushort[]>(response, null);
                }

                lock (mTransportLock)
                {
                    // Only compound addresses with a non-zero PreSelectorAddress get the selector
                    // write. It runs inside the same lock as the read, so no other request can
                    // change the selected subobject in between, and it is repeated on each retry.
                    if (startAddress is ICompound && startAddress.PreSelectorAddress != 0)
                    {
                        SendPreselectCommand(startAddress);
                    }

                    IAsyncResult asyncResult =
                        mTransport.BeginRequest(
                            new ReadHoldingRegistersRequest(mSlaveId, mResponseTimeout,
                                                            (ushort)(startAddress.RegisterAddress - 1), startAddress.Count),
                            null);
                    response = mTransport.EndRequest(asyncResult);
                }
                if (response.CallState == CallStateEnum.Finished)
                    return (IModbusResponseWithData<ushort[]>)response;

                if (response.CallState == CallStateEnum.ModbusException &&
                    response.ExceptionCode == ModbusExceptionEnum.IllegalDataAddress)
                    return new ModbusResponseWithData<ushort[]>(response, null);
            }
            return new ModbusResponseWithData<ushort[]>(response, null);
        }

        /// <summary>
        /// Single attempt. Unlike ReadHoldingRegisters, every compound address triggers
        /// SendPreselectCommand here, and the target unit may come from the address itself.
        /// </summary>
        public IModbusResponseWithData<ushort[]> ReadFileRecord(IAddress startAddress)
        {
            if (mStopCommunication)
            {
                IModbusResponse result = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<ushort[]>(result, null);
            }

            IModbusResponse response;
            lock (mTransportLock)
            {
                if (startAddress is ICompound)
                {
                    SendPreselectCommand(startAddress);
                }

                // A ModbusAddress above zero overrides the configured slave id, while 0 keeps
                // mSlaveId. For example, ModbusAddress 7 sends to unit 7. The cast keeps only the
                // low byte.
                byte addressSlaveId = startAddress.ModbusAddress > 0 ? (byte)startAddress.ModbusAddress : mSlaveId;

                // The function code comes from the address's
                // SupportedModbusFunctions.ModbusCodeParameter, and the register address gets the
                // same minus-one shift as the other reads.
                IAsyncResult asyncResult = mTransport.BeginRequest(new ReadFileRecord(addressSlaveId, mResponseTimeout,
                    startAddress.SupportedModbusFunctions.ModbusCodeParameter, (ushort)(startAddress.RegisterAddress - 1),
                    startAddress.Count), null);
                response = mTransport.EndRequest(asyncResult);
            }
            if (response.CallState == CallStateEnum.Finished)
                return (IModbusResponseWithData<ushort[]>)response;
            return new ModbusResponseWithData<ushort[]>(response, null);
        }

        /// <summary>
        /// Same retry and early-exit rules as ReadHoldingRegisters. Here the selector write runs
        /// for any compound address, leaving the 0 and 0xFFFF checks to SendPreselectCommand.
        /// </summary>
        IModbusResponseWithData<ushort[]> ICommunicationMaster.ReadInputRegisters(IAddress startAddress)
        {
            IModbusResponse response = null;
            for (int nCnt = 0; nCnt != MaxRetryNumber; ++nCnt)
            {
                if (mStopCommunication)
                {
                    response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                    return new ModbusResponseWithData<ushort[]>(response, null);
                }

                lock (mTransportLock)
                {
                    if (startAddress is ICompound)
                    {
                        SendPreselectCommand(startAddress);
                    }

                    IAsyncResult asyncResult =
                        mTransport.BeginRequest(
                            new ReadInputRegistersRequest(mSlaveId, mResponseTimeout,
                                                          (ushort)(startAddress.RegisterAddress - 1), startAddress.Count),
                            null);
                    response = mTransport.EndRequest(asyncResult);
                }

                if (response.CallState == CallStateEnum.Finished)
                    return (IModbusResponseWithData<ushort[]>)response;

                if (response.CallState == CallStateEnum.ModbusException &&
                    response.ExceptionCode == ModbusExceptionEnum.IllegalDataAddress)
                    return new ModbusResponseWithData<ushort[]>(response, null);
            }
            return new ModbusResponseWithData<ushort[]>(response, null);
        }

        /// <summary>
        /// Runs a file transaction. The init request returns the transaction id and file size, each
        /// 240-byte chunk is then requested by index, and payloads are appended in order. The
        /// finally block sends a terminate once the chunk loop has been entered. Assembled bytes
        /// are returned only when every chunk finished; a stop, a failed chunk or a false callback
        /// returns null data.
        /// </summary>
        IModbusResponseWithData<byte[]> ICommunicationMaster.ReadFile(SystemFileFileId fileId, Func<uint, uint, bool> callback)
        {
            if (mStopCommunication)
            {
                var result = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<byte[]>(result, null);
            }
            InitReadFileRequest.Result initReadFileResult;
            IModbusResponse response;

            lock (mTransportLock)
            {
                var asyncResult = mTransport.BeginRequest(
                    new InitReadFileRequest(mSlaveId, mResponseTimeout, fileId), null);
                response = mTransport.EndRequest(asyncResult);
            }

            // An init failure returns before the try block, so no terminate is sent. For the
            // MCCB_TRIP_LOG file the failure is reported instead as Finished with null data.
            if (response.CallState != CallStateEnum.Finished)
            {
                if (fileId.ToUShort() == SystemFileFileIds.MCCB_TRIP_LOG.ToUShort())
                {
                    response = new ModbusResponse(CallStateEnum.Finished, null);
                    return new ModbusResponseWithData<byte[]>(response, null);
                }
                return new ModbusResponseWithData<byte[]>(response, null);
            }
            // if file id and device id not match, regard the request device is not supported this file.
            if (fileId.DeviceId.ToByte() != response.ResponseData[4] ||
                fileId.StreamId.ToByte() != response.ResponseData[5])
            {
                // The mismatch is reported as a Timeout state with no data. Because this comes
                // before the try block, no terminate is sent.
                return new ModbusResponseWithData<byte[]>(CallStateEnum.Timeout,
                    default(ModbusExceptionEnum), null, null);
            }

            // Parses the init response into the transaction id and file size used below.
            initReadFileResult = new InitReadFileRequest.Result(response);

            var transactionId = initReadFileResult.TransactionId;

            // Grows by LINQ Concat, which is deferred; the bytes are only materialized by ToArray
            // at the end, so an abandoned read never builds the array.
            IEnumerable<byte> file = new byte[0];
            try
            {
                // Ceiling division. FileSize 500 gives 500 / 240 = 2 with remainder 20, so count
                // becomes 3 and offsets 0, 1 and 2 are read. FileSize 480 stays at 2, and FileSize
                // 0 reads nothing.
                var count = initReadFileResult.FileSize / MAX_MODBUS_PAYLOAD_LENGTH;

                if (initReadFileResult.FileSize % MAX_MODBUS_PAYLOAD_LENGTH != 0)
                {
                    count = count + 1;
                }
                for (uint nOffset = 0; nOffset < count; ++nOffset)
                {
                    // Checked per chunk, so a long transfer can end between chunks; the finally
                    // block still terminates the transaction.
                    if (mStopCommunication)
                    {
                        response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                        return new ModbusResponseWithData<byte[]>(response, null);
                    }
                    lock (mTransportLock)
                    {
                        // The offset is a chunk index, not a byte position. Each chunk is its own
                        // locked request, so other requests may run between chunks.
                        var asyncResult = mTransport.BeginRequest(
                            new ReadFileRequest(mSlaveId, mResponseTimeout, transactionId, nOffset),
                            null);
                        response = mTransport.EndRequest(asyncResult);
                    }
                    if (response.CallState != CallStateEnum.Finished)
                    {
                        return new ModbusResponseWithData<byte[]>(response, null);
                    }
                    var readFileResult = new ReadFileRequest.Result(response);
                    file = file.Concat(readFileResult.Payload);
                    // The callback gets the zero-based index of the chunk just read and the total
                    // count, e.g. (2, 3) for the last of three chunks. Returning false abandons
                    // the read with the last finished response and null data.
                    if (callback != null && callback(nOffset, count) == false)
                    {
                        return new ModbusResponseWithData<byte[]>(response, null);
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try block, including early returns and exceptions.
                // The terminate reply is ignored, so it cannot replace the method's result.
                lock (mTransportLock)
                {
                    var asyncResult = mTransport.BeginRequest(
                        new TerminateFileTransactionRequest(mSlaveId, mResponseTimeout, transactionId), null);
                    mTransport.EndRequest(asyncResult);
                }
            }
            // The result carries the last chunk response with the assembled bytes. For a zero-size
            // file, response is still the init reply and the data is empty.
            return new ModbusResponseWithData<byte[]>(response, file.ToArray());
        }

        /// <summary>
        /// Paging between startOid and endOid, and the handling of each record, are left to
        /// ModbusHelper. This method supplies the request callback, which sends one
        /// ReadDataLogRequest for the start id the helper passes in.
        /// </summary>
        IModbusResponseWithData<IEnumerable<byte[]>> ICommunicationMaster.ReadDataLog(DataLogId id, uint startOid,
            uint endOid, int slot, Func<byte[], double, bool> processRecord)
        {
            if (mStopCommunication)
            {
                return new ModbusResponseWithData<IEnumerable<byte[]>>(new ModbusResponse(CallStateEnum.StoppedByUser, null), null);
            }
            return mModbusHelper.ReadDataLog(startOid, endOid, processRecord, (currentStartOid, progress) =>
            {
                // The lock is taken per page, not for the whole log, so other requests may be
                // interleaved between pages.
                lock (mTransportLock)
                {
                    var asyncResult =
                    mTransport.BeginRequest(
                        new ReadDataLogRequest(mSlaveId, mResponseTimeout, id.ToByte(), currentStartOid, 0xFF),
                        null);
                    return mTransport.EndRequest(asyncResult);
                }
            });
        }

        /// <summary>
        /// ActionCommand.ToBool gives the coil state, and the address is shifted from one-based to
        /// zero-based as in the reads. The raw transport response is returned without a typed cast.
        /// </summary>
        IModbusResponse ICommunicationMaster.WriteSingleCoil(IAddress address, ActionCommand command)
        {
            if (mStopCommunication)
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);

            IModbusResponse response;
            lock (mTransportLock)
            {
                IAsyncResult asyncResult = mTransport.BeginRequest(
                    new WriteSingleCoilRequest(mSlaveId, mResponseTimeout, (ushort)(address.RegisterAddress - 1), command.ToBool()),
                    null);
                response = mTransport.EndRequest(asyncResult);
            }
            return response;
        }

        IModbusResponse ICommunicationMaster.WriteSingleCoilNoResponse(IAddress address, ActionCommand command)
        {
            if (mStopCommunication)
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);

            IModbusResponse response;
            lock (mTransportLock)
            {
                // Same request as WriteSingleCoil, except that zero is passed as the timeout
                // instead of mResponseTimeout.
                IAsyncResult asyncResult = mTransport.BeginRequest(
                    new WriteSingleCoilRequest(mSlaveId, 0, (ushort)(address.RegisterAddress - 1), command.ToBool()),
                    null);
                response = mTransport.EndRequest(asyncResult);
            }
            return response;
        }

        IModbusResponse ICommunicationMaster.WriteSingleRegister(IAddress address, ActionCommand command)
        {
            if (mStopCommunication)
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);

            IModbusResponse response;
            lock (mTransportLock)
            {
                // Encoding and sending are left to ModbusHelper.WriteSingle; the lock is held
                // around the whole call.
                mModbusHelper.WriteSingle(address, command, out response);
            }
            return response;
        }

        IModbusResponse ICommunicationMaster.WriteSingleRegisterNoResponse(IAddress address, ActionCommand command)
        {
            if (mStopCommunication)
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);

            IModbusResponse response;
            lock (mTransportLock)
            {
                mModbusHelper.WriteSingleNoResponse(address, command, out response);
            }
            return response;
        }

        IModbusResponse ICommunicationMaster.WriteMultipleCoils(IAddress startAddress, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        IModbusResponse ICommunicationMaster.WriteMultipleCoilsNoResponse(IAddress startAddress, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Mirrors ReadFile in the other direction. InitWriteFileRequest announces the total
        /// payload length, the bytes from command.ToBytes go out in 240-byte chunks, and a
        /// terminate request ends the transaction. Each chunk is retried until it finishes or the
        /// wait object elapses. A failure or cancellation after init sends a terminate before
        /// returning; the success path returns the terminate reply itself.
        /// </summary>
        IModbusResponse ICommunicationMaster.WriteFile(SystemFileFileId fileId, ActionCommand command,
            Func<uint, uint, bool> callback)
        {
            if (mStopCommunication)
                return new ModbusResponse(CallStateEnum.StoppedByUser, null);

            IModbusResponse response;
            var requestPayload = command.ToBytes();

            lock (mTransportLock)
            {
                var asyncResult =
                    mTransport.BeginRequest(
                        new InitWriteFileRequest(mSlaveId, mResponseTimeout, fileId, (uint)requestPayload.Length),
                        null);
                response = mTransport.EndRequest(asyncResult);
            }
            // An init failure returns before any transaction id exists, so no terminate is sent.
            if (response.CallState != CallStateEnum.Finished)
            {
                return new ModbusResponseWithData<byte[]>(response, null);
            }
            // Takes the result bytes from index 4 on and reverses them. On a little-endian host,
            // ToUInt16 then reads the last two bytes as a big-endian value; with a 6-byte result,
            // bytes 4 and 5 become (b4 << 8) | b5.
            ushort transactionId = BitConverter.ToUInt16(
                ((IModbusResponseWithData<byte[]>)response).Result.Skip(4).Reverse().ToArray(), 0);

            // Ceiling division again: a 500-byte payload gives 2 full chunks plus 20 bytes, so
            // count is 3. An empty payload gives 0 and goes straight to the terminate.
            uint count = (ushort)(requestPayload.Length / MAX_MODBUS_PAYLOAD_LENGTH);

            if (requestPayload.Length % MAX_MODBUS_PAYLOAD_LENGTH != 0)
            {
                count = count + 1;
            }

            for (uint nOffset = 0; nOffset < count; ++nOffset)
            {
                // Full chunks get 240 bytes, and only a final partial chunk gets the remainder.
                // For 500 bytes, chunk 0 checks 240 <= 500 and chunk 1 checks 480 <= 500, so both
                // get 240; chunk 2 checks 720 > 500 and gets 500 % 240 = 20. For 480 bytes, the
                // second chunk meets 480 <= 480 and stays at 240.
                int payloadLength =
                    (int)((nOffset + 1) * MAX_MODBUS_PAYLOAD_LENGTH) <= requestPayload.Length
                        ? MAX_MODBUS_PAYLOAD_LENGTH
                        : requestPayload.Length % MAX_MODBUS_PAYLOAD_LENGTH;
                var payload = new byte[payloadLength];
                // Copies from byte nOffset * 240 of the payload, so chunk 2 starts at byte 480.
                Array.Copy(requestPayload, nOffset * MAX_MODBUS_PAYLOAD_LENGTH, payload, 0, payloadLength);

                lock (mTransportLock)
                {
                    // The lock is held across all tries of one chunk and the sleeps between them.
                    // No other request reaches the transport until this chunk finishes or the
                    // TimeoutInMs object reports it has elapsed.
                    var waitTimeout = new TimeoutInMs(10000, 500);
                    do
                    {
                        var asyncResult =
                            mTransport.BeginRequest(
                                new WriteFileRequest(mSlaveId, mResponseTimeout, transactionId, nOffset, payload),
                                null);
                        response = mTransport.EndRequest(asyncResult);
                        if (response.CallState == CallStateEnum.Finished)
                            break;
                        // The returned object replaces the old one and is the one whose IsElapsed
                        // the loop condition reads.
                        waitTimeout = waitTimeout.SleepWithMessageQueue();
                    } while (!waitTimeout.IsElapsed);
                }
                // The chunk still failed after its tries: the transaction is closed and the last
                // failed response is returned with null data.
                if (response.CallState != CallStateEnum.Finished)
                {
                    SendTerminateFileTransaction(transactionId);
                    return new ModbusResponseWithData<byte[]>(response, null);
                }
                // The callback sees the zero-based chunk index and the total, as in ReadFile.
                // Returning false closes the transaction and returns the last chunk reply with
                // null data.
                if (callback != null && callback(nOffset, count) == false)
                {
                    SendTerminateFileTransaction(transactionId);
                    return new ModbusResponseWithData<byte[]>(response, null);
                }
            }

            // This terminate is reached only after every chunk was accepted. If it fails, its
            // response is returned with null data.
            lock (mTransportLock)
            {
                var asyncResult = mTransport.BeginRequest(
                    new TerminateFileTransactionRequest(mSlaveId, mResponseTimeout, transactionId), null);
                response = mTransport.EndRequest(asyncResult);
            }
            if (response.CallState != CallStateEnum.Finished)
            {
                return new ModbusResponseWithData<byte[]>(response, null);
            }
            return response;
        }

        #endregion

        #region IModbusMaster Members

        /// <summary>
        /// Retries on every non-finished state, including Modbus exceptions, up to MaxRetryNumber
        /// attempts, checking the stop flag before each. The last failed response is returned with
        /// null data.
        /// </summary>
        IModbusResponseWithData<IList<byte[]>> ICommunicationMaster.ReadDeviceIdentification(byte objectID, byte category)
        {
            IModbusResponse response = null;

            for (int nCnt = 0; nCnt != MaxRetryNumber; ++nCnt)
            {
                if (mStopCommunication)
                {
                    response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                    return new ModbusResponseWithData<IList<byte[]>>(response, null);
                }

                lock (mTransportLock)
                {
                    IAsyncResult asyncResult = mTransport.BeginRequest(
                        new ReadDeviceIdentificationRequest(mSlaveId, mResponseTimeout, objectID, category), null);
                    response = mTransport.EndRequest(asyncResult);
                }

                if (response.CallState == CallStateEnum.Finished)
                    return (IModbusResponseWithData<IList<byte[]>>)response;
            }

            return new ModbusResponseWithData<IList<byte[]>>(response, null);
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Calls the protected overload with true and suppresses finalization. Repeated calls do
        /// nothing because of the disposed flag.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion


        /// <summary>
        /// ProtectedWrite builds the same writer as Write and passes it RequestTypeEnum.Write; the
        /// parameter set changes pass their own type. Unknown request types return null.
        /// </summary>
        ICommandExecutor ICommunicationMaster.GetExecutor(RequestTypeEnum commandType, DeviceAction deviceAction, IEnumerable<IAddress> data)
        {
            // Each call creates a fresh executor for the given action and addresses; the master
            // itself is not passed to any of them.
            switch (commandType)
            {
                case RequestTypeEnum.Read:
                    return CreateReader(data, deviceAction);
                case RequestTypeEnum.Write:
                case RequestTypeEnum.ChangeSmallParameterSet:
                case RequestTypeEnum.ChangeLargeParameterSet:
                    return CreateWriter(deviceAction, data, commandType);
                case RequestTypeEnum.ProtectedWrite:
                    return CreateWriter(deviceAction, data, RequestTypeEnum.Write);
                case RequestTypeEnum.SingleWrite:
                    return CreateSingleWriter(deviceAction, data);
                default:
                    return null;
            }
        }

        private static ICommandExecutor CreateSingleWriter(DeviceAction deviceAction, IEnumerable<IAddress> data)
        {
            return new ModbusSingleWriteExecutor(deviceAction, data);
        }

        private ICommandExecutor CreateWriter(DeviceAction deviceAction, IEnumerable<IAddress> data,
            RequestTypeEnum commandType)
        {
            return new ModbusWriteExecutor(deviceAction, data, commandType);
        }
        private ICommandExecutor CreateReader(IEnumerable<IAddress> data, DeviceAction deviceAction)
        {
            return new ModbusReadExecutor(data, deviceAction);
        }

        /// <summary>
        /// Release all resources associated with this back-end..
        /// </summary>
        /// <param name="disposing">True and then free up all managed and unmanaged resources used by this instance and
        /// its parts.</param>
        protected void Dispose(bool disposing)
        {
            // The transport is disposed and cleared under mTransportLock, so a request pair
            // already running finishes first. The null check inside the lock means the transport
            // is disposed at most once, even if two calls pass this outer check.
            if (!disposed)
            {
                lock (mTransportLock)
                {
                    if (disposing && mTransport != null)
                    {
                        mTransport.Dispose();
                    }
                    // Cleared whether or not disposing was true, so later calls no longer reach
                    // the old transport.
                    mTransport = null;
                    disposed = true;
                }
            }
        }

        /// <summary>
        /// Ends a device-side file transaction. The response is not inspected.
        /// </summary>
        /// <param name="transactionId">Transaction to terminate</param>
        private void SendTerminateFileTransaction(ushort transactionId)
        {
            // Used by WriteFile on its failure and cancel paths. The reply is dropped, so the
            // chunk response stays the method's result.
            lock (mTransportLock)
            {
                var asyncResult = mTransport.BeginRequest(
                    new TerminateFileTransactionRequest(mSlaveId, mResponseTimeout, transactionId), null);
                mTransport.EndRequest(asyncResult);
            }
        }

        /// <summary>
        /// In case of Modbus Address is targets any subobject of a compound object like a structure, then
        /// You need to write, this special register for it and send modbus command.
        /// </summary>
        /// <param name="startAddress">the modbus address which has selector address and selector value</param>
        private void SendPreselectCommand(IAddress startAddress)
        {
            // The read methods call this with mTransportLock already held, so the selector write
            // and the read that follows go out back to back.
            ICompound coumpoundStartAddress = (ICompound)startAddress;

            // A SelectorAddress of 0 or 0xFFFF sends nothing. Otherwise SelectorId is written to
            // SelectorAddress as one register, as is, without the minus-one shift the reads apply.
            // It goes to the address's own ModbusAddress when that is above zero, else to
            // mSlaveId.
            if (coumpoundStartAddress.SelectorAddress != 0xFFFF &&
                 coumpoundStartAddress.SelectorAddress != 0)
            {
                IAsyncResult asyncResult =
                mTransport.BeginRequest(
                    new WriteSingleRegisterRequest((startAddress.ModbusAddress > 0 ? (byte)startAddress.ModbusAddress : mSlaveId),
                    mResponseTimeout,
            coumpoundStartAddress.SelectorAddress,
                    coumpoundStartAddress.SelectorId), null);
                // The reply is not checked, so a failed selector write does not stop the read that
                // follows.
                mTransport.EndRequest(asyncResult);
            }
        }
    }
}
