/*
 * Multiplexes Modbus TCP requests over one WriteThroughStream using two worker threads that share
 * a dictionary of open requests keyed by transaction id. Callers hand requests to
 * CreateModbusRequest, which assigns a transaction id when a response is expected and queues them.
 * The request thread registers each such request in the dictionary before sending it. The response
 * thread sleeps until the stream raises its data-available event, then reads one header
 * (transaction id, protocol id, length, unit id) into a fixed buffer and passes control to the
 * matching request. When a header does not match, the parser seeks back to one byte past the
 * header start and tries again, so it resynchronises byte by byte.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using log4net;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Util.Collections;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp
{
    /// <summary>
    /// Dispatches Modbus TCP requests and their responses over a network stream.
    /// </summary>
    public class ModbusTcpTransportDispatcher : IModbusTransportDispatcher, IDisposable
    {
        /// <summary>
        /// Creates a static logger object for this class.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // Readtimeout while processing network responses
        private int readTimeoutWhileProcessing;
        /// <summary>
        /// Defaults to 200 through the short constructor; in the code shown it is only stored and
        /// exposed through TurnaroundDelay.
        /// </summary>
        private int turnaroundDelay;
        /// <summary>
        /// Shared by both threads: requests are sent on it, and the response thread reads and seeks
        /// on it; Dispose disposes it and sets it to null.
        /// </summary>
        private WriteThroughStream network;
        /// <summary>
        /// Consumes requestQueue and sends each request; started by the constructor, then joined by
        /// Dispose, or aborted if it has not finished after 1000 ms.
        /// </summary>
        private Thread workerThreadProcessRequests;
        /// <summary>
        /// Waits on dataAvailable and parses responses; it is the first thread Dispose stops.
        /// </summary>
        private Thread workerThreadProcessResponses;

        /// <summary>
        /// Filled by CreateModbusRequest and by the length-mismatch branch of ReadResponse;
        /// ProcessRequests is its only consumer, and closing it is how Dispose ends the request
        /// thread.
        /// </summary>
        private BlockingQueue<ModbusIpRequest> requestQueue = new BlockingQueue<ModbusIpRequest>();
        /// <summary>
        /// Requests awaiting a response, keyed by transaction id. Every access locks the dictionary
        /// itself, because the request thread adds entries while the response thread looks them up
        /// and removes them.
        /// </summary>
        private Dictionary<ushort, ModbusIpRequest> openRequests = new Dictionary<ushort, ModbusIpRequest>();
        /// <summary>
        /// Last id handed out; it starts at 0, so the first request gets id 1.
        /// </summary>
        private ushort lastTransactionId = 0;
        private bool disposed = false;

        /// <summary>
        /// Loop flags for the two worker threads; Dispose clears them, and each thread also clears
        /// its own flag on a fatal error.
        /// </summary>
        private bool processRequests = true;
        private bool processResponses = true;
        
        /// <summary>
        /// To manage when to continue sending next request after finishing 
        /// current (as there is no response expected on certain 
        /// occasions.
        /// </summary>
        private System.Timers.Timer timer50MilliSeconds = new System.Timers.Timer(50.0);

        // flag for DataAvailableEvent
        private AutoResetEvent dataAvailable = new AutoResetEvent(false);
        /// <summary>
        /// Header bytes of the response being parsed land at fixed offsets: 0-1 transaction id, 2-3
        /// protocol id, 4-5 length, 6 unit id. Only these seven bytes are used in this class.
        /// </summary>
        private byte[] readBuffer = new byte[512];
        /// <summary>
        /// Number of header bytes consumed in the current parse attempt. It is both the write index
        /// into readBuffer and the basis of the resync seek, and it is reset to 0 after each
        /// rejected header and at the end of ParseADU.
        /// </summary>
        private int readPosition;
        /// <summary>
        /// Set by the field readers when Read returns 0, which ends the ParseADU loop; cleared at
        /// the start of each ParseADU call.
        /// </summary>
        private bool streamClosed;

        /// <summary>
        /// The Streamwrapper.
        /// </summary>
        public WriteThroughStream Network { get { return network; } }

        /// <summary>
        /// Turnaround delay in milliseconds, 200msec by default.
        /// </summary>
        public int TurnaroundDelay { get { return turnaroundDelay; } set { turnaroundDelay = value; } }

        /// <summary>
        /// Only added to, removed from and counted in the code shown; no lock is taken around it.
        /// </summary>
        private List<IModbusTransport> transports = new List<IModbusTransport>();

        /// <summary>
        /// Defaults are a 5000 ms read timeout while a response is being parsed and a 200 ms
        /// turnaround delay.
        /// </summary>
        internal ModbusTcpTransportDispatcher(WriteThroughStream network) : this(network, 5000, 200) { }
        internal ModbusTcpTransportDispatcher(WriteThroughStream network, int readTimeoutWhileProcessing, int turnaroundDelay)
        {
            this.readTimeoutWhileProcessing = readTimeoutWhileProcessing;
            this.turnaroundDelay = turnaroundDelay;
            this.network = network;

            // Handlers are attached before the worker threads start; the data-available handler is
            // what wakes ProcessResponses.
            network.DataAvailableEvent += new EventHandler<DataAvailableEventArgs>(network_DataAvailableEvent);
            network.ConnectionStateChangedEvent += new EventHandler<ConnectionStateChangedEventArgs>(network_ConnectionStateChangedEvent);

            // The request thread and the timer start before the response thread; both threads then
            // run until Dispose or a fatal error.
            workerThreadProcessRequests = new Thread(new ThreadStart(ProcessRequests));
            workerThreadProcessRequests.Name = string.Concat("ModbusTcpTransportDispatcher::ProcessRequests::", network.NetworkId);
            processRequests = true;
            workerThreadProcessRequests.Start();
            timer50MilliSeconds.Start();

            workerThreadProcessResponses = new Thread(new ThreadStart(ProcessResponses));
            workerThreadProcessResponses.Name = string.Concat("ModbusTcpTransportDispatcher::ProcessResponses::", network.NetworkId);
            processResponses = true;
            workerThreadProcessResponses.Start();
        }

        #region IModbusTransportDispatcher Members

        /// <summary>
        /// Add a transport to the dispatcher.
        /// </summary>
        /// <param name="transport">Transport to be added.</param>
        public void AddTransport(IModbusTransport transport)
        {
            // Duplicates are not checked, so the same transport can be added twice.
            transports.Add(transport);
        }

        /// <summary>
        /// Remove a transport from the dispatcher.
        /// Transports that were not added beforehand are ignored.
        /// </summary>
        /// <param name="transport">Transport to be removed.</param>
        public void RemoveTransport(IModbusTransport transport)
        {
            // List.Remove drops only the first match, so a transport added twice stays registered
            // once.
            if (transports.Contains(transport))
            {
                transports.Remove(transport);
            }
        }

        /// <summary>
        /// Number of transports registered for this adapter.
        /// </summary>
        public int TransportCount
        {
            get { return transports.Count; }
        }


        /// <summary>
        /// Requests with NoResponse get no transaction id and no timeout, and they are never
        /// entered in openRequests. All others get the next id, the shared 50 ms timer and their
        /// own ResponseTimeout. The caller gets back the same object that is queued.
        /// </summary>
        public IAsyncModbusResponse CreateModbusRequest(object asyncState, IModbusRequest request)
        {
            ModbusIpRequest mbRequest = null;
            
            if (request.NoResponse)
            {
                mbRequest = new ModbusIpRequest(asyncState, network, request);
            }
            else
            {
                ushort transactionId = CreateTransactionId(request);
                mbRequest = new ModbusIpRequest(asyncState, network, request, transactionId, timer50MilliSeconds, request.ResponseTimeout);
            }
           
            // Sending happens later on the request thread; this call does not wait for it.
            requestQueue.Enqueue(mbRequest);

            return mbRequest;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // This object will be cleaned up by the Dispose method.Therefore, you should call 
            // GC.SupressFinalize to take this object off the finalization queue 
            // and prevent finalization code for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            // Calls after the first do nothing once disposed is set.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The response thread is stopped first. It may be blocked in WaitAll, so it is
                    // aborted if it has not finished within 1000 ms.
                    processResponses = false;
                    if (!workerThreadProcessResponses.Join(1000))
                    {
                        workerThreadProcessResponses.Abort();
                    }
                    workerThreadProcessResponses = null;

                    // ProcessRequests treats an InvalidOperationException from Dequeue on a closed
                    // queue as its signal to stop, after which it aborts the remaining open
                    // requests.
                    requestQueue.Close();

                    processRequests = false;
                    dataAvailable.Close();
                    if (!workerThreadProcessRequests.Join(1000))
                    {
                        workerThreadProcessRequests.Abort();
                    }
                    workerThreadProcessRequests = null;

                    // The timer is stopped only after both worker threads are gone, and the stream
                    // is disposed last.
                    timer50MilliSeconds.Stop();
                    timer50MilliSeconds.Dispose();

                    // Dispose managed resources here...
                    if (null != network)
                    {
                        network.Dispose();
                    }
                    network = null;
                }
                disposed = true;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Wraps at the top of the range: after 65535 the next id is 0, then 1, 2 and so on.
        /// </summary>
        private ushort CreateTransactionId(IModbusRequest request)
        {
            if (lastTransactionId < ushort.MaxValue)
            {
                lastTransactionId++;
            }
            else
            {
                lastTransactionId = 0;
            }

            return lastTransactionId;
        }

        /// <summary>
        /// Runs on the request thread until processRequests is cleared or the queue closes.
        /// </summary>
        private void ProcessRequests()
        {
            int invalidOperationExceptionCount = 0;
            while (this.processRequests)
            {
                ModbusIpRequest mbRequest = null;
                try
                {
                    // Blocks until a request is queued; a successful dequeue resets the count of
                    // consecutive errors.
                    mbRequest = this.requestQueue.Dequeue();
                    invalidOperationExceptionCount = 0;
                }
                catch (InvalidOperationException ex)
                {
                    // A closed queue is the normal end of the thread. Clearing the flag and
                    // continuing leaves the loop and reaches the abort of open requests below.
                    if (this.requestQueue.Closed)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("RequestQueue is closed. End Thread: " + Thread.CurrentThread.Name);
                        }
                        this.processRequests = false;
                        continue;
                    }
                    logger.Error(Thread.CurrentThread.Name + " InvalidOperationException on Dequeue but queue not closed. ??? Try to continue...", ex);
                    // Unexpected errors are retried while the count is 0 to 5, so the seventh
                    // consecutive failure returns directly. That return skips the abort loop at
                    // the end.
                    if (invalidOperationExceptionCount > 5)
                    {
                        logger.Error(Thread.CurrentThread.Name + " InvalidOperationException on Dequeue more than " + 5 + " times. Stop thread now.");
                        return;
                    }
                    invalidOperationExceptionCount++;
                    continue;
                }

                // Check if object in queue is the right one.
                if (mbRequest == null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(Thread.CurrentThread.Name);
                    sb.Append(" null in queue.");
                    logger.Error(sb.ToString());
                    // A null entry is treated as fatal: the exception leaves ProcessRequests and
                    // ends the request thread.
                    throw new NullReferenceException(sb.ToString());
                }

                // Requests that expect no response are sent without being registered, so ParseADU
                // can never match a header to them.
                if (mbRequest.NoResponseExpected)
                {
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(Thread.CurrentThread.Name);
                        sb.Append(" ModbusRtuRequest were no response is expected: ");
                        sb.Append(mbRequest.ToString());
                        logger.Debug(sb.ToString());
                    }
                }
                else
                {
                    // Add in dictionary. send() thus be called after registering a transaction id.
                    lock (this.openRequests)
                    {
                        ModbusIpRequest staleRequest;
                        // An id can map to only one open request, so an entry still open under
                        // this id after the counter wrapped is aborted and then replaced.
                        if (this.openRequests.TryGetValue(mbRequest.TransactionId, out staleRequest))
                        {
                            staleRequest.Abort();
                        }
                        this.openRequests[mbRequest.TransactionId] = mbRequest;
                    }
                }
                // Sent only after registration, so a fast response cannot arrive before ParseADU
                // can find its transaction id.
                mbRequest.Send();
            }

            // Abort the requests left over, although each request
            // should have a timeout.
            lock (this.openRequests)
            {
                // Reached when the loop ends through its flag; each request still waiting for a
                // response is aborted.
                foreach (ModbusIpRequest request in this.openRequests.Values)
                {
                    request.Abort();
                }
            }
        }

        /// <summary>
        /// Runs on the response thread: it waits for a data-available signal, then parses one
        /// response. Any exception from ParseADU ends the thread.
        /// </summary>
        private void ProcessResponses()
        {
            while (processResponses)
            {
                StringBuilder sb;
                try
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("ProcessResponses: Waiting for data...");
                    }

                    // We need to wait for outstanding data in the stream
                    network.ReadTimeout = network.InfiniteTimeout;
                    // While idle the stream has an infinite read timeout. WaitAll over the single
                    // AutoResetEvent blocks until network_DataAvailableEvent sets it. Several
                    // signals before the wait collapse into one, and each wakeup handles at most
                    // one response.
                    WaitHandle.WaitAll(new WaitHandle[] { dataAvailable });

                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("ProcessResponses: ...data available.");
                    }
                }
                catch (AbandonedMutexException ex)
                {
                    // Treated as fatal: the flag is cleared, and continue then leaves the loop.
                    sb = new StringBuilder();
                    sb.Append("ProcessResponses: AbandonedMutexException when waiting for data. Abort processing.");
                    logger.Error(sb.ToString(), ex);
                    this.processResponses = false;
                    continue;
                }
                try
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("ProcessResponses: Parse...");
                    }
                    // ParseADU switches the stream to the shorter processing timeout itself; the
                    // infinite timeout is restored at the top of the next iteration.
                    ParseADU();
                    
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("ProcessResponses: Parse... returned.");
                    }
                }
                catch (InvalidOperationException ex)
                {
                    sb = new StringBuilder();
                    sb.Append(" ProcessResponses: Catched an InvalidOperationException when calling ParseADU. Abort processing.");
                    logger.Error(sb.ToString(), ex);
                    this.processResponses = false;
                }
                catch (Exception ex)
                {
                    // Any other exception also stops the response thread, so after one parse
                    // failure no further responses are processed.
                    sb = new StringBuilder();
                    sb.Append(" ProcessResponses: Catched an Exception when calling ParseADU. Abort processing.");
                    logger.Error(sb.ToString(), ex);
                    this.processResponses = false;
                }
            }
        }

        /// <summary>
        /// Repeats ReadResponse until one response is handled, a read times out, or the stream
        /// reports no more bytes.
        /// </summary>
        private void ParseADU()
        {
            /*
             * Read and check TransactionId ==> 2 bytes
             * Read and check Protocol ==> 2 bytes
             * Read and check Length ==> 2 Bytes
             * Read and check nodeId ==> 1 byte
             * Read CallState and pass PDU to the open request
             * */
            bool again = true;
            streamClosed = false;

            // Bounded by readTimeoutWhileProcessing (5000 ms by default), so a partial header is
            // not read under the infinite idle timeout.
            network.ReadTimeout = this.readTimeoutWhileProcessing;
            do
            {
                try
                {
                    // False means the header was rejected at some field; readPosition then holds
                    // how many header bytes that attempt consumed.
                    if (ReadResponse())
                    {
                        again = false;
                    }
                }
                catch (TimeoutException)
                {
                    // A timeout ends this parse without seeking, and the bytes read so far stay
                    // consumed.
                    again = false;
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(" ParseADU: timed out: ");
                        logger.Debug(sb.ToString());
                    }
                }

                // skip back to one byte after the start of the rejected header
                if (again && !streamClosed)
                {
                    // Moves back to one byte after the start of the rejected header. Example: a
                    // header rejected at the unit id has consumed 7 bytes, so the offset is 1 - 7
                    // = -6. One rejected at an unknown transaction id has consumed 2 bytes, giving
                    // -1. The stream thus slides forward one byte per attempt until a valid header
                    // lines up.
                    int seekOffset = 1 - readPosition;
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(" ParseADU: ReadPosition: ");
                        sb.Append(readPosition);
                        sb.Append(" seek: ");
                        sb.Append(seekOffset);
                        logger.Debug(sb.ToString());
                    }

                    // Resetting before the next attempt makes the next header land at offset 0 of
                    // readBuffer again.
                    readPosition = 0;
                    network.Seek(seekOffset, SeekOrigin.Current);
                }
            } while (again && !streamClosed);

            if (streamClosed)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("ParseADU: stream closed.");
                }
            }
            // Cleared on every exit, so the next call starts writing at readBuffer[0].
            readPosition = 0;
        }

        /// <summary>
        /// Reads one header, passes the response to its open request and
        /// returns true when the response has been handled.
        /// </summary>
        private bool ReadResponse()
        {
            bool processed = false;

            // Fields are read in wire order. Each failing check returns false after its bytes have
            // been counted in readPosition, which ParseADU uses to seek back.
            if (!GetTransactionId(out ushort transactionId))
            {
                return false;
            }

            // Ids that are not open, including those of requests that expect no response, reject
            // the header here.
            bool isMissing = true;
            lock (this.openRequests)
            {
                isMissing = !this.openRequests.ContainsKey(transactionId);
            }
            if (isMissing)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("ParseADU: Invalid TransactionId: ");
                }
                return false;
            }

            ModbusIpRequest mbRequest = null;
            lock (this.openRequests)
            {
                mbRequest = this.openRequests[transactionId];
            }

            // The unit id is checked against the request found by this transaction id.
            byte expectedSlaveId = mbRequest.SlaveId;

            if (!CheckProtocolId())
            {
                return false;
            }

            // The length field counts the unit id byte plus the PDU.
            if (!GetLength(out ushort pduLength))
            {
                return false;
            }

            if (!CheckSlaveId(expectedSlaveId))
            {
                return false;
            }

            // Once all seven header bytes match, the request's Receive runs, and its
            // OperationResult.CallState decides the outcome below.
            mbRequest.Receive();

            CallStateEnum callState = mbRequest.OperationResult.CallState;
            switch (callState)
            {
                case CallStateEnum.Finished:
                case CallStateEnum.ModbusException:
                    // A length field of 6 expects a 5-byte response PDU, since one byte of the
                    // count is the unit id. A match confirms the request and removes it.
                    if ((mbRequest.OperationResult.ResponsePdu.Length) == (pduLength - 1))
                    {
                        mbRequest.Confirm();
                        lock (this.openRequests)
                        {
                            this.openRequests.Remove(mbRequest.TransactionId);
                        }

                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("ParseADU: Response successfully processed: ");
                        }
                        processed = true;
                    }
                    else
                    {
                        // On a mismatch the request is rejected as corrupted, removed and queued
                        // again. ProcessRequests then registers it and sends it once more under
                        // the same transaction id.
                        mbRequest.RejectAndConfirm(CallStateEnum.CorruptedDataReceived);
                        lock (this.openRequests)
                        {
                            this.openRequests.Remove(mbRequest.TransactionId);
                        }

                        this.requestQueue.Enqueue(mbRequest);

                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("ParseADU: Response CorruptedDataReceived re-enqueued: ");
                        }

                        processed = true;
                    }
                    break;

                // A timeout seen here is confirmed and the request is removed; it is not resent.
                case CallStateEnum.Timeout:
                    mbRequest.Confirm();
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("ParseADU: Response timed out: ");
                    }
                    lock (this.openRequests)
                    {
                        this.openRequests.Remove(mbRequest.TransactionId);
                    }
                    processed = true;
                    break;

                // Corruption reported through the call state is rejected and removed, but unlike
                // the length mismatch above the request is not queued again.
                case CallStateEnum.CorruptedDataReceived:
                    mbRequest.RejectAndConfirm(CallStateEnum.CorruptedDataReceived);
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("ParseADU: Response from pdu-parser: CorruptedDataReceived.");
                    }
                    lock (this.openRequests)
                    {
                        this.openRequests.Remove(mbRequest.TransactionId);
                    }
                    processed = true;
                    break;

                // Any other state leaves the request open and returns false. ParseADU then treats
                // the header as rejected and seeks back from the current position.
                default:
                    logger.Warn("ParseADU: CallState is " + Enum.GetName(typeof(CallStateEnum), callState));
                    break;
            }

            return processed;
        }

        /// <summary>
        /// Reads bytes 0-1 of the header, retrying short reads until both arrive. The value is
        /// big-endian: bytes 0x01 0x02 give 1 * 256 + 2 = 258.
        /// </summary>
        private bool GetTransactionId(out ushort transactionId)
        {
            int bytes = 2;
            int readPosOffset = 0;

            try
            {
                while (bytes > 0)
                {
                    int helper = 0;
                    helper = network.Read(readBuffer, readPosition + readPosOffset, bytes);

                    // Read returning 0 is taken as the stream having no more data; streamClosed
                    // then ends the ParseADU loop.
                    if (helper == 0)
                    {
                        // EOF or timeout
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("GetTransactionId: stream closed.");
                        }
                        transactionId = 0;
                        streamClosed = true;
                        break;
                    }

                    readPosOffset += helper;
                    bytes -= helper;
                }
            }
            finally
            {
                // Done in finally so readPosition stays correct even when Read throws a
                // TimeoutException midway.
                readPosition += readPosOffset;
            }
            if (0 == bytes)
            {
                transactionId = (ushort)(readBuffer[0] * 256 + readBuffer[1]);

                if (logger.IsDebugEnabled)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(" GetTransactionId: ok. TransactionId: ");
                    sb.Append(transactionId);
                    logger.Debug(sb.ToString());
                }
                return true;
            }

            transactionId = 0;
            return false;
        }

        /// <summary>
        /// Reads bytes 2-3. Both bytes of the protocol id must be zero; any other value rejects the
        /// header.
        /// </summary>
        private bool CheckProtocolId()
        {
            int bytes = 2;
            int readPosOffset = 0;

            try
            {
                while (bytes > 0)
                {
                    int helper = 0;
                    helper = network.Read(readBuffer, readPosition + readPosOffset, bytes);

                    if (helper == 0)
                    {
                        // EOF or timeout
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckProtocolId: stream closed.");
                        }
                        streamClosed = true;
                        break;
                    }

                    readPosOffset += helper;
                    bytes -= helper;
                }
            }
            finally
            {
                readPosition += readPosOffset;
            }

            if (bytes == 0)
            {
                if ((readBuffer[2] == 0) && (readBuffer[3] == 0))
                {
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(" CheckProtocolId: ok.");
                        logger.Debug(sb.ToString());
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads bytes 4-5 as a big-endian count; for example 0x00 0x06 gives 6.
        /// </summary>
        private bool GetLength(out ushort length)
        {
            int bytes = 2;
            int readPosOffset = 0;

            try
            {
                while (bytes > 0)
                {
                    int helper = 0;
                    helper = network.Read(readBuffer, readPosition + readPosOffset, bytes);

                    if (helper == 0)
                    {
                        // EOF or timeout
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("GetLength: stream closed.");
                        }
                        streamClosed = true;
                        break;
                    }

                    readPosOffset += helper;
                    bytes -= helper;
                }
            }
            finally
            {
                readPosition += readPosOffset;
            }
            if (0 == bytes)
            {
                length = (ushort)(readBuffer[4] * 256 + readBuffer[5]);

                if (logger.IsDebugEnabled)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(" GetLength: ok. length: ");
                    sb.Append(length);
                    logger.Debug(sb.ToString());
                }

                return true;
            }

            length = 0;
            return false;
        }

        /// <summary>
        /// Reads the single unit id byte into offset 6 and compares it with the slave id of the
        /// matched request.
        /// </summary>
        private bool CheckSlaveId(byte expectedSlaveId)
        {
            int bytes = 1;
            int read = 0;

            try
            {
                while (bytes > 0)
                {
                    read = network.Read(readBuffer, readPosition, bytes);

                    if (read == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckSlaveId: stream closed.");
                        }
                        streamClosed = true;
                        break;
                    }

                    bytes -= read;
                }
            }
            finally
            {
                // With one byte requested, read is 0 or 1, so this adds exactly the bytes
                // consumed.
                readPosition += read;
            }
            if (0 == bytes)
            {
                if (readBuffer[6] == expectedSlaveId)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("CheckSlaveId: ok");
                    }
                    return true;
                }
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("CheckSlaveId: nok");
                }
            }
            return false;
        }
        #endregion

        #region inner classes / events
        /// <summary>
        /// Raised by the stream; it only sets the AutoResetEvent that ProcessResponses waits on.
        /// </summary>
        private void network_DataAvailableEvent(object sender, DataAvailableEventArgs e)
        {
            if (logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(" Data Available: set WaitHandle.");
                logger.Debug(sb.ToString());
            }
            dataAvailable.Set();
        }

        private void network_ConnectionStateChangedEvent(object sender, ConnectionStateChangedEventArgs e)
        {
            // Every state is accepted without action, so connection changes neither stop nor reset
            // the dispatcher here.
            switch (e.CommunicationState)
            {
                case CommunicationStateEnum.Undefined:
                    break;
                case CommunicationStateEnum.Connected:
                    break;
                case CommunicationStateEnum.Disconnected:
                    break;
                case CommunicationStateEnum.Broken:
                    break;
            }
        }
        #endregion
    }

}
