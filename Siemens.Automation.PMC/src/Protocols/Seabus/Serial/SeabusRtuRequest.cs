/*
 * Runs one request and response exchange over a WriteThroughStream and exposes it as an
 * IAsyncResult. Send writes the framed request, then blocks on the calling thread until the stream
 * raises DataAvailableEvent or the response timeout passes. Receive then reads each frame attempt
 * into readBuffer and checks, in this order, a four-byte header, the slave id, the PDU parsed by
 * request.Parse and a trailing CRC16. When a check rejects the attempt, the stream is moved so the
 * next attempt starts one byte later, and this repeats until a frame is confirmed, a read times
 * out or the stream closes. Each outcome handled here stores a ModbusResponse in operationResult
 * and sets the wait handle.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus.Util;
using Siemens.Automation.PMC.Protocols.Seabus.Tcp;

namespace Siemens.Automation.PMC.Protocols.Seabus.Serial
{
    public class SeabusRtuRequest : IAsyncModbusResponse
    {
        public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Private Fields

        /// <summary>
        /// Caller-supplied object that AsyncState hands back unchanged.
        /// </summary>
        private readonly object asyncState;

        /// <summary>
        /// Set when the exchange ends in any of the handled ways; callers block on it through
        /// AsyncWaitHandle.
        /// </summary>
        private readonly ManualResetEvent waitHandle;

        private bool completed;

        private readonly WriteThroughStream network;

        private readonly IModbusRequest request;

        private SeabusIpFrame rtuFrame;

        /// <summary>
        /// Holds the current frame attempt in wire order: header bytes at 0 to 3, the slave id at
        /// 4, then the PDU copied in by CheckCRC, then the two CRC bytes. readPosition counts how
        /// many of these are filled.
        /// </summary>
        private readonly byte[] readBuffer = new byte[256];

        private int readPosition = 0;

        /// <summary>
        /// Starts as Initiated; each outcome replaces this object instead of changing it.
        /// </summary>
        private IModbusResponse operationResult = new ModbusResponse(CallStateEnum.Initiated);

        /// <summary>
        /// Signalled by network_DataAvailableEvent; Send waits on it for up to responseTimeout
        /// milliseconds.
        /// </summary>
        private readonly ManualResetEvent dataAvailable = new ManualResetEvent(false);

        /// <summary>
        /// The constructor always overwrites the 4000 initializer with request.ResponseTimeout.
        /// </summary>
        private readonly int responseTimeout = 4000;

        /// <summary>
        /// Set by the Check methods when a read returns 0 bytes. It ends the Receive loop and leads
        /// to NetworkBroken if nothing has completed yet.
        /// </summary>
        private bool streamClosed = false;

        /// <summary>
        /// Copied from request.NoResponse. Send also sets it after a write IOException, and
        /// NoResponseExpected exposes it.
        /// </summary>
        private bool noResponseExpected = false;

        protected const int FULL_RESPONSE_LENGTH_EXCEPTION_CASE = 5;

        protected const int EXCEPTION_PDU_LENGTH = 2;

        #endregion Private Fields

        internal SeabusRtuRequest(
            object asyncState,
            WriteThroughStream network,
            IModbusRequest request
            )
        {
            this.asyncState = asyncState;
            this.waitHandle = new ManualResetEvent(false);
            this.completed = false;

            this.network = network;
            this.request = request;
            this.noResponseExpected = request.NoResponse;
            this.responseTimeout = request.ResponseTimeout;
        }

        public void Send()
        {
            this.rtuFrame = new SeabusIpFrame(this.request, 0);
            try
            {
                if (!noResponseExpected)
                {
                    // The handler is attached before writing so that a reply arriving during Write
                    // still signals dataAvailable. It detaches itself after the first event.
                    this.network.DataAvailableEvent += this.network_DataAvailableEvent;
                }
                this.network.Write(this.rtuFrame.NetworkFrame, 0, this.rtuFrame.NetworkFrame.Length);
            }
            catch (IOException ex)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug(new StringBuilder("IOException thrown when writing. Network broken. Abort Request.").ToString(), ex);
                }
                lock (this.operationResult)
                {
                    this.operationResult = new ModbusResponse(CallStateEnum.NetworkBroken);
                }
                this.network.DataAvailableEvent -= this.network_DataAvailableEvent;
                this.completed = true;
                this.noResponseExpected = true; /* to avoid next request to read in this one */
                this.waitHandle.Set();
                return;
            }
            catch (TimeoutException)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Request timeout on send.");
                }
                lock (this.operationResult)
                {
                    this.operationResult = new ModbusResponse(CallStateEnum.Timeout);
                }
                this.network.DataAvailableEvent -= this.network_DataAvailableEvent;
                this.completed = true;
                this.waitHandle.Set();
                return;
            }

            // This checks the request, not the field; a send timeout has already returned above.
            if (request.NoResponse)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Request complete. No response expected.");
                }
                lock (this.operationResult)
                {
                    this.operationResult = new ModbusResponse(CallStateEnum.OneWayCall);
                }
                this.completed = true;
                this.waitHandle.Set();
                return;
            }

            // Receive runs on the thread that called Send, so Send returns only after the whole
            // response has been handled.
            if (this.dataAvailable.WaitOne(this.responseTimeout, false))
            {
                Receive();
                return;
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("Request timeout on receive.");
            }
            // On this path the handler has not fired, so it is removed here so that a later reply
            // no longer signals this finished request.
            this.network.DataAvailableEvent -= this.network_DataAvailableEvent;

            lock (this.operationResult)
            {
                this.operationResult = new ModbusResponse(CallStateEnum.Timeout);
            }
            this.completed = true;
            this.waitHandle.Set();
        }

        public void Abort()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Receive Aborted.");
            }

            try
            {
                // An InvalidOperationException from Flush is only logged, and the request still
                // ends with a Timeout result and a set wait handle.
                this.network.Flush();
            }
            catch (InvalidOperationException ex)
            {
                if (logger.IsDebugEnabled)
                {
                    StringBuilder sb = new StringBuilder("InvalidOperationException thrown when RevokeReadBuffer. Maybe port was closed. Abort.");
                    logger.Debug(sb.ToString(), ex);
                }
            }
            this.operationResult = new ModbusResponse(CallStateEnum.Timeout);
            this.completed = true;
            this.waitHandle.Set();
        }

        public IModbusResponse OperationResult
        {
            get
            {
                return this.operationResult;
            }
        }

        public bool NoResponseExpected
        {
            get { return this.noResponseExpected; }
        }

        #region IAsyncResult Member

        public object AsyncState
        {
            get
            {
                return this.asyncState;
            }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                return this.waitHandle;
            }
        }

        public bool CompletedSynchronously
        {
            get
            {
                // Always false; completion is signalled only through AsyncWaitHandle and
                // IsCompleted.
                return false;
            }
        }

        public bool IsCompleted
        {
            get
            {
                return this.completed;
            }
        }

        #endregion IAsyncResult Member

        #region Private Method

        /// <summary>
        /// Parse Response
        /// </summary>
        private void Receive()
        {
            // recurse stays true while an attempt has been rejected and another should start.
            // Every path that settles the outcome clears it.
            bool recurse = true;

            this.streamClosed = false;

            // A TimeoutException thrown by any read in an attempt is turned into a Timeout result
            // by the catch below.
            this.network.ReadTimeout = this.responseTimeout;

            do
            {
                try
                {
                    byte transactionId;
                    byte length;

                    // Short-circuiting leaves the slave id byte unread when the header is wrong,
                    // so readPosition is 4 rather than 5 when the loop resynchronises.
                    if (CheckHeader(out transactionId, out length) && CheckSlaveId(request.SlaveId))
                    {
                        // Parse reads the PDU straight from the stream. Its ResponseData is later
                        // copied into readBuffer for the CRC check.
                        operationResult = request.Parse(network);
                        switch (operationResult.CallState)
                        {
                            case CallStateEnum.ModbusException:
                            case CallStateEnum.Finished:
                                // Exception replies get the same CRC check as normal ones, and a
                                // bad CRC replaces the parsed result with CorruptedDataReceived.
                                if (CheckCRC(operationResult.ResponseData))
                                {
                                    Confirm();
                                    recurse = false;
                                }
                                else
                                {
                                    RejectAndConfirm(
                                        CallStateEnum.CorruptedDataReceived);
                                    if (logger.IsDebugEnabled)
                                    {
                                        logger.Debug("ParseADU: CorruptedDataReceived.");
                                    }
                                    recurse = false;
                                }
                                break;

                            // Keeps the Timeout result that Parse returned and only marks the
                            // request complete.
                            case CallStateEnum.Timeout:
                                {
                                    Confirm();
                                    if (logger.IsDebugEnabled)
                                    {
                                        logger.Debug("ParseADU: Response timed out: ");
                                    }
                                    recurse = false;
                                }
                                break;

                            // Corrupted data from Parse does not end the request: recurse stays
                            // true, and the loop resynchronises and tries again.
                            case CallStateEnum.CorruptedDataReceived:
                                {
                                    break;
                                }

                            // Any other state is logged and retried in the same way.
                            default:
                                {
                                    logger.Warn("ParseADU: CallState is " + Enum.GetName(typeof(CallStateEnum), operationResult.CallState));
                                    break;
                                }
                        }
                    }
                }
                catch (TimeoutException)
                {
                    recurse = false;
                    RejectAndConfirm(CallStateEnum.Timeout);
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(" ParseADU: timed out: ");
                        logger.Debug(sb.ToString());
                    }
                }

                if (recurse)
                {
                    if (!this.streamClosed)
                    {
                        // When unread bytes remain, the stream is moved so the next attempt begins
                        // one byte after this one began. Otherwise only the buffer is reset.
                        if (network.Length > network.Position)
                        {
                            // Example: a header mismatch leaves readPosition at 4, so vorlauf is
                            // -3. The log shows 4 + (-3) = 1 dropped byte, and the seek moves back
                            // 3 bytes, a net skip of one byte from where the attempt started.
                            // After a slave id mismatch, readPosition is 5 and vorlauf is -4.
                            int vorlauf = 1 - this.readPosition;
                            if (logger.IsDebugEnabled)
                            {
                                StringBuilder sb = new StringBuilder("Transport:  ParseADU: dropping byte(s): ");
                                sb.Append(Helper.ToHexaDecimal(this.readBuffer, 0, this.readPosition + vorlauf, ' '));
                                logger.Debug(sb.ToString());
                            }
                            this.readPosition = 0;
                            network.Seek(vorlauf, SeekOrigin.Current);
                        }
                        else
                        {
                            this.readPosition = 0;
                        }
                    }
                }
            } while (recurse && !this.streamClosed);

            // Reached when a read returned 0 bytes. A result already confirmed in this attempt,
            // such as CorruptedDataReceived from a failed CRC read, is kept; otherwise
            // NetworkBroken is reported.
            if (this.streamClosed)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("ParseADU: stream closed.");
                }
                if (!this.completed)
                {
                    RejectAndConfirm(CallStateEnum.NetworkBroken);
                }
            }

            network.Flush();
            this.readPosition = 0;
        }

        /// <summary>
        /// Reads exactly four bytes into readBuffer at readPosition, looping over partial reads. A
        /// zero-byte read marks the stream closed and returns false. The finally block advances
        /// readPosition by whatever was read. Only the first byte is validated, against 0x27, and
        /// it is read from index 0, which relies on Receive resetting readPosition to 0 before each
        /// attempt. Bytes 2 and 3 come out as transactionId and length.
        /// </summary>
        private bool CheckHeader(out byte transactionId, out byte length)
        {
            int bytesToRead = 4;
            int readPos = 0;

            try
            {
                while (bytesToRead > 0)
                {
                    int read = this.network.Read(this.readBuffer, this.readPosition + readPos, bytesToRead);
                    if (read == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckHeader: stream closed.");
                        }
                        this.streamClosed = true;
                        break;
                    }
                    readPos += read;
                    bytesToRead -= read;
                }
            }
            finally
            {
                this.readPosition += readPos;
            }

            if (bytesToRead == 0)
            {
                if (this.readBuffer[0] != 0x27)
                {
                    transactionId = 0;
                    length = 0;
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder("CheckHeader: failed. read bytes: ");
                        sb.Append(Helper.ToHexaDecimal(this.readBuffer, 0, 4, ' '));
                        logger.Debug(sb.ToString());
                    }
                    return false;
                }
                transactionId = this.readBuffer[2];
                length = this.readBuffer[3];
                return true;
            }
            transactionId = 0;
            length = 0;
            return false;
        }

        /// <summary>
        /// Reads the single byte after the header and compares it with the request's slave id,
        /// using the same read loop and closed-stream handling as CheckHeader. Reading it from
        /// index 4 is correct only because CheckHeader left readPosition at 4.
        /// </summary>
        private bool CheckSlaveId(byte slaveId)
        {
            int bytesToRead = 1;
            int readPos = 0;

            try
            {
                while (bytesToRead > 0)
                {
                    int read = this.network.Read(this.readBuffer, this.readPosition + readPos, bytesToRead);
                    if (read == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckSlaveId: stream closed.");
                        }
                        this.streamClosed = true;
                        break;
                    }
                    readPos += read;
                    bytesToRead -= read;
                }
            }
            finally
            {
                this.readPosition += readPos;
            }

            if (bytesToRead == 0)
            {
                if (this.readBuffer[4] != slaveId)  /* SlaveId */
                {
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder("CheckSlaveId: failed. read byte: ");
                        sb.Append(Helper.ToHexaDecimal(this.readBuffer, 4, 1, ' '));
                        logger.Debug(sb.ToString());
                    }
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends the parsed PDU to readBuffer after the header and slave id, then reads the two
        /// CRC bytes that follow it. The CRC is computed over everything up to readPosition,
        /// including the received CRC. Example: 4 header bytes + 1 slave id + a 3-byte PDU + 2 CRC
        /// bytes give readPosition 10, and the CRC runs over those 10 bytes.
        /// </summary>
        private bool CheckCRC(byte[] pdu)
        {
            Array.Copy(pdu, 0, this.readBuffer, this.readPosition, pdu.Length);
            this.readPosition += pdu.Length;

            int bytesToRead = 2;  /* CRC16 */
            int readPos = 0;

            try
            {
                while (bytesToRead > 0)
                {
                    int read = this.network.Read(this.readBuffer, this.readPosition + readPos, bytesToRead);
                    if (read == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckCRC: stream closed.");
                        }
                        this.streamClosed = true;
                        break;
                    }
                    readPos += read;
                    bytesToRead -= read;
                }
            }
            finally
            {
                this.readPosition += readPos;
            }

            if (bytesToRead == 0)
            {
                byte[] crc = CRC16.CalculateCrc(this.readBuffer, 0, this.readPosition);
                if (crc[0] == 0 && crc[1] == 0)  /* CRC16 over header, SlaveId and pdu is 0 */
                {
                    return true;
                }
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("CheckCRC: nok");
                }
            }
            return false;
        }

        /// <summary>
        /// Marks completion without touching operationResult, so whatever Parse produced stays the
        /// result.
        /// </summary>
        private void Confirm()
        {
            this.completed = true;
            this.waitHandle.Set();
        }

        private void Reject(CallStateEnum callState)
        {
            lock (this.operationResult)
            {
                this.operationResult = new ModbusResponse(callState);
            }
        }

        /// <summary>
        /// Used where the parsed result must be overridden, such as after a bad CRC or a read
        /// timeout.
        /// </summary>
        private void RejectAndConfirm(CallStateEnum callState)
        {
            lock (this.operationResult)
            {
                this.operationResult = new ModbusResponse(callState);
            }
            Confirm();
        }

        /// <summary>
        /// One-shot: the handler unsubscribes itself before signalling, so later data on the stream
        /// does not signal this request again.
        /// </summary>
        private void network_DataAvailableEvent(object sender, DataAvailableEventArgs e)
        {
            this.network.DataAvailableEvent -= network_DataAvailableEvent;

            this.dataAvailable.Set();
        }

        #endregion Private Method
    }
}
