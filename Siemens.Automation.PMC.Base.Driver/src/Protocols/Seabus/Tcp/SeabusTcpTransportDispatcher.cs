/*
 * Sends queued requests over one WriteThroughStream and matches replies to them by a one-byte
 * transaction id. CreateModbusRequest assigns the id and enqueues the request. The request thread
 * dequeues it, records it in openRequests if a reply is expected, and sends it. The stream's
 * DataAvailableEvent sets dataAvailable, which wakes the response thread. ParseADU then reads the
 * header and slave id, calls Receive on the matching request, verifies the CRC, confirms the
 * request and removes it. openRequests is shared by both threads and is always accessed under its
 * own lock.
 */
namespace Siemens.Automation.PMC.Base.Driver.Protocols.Seabus.Tcp
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
    using Siemens.Automation.PMC.Base.Util.Collections;
    using Siemens.Automation.PMC.Base.Datatypes.Drivers;
    using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;
    using System.Threading;
    using System.Timers;
    using System.IO;
    using log4net;
    using System.Reflection;

    public class SeabusTcpTransportDispatcher : IModbusTransportDispatcher, IDisposable
    {

        /// <summary>add logger</summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Owned by the dispatcher: Dispose disposes it.
        /// </summary>
        private WriteThroughStream network;
        private BlockingQueue<SeabusIpRequest> requestQueue = new BlockingQueue<SeabusIpRequest>();
        private Thread workerThreadProcessRequests;
        private Thread workerThreadProcessResponses;

        /// <summary>
        /// Requests awaiting a reply, keyed by transaction id. The request thread adds entries here
        /// and the response thread removes them once settled.
        /// </summary>
        private Dictionary<byte, SeabusIpRequest> openRequests = new Dictionary<byte, SeabusIpRequest>();
        /// <summary>
        /// Starts at 0xff, so the first id handed out is 0.
        /// </summary>
        private byte lastTransactionId = 0xff;
        private bool disposed = false;

        private int responseTimeout = 1000;
        private int turnaroundDelay = 200;
        private bool processRequests = true;
        private bool processResponses = true;
        /// <summary>
        /// Started in the constructor and handed, together with responseTimeout, to every request
        /// that expects a reply.
        /// </summary>
        private System.Timers.Timer timer50MilliSeconds = new System.Timers.Timer(50);

        /// <summary>
        /// Set by the stream's data event and by ParseADU itself; the response thread waits on it
        /// with no timeout.
        /// </summary>
        private AutoResetEvent dataAvailable = new AutoResetEvent(false);

        /// <summary>
        /// Holds the frame being parsed, starting at index 0; readPosition counts how many of its
        /// bytes this attempt has placed there.
        /// </summary>
        private byte[] readBuffer = new byte[512];
        private int readPosition = 0;
        /// <summary>
        /// Set when a read from the stream returns 0 bytes; ParseADU then stops and flushes the
        /// stream.
        /// </summary>
        private bool streamClosed = false;

        /// <summary>
        /// Only counted; the dispatcher never calls the transports.
        /// </summary>
        private List<IModbusTransport> transports = new List<IModbusTransport>();

        /// <summary>
        /// Both worker threads start here, so the dispatcher runs from construction until Dispose.
        /// </summary>
        internal SeabusTcpTransportDispatcher(WriteThroughStream network)
        {
            this.network = network;
            this.network.DataAvailableEvent += new EventHandler<DataAvailableEventArgs>(network_DataAvailableEvent);
            this.network.ConnectionStateChangedEvent += new EventHandler<ConnectionStateChangedEventArgs>(network_ConnectionStateChangedEvent);

            //thread for worker process; boolean to signalize the thread if he is stopped or he should work
            workerThreadProcessRequests = new Thread(new ThreadStart(ProcessRequests));
            workerThreadProcessRequests.Name = "ModbusTcpTransportDispatcher::ProcessRequests::" + network.NetworkId;
            this.processRequests = true;
            workerThreadProcessRequests.Start();

            timer50MilliSeconds.Start();

            //worker thread processing responsens
            workerThreadProcessResponses = new Thread(new ThreadStart(ProcessResponses));
            workerThreadProcessResponses.Name = "ModbusTcpTransportDispatcher::ProcessResponses::" + network.NetworkId;
            this.processResponses = true;
            workerThreadProcessResponses.Start();
        }

        #region IModbusTransportDispatcher Members
        public void AddTransport(IModbusTransport transport)
        {
            transports.Add(transport);
        }

        public void RemoveTransport(IModbusTransport transport)
        {
            if (transports.Contains(transport))
            {
                transports.Remove(transport);
            }
        }

        public int TransportCount
        {
            get { return transports.Count; }
        }

        /// <summary>
        /// A request with no reply expected gets no transaction id and never enters openRequests.
        /// Any other request takes the next id and the current responseTimeout. The request object
        /// is returned at once, before it is sent, as the handle for its result.
        /// </summary>
        public IAsyncModbusResponse CreateModbusRequest(object asyncState, IModbusRequest request)
        {
            SeabusIpRequest modbusRequest = null;

            if (request.NoResponse)
            {
                modbusRequest = new SeabusIpRequest(asyncState, this.network, request);
            }
            else
            {
                byte transactionId = CreateTransactionId(request);
                modbusRequest = new SeabusIpRequest(asyncState, this.network, request, transactionId, this.timer50MilliSeconds, this.responseTimeout);
            }

            requestQueue.Enqueue(modbusRequest);

            return modbusRequest;
        }

        public WriteThroughStream Network
        {
            get { return this.network; }
        }

        public int ResponseTimeout
        {
            get { return responseTimeout; }
            set { responseTimeout = value; }
        }

        public int TurnaroundDelay
        {
            get { return turnaroundDelay; }
            set { turnaroundDelay = value; }
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Stops the response thread first. It may be blocked on dataAvailable with no
                    // timeout, in which case Join gives up after 1000 ms and Abort ends it.
                    processResponses = false;
                    if (!this.workerThreadProcessResponses.Join(1000))
                    {
                        this.workerThreadProcessResponses.Abort();
                    }
                    workerThreadProcessResponses = null;

                    // Closing the queue ends the request thread's Dequeue with
                    // InvalidOperationException, so that thread leaves its loop and aborts every
                    // open request.
                    this.requestQueue.Close();
                    this.processRequests = false;
                    this.dataAvailable.Close();
                    if (!this.workerThreadProcessRequests.Join(1000))
                    {
                        this.workerThreadProcessRequests.Abort();
                    }
                    this.workerThreadProcessRequests = null;

                    this.timer50MilliSeconds.Stop();
                    this.timer50MilliSeconds.Dispose();

                    if (this.network != null)
                    {
                        // The stream is disposed last, after both threads have stopped or been
                        // aborted.
                        this.network.Dispose();
                    }
                    this.network = null;
                }
                this.disposed = true;
            }
        }


        /// <summary>
        /// Cycles through 0..255 and wraps: ...254, 255, 0.
        /// </summary>
        private byte CreateTransactionId(IModbusRequest request)
        {
            if (this.lastTransactionId < 0xff)
            {
                this.lastTransactionId++;
            }
            else
            {
                lastTransactionId = 0;
            }

            return lastTransactionId;
        }

        /// <summary>
        /// processes requests from the requestQueue
        /// </summary>
        private void ProcessRequests()
        {
            // Runs on the request thread. An InvalidOperationException from Dequeue on a closed
            // queue is how Dispose ends this loop.
            int retryCount = 0;
            SeabusIpRequest request;

            while (this.processRequests)
            {
                try
                {
                    request = requestQueue.Dequeue();
                    // A successful dequeue resets the count, so only consecutive failures add up.
                    retryCount = 0;
                }
                catch (InvalidOperationException ioe) // Queue was closed while waiting on dequeue
                {
                    if (this.requestQueue.Closed)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("RequestQueue is closed. End Thread: " + Thread.CurrentThread.Name);
                        processRequests = false;
                        continue;
                    }

                    logger.Error(Thread.CurrentThread.Name + " InvalidOperationException on Dequeue but queue not closed. ??? Try to continue...", ioe);

                    // Checked before incrementing, so the seventh consecutive failure returns here
                    // and skips the abort loop after the while.
                    if (retryCount > 5)
                    {
                        logger.Error(Thread.CurrentThread.Name + " InvalidOperationException on Dequeue more than " + 5 + " times. Stop thread now.");
                        return;
                    }

                    retryCount++;
                    continue;
                }

                if (null == request)
                {
                    StringBuilder exMsg = new StringBuilder();
                    exMsg.Append(Thread.CurrentThread.Name);
                    exMsg.Append(" null in queue.");
                    logger.Error(exMsg.ToString());
                    // Not caught in this method, so the loop ends here.
                    throw new NullReferenceException(exMsg.ToString());
                }

                if (request.NoResponseExpected)
                {
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder dbgMsg = new StringBuilder();
                        dbgMsg.Append(Thread.CurrentThread.Name);
                        dbgMsg.Append(" ModbusRtuRequest were no response is expected: ");
                        dbgMsg.Append(request.ToString());
                        logger.Debug(dbgMsg.ToString());
                    }
                }
                else
                {
                    // Registered before Send so a reply that arrives quickly already finds its id.
                    // An entry still open under the same id, e.g. 256 ids later with the earlier
                    // reply still outstanding, is replaced.
                    lock (openRequests)
                    {
                        openRequests[request.TransactionId] = request;
                    }
                }

                // Sent in both cases; a request with no reply expected is not tracked by this
                // class afterwards.
                request.Send();
            }

            // Close open requests
            lock (openRequests)
            {
                // Aborts every request still waiting for a reply once the queue has closed.
                foreach (SeabusIpRequest currentRequest in openRequests.Values)
                {
                    currentRequest.Abort();
                }
            }
        }

        /// <summary>
        /// Processes responses from the modbus-device
        /// </summary>
        private void ProcessResponses()
        {
            // Runs on the response thread: each wake-up of dataAvailable leads to one ParseADU
            // call. Any exception from ParseADU ends the loop, including an
            // InvalidOperationException from Seek while resynchronising.
            while (processResponses)
            {
                try
                {
                    if (logger.IsDebugEnabled) logger.Debug("ProcessResponses: Waiting for data...");
                    // ParseADU replaces this with responseTimeout on entry, so the two values
                    // alternate for each frame.
                    network.ReadTimeout = network.InfiniteTimeout;
                    //DataAvailable or dispose of network
                    WaitHandle.WaitAll(new WaitHandle[] { dataAvailable });
                    if (logger.IsDebugEnabled) logger.Debug("ProcessResponses: ...data available.");
                }
                catch (AbandonedMutexException amex)
                {
                    StringBuilder message = new StringBuilder();
                    message.Append("ProcessResponses: AbandonedMutexException when waiting for data. Abort processing.");
                    logger.Error(message.ToString(), amex);
                    processResponses = false;
                    continue;
                }

                try
                {
                    if (logger.IsDebugEnabled) logger.Debug("ProcessResponses: Parse...");
                    ParseADU();
                    if (logger.IsDebugEnabled) logger.Debug("ProcessResponses: Parse... returned.");
                }
                catch (InvalidOperationException ioe)
                {
                    StringBuilder message = new StringBuilder();
                    message.Append(" ProcessResponses: Catched an InvalidOperationException when calling ParseADU. Abort processing.");
                    logger.Error(message.ToString(), ioe);
                    processResponses = false;
                }
                catch (Exception ex)
                {
                    StringBuilder message = new StringBuilder();
                    message.Append(" ProcessResponses: Catched an Exception when calling ParseADU. Abort processing.");
                    logger.Error(message.ToString(), ex);
                    processResponses = false;
                }
            }
        }

        private void ParseADU()
        {
            // A bad header, an unknown id or a wrong slave id leaves parse true. The loop then
            // steps to one byte past where the attempt began and tries again. A TimeoutException
            // from any read ends the attempt.
            bool parse = true;
            bool timedOut = false;
            // Cleared for each call; each of the three Check methods sets it when a read returns 0
            // bytes.
            this.streamClosed = false;
           
            network.ReadTimeout = this.responseTimeout;

            do
            {
                try
                {
                    byte transactionId, length;

                    if (CheckHeader(out transactionId, out length))
                    {
                        //Header ok, transaction-request available?
                        bool haveTransaction = true;
                        lock (openRequests)
                        {
                            // An id not in openRequests, because it is already settled or was
                            // never sent with a reply expected, is handled like a bad header and
                            // triggers the one-byte resync.
                            haveTransaction = openRequests.ContainsKey(transactionId);
                        }

                        if (haveTransaction == false)
                        {
                            if (logger.IsDebugEnabled)
                            {
                               logger.Debug("ParseADU: Invalid SEAbus header: ");
                            }
                        }
                        else
                        {
                            //Request
                            SeabusIpRequest request = null;
                            lock (openRequests)
                            {
                                // Looked up again under a separate lock. Only this thread removes
                                // entries, so the id found above is still present, though the
                                // request thread may have replaced it under the same id.
                                request = openRequests[transactionId];
                            }

                            //check slaveId
                            if (CheckSlaveId(request.SlaveId))
                            {
                                //Header and SlaveId is ok.

                                request.Receive();

                                // Each settled case removes the id and clears parse. Initiated, or
                                // any other state, leaves the request open and parse true, so the
                                // loop resyncs.
                                switch (request.OperationResult.CallState)
                                {
                                    case CallStateEnum.Finished:
                                    case CallStateEnum.ModbusException:

                                        // CheckCRC rebuilds the frame from the header, the slave
                                        // id and the PDU that Receive produced, then reads the two
                                        // CRC bytes after it.
                                        if (CheckCRC(request.OperationResult.ResponsePdu))
                                        {
                                            request.Confirm();
                                            // another reply may already be waiting on the stream
                                            dataAvailable.Set();

                                            lock (openRequests)
                                            {
                                                openRequests.Remove(request.TransactionId);  
                                            }

                                            //logging
                                            if (logger.IsDebugEnabled)
                                            {
                                                logger.Debug("ParseADU: Response successfully processed: ");
                                            }
                                            parse = false;
                                        }
                                        else
                                        {
                                            // A CRC mismatch is reported as corrupted data,
                                            // replacing the state Receive set.
                                            request.RejectAndConfirm(CallStateEnum.CorruptedDataReceived);

                                            lock (openRequests)
                                            {
                                                openRequests.Remove(request.TransactionId); 
                                            }

                                            parse = false;
                                        }
                                        break;

                                    case CallStateEnum.Timeout:
                                        // A request whose Receive timed out is confirmed as it is,
                                        // with no CRC read.
                                        request.Confirm();

                                        //logging
                                        if (logger.IsDebugEnabled)
                                        {
                                            logger.Debug("ParseADU: Response timed out: ");
                                        }

                                        lock (openRequests)
                                        {
                                            openRequests.Remove(request.TransactionId); 
                                        }
                                        parse = false;
                                        break;

                                    case CallStateEnum.CorruptedDataReceived:

                                        request.RejectAndConfirm(CallStateEnum.CorruptedDataReceived);
                                        lock (openRequests)
                                        {
                                            openRequests.Remove(request.TransactionId); 
                                        }
                                        parse = false;
                                        break;

                                    case CallStateEnum.Initiated:
                                    default:
                                        logger.Warn("ParseADU: CallState is " + Enum.GetName(typeof(CallStateEnum), request.OperationResult.CallState));
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (System.TimeoutException)
                {
                    // A read timeout gives up on this frame; timedOut makes the code below flush
                    // the stream.
                    parse = false;
                    timedOut = true;
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder dbgMessage = new StringBuilder();
                        dbgMessage.Append(" ParseADU: timed out: ");
                        logger.Debug(dbgMessage.ToString());
                    }
                }

                if (parse && this.streamClosed == false)
                {
                    // Steps back to one byte after where this attempt started. Example: header and
                    // slave id read gives readPosition 5 and seek -4, so the next CheckHeader
                    // starts at the failed frame's second byte.
                    int seek = 1 - this.readPosition;
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder dbgMessage = new StringBuilder();
                        dbgMessage.Append(" ParseADU: ReadPosition: ");
                        dbgMessage.Append(this.readPosition);
                        dbgMessage.Append(" seek: ");
                        dbgMessage.Append(seek);
                        logger.Debug(dbgMessage.ToString());
                    }

                    // Reset so the next attempt fills readBuffer from index 0, where CheckHeader
                    // and CheckSlaveId look.
                    this.readPosition = 0;
                    this.network.Seek(seek, System.IO.SeekOrigin.Current);
                }
            } while (parse && this.streamClosed == false);

            if (this.streamClosed)
            {
                if (logger.IsDebugEnabled) logger.Debug("ParseADU: stream closed.");
            }

            // Each call handles at most one frame. After a timeout or a closed stream, Flush drops
            // every byte still buffered in the stream; otherwise the next call parses what follows.
            if (timedOut || this.streamClosed)
            {
                network.Flush();
            }
            else
            {
                dataAvailable.Set();
            }
            // Leaves readPosition at 0 for the next call.
            readPosition = 0;
        }

        private bool CheckHeader(out byte transactionId, out byte length)
        {
            // Reads exactly four bytes into readBuffer at readPosition, looping over short reads.
            // It succeeds only when all four arrived and byte 0 equals 0x27; byte 2 then gives the
            // transaction id and byte 3 the length.
            Int32 numBytes = 4;
            Int32 byteCount = 0;

            try
            {
                while (numBytes > 0)
                {
                    Int32 countBytes = 0;
                    // Read can throw TimeoutException, which passes up to ParseADU. The finally
                    // block still adds the bytes that did arrive to readPosition, so the resync
                    // seek stays correct.
                    countBytes = this.network.Read(readBuffer, readPosition + byteCount, numBytes);
                    if (0 == countBytes)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("CheckHeader: stream closed.");
                        transactionId = 0;
                        length = 0;
                        this.streamClosed = true;
                        break;
                    }

                    byteCount += countBytes;
                    numBytes -= countBytes;
                }
            }
            finally
            {
                this.readPosition += byteCount;
            }

            if (0 == numBytes)
            {
                // Looks at index 0, so this relies on readPosition being 0 on entry.
                if ((readBuffer[0]-0x27) != 0)
                {
                    transactionId = 0;
                    length = 0;

                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder message = new StringBuilder("CheckHeader: failed. read bytes: ");
                        message.Append(Helper.ToHexaDecimal(readBuffer, 0, 4, ' '));
                        logger.Debug(message.ToString());
                    }

                    return false;
                }
                else
                {
                    transactionId = readBuffer[2];
                    length = readBuffer[3];

                    //logging
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder message = new StringBuilder("CheckHeader: ok. TransactionId: ");
                        message.Append(transactionId);
                        message.Append(" length: ");
                        message.Append(length);
                        logger.Debug(message.ToString());
                    }

                    return true;
                }
            }

            transactionId = 0;
            length = 0;

            return false;
        }

        private bool CheckSlaveId(byte slaveId)
        {
            // Reads the one byte after the header. It lands at index 4 because the header left
            // readPosition at 4, and it must equal the slave id of the request found by
            // transaction id.
            Int32 numBytes = 1;
            Int32 byteCount = 0;

            try
            {
                while (numBytes > 0)
                {
                    Int32 countBytes = 0;
                   
                    countBytes = this.network.Read(readBuffer, readPosition + byteCount, numBytes);
                    
                    if (0 == countBytes)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("CheckSlaveId: stream closed.");
                        this.streamClosed = true;
                        break;
                    }
                    byteCount += countBytes;
                    numBytes -= countBytes;
                }
            }
            finally
            {
                this.readPosition += byteCount;
            }

            if (0 == numBytes)
            {
                if ((readBuffer[4] - slaveId) != 0)
                {
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder message = new StringBuilder("CheckSlaveId: failed. read byte: ");
                        message.Append(Helper.ToHexaDecimal(readBuffer, 4, 1, ' '));
                        logger.Debug(message.ToString());
                    }
                    return false;
                }
                else
                {
                    
                    //logging
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder message = new StringBuilder("CheckSlaveId: ok. slaveId: ");
                        message.Append(Helper.ToHexaDecimal(readBuffer, 4, 1, ' '));
                        logger.Debug(message.ToString());
                    }
                    return true;
                }
            }
            else
                return false;
        }

        private bool CheckCRC(byte[] pdu)
        {
            // Copies the PDU in after the five bytes already read, so readBuffer holds the whole
            // frame. The array has 512 bytes, and a frame longer than that makes this copy or the
            // Read below throw.
            Array.Copy(pdu, 0, readBuffer, readPosition, pdu.Length);
            this.readPosition += pdu.Length;

            Int32 numBytes = 2;
            Int32 byteCount = 0;

            try
            {
                while (numBytes > 0)
                {
                    Int32 countBytes = this.network.Read(readBuffer, readPosition + byteCount, numBytes);

                    if (0 == countBytes)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("CheckCRC: stream closed.");
                        this.streamClosed = true;
                        break;
                    }
                    byteCount += countBytes;
                    numBytes -= countBytes;
                }
            }
            finally
            {
                this.readPosition += byteCount;
            }

            if (0 == numBytes)
            {
                // Checked over the whole rebuilt frame with its two CRC bytes included; both
                // result bytes must be zero.
                if (IsCrcCorrect(readBuffer, 0, readPosition))
                {
                    //logging
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("CheckCRC: ok.");
                    }
                    return true;
                }
            }

            // Reached on a CRC mismatch or when the stream returned 0 bytes before both CRC bytes
            // arrived.
            if (logger.IsDebugEnabled)
            {
                logger.Debug("CheckCRC: failed: ADU: " + Helper.ToHexaDecimal(this.readBuffer, 0, this.readPosition, ' '));
            }

            return false;
        }

        private static bool IsCrcCorrect(byte[] adu, int offset, int length)
        {
            if (length == 0) return false;
            byte[] crc = CRC16.CalculateCrc(adu, offset, length);
            return crc[0] == 0 && crc[1] == 0;
        }


        private void network_DataAvailableEvent(object sender, DataAvailableEventArgs e)
        {
            //logging
            if (logger.IsDebugEnabled)
            {
                StringBuilder message = new StringBuilder();
                message.Append(" Data Available: set WaitHandle.");
                logger.Debug(message.ToString());
            }

            // Only signals; parsing happens on the response thread. Because the event is
            // auto-reset, several sets during one parse collapse into one wake-up.
            dataAvailable.Set();
        }

        private void network_ConnectionStateChangedEvent(object sender, ConnectionStateChangedEventArgs e)
        {
            // Every state only breaks, so connection changes have no effect on the dispatcher.
            switch (e.CommunicationState)
            {
                case Datatypes.Enums.CommunicationStateEnum.Connected:
                    {
                        break;
                    }
                case Datatypes.Enums.CommunicationStateEnum.Disconnected:
                    {
                        break;
                    }
                case Datatypes.Enums.CommunicationStateEnum.Broken:
                    {
                        break;
                    }
                case Datatypes.Enums.CommunicationStateEnum.Undefined:
                    {
                        break;
                    }
            }
        }
    }
}
