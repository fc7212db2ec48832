/*
 * Runs one Modbus RTU request and reply over a serial stream and exposes the outcome through the
 * IAsyncResult members. Send writes the framed request and, unless no reply is expected, blocks
 * until the stream's first DataAvailableEvent or the request's response timeout. Receive then
 * reads the reply in three parts: the slave id byte, the function-specific PDU parsed by the
 * request object, and two CRC bytes. It rebuilds the whole ADU in readBuffer so the CRC can be
 * checked over it. Outcomes are stored in operationResult and signalled by setting completed and
 * the wait handle that AsyncWaitHandle returns.
 */
namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial
{
    using System;
    using System.Text;
    using System.Threading;
    using log4net;
    using System.Reflection;
    using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
    using System.IO;
    using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
    using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;
    
    public class ModbusRtuRequest : IAsyncModbusResponse
    {
        private object asyncState;
        /// <summary>
        /// Signalled once the request reaches a final result; callers block on it through
        /// AsyncWaitHandle.
        /// </summary>
        private ManualResetEvent waitHandle;
        private bool completed;
        private WriteThroughStream network;
        private IModbusRequest request;

        /// <summary>
        /// Built in Send; CheckSlaveId compares the reply's first byte with the first byte of this
        /// frame.
        /// </summary>
        private ModbusRtuFrame rtuFrame;
        protected const int FULL_RESPONSE_LENGTH_EXCEPTION_CASE = 5;
        protected const int EXCEPTION_PDU_LENGTH = 2;
        /// <summary>
        /// Holds the reply ADU as rebuilt by Receive; 256 bytes is the largest Modbus RTU ADU.
        /// </summary>
        private byte[] readBuffer = new byte[256];
        /// <summary>
        /// Count of bytes already in readBuffer; each check appends its bytes at this position.
        /// </summary>
        private int readPosition;

        /// <summary>
        /// Set by the first DataAvailableEvent; Send waits on it for at most ResponseTimeout.
        /// </summary>
        private ManualResetEvent dataAvailable = new ManualResetEvent(false);

        /// <summary>
        /// Set when a Read returns 0 bytes, so a failed check is reported as NetworkBroken instead
        /// of corrupted data.
        /// </summary>
        private bool streamClosed;
        private bool noResponseExpected;

        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Starts as Initiated and is replaced by a new response object at each stage of the
        /// request.
        /// </summary>
        private IModbusResponse operationResult =
            new ModbusResponse(CallStateEnum.Initiated, null);

        public IModbusResponse OperationResult
        {
            get { return this.operationResult; }
        }

        /// <summary>
        /// Starts as the request's NoResponse flag and is also set true after a failed write.
        /// </summary>
        public bool NoResponseExpected
        {
            get { return this.noResponseExpected; }
        }

        public int ResponseTimeout
        {
            get { return this.request.ResponseTimeout; }
        }

        internal ModbusRtuRequest(
            object asyncState, WriteThroughStream network,
            IModbusRequest request)
        {
            this.asyncState = asyncState;
            this.waitHandle = new ManualResetEvent(false);
            this.completed = false;
            this.network = network;
            this.request = request;
            this.noResponseExpected = request.NoResponse;
        }

        /// <summary>
        /// Runs the whole exchange on the calling thread. It returns after the result is set and
        /// the wait handle signalled, unless an exception other than IOException or
        /// TimeoutException escapes the write or the receive.
        /// </summary>
        public void Send()
        {
            this.rtuFrame = new ModbusRtuFrame(request);
            
            try
            {
                // Subscribing before the write keeps a reply that arrives right after the write
                // from going unnoticed.
                if (!this.noResponseExpected)
                {
                    this.network.DataAvailableEvent += new EventHandler<DataAvailableEventArgs>(network_DataAvailableEvent);
                }

                this.network.Write(this.rtuFrame.NetworkFrame, 0, this.rtuFrame.NetworkFrame.Length);
            }
            catch (IOException ioe)
            {
                if (logger.IsDebugEnabled)
                {
                    StringBuilder sb = new StringBuilder("IOException thrown when writing. Network broken. Abort Request.");
                    logger.Debug(sb.ToString(), ioe);
                }
                lock (this.operationResult)
                {
                    if (ioe.InnerException != null && ioe.InnerException.GetType() == typeof(UnauthorizedAccessException))
                        // port closed or port currently being used by someone else
                        this.operationResult = new ModbusResponse(CallStateEnum.ComPortAccessDenied, null);
                    else
                        this.operationResult = new ModbusResponse(CallStateEnum.NetworkBroken, null);
                }
                // Removal with a new delegate matches on target and method, so this detaches the
                // handler added above.
                this.network.DataAvailableEvent -= new EventHandler<DataAvailableEventArgs>(network_DataAvailableEvent);
                this.completed = true;
                this.noResponseExpected = true; // abort receive 
                this.waitHandle.Set();
                return;
            }
            catch (TimeoutException)
            {
                if (logger.IsDebugEnabled) logger.Debug("Request timeout on send.");
                lock (this.operationResult)
                {
                    this.operationResult = new ModbusResponse(CallStateEnum.Timeout, null);
                }

                // The request ends here; no reply is read after a send timeout.
                this.network.DataAvailableEvent -= new EventHandler<DataAvailableEventArgs>(network_DataAvailableEvent);
                this.completed = true;
                this.waitHandle.Set();
                return;
            }


            // Requests flagged NoResponse end here as OneWayCall, without reading anything.
            if (request.NoResponse)
            {
                if (logger.IsDebugEnabled) logger.Debug("Request complete. No response expected.");
                lock (this.operationResult)
                {
                    this.operationResult = new ModbusResponse(CallStateEnum.OneWayCall, null);
                }

                this.completed = true;
                this.waitHandle.Set();

            }
            else
            {
                // A timed wait on the single handle; ResponseTimeout bounds only the wait for the
                // first data, while the reads in Receive use their own ReadTimeout.
                if (WaitHandle.WaitAll(new WaitHandle[] { this.dataAvailable }, this.request.ResponseTimeout, false))
                {
                    if (logger.IsDebugEnabled) logger.Debug("DataAvailable. Calling Receive.");


                    Receive();


                    if (logger.IsDebugEnabled) logger.Debug("Receive returned.");
                }
                else
                {
                    // timeout
                    if (logger.IsDebugEnabled) logger.Debug("Request timeout on receive.");
                    // No data arrived, so the handler is still attached and is removed here.
                    this.network.DataAvailableEvent -= new EventHandler<DataAvailableEventArgs>(network_DataAvailableEvent);
                    lock (this.operationResult)
                    {
                        this.operationResult = new ModbusResponse(CallStateEnum.Timeout, null);
                    }

                    this.completed = true;
                    this.waitHandle.Set();
                }
            }
        }

        /// <summary>
        /// Ends a pending request from outside: discards buffered input, records Timeout and
        /// signals completion.
        /// </summary>
        public void Abort()
        {

            if (logger.IsDebugEnabled) logger.Debug("Receive Aborted.");
            try
            {
                this.network.Flush();
            }
            catch (InvalidOperationException ioe)
            {
                // port has been closed probably
                if (logger.IsDebugEnabled)
                {
                    StringBuilder sb = new StringBuilder("InvalidOperationException thrown when RevokeReadBuffer. Maybe port was closed. Abort.");
                    logger.Debug(sb.ToString(), ioe);
                }
            }

            this.operationResult = new ModbusResponse(CallStateEnum.Timeout, null);
            this.completed = true;
            this.waitHandle.Set();
        }

        #region IAsyncResult Members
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
                // Constant false, whatever path completes the request.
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
        #endregion

        /// <summary>
        /// Reads the reply as slave id, then the PDU through request.Parse, then the CRC, and sets
        /// the final result. It ends by flushing the stream so leftover bytes do not reach the next
        /// request.
        /// </summary>
        private void Receive()
        {

            bool readNextByte = false;

            this.streamClosed = false;

            this.readPosition = 0;
            // Per-read timeout for the reply's bytes, separate from the request's ResponseTimeout.
            this.network.ReadTimeout = 4000;

            try
            {
                // The slave id byte lands in readBuffer[0]; Parse then reads the rest of the PDU
                // directly from the stream.
                if (this.CheckSlaveId())
                {
                    this.operationResult = this.request.Parse(this.network);
                    CallStateEnum callState = this.operationResult.CallState;
                    switch (callState)
                    {
                        case CallStateEnum.Finished:
                        case CallStateEnum.ModbusException:
                            // Only complete replies, normal or exception, go on to the CRC check.
                            readNextByte = true;
                            break;

                        case CallStateEnum.Timeout:
                            // Confirm keeps the Timeout result that Parse returned.
                            this.Confirm();
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("ParseADU: Response timed out: ");
                            }
                            break;
                        case CallStateEnum.CorruptedDataReceived:
                            this.Reject(CallStateEnum.CorruptedDataReceived);
                            break;
                        default:
                            logger.Warn("ParseADU: CallState is " + System.Enum.GetName(typeof(CallStateEnum), callState));
                            // Any other call state from Parse is kept as the final result.
                            this.Confirm();
                            break;
                    }

                    if (readNextByte)
                    {
                        // The PDU goes right after the slave id so readBuffer holds the ADU in
                        // wire order. Example: a two-register read reply is 1 id byte plus 6 PDU
                        // bytes, so readPosition becomes 7, and CheckCrc adds 2 CRC bytes for a
                        // 9-byte check.
                        Array.Copy(this.operationResult.ResponsePdu, 0, this.readBuffer, 1, this.operationResult.ResponsePdu.Length);
                        this.readPosition += this.operationResult.ResponsePdu.Length;

                        // If the CRC fails, the call ends as CorruptedDataReceived (NetworkBroken when
                        // the stream closed).
                        if (this.CheckCrc())
                        {
                            this.Confirm();
                        }
                        else
                        {
                            this.Reject(this.streamClosed ? CallStateEnum.NetworkBroken : CallStateEnum.CorruptedDataReceived);
                        }
                    }
                }
                else
                {
                    this.Reject(this.streamClosed ? CallStateEnum.NetworkBroken : CallStateEnum.CorruptedDataReceived);
                }
            }
            catch (TimeoutException)
            {
                if (logger.IsDebugEnabled)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(" ParseADU: timed out: ");
                    logger.Debug(sb.ToString());
                }
                // A TimeoutException from the id or CRC reads ends the call as Timeout.
                this.Reject(CallStateEnum.Timeout);
            }

            // Reports NetworkBroken only if no earlier step has already completed the call.
            if (this.streamClosed)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("ParseADU: stream closed.");
                }
                if (!this.completed)
                {
                    this.Reject(CallStateEnum.NetworkBroken);
                    this.Confirm();
                }
            }

            // empty read buffer to not confuse next communication
            this.network.Flush();

            this.readPosition = 0;
        }

        /// <summary>
        /// Reads one byte and returns true only if it equals the first byte of the sent frame. A
        /// closed stream sets streamClosed and returns false, as does a differing byte.
        /// </summary>
        private bool CheckSlaveId()
        {
            int numberToRead = 1;
            int bytesRead = 0;
            try
            {
                while (numberToRead > 0)
                {


                    int count = this.network.Read(this.readBuffer, this.readPosition + bytesRead, numberToRead);

                    if (count == 0) // stream closed
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckSlaveId: stream closed.");                            
                        }
                        this.streamClosed = true;
                        break;
                    }

                    bytesRead += count;
                    numberToRead -= count;

                }
            }
            finally
            {
                // Advanced even if Read throws, so readPosition matches the bytes actually in
                // readBuffer.
                this.readPosition += bytesRead;
            }

            if (numberToRead == 0)
            {
                // Compares readBuffer[0], which relies on Receive having set readPosition to 0
                // before this read.
                if (this.readBuffer[0] - this.rtuFrame.NetworkFrame[0] == 0)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("CheckSlaveId: ok.");                        
                    }
                    return true;
                }                
            }

            return false;
        }

        /// <summary>
        /// Reads the two trailing CRC bytes after the PDU and checks the CRC over readBuffer from
        /// index 0 up to readPosition. It returns false if the stream closes before both bytes
        /// arrive.
        /// </summary>
        private bool CheckCrc()
        {
            int numberToRead = 2;
            int bytesRead = 0;

            try
            {
                while (numberToRead > 0)
                {


                    int count = this.network.Read(this.readBuffer, this.readPosition + bytesRead, numberToRead);

                    if (count == 0) // stream closed
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckCrc: stream closed.");                            
                        }
                        this.streamClosed = true;
                        break;
                    }

                    bytesRead += count;
                    numberToRead -= count;

                }
            }
            finally
            {
                this.readPosition += bytesRead;
            }

            if (numberToRead == 0)
            {
                if (ModbusRtuFrame.IsCrcCorrect(this.readBuffer, 0, this.readPosition))
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("CheckCrc: ok.");                        
                    }
                    return true;
                }
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("CheckCrc: failed: ADU: " + Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util.Helper.ToHexaDecimal(this.readBuffer, 0, this.readPosition, ' '));               
            }
            return false;
        }

        /// <summary>
        /// Marks completion without touching operationResult, so whatever result is current becomes
        /// final.
        /// </summary>
        private void Confirm()
        {
            this.completed = true;
            this.waitHandle.Set();
        }

        /// <summary>
        /// Replaces the result with a bare call state carrying no data, then completes.
        /// </summary>
        private void Reject(CallStateEnum callState)
        {
            lock (this.operationResult)
            {
                this.operationResult = new ModbusResponse(callState, null);
            }
            this.Confirm();
        }


        /// <summary>
        /// Detaches itself on the first notification, so dataAvailable is set once; the data itself
        /// is left for Receive to read.
        /// </summary>
        private void network_DataAvailableEvent(object sender, DataAvailableEventArgs e)
        {
            network.DataAvailableEvent -= new EventHandler<DataAvailableEventArgs>(network_DataAvailableEvent);

            dataAvailable.Set();

        }


    }

}
