/*
 * Runs one Modbus request over a serial-style stream and exposes its outcome through an
 * IAsyncResult-like interface. Send builds the frame through the subclass's GetFrame, writes it,
 * and waits up to the request's timeout for the stream's first data notification. Receive then
 * reads the reply: CheckSlaveId takes the first byte, request.Parse reads the rest, and CheckCrc
 * reads and checks the checksum. readBuffer and readPosition are shared with subclasses and
 * rebuild the reply in order: slave id at index 0, response data after it, checksum last. The
 * outcome is kept in operationResult, and completed plus waitHandle signal the end.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus.Util;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Logging.Logger;
using Siemens.Automation.PMC.Utils.ModbusLogger;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    public abstract class ModbusSerialRequest : IAsyncModbusResponse, IModbusSerialRequest
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        protected const int FULL_RESPONSE_LENGTH_EXCEPTION_CASE = 5;
        protected const int EXCEPTION_PDU_LENGTH = 2;

        private readonly object asyncState;
        private readonly ManualResetEvent waitHandle;
        private bool completed;
        /// <summary>
        /// Starts as Timeout, so a reader sees a timeout result until one of the paths below
        /// replaces it.
        /// </summary>
        private IModbusResponse operationResult = new ModbusResponse(CallStateEnum.Timeout);
        /// <summary>
        /// Holds the reconstructed reply; in the RTU path the slave id, the response data and the
        /// two CRC bytes together must fit in these 256 bytes.
        /// </summary>
        protected readonly byte[] readBuffer = new byte[256];
        protected readonly WriteThroughStream network;
        /// <summary>
        /// Set by the first DataAvailableEvent; Send waits on it before calling Receive.
        /// </summary>
        private readonly ManualResetEvent dataAvailable = new ManualResetEvent(false);

        private readonly IModbusRequest request;
        protected ISerialFrame mSerialFrame;
        /// <summary>
        /// Index of the next free slot in readBuffer; Receive sets it to 0 at the start and again
        /// after each dropped byte.
        /// </summary>
        protected int readPosition;
        /// <summary>
        /// Set when a read returns 0 bytes; it ends the Receive loop.
        /// </summary>
        protected bool streamClosed;
        /// <summary>
        /// Copied from the request, and also set to true when writing throws an IOException, so
        /// NoResponseExpected then reports true.
        /// </summary>
        private bool noResponseExpected;

        /// <summary>
        /// Subclasses return the protocol-specific frame. Send calls this first, and the slave-id
        /// checks read back its NetworkFrame to learn which slave was addressed.
        /// </summary>
        protected abstract ISerialFrame GetFrame(IModbusRequest request);

        /// <summary>
        /// Only stores its inputs; the frame itself is built later, in Send.
        /// </summary>
        internal ModbusSerialRequest(object asyncState, WriteThroughStream network, IModbusRequest request)
        {
            this.asyncState = asyncState;
            waitHandle = new ManualResetEvent(false);
            completed = false;
            this.network = network;
            this.request = request;
            noResponseExpected = request.NoResponse;
        }

        public IModbusResponse OperationResult
        {
            get { return operationResult; }
        }

        public bool NoResponseExpected
        {
            get { return noResponseExpected; }
        }

        public int ResponseTimeout
        {
            get { return request.ResponseTimeout; }
        }

        /// <summary>
        /// Runs synchronously. Every exit sets completed and waitHandle.
        /// </summary>
        public void Send()
        {
            // The frame is built on each Send and kept in mSerialFrame for the checks that run
            // during Receive.
            mSerialFrame = GetFrame(request);

            try
            {
                if (!noResponseExpected)
                {
                    // Subscribing before Write means data that arrives as soon as the frame goes
                    // out still sets dataAvailable; one-way requests never subscribe.
                    network.DataAvailableEvent += network_DataAvailableEvent;
                }

                if (FeatureToggle.LogModbusSend.IsActive)
                {
                    ModbusLogger.Log(mSerialFrame.NetworkFrame);
                }
                if (logger.IsDebugEnabled)
                {
                    ModbusLogger.LogDebug(mSerialFrame.NetworkFrame, logger);
                }

                Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry(
                    string.Format("sending request, Networkframe: {0}, number of registers: {1}, length of NetworkFrame: {2}",
                                    mSerialFrame.NetworkFrame != null ? BitConverter.ToString(mSerialFrame.NetworkFrame) : ""
                                    , request.NumberOfRegisters
                                    , mSerialFrame.NetworkFrame != null ? mSerialFrame.NetworkFrame.Length : 0),
                    BufferType.ModbusRTU,
                    GetType().Name + "." + MethodBase.GetCurrentMethod().Name);

                 // it is necessary to pass the number of register to the function
                 // MODBUS RTU: using this value to calculate the expected reponse buffer
                 // MODBUS TCP: this value is not used here. It is the PayLoadSize value, which are relevant
                 network.NumberOfRegisters = request.NumberOfRegisters;

                // Only IOException and TimeoutException from this block are caught below.
                network.Write(mSerialFrame.NetworkFrame, 0, mSerialFrame.NetworkFrame.Length);

            }
            catch (IOException ex)
            {
                if (logger.IsDebugEnabled)
                {
                    var debugText = new StringBuilder("IOException thrown when writing. ");
                    debugText.Append("Network broken. Abort Request.");
                    logger.Debug(debugText.ToString(), ex);
                }

                Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry("IOException thrown when writing." +
                                                                               "Network broken."
                                                                               + "Abort Request.",
                    BufferType.ModbusRTU,
                    GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                Siemens.Automation.PMC.Utils.Logging.Logger.Logger.Dump();

                lock (operationResult)
                {
                    // An UnauthorizedAccessException as the inner exception is reported as
                    // ComPortAccessDenied; anything else becomes NetworkBroken.
                    if (ex.InnerException != null &&
                        ex.InnerException.GetType() == typeof(UnauthorizedAccessException))
                    {
                        operationResult = new ModbusResponse(CallStateEnum.ComPortAccessDenied);
                    }
                    else
                    {
                        operationResult = new ModbusResponse(CallStateEnum.NetworkBroken);
                    }
                }
                completed = true;
                noResponseExpected = true;
                network.DataAvailableEvent -= network_DataAvailableEvent;
                waitHandle.Set();
                return;
            }
            catch (TimeoutException)
            {

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Request timeout on send.");
                }

                Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry("Request timeout on send.",
                    BufferType.ModbusRTU,
                    GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                Siemens.Automation.PMC.Utils.Logging.Logger.Logger.Dump();

                lock (operationResult)
                {
                    // A send timeout records ServerDeviceFailure along with Timeout, unlike the
                    // receive timeout further down.
                    operationResult = new ModbusResponse(CallStateEnum.Timeout,
                                                 ModbusExceptionEnum.ServerDeviceFailure);
                }
                // The request ends here; no reply is read after a send timeout.
                network.DataAvailableEvent -= network_DataAvailableEvent;
                completed = true;
                waitHandle.Set();
                return;
            }

            // For one-way requests the handler was never subscribed, so completion is signalled
            // right after the write with OneWayCall.
            if (request.NoResponse)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Request complete. No response expected.");
                }

                Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry("Request complete. No response expected.",
                    BufferType.ModbusRTU,
                    GetType().Name + "." + MethodBase.GetCurrentMethod().Name);

                lock (operationResult)
                {
                    operationResult = new ModbusResponse(CallStateEnum.OneWayCall);
                }
                completed = true;
                waitHandle.Set();
                return;
            }

            // Waits up to ResponseTimeout for the first data notification; when this succeeds, the
            // handler has already unsubscribed itself.
            if (WaitHandle.WaitAll(new WaitHandle[] { dataAvailable }, request.ResponseTimeout, false))
            {
                Receive();
            }
            else
            {

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Request timeout on receive.");
                }

                // On a timeout the handler is still subscribed and has to be removed here.
                network.DataAvailableEvent -= network_DataAvailableEvent;

                Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry("Request timeout on receive.",
                    BufferType.ModbusRTU,
                    GetType().Name + "." + MethodBase.GetCurrentMethod().Name);

                lock (operationResult)
                {
                    operationResult = new ModbusResponse(CallStateEnum.Timeout);
                }
                completed = true;
                waitHandle.Set();
            }
        }

        /// <summary>
        /// Discards buffered input and ends the request as Timeout. An InvalidOperationException
        /// from Flush is only logged, so completion is signalled anyway.
        /// </summary>
        public void Abort()
        {
            try
            {
                network.Flush();
            }
            catch (InvalidOperationException ex)
            {
                if (logger.IsDebugEnabled)
                {
                    var debugText = new StringBuilder("InvalidOperationException thrown when RevokeReadBuffer. ");
                    debugText.Append("Maybe port was closed. Abort.");
                    logger.Debug(debugText.ToString(), ex);
                }

                Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry("InvalidOperationException thrown when RevokeReadBuffer. "
                                       + "Maybe port was closed. Abort.",
                    BufferType.ModbusRTU,
                    GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                Siemens.Automation.PMC.Utils.Logging.Logger.Logger.Dump();
            }
            
            operationResult = new ModbusResponse(CallStateEnum.Timeout);
            completed = true;
            waitHandle.Set();
        }


        #region IAsyncResult Members

        public object AsyncState
        {
            get { return asyncState; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return waitHandle; }
        }

        public bool CompletedSynchronously
        {
            get { return false; }
        }

        public bool IsCompleted
        {
            get { return completed; }
        }

        #endregion


        /// <summary>
        /// Looks for a valid reply in the buffered stream. When the slave id does not match or the
        /// parse gives no final state, the stream is moved back and one byte is dropped, so the next
        /// try starts one byte later; the loop stops on success, timeout, corrupted data or a
        /// closed stream.
        /// </summary>
        private void Receive()
        {
            var parseDone = false;
            var retry = true;
            // Fresh state for this receive: no closed stream and an empty buffer.
            streamClosed = false;
            readPosition = 0;

            // The same timeout that bounded the wait for the first byte also bounds each read of
            // the reply.
            network.ReadTimeout = request.ResponseTimeout;

            do
            {
                try
                {
                    // A mismatched or missing slave id skips parsing and falls through to the
                    // resync step below.
                    if (CheckSlaveId())
                    {
                        // Parse reads the rest of the reply from the stream; its CallState decides
                        // how the loop goes on.
                        operationResult = request.Parse(network);

                        switch (operationResult.CallState)
                        {
                            case CallStateEnum.Finished:
                            case CallStateEnum.ModbusException:
                                // Finished and ModbusException both carry response data whose
                                // checksum still has to be checked.
                                parseDone = true;
                                break;
                            case CallStateEnum.Timeout:
                                // Mark as timed out.
                                retry = false;
                                // A Timeout from Parse ends the loop and completes the request
                                // with the parser's result.
                                Confirm();
                                if (logger.IsDebugEnabled)
                                {
                                    logger.Debug("ParseADU: Response timed out: ");
                                }

                                Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry("ParseADU: Response timed out: ",
                                            BufferType.ModbusRTU,
                                            GetType().Name + "." + MethodBase.GetCurrentMethod().Name);

                                break;
                            case CallStateEnum.CorruptedDataReceived:
                                // Corrupted data ends the loop without any resync attempt.
                                retry = false;
                                Confirm();
                                break;
                            default:
                                // Any other state leaves retry true, so the loop drops a byte and
                                // tries again.
                                logger.Warn("ParseADU: CallState is " +
                                            System.Enum.GetName(typeof(CallStateEnum),
                                                                operationResult.CallState));

                                Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry("ParseADU: CallState is " +
                                            System.Enum.GetName(typeof(CallStateEnum),
                                            operationResult.CallState),
                                            BufferType.ModbusRTU,
                                            GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                                break;
                        }
                        
                        if (parseDone)
                        {
                            // Rebuild original frame.
                            Array.Copy(operationResult.ResponseData, 0, readBuffer, 1, operationResult.ResponseData.Length);
                            // Example: a 5-byte response after the slave id moves readPosition
                            // from 1 to 6, which is where the RTU CheckCrc appends the two CRC
                            // bytes.
                            readPosition += operationResult.ResponseData.Length;

                            if (CheckCrc())
                            {
                                retry = false;
                                Confirm();
                            }
                            else
                            {
                                // A checksum mismatch is final: the result becomes
                                // CorruptedDataReceived and no resync is tried.
                                retry = false;
                                RejectAndConfirm(CallStateEnum.CorruptedDataReceived);
                            }
                        }
                    }
                }
                catch (TimeoutException)
                {
                    // Mark this request as time out.
                    Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry(
                        "Timeout exception.",
                        BufferType.ModbusRTU,
                        GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                    Siemens.Automation.PMC.Utils.Logging.Logger.Logger.Dump();
                    // A TimeoutException from any read in this try, including reads inside Parse,
                    // completes the request as Timeout and ends the loop.
                    RejectAndConfirm(CallStateEnum.Timeout);

                    if (logger.IsDebugEnabled)
                    {
                        var debugText = new StringBuilder();
                        debugText.Append(" ParseADU: timed out: ");

                        logger.Debug(debugText.ToString());
                    }

                    retry = false;
                }

                // Resync only when unread bytes remain in the stream; otherwise the loop repeats,
                // and the next CheckSlaveId read starts wherever the stream stands.
                if (retry && !streamClosed && network.Length > network.Position)
                {
                    // No need to clear buffer.
                    // All bytes except length of 1
                    // will overwritten in next try.
                    //
                    // Rewind stream, dismiss a byte
                    // and try again.
                    var seek = 1 - readPosition;

                    if (logger.IsDebugEnabled)
                    {
                        var debugText = new StringBuilder("Transport:  ParseADU: dropping byte(s): ");
                        debugText.Append(Helper.ToHexaDecimal(readBuffer, 0, readPosition + seek, ' '));

                        logger.Debug(debugText.ToString());
                    }

                    Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry(
                        "Transport:  ParseADU: dropping byte(s): " + Helper.ToHexaDecimal(readBuffer, 0, readPosition + seek, ' '),
                        BufferType.ModbusRTU,
                        GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                    readPosition = 0;
                    network.Seek(seek, SeekOrigin.Current); // back!
                }
            }
            while (retry && !streamClosed);

            if (streamClosed)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("ParseADU: stream closed.");
                }

                Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry(
                    "ParseADU: stream closed.",
                    BufferType.ModbusRTU,
                    GetType().Name + "." + MethodBase.GetCurrentMethod().Name);

                // When CheckCrc hit the closed stream, it has already completed the request with
                // CorruptedDataReceived, so that result is kept.
                if (!completed)
                {
                    RejectAndConfirm(CallStateEnum.NetworkBroken);
                }
            }

            // Clear incomplete/corrupted(?) bytes inside
            // read buffer.
            network.Flush();
            readPosition = 0;
        }

        /// <summary>
        /// Reads exactly one byte, the reply's slave id, into readBuffer at readPosition, then
        /// compares readBuffer[0] with the first byte of the sent frame. This relies on
        /// readPosition being 0 when the method is called.
        /// </summary>
        protected virtual bool CheckSlaveId()
        {
            int left = 1;           // Number of bytes left to read, SlaveId
            int read = 0;

            try
            {
                while (left > 0)
                {
                    // Read may return fewer bytes than asked for, so the loop keeps going until
                    // the byte arrives or Read returns 0.
                    var c = network.Read(readBuffer, readPosition + read, left);

                    if (c == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckSlaveId: stream closed.");
                        }

                        Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry(
                            "CheckSlaveId: stream closed.",
                            BufferType.ModbusRTU,
                            GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        streamClosed = true;
                        break;
                    }

                    read += c;
                    left -= c;
                }
            }
            finally
            {
                // readPosition is advanced in finally so it still counts the bytes read if Read
                // throws.
                readPosition += read;
            }

            // No async notification. ReadSlaveId waits until 
            // SlaveId is received or StreamClosed.
            if (left == 0 && (readBuffer[0] - mSerialFrame.NetworkFrame[0]) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends the two CRC bytes after the slave id and response data, then checks CRC16 over
        /// everything read. Example: the slave id plus 5 bytes of response data put readPosition at
        /// 6; it ends at 8, and the check covers readBuffer[0..8).
        /// </summary>
        protected virtual bool CheckCrc()
        {
            int left = 2;           // Number of bytes left to read, 2 CRC Bytes
            int read = 0;

            try
            {
                while (left > 0)
                {
                    var c = network.Read(readBuffer, readPosition + read, left);

                    if (c == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckCrc: stream closed.");
                        }

                        Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry(
                            "CheckCrc: stream closed.",
                            BufferType.ModbusRTU,
                            GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        streamClosed = true;
                        break;
                    }

                    read += c;
                    left -= c;
                }
            }
            finally
            {
                readPosition += read;
            }

            // No async notification. ReadCrc waits until 
            // length is reached or StreamClosed.
            if (left == 0 && ModbusRtuFrame.IsCrcCorrect(readBuffer, 0, readPosition))
            {
                return true;
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("CheckCrc: failed: ADU: " +
                             Helper.ToHexaDecimal(readBuffer, 0, readPosition, ' '));
            }

            Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry(
                "CheckCrc: failed: ADU: " + Helper.ToHexaDecimal(readBuffer, 0, readPosition, ' '),
                BufferType.ModbusRTU,
                GetType().Name + "." + MethodBase.GetCurrentMethod().Name);

            // A short read after a closed stream also ends up here, because left is then above 0.
            return false;
        }

        /// <summary>
        /// Logs the current result and signals completion. Callers set operationResult first, so a
        /// Confirm right after Parse reports the parser's own result.
        /// </summary>
        private void Confirm()
        {
            if (FeatureToggle.LogModbusReceive.IsActive)
            {
                ModbusLogger.Log(operationResult.ResponseData);
            }

            Siemens.Automation.PMC.Utils.Logging.Logger.Logger.AddLogEntry(
                string.Format("{0}", operationResult.ResponseData != null ? BitConverter.ToString(operationResult.ResponseData) : "Empty ResponseData."),
                BufferType.ModbusRTU,
                GetType().Name + "." + MethodBase.GetCurrentMethod().Name);

            completed = true;
            waitHandle.Set();
        }

        /// <summary>
        /// Replaces the result without signalling completion.
        /// </summary>
        private void Reject(CallStateEnum callState)
        {
            lock (operationResult)
            {
                operationResult = new ModbusResponse(callState);
            }
        }

        /// <summary>
        /// Replaces the result with a bare ModbusResponse for the given state, which drops any
        /// parsed data, then signals completion.
        /// </summary>
        private void RejectAndConfirm(CallStateEnum callState)
        {
            lock (operationResult)
            {
                operationResult = new ModbusResponse(callState);
            }

            Confirm();
        }

        /// <summary>
        /// Unsubscribes itself so that only the first notification counts, then wakes the wait in
        /// Send.
        /// </summary>
        private void network_DataAvailableEvent(object sender, DataAvailableEventArgs e)
        {
            network.DataAvailableEvent -= network_DataAvailableEvent;
            dataAvailable.Set();
        }
    }
}
