/*
 * Multiplexes asynchronous request/response transactions over one shared network stream, with
 * checks on a start byte, slave id and CRC16. Callers queue requests through CreateModbusRequest,
 * and a background request thread registers each one that expects a reply in OPEN_REQUESTS under a
 * one-byte transaction id before sending it. A second background thread wakes whenever the stream
 * reports incoming bytes and runs ParseADU. ParseADU reads a reply's header, slave id and CRC into
 * a shared read buffer, matches the reply to its open request by id, and confirms or rejects that
 * request. Both threads share OPEN_REQUESTS under its own lock, and Dispose stops the response
 * thread before closing the queue that ends the request thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Timers;

using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Util;

using log4net;

namespace Siemens.Automation.PMC.Protocols.Seabus.Tcp
{

	public class SeabusTcpTransportDispatcher : IModbusTransportDispatcher, IDisposable
	{

		#region Members

		public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Filled by CreateModbusRequest and drained by the request thread, which treats a null
        /// from Dequeue as the queue having been closed by Dispose.
        /// </summary>
        private readonly BlockingQueue<SeabusIpRequest> REQUEST_QUEUE = new BlockingQueue<SeabusIpRequest>();

        /// <summary>
        /// Requests awaiting a reply, keyed by transaction id; the request thread adds to it, the
        /// response thread looks up and removes, and every access locks on the dictionary itself.
        /// </summary>
        private readonly Dictionary<byte, SeabusIpRequest> OPEN_REQUESTS = new Dictionary<byte, SeabusIpRequest>();

        private WriteThroughStream NETWORK;

        private readonly object TRANSACTION_ID_LOCK = new object();

        private Thread WORKER_THREAD_PROCESS_REQUESTS;

        private bool DISPOSED;

        private bool PROCESS_REQUESTS = true;

        private bool PROCESS_RESPONSES = true;

        private Thread WORKER_THREAD_PROCESS_RESPONSES;

        /// <summary>
        /// Handed to every request that expects a reply, together with RESPONSE_TIMEOUT, so one
        /// timer instance serves all of them.
        /// </summary>
        private readonly System.Timers.Timer TIMER50_MILLI_SECONDS = new System.Timers.Timer(50); // we just need one global timer for all requests

	    /// <summary>
	    /// Auto-reset, so each Set releases the response thread for exactly one ParseADU pass; it
	    /// is set by the stream's data event and again after a confirmed reply.
	    /// </summary>
	    private readonly AutoResetEvent DATA_AVAILABLE = new AutoResetEvent(false);

        /// <summary>
        /// Holds the reply being parsed: bytes 0–3 header, byte 4 slave id, then the request's
        /// response data and two trailing CRC bytes.
        /// </summary>
        private readonly byte[] READ_BUFFER = new byte[512];

        /// <summary>
        /// Count of bytes placed in READ_BUFFER for the current reply and the index the next read
        /// writes to; ParseADU resets it to 0 between replies, so CheckHeader always starts filling
        /// at index 0.
        /// </summary>
        private int READ_POSITION = 0;

        /// <summary>
        /// Set by any read helper when Read returns 0 bytes, and cleared at the start of each
        /// ParseADU call; it ends the parse loop and suppresses the resync seek.
        /// </summary>
        private bool STREAM_CLOSED = false;

        /// <summary>
        /// In milliseconds; used both as the stream's read timeout while parsing and as each new
        /// request's timeout, so a change affects only later requests and later parses.
        /// </summary>
        private int RESPONSE_TIMEOUT = 1000;

        private int TURNAROUND_DELAY = 200;

        /// <summary>
        /// Only stored and counted here; no transport is called by this class.
        /// </summary>
        private readonly List<IModbusTransport> TRANSPORTS = new List<IModbusTransport>();

        #endregion Members
       
        #region Construction and Destruction

        internal SeabusTcpTransportDispatcher(WriteThroughStream network)
        {
            NETWORK = network;

            // Subscribed before either thread starts, so bytes that arrive as soon as the threads
            // run still signal DATA_AVAILABLE.
            NETWORK.DataAvailableEvent += new EventHandler<DataAvailableEventArgs>(NetworkDataAvailableEvent);

            WORKER_THREAD_PROCESS_REQUESTS = new Thread(new ThreadStart(ProcessRequests))
            {
                Name = "ModbusTcpTransportDispatcher::ProcessRequests::" + network.NetworkId,
                IsBackground = true
            }; // make sure we don't prevent shutting down the process

            PROCESS_REQUESTS = true;
            WORKER_THREAD_PROCESS_REQUESTS.Start();


            // Started before the response thread and before any request can be created, so every
            // request receives a running timer.
            TIMER50_MILLI_SECONDS.Start();

            WORKER_THREAD_PROCESS_RESPONSES = new Thread(new ThreadStart(ProcessResponses))
            {
                Name = "ModbusTcpTransportDispatcher::ProcessResponses::" + network.NetworkId,
                IsBackground = true
            }; // make sure we don't prevent shutting down the process

            PROCESS_RESPONSES = true;
            WORKER_THREAD_PROCESS_RESPONSES.Start();
        }

	    #endregion Construction and Destruction		
        
        #region Implementation of IModbusTransportDispatcher

        public void AddTransport(IModbusTransport transport)
        {
            TRANSPORTS.Add(transport);
        }

        public void RemoveTransport(IModbusTransport transport)
        {
            if (TRANSPORTS.Contains(transport))
            {
                TRANSPORTS.Remove(transport);
            }
        }

        public int TransportCount
        {
            get { return TRANSPORTS.Count; }
        }

        /// <summary>
        /// Requests flagged NoResponse get no transaction id and never enter OPEN_REQUESTS; they
        /// are only sent. All others take the next id and the shared timer. The same object is
        /// returned to the caller as its asynchronous response, and it completes later when the
        /// response thread confirms, rejects or aborts it.
        /// </summary>
        public IAsyncModbusResponse CreateModbusRequest(Object asyncState, IModbusRequest request)
        {
            SeabusIpRequest seabusIpRequest;

            if (request.NoResponse)
            {
                seabusIpRequest = new SeabusIpRequest(asyncState, NETWORK, request);
            }
            else
            {
                byte transactionId = CreateTransactionId();

                seabusIpRequest = new SeabusIpRequest(asyncState, NETWORK, request, transactionId,
                    TIMER50_MILLI_SECONDS, RESPONSE_TIMEOUT);
            }

            // Queued only; registration in OPEN_REQUESTS and the actual send happen later on the
            // request thread.
            REQUEST_QUEUE.Enqueue(seabusIpRequest);

            return seabusIpRequest;
        }

        public WriteThroughStream Network
        {
            get { return NETWORK; }
        }

	    public int ResponseTimeout
	    {
	        get { return RESPONSE_TIMEOUT; }
	        set { RESPONSE_TIMEOUT = value; }
	    }

	    public int TurnaroundDelay
	    {
	        get { return TURNAROUND_DELAY; }
	        set { TURNAROUND_DELAY = value; }
	    }

	    public IModbusResponse Request(IModbusRequest request)
	    {
	        throw new NotSupportedException();
	    }

	    public IAsyncResult BeginRequest(IModbusRequest request, object asyncState)
	    {
	        throw new NotSupportedException();
	    }

	    public IModbusResponse EndRequest(IAsyncResult asyncResult)
	    {
	        throw new NotSupportedException();
	    }

	    #endregion Implementation of IModbusTransportDispatcher			
        
        
        #region IDisposable


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Shutdown order matters: the response thread is stopped first, then the queue is closed
        /// so the request thread's Dequeue returns null and that thread aborts every still-open
        /// request. Only after both threads have ended or been aborted are the timer and the
        /// network stream disposed. Each worker gets up to one second to join before Abort is
        /// called, and a second Dispose does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!DISPOSED)
            {
                if (disposing)
                {
                    PROCESS_RESPONSES = false;

                    if (!WORKER_THREAD_PROCESS_RESPONSES.Join(1000))
                    {
                        WORKER_THREAD_PROCESS_RESPONSES.Abort();
                    }

                    WORKER_THREAD_PROCESS_RESPONSES = null;

                    // Closing the queue, not just clearing PROCESS_REQUESTS, is what wakes a
                    // request thread that is blocked in Dequeue.
                    REQUEST_QUEUE.Close();

                    PROCESS_REQUESTS = false;

                    DATA_AVAILABLE.Close();

                    if (!WORKER_THREAD_PROCESS_REQUESTS.Join(1000))
                    {
                        WORKER_THREAD_PROCESS_REQUESTS.Abort();
                    }

                    WORKER_THREAD_PROCESS_REQUESTS = null;

                    TIMER50_MILLI_SECONDS.Stop();
                    TIMER50_MILLI_SECONDS.Dispose();

                    if (NETWORK != null)
                    {
                        NETWORK.Dispose();
                    }
                    NETWORK = null;

                }
                DISPOSED = true;
            }
        }

        #endregion IDisposable	

        #region Private methods

        /// <summary>
        /// Ids wrap within one byte: 254 becomes 255, then 255 becomes 0, so 256 distinct ids cycle
        /// and the first id issued is 1. The lock keeps concurrent callers of CreateModbusRequest
        /// from drawing the same id.
        /// </summary>
        private byte CreateTransactionId()
        {
            lock (TRANSACTION_ID_LOCK)
            {
                if (LAST_TRANSACTION_ID < 255)
                {
                    LAST_TRANSACTION_ID++;
                }
                else
                {
                    LAST_TRANSACTION_ID = 0;
                }

                return LAST_TRANSACTION_ID;
            }
        }

        private byte LAST_TRANSACTION_ID = 0;

        /// <summary>
        /// Runs until the queue is closed. Each reply-expecting request is put in OPEN_REQUESTS
        /// before Send, so a reply that arrives at once still finds its request registered. After
        /// the loop, each request left open is aborted.
        /// </summary>
        private void ProcessRequests()
        {
            while (PROCESS_REQUESTS)
            {
                SeabusIpRequest seabusIpRequest = REQUEST_QUEUE.Dequeue();

                if (seabusIpRequest == null)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("RequestQueue is closed. End Thread: " + Thread.CurrentThread.Name);
                    }

                    PROCESS_REQUESTS = false;
                    break;
                }

                if (seabusIpRequest.NoResponseExpected)
                {
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder temp = new StringBuilder();
                        temp.Append(Thread.CurrentThread.Name);
                        temp.Append(" ModbusRtuRequest were no response is expected: ");
                        temp.Append(seabusIpRequest.ToString());
                        logger.Debug(temp.ToString());
                    }
                }
                else
                {
                    // An id can only be taken again after 256 further requests. If the old holder
                    // is still open, it is completed as Timeout and replaced by the new request.
                    lock (OPEN_REQUESTS)
                    {
                        if (!OPEN_REQUESTS.ContainsKey(seabusIpRequest.TransactionId))
                        {
                            OPEN_REQUESTS.Add(seabusIpRequest.TransactionId, seabusIpRequest);
                        }
                        else
                        {
                            // this really should not happen as we obey turnaround/timeouts
                            SeabusIpRequest existing = OPEN_REQUESTS[seabusIpRequest.TransactionId];

                            logger.Error("Kicking loitering request from queue: " + existing);

                            existing.RejectAndConfirm(CallStateEnum.Timeout);
                            OPEN_REQUESTS.Remove(seabusIpRequest.TransactionId);
                            OPEN_REQUESTS.Add(seabusIpRequest.TransactionId, seabusIpRequest);
                        }
                    }
                }

                seabusIpRequest.Send();
            }

            lock (OPEN_REQUESTS)
            {
                foreach (SeabusIpRequest seabusIpRequest in OPEN_REQUESTS.Values)
                {
                    seabusIpRequest.Abort();
                }
            }
        }

        /// <summary>
        /// WaitAll on a single handle is simply a wait on DATA_AVAILABLE. Any exception escaping
        /// ParseADU, including one from the network stream, clears PROCESS_RESPONSES and ends the
        /// thread for good. Later requests then only complete through their own timeouts.
        /// </summary>
        private void ProcessResponses()
        {
            // we keep this thread alive basically forever - dependent on closing down the connection
            while (PROCESS_RESPONSES)
            {
                // wait forever
                try
                {
                    WaitHandle.WaitAll(new WaitHandle[] {DATA_AVAILABLE});
                }
                catch (AbandonedMutexException ex)
                {
                    StringBuilder temp = new StringBuilder();
                    temp.Append("ProcessResponses: AbandonedMutexException when waiting for data. Abort processing.");
                    logger.Error(temp.ToString(), ex);
                    PROCESS_RESPONSES = false;
                    continue;
                }

                // parse responses as long as there is data
                try
                {
                    ParseADU();
                }
                catch (InvalidOperationException ioe)
                {
                    StringBuilder temp = new StringBuilder();
                    temp.Append(" ProcessResponses: Catched an InvalidOperationException when calling ParseADU. Abort processing.");
                    logger.Error(temp.ToString(), ioe);
                    PROCESS_RESPONSES = false;
                }
                catch (Exception e)
                {
                    StringBuilder temp = new StringBuilder();
                    temp.Append(" ProcessResponses: Catched an Exception when calling ParseADU. Abort processing.");
                    logger.Error(temp.ToString(), e);
                    PROCESS_RESPONSES = false;
                }
            }
        }


		/// <summary>
		/// Reads and dispatches one reply. Success, Timeout and CorruptedDataReceived states end
		/// the loop with nextADU false. A bad start byte, or an unexpected call state, keeps
		/// nextADU true and goes to Resync, which seeks and tries the header again. An unknown id
		/// or a wrong slave id leaves the loop at once without seeking. In every case the stream is
		/// flushed and READ_POSITION reset on exit.
		/// </summary>
		private void ParseADU()
		{
            bool nextADU = true;
            STREAM_CLOSED = false;
            // Applied on every pass so a changed ResponseTimeout takes effect for the next reply.
            NETWORK.ReadTimeout = RESPONSE_TIMEOUT;
            do
            {
                try
                {
                    byte transactionId;

                    byte length;
                    bool isHeaderCorrect = CheckHeader(out transactionId, out length);

                    if (!isHeaderCorrect)
                    {
                        // Jumping to Resync skips dispatch and keeps nextADU true, so the loop
                        // seeks and searches again, unless the header read hit end of stream.
                        goto Resync;
                    }

                    lock (OPEN_REQUESTS)
                    {
                        // A reply whose id has no open request is dropped.
                        if (!OPEN_REQUESTS.ContainsKey(transactionId))
                        {
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("ParseADU: Invalid SEAbus header: ");
                            }

                            // This break leaves the do-while, not only the lock, so no resync seek
                            // is made; the stream is flushed below.
                            break;
                        }
                    }

                    SeabusIpRequest seabusIpRequest;
                    lock (OPEN_REQUESTS)
                    {
                        seabusIpRequest = OPEN_REQUESTS[transactionId];
                    }

                    // Reads byte 4 and compares it to the slave id of the request that owns this
                    // transaction id.
                    bool correctSlaveId = CheckSlaveId(seabusIpRequest.SlaveId);
                    if (!correctSlaveId)
                    {
                        break; // trigger timeout
                    }

                    // After Receive, OperationResult.CallState decides the outcome; for Finished
                    // and ModbusException the request's ResponseData is copied behind the slave id
                    // so the CRC covers the whole reply.
                    seabusIpRequest.Receive();
                    CallStateEnum callState = seabusIpRequest.OperationResult.CallState;
                    switch (callState)
                    {
                        case CallStateEnum.Finished:
                        case CallStateEnum.ModbusException:
                            bool isCrcOk = CheckCRC(seabusIpRequest.OperationResult.ResponseData);

                            if (isCrcOk)
                            {
                                // load finished, confirm
                                seabusIpRequest.Confirm();
                                // another reply may already be waiting on the stream
                                DATA_AVAILABLE.Set();
                                lock (OPEN_REQUESTS)
                                {
                                    OPEN_REQUESTS.Remove(seabusIpRequest.TransactionId);
                                }
                                nextADU = false;
                            }
                            else
                            {
                                // load finished, CRC failed, reject
                                seabusIpRequest.RejectAndConfirm(CallStateEnum.CorruptedDataReceived);

                                lock (OPEN_REQUESTS)
                                {
                                    OPEN_REQUESTS.Remove(seabusIpRequest.TransactionId);
                                }
                                nextADU = false;
                            }
                            // Breaks out of the switch only; the loop condition then ends parsing
                            // because nextADU is false.
                            break;
                        case CallStateEnum.Timeout:
                            // transaction timed out - confirm, drop
                            seabusIpRequest.Confirm();
                            if (logger.IsDebugEnabled)
                            {
                                    logger.Debug("ParseADU: Response timed out: ");
                            }
                            lock (OPEN_REQUESTS)
                            {
                                OPEN_REQUESTS.Remove(seabusIpRequest.TransactionId);
                            }
                            nextADU = false;
                            break;
                        case CallStateEnum.CorruptedDataReceived:
                            // Stream is corrupted
                            seabusIpRequest.Reject(CallStateEnum.CorruptedDataReceived);

                            lock (OPEN_REQUESTS)
                            {
                                OPEN_REQUESTS.Remove(seabusIpRequest.TransactionId);
                            }
                            nextADU = false;
                            break;
                        // Leaves nextADU true, so control falls into Resync and parsing restarts
                        // from a seek.
                        default:
                            logger.Warn("ParseADU: CallState is " + Enum.GetName(typeof(CallStateEnum), callState));
                            break;
                    }
                }
                catch (TimeoutException)
                {
                    // make sure we attempt a seek
                    nextADU = false;

                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder temp = new StringBuilder();
                        temp.Append(" ParseADU: timed out: ");
                        logger.Debug(temp.ToString());
                    }
                }

                // flush what we can, seek to end of the ADU bytes on stream - we can no longer trust what's in the read buffer
            Resync:
                if (nextADU && !STREAM_CLOSED)
                {
                    // Relative seek back over the bytes consumed. With READ_POSITION 5 (header
                    // plus slave id), seekBytes is -4, which lands one byte after where this
                    // reply's header began. The next header search therefore slides forward one
                    // byte at a time.
                    int seekBytes = (1 - READ_POSITION);
                    
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder temp = new StringBuilder();
                        temp.Append(" ParseADU: ReadPosition: ");
                        temp.Append(READ_POSITION);
                        temp.Append(" seek: ");
                        temp.Append(seekBytes);

                        logger.Debug(temp.ToString());
                    }

                    // we no longer know if we have bytes in the read buffer (seek() flushes) - nor how many
                    READ_POSITION = 0;
                    
                    NETWORK.Seek(seekBytes, SeekOrigin.Current);
                }
            } 
            while (nextADU && !STREAM_CLOSED);

            if (STREAM_CLOSED)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("ParseADU: stream closed.");
                }
            }

            // Run on every exit path, with READ_POSITION reset, so the next call's CheckHeader
            // fills READ_BUFFER from index 0.
            NETWORK.Flush();
            READ_POSITION = 0;
		}
        

        /// <summary>
        /// Reads exactly 4 bytes, looping over short reads. The finally adds whatever arrived to
        /// READ_POSITION even if Read throws. A result of true requires all 4 bytes and byte 0
        /// equal to 39; byte 2 gives the transaction id and byte 3 the length. On end of stream or
        /// a wrong start byte, both outputs are 0 and the result is false.
        /// </summary>
        private bool CheckHeader(out byte transactionId, out byte length)
        {
            // read from buffer
            int bytesToRead = 4;
            int readBufferIndex = 0;

            try
            {
                while (bytesToRead > 0)
                {
                    // Writes at READ_POSITION + readBufferIndex, but the checks below index from
                    // 0; this matches because ParseADU holds READ_POSITION at 0 before each
                    // header.
                    int bytes = NETWORK.Read(READ_BUFFER, (READ_POSITION + readBufferIndex), bytesToRead);

                    if (bytes == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckHeader: stream closed.");
                        }

                        transactionId = 0;
                        length = 0;
                        STREAM_CLOSED = true;
                        break; // loop end: connection closed
                    }

                    readBufferIndex += bytes;
                    bytesToRead -= bytes;
                }

            }
            finally
            {
                READ_POSITION += readBufferIndex;
            }

            if (bytesToRead == 0)
            {
                // we have data 
                if (READ_BUFFER[0] != 39)
                {
                    transactionId = 0;
                    length = 0;

                    // Nope. Drop it.
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder temp = new StringBuilder("CheckHeader: failed. read bytes: ");
                        temp.Append(Helper.ToHexaDecimal(READ_BUFFER, 0, 4, ' '));
                        logger.Debug(temp.ToString());
                    }
                    return false;
                }


                transactionId = READ_BUFFER[2];
                length = READ_BUFFER[3];
                return true;
            }

            // Stream broken
            transactionId = 0;
            length = 0;
            return false;
        }

        /// <summary>
        /// Reads one byte into READ_BUFFER[4], which follows the 4 header bytes, and compares it to
        /// the expected slave id. The result is false if the stream closed first or the byte
        /// differs.
        /// </summary>
        private bool CheckSlaveId(byte slaveId)
        {
            // read from buffer
            int bytesToRead = 1;
            int readBufferIndex = 0;

            try
            {
                while (bytesToRead > 0)
                {
                    int bytes = NETWORK.Read(READ_BUFFER, (READ_POSITION + readBufferIndex), bytesToRead);

                    if (bytes == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckSlaveId: stream closed.");
                        }

                        STREAM_CLOSED = true;
                        break; // loop end: connection closed
                    }

                    readBufferIndex += bytes;
                    bytesToRead -= bytes;
                }
            }
            finally
            {
                READ_POSITION += readBufferIndex;
            }

            if (bytesToRead == 0)
            {
                // Check if responding device has the correct physical / logical address
                if (READ_BUFFER[4] != slaveId)
                {
                    // This response is not for me
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder temp = new StringBuilder("CheckSlaveId: failed. read byte: ");
                        temp.Append(Helper.ToHexaDecimal(READ_BUFFER, 4, 1, ' '));
                        logger.Debug(temp.ToString());
                    }
                    return false;
                }
                return true;
            }

            return false;
        }


        /// <summary>
        /// Appends the response data at READ_POSITION, reads the two CRC bytes after it, and checks
        /// the CRC over everything from index 0. For a 3-byte payload the buffer ends up 4 + 1 + 3
        /// + 2 = 10 bytes long. All of it must fit in the 512-byte READ_BUFFER, or Array.Copy
        /// throws and the response thread stops.
        /// </summary>
        private bool CheckCRC(byte[] pdu)
        {
            Array.Copy(pdu, 0, READ_BUFFER, READ_POSITION, pdu.Length);
            READ_POSITION += pdu.Length;

            // read from buffer
            int bytesToRead = 2;
            int readBufferIndex = 0;

            try
            {
                while (bytesToRead > 0)
                {
                    int bytes = NETWORK.Read(READ_BUFFER, (READ_POSITION + readBufferIndex), bytesToRead);

                    if (bytes == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckCRC: stream closed.");
                        }

                        STREAM_CLOSED = true;
                        break; // loop end: connection closed
                    }

                    readBufferIndex += bytes;
                    bytesToRead -= bytes;
                }
            }
            finally
            {
                READ_POSITION += readBufferIndex;
            }

            // A short read caused by end of stream fails here, as does a CRC mismatch; either case
            // makes ParseADU reject the request as CorruptedDataReceived.
            if (bytesToRead == 0 && IsCrcCorrect(READ_BUFFER, 0, READ_POSITION))
            {
                return true;
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("CheckCRC: failed: ADU: " + Helper.ToHexaDecimal(READ_BUFFER, 0, READ_POSITION, ' '));
            }
            
            return false;
        }

        /// <summary>
        /// A CRC16 over data followed by its own CRC yields a zero remainder, so a correct reply
        /// gives two zero bytes. An empty range is always reported as incorrect.
        /// </summary>
        private static bool IsCrcCorrect(byte[] adu, int offset, int length)
        {
            if (length == 0)
                return false;

            byte[] crc = CRC16.CalculateCrc(adu, offset, length);
            return crc[0] == 0 && crc[1] == 0;
        }

	    /// <summary>
	    /// Zero-byte notifications are ignored, so the response thread wakes only when at least one
	    /// byte is reported.
	    /// </summary>
	    private void NetworkDataAvailableEvent(object sender, DataAvailableEventArgs e)
	    {
	        if (e.NumberOfBytes > 0)
	        {
	            DATA_AVAILABLE.Set();
	        }
	    }

	    public IModbusResponse CreateModbusRequestSync(object asyncState, IModbusRequest request)
	    {
	        throw new NotSupportedException();
	    }

	    #endregion Private methods
    }

}
