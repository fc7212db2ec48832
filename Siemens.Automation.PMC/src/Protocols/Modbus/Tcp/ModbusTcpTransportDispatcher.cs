/*
 * Sends Modbus TCP requests over one shared stream and matches each reply to its request by a
 * 16-bit transaction id. Callers queue requests through CreateModbusRequest. A request thread
 * sends them one at a time, records those that expect a reply in the open-request table, and waits
 * on each one before sending the next. A response thread wakes when the stream signals data, reads
 * the 7-byte MBAP header field by field into a shared buffer, and hands the matching open request
 * its reply. Dispose stops the response thread first, then the request thread, then releases the
 * timer and the stream.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Timers;
using Siemens.Automation.PMC.Protocols.Modbus.Util;

namespace Siemens.Automation.PMC.Protocols.Modbus.Tcp
{
  /// <summary>
  /// Each reply-expecting request lives in OPEN_REQUESTS from the moment the request thread takes
  /// it until ParseADU settles it or the request thread kicks it out for a reused id.
  /// </summary>
  public class ModbusTcpTransportDispatcher : IModbusTransportDispatcher, IDisposable
  {
    public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Last transaction id handed out, starting at 0; only CreateTransactionId changes it, under
    /// TRANSACTION_ID_LOCK.
    /// </summary>
    private ushort LAST_TRANSACTION_ID;
    // ReSharper disable once InconsistentNaming
    private readonly BlockingQueue<ModbusIpRequest> REQUEST_QUEUE = new BlockingQueue<ModbusIpRequest>();
    // ReSharper disable once InconsistentNaming
    private readonly Dictionary<ushort, ModbusIpRequest> OPEN_REQUESTS = new Dictionary<ushort, ModbusIpRequest>();
    /// <summary>
    /// Guards only the id counter; the open-request table is locked on itself.
    /// </summary>
    private readonly object TRANSACTION_ID_LOCK = new object();
    // ReSharper disable once InconsistentNaming
    private bool DISPOSED;
    // ReSharper disable once InconsistentNaming
    private WriteThroughStream NETWORK;
    // ReSharper disable once InconsistentNaming
    private Thread WORKER_THREAD_PROCESS_REQUESTS;
    private Thread WORKER_THREAD_PROCESS_RESPONSES;
    /// <summary>
    /// These run flags are read and written by the worker threads and Dispose without a lock.
    /// </summary>
    private bool PROCESS_REQUESTS = true;
    private bool PROCESS_RESPONSES = true;
    /// <summary>
    /// Passed into every reply-expecting request; started in the constructor and stopped and
    /// disposed in Dispose.
    /// </summary>
    private readonly System.Timers.Timer TIMER50_MILLI_SECONDS = new System.Timers.Timer(50);
    /// <summary>
    /// Set by the stream's data event and by Dispose. Being auto-reset, several Sets before a wait
    /// release only one wait.
    /// </summary>
    private readonly AutoResetEvent DATA_AVAILABLE = new AutoResetEvent(false);

    /// <summary>
    /// Only indexes 0 to 6 are used: 0-1 transaction id, 2-3 protocol id, 4-5 length, 6 unit id.
    /// READ_POSITION counts header bytes consumed in the current parse attempt, which lets the read
    /// helpers use fixed indexes.
    /// </summary>
    private readonly byte[] READ_BUFFER = new byte[512];
    private int READ_POSITION = 0;

    // ReSharper disable once InconsistentNaming
    private bool STREAM_CLOSED = false;

    /// <summary>
    /// Kept only as a registry; the dispatcher itself reads it for nothing but TransportCount.
    /// </summary>
    private readonly List<IModbusTransport> TRANSPORTS = new List<IModbusTransport>();

    public WriteThroughStream Network {
      get {
        return NETWORK;
      }
    }

    public int TurnaroundDelay {
      get;
      set;
    }

    /// <summary>
    /// Uses a default turnaround delay of 200.
    /// </summary>
    internal ModbusTcpTransportDispatcher(WriteThroughStream network, int timeout) : this(network, timeout, 200)
    {
    }

    internal ModbusTcpTransportDispatcher(WriteThroughStream network, int timeout, int turnaroundDelay)
    {
      TurnaroundDelay = turnaroundDelay;
      NETWORK = network;
      // The handler is attached before the response thread starts. A signal that arrives early
      // stays set on DATA_AVAILABLE and is not lost.
      NETWORK.DataAvailableEvent += NetworkDataAvailableEvent;
      // The timeout is applied only when the stream is a TcpClientAdapter; other streams keep
      // their own setting.
      if (network is TcpClientAdapter) {
        ((TcpClientAdapter)network).ComTimeout = timeout;
      }

      WORKER_THREAD_PROCESS_REQUESTS = new Thread(ProcessRequests)
      {
        Name = "ModbusTcpTransportDispatcher::ProcessRequests::" + network.NetworkId,
        IsBackground = true
      };
      PROCESS_REQUESTS = true;
      WORKER_THREAD_PROCESS_REQUESTS.Start();
      TIMER50_MILLI_SECONDS.Start();
      WORKER_THREAD_PROCESS_RESPONSES = new Thread(ProcessResponses)
      {
        Name = "ModbusTcpTransportDispatcher::ProcessResponses::" + network.NetworkId,
        IsBackground = true
      };
      PROCESS_RESPONSES = true;
      WORKER_THREAD_PROCESS_RESPONSES.Start();
    }

    public void AddTransport(IModbusTransport transport)
    {
      TRANSPORTS.Add(transport);
    }

    public void RemoveTransport(IModbusTransport transport)
    {
      // Does nothing when the transport is not registered.
      if (TRANSPORTS.Contains(transport)) TRANSPORTS.Remove(transport);
    }

    public int TransportCount {
      get {
        return TRANSPORTS.Count;
      }
    }

    /// <summary>
    /// Returns at once. The returned request object carries the outcome, and the request thread
    /// sends it later in queue order.
    /// </summary>
    public IAsyncModbusResponse CreateModbusRequest(Object asyncState, IModbusRequest request)
    {
      ModbusIpRequest req;
      // Fire-and-forget requests get no transaction id and no timer, so the request thread never
      // records them as open.
      if (request.NoResponse) {
        req = new ModbusIpRequest(asyncState, NETWORK, request);
      } else {
        // Ids are taken when a request is created, not when it is sent, so they follow creation
        // order.
        ushort id = CreateTransactionId();
        req = new ModbusIpRequest(asyncState, NETWORK, request, id, TIMER50_MILLI_SECONDS, request.ResponseTimeout);
      }
      REQUEST_QUEUE.Enqueue(req);
      return req;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The order matters. The response flag is cleared and the event set so WaitAll returns. Then
    /// the queue is closed so Dequeue returns null. Each thread gets up to 1000 ms to finish before
    /// it is aborted.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!DISPOSED) {
        if (disposing) {
          // Stop ProcessResponses() and give it a chance to stop gracefully
          PROCESS_RESPONSES = false;
          DATA_AVAILABLE.Set();

          if (!WORKER_THREAD_PROCESS_RESPONSES.Join(1000)) {
            WORKER_THREAD_PROCESS_RESPONSES.Abort();
          }

          WORKER_THREAD_PROCESS_RESPONSES = null;

          // Stop the thread that processes the request queue and give it a chance to stop gracefully
          REQUEST_QUEUE.Close();
          PROCESS_REQUESTS = false;

          if (!WORKER_THREAD_PROCESS_REQUESTS.Join(1000)) {
            WORKER_THREAD_PROCESS_REQUESTS.Abort();
          }
          WORKER_THREAD_PROCESS_REQUESTS = null;

          // The timer and the stream are released only after both threads have stopped or been
          // aborted, so neither thread is still using them.
          TIMER50_MILLI_SECONDS.Stop();
          TIMER50_MILLI_SECONDS.Dispose();

          if (NETWORK != null) {
            NETWORK.Dispose();
          }
          NETWORK = null;
        }
        DISPOSED = true;
      }
    }

    /// <summary>
    /// Ids run 1 to 65534, then wrap to 0. For example, LAST_TRANSACTION_ID 65533 gives 65534, and
    /// 65534 gives 0. The value 65535 is never issued.
    /// </summary>
    private ushort CreateTransactionId()
    {
      lock (TRANSACTION_ID_LOCK) {
        if (LAST_TRANSACTION_ID < 65534) {
          LAST_TRANSACTION_ID++;
        } else {
          LAST_TRANSACTION_ID = 0;
        }
        return LAST_TRANSACTION_ID;
      }
    }

    /// <summary>
    /// Strictly one request in flight. After Send the thread blocks up to 300000 ms on the
    /// request's wait handle before dequeuing the next. A null from Dequeue means the queue was
    /// closed.
    /// </summary>
    private void ProcessRequests()
    {
      ModbusIpRequest req = REQUEST_QUEUE.Dequeue();
      while (PROCESS_REQUESTS) {
        if (req == null) {
          if (logger.IsDebugEnabled) logger.Debug("Transport: RequestQueue is closed. End Thread: " + Thread.CurrentThread.Name);
          PROCESS_REQUESTS = false;
          break;
        }

        // Fire-and-forget requests are only logged, then sent without being recorded.
        if (req.NoResponseExpected) {
          if (logger.IsDebugEnabled) {
            StringBuilder message = new StringBuilder("Transport: ");
            message.Append(Thread.CurrentThread.Name);
            message.Append(" ModbusResponse were no response is expected: ");
            message.Append(req.ToString());
            logger.Debug(message.ToString());
          }
        } else {
          lock (OPEN_REQUESTS) {
            // Add to OpenRequests
            if (!OPEN_REQUESTS.ContainsKey(req.TransactionId)) {
              // After the id counter wraps, a new request can reuse an id that is still open. The
              // old one is rejected with Timeout and replaced.
              OPEN_REQUESTS.Add(req.TransactionId, req);
            } else {
              ModbusIpRequest oldreq = OPEN_REQUESTS[req.TransactionId];
              // kick failed request off queue
              logger.Error("Kicking loitering request from queue: " + oldreq);
              oldreq.RejectAndConfirm(CallStateEnum.Timeout);
              OPEN_REQUESTS.Remove(req.TransactionId);
              // add new request to queue
              OPEN_REQUESTS.Add(req.TransactionId, req);
            }
          }
        }
        // Send the ADU
        req.Send();
        // Block until data is received or timeout expires
        req.AsyncWaitHandle.WaitOne(300000);
        // de-queue next request
        req = REQUEST_QUEUE.Dequeue();
      }

      // Unblock all requests waiting for data (if any)
      lock (OPEN_REQUESTS) {
        // On exit every request still open is aborted, so callers blocked on it are released.
        foreach (ModbusIpRequest request in OPEN_REQUESTS.Values) {
          request.Abort();
        }
      }
    }

    /// <summary>
    /// WaitAll on a single handle behaves like WaitOne. Any exception caught from ParseADU clears
    /// the flag, and no further replies are parsed on this dispatcher.
    /// </summary>
    private void ProcessResponses()
    {
      while (PROCESS_RESPONSES) {
        try {
          // Wait for some data to parse
          WaitHandle.WaitAll(new WaitHandle[] { DATA_AVAILABLE });
        } catch (AbandonedMutexException ex) {
          StringBuilder error = new StringBuilder();
          error.Append("Transport: ProcessResponses: AbandonedMutexException when waiting for data. Abort processing.");
          logger.Error(error.ToString(), ex);
          PROCESS_RESPONSES = false;
        } catch (ThreadAbortException) {
          if (logger.IsDebugEnabled) logger.Debug("Transport: ProcessResponses: Thread aborted.");
          break;
        }

        // Skips parsing when Dispose cleared the flag and set the event only to wake this thread.
        if (PROCESS_RESPONSES) {
          try {
            ParseADU();
          } catch (InvalidOperationException ex) {
            StringBuilder error = new StringBuilder("Transport: ");
            error.Append(" ProcessResponses: Catched an InvalidOperationException when calling ParseADU. Abort processing.");
            logger.Error(error.ToString(), ex);
            PROCESS_RESPONSES = false;
          } catch (ThreadAbortException) {
            if (logger.IsDebugEnabled) logger.Debug("Transport: ProcessResponses: Thread aborted.");
            break;
          } catch (Exception ex) {
            StringBuilder error = new StringBuilder("Transport: ");
            error.Append(" ProcessResponses: Catched an Exception when calling ParseADU. Abort processing.");
            logger.Error(error.ToString(), ex);
            PROCESS_RESPONSES = false;
          }
        }
      }
    }

    /// <summary>
    /// Reads the header in a fixed order: transaction id, protocol id, length, unit id. Every break
    /// inside the try leaves the do-while loop. Bytes already consumed stay consumed, and the next
    /// data signal starts a fresh parse.
    /// </summary>
    private void ParseADU()
    {
      bool loopForNext = true;
      // Reset on every parse; the read helpers set it when Read returns 0.
      STREAM_CLOSED = false;

      do {
        try {
          ushort transactionId;
          // read header information
          if (!GetTransactionId(out transactionId)) break;
          bool validTransactionId;
          ModbusIpRequest request;
          byte expectedSlaveId;
          ushort pduLength;
          lock (OPEN_REQUESTS) {
            validTransactionId = OPEN_REQUESTS.ContainsKey(transactionId);
          }
          // A reply whose id is not open is abandoned after reading only its two id bytes.
          if (!validTransactionId) {
            if (logger.IsDebugEnabled) logger.Debug("Transport: ParseADU: Invalid TransactionId: ");
            break;
          }
          if (logger.IsDebugEnabled) {
            logger.Debug("Transport: ParseADU: recieve response with transaction ID:" + transactionId);
          }
          lock (OPEN_REQUESTS) {
            request = OPEN_REQUESTS[transactionId];
          }
          // The expected unit id comes from the request, so it is known before byte 6 is read.
          expectedSlaveId = request.SlaveId;
          if (!CheckProtocolId()) break;
          if (!GetLength(out pduLength)) break;
          if (!CheckSlaveId(expectedSlaveId)) break;

          request.Receive();

          // After Receive, the request's own CallState chooses how it is settled and whether it
          // leaves the open table.
          switch (request.OperationResult.CallState) {
            case CallStateEnum.Finished:
            case CallStateEnum.ModbusException:
              // The MBAP length counts the unit id plus the PDU, hence the minus one. A length of
              // 6 must match a response PDU of 5 bytes.
              if (request.OperationResult.ResponsePduLength == (pduLength - 1)) {
                if (logger.IsDebugEnabled) {
                  logger.Debug("Transport: ParseADU: response bytes:" + Helper.ToHexaDecimal(request.OperationResult.ResponseData, 0, request.OperationResult.ResponseData.Length, ' '));
                }
                request.Confirm();
                lock (OPEN_REQUESTS) {
                  OPEN_REQUESTS.Remove(request.TransactionId);
                }
                loopForNext = false;
              } else {
                // On a length mismatch the request is rejected, removed and queued again. The
                // request thread then records it again under the same id and resends it.
                request.RejectAndConfirm(CallStateEnum.CorruptedDataReceived);
                lock (OPEN_REQUESTS) {
                  OPEN_REQUESTS.Remove(request.TransactionId);
                }
                REQUEST_QUEUE.Enqueue(request);
                if (logger.IsDebugEnabled) logger.Debug("Transport: ParseADU: Response CorruptedDataReceived re-enqueued: ");
                loopForNext = false;
              }
              break;
            // A timed-out request is confirmed with its Timeout state and removed.
            case CallStateEnum.Timeout:
              request.Confirm();
              if (logger.IsDebugEnabled) logger.Debug("Transport: ParseADU: Response timed out: ");
              lock (OPEN_REQUESTS) {
                OPEN_REQUESTS.Remove(request.TransactionId);
              }
              loopForNext = false;
              break;

            case CallStateEnum.Received:
            case CallStateEnum.CorruptedDataReceived:
            case CallStateEnum.AccessDenied:
            {
                // These states are passed to Reject as they stand, without Confirm.
                request.Reject(request.OperationResult.CallState);
                if (logger.IsDebugEnabled) logger.Debug("Transport: ParseADU: Response from pdu-parser: CorruptedDataReceived.");
                lock (OPEN_REQUESTS) {
                  OPEN_REQUESTS.Remove(request.TransactionId);
                }
                loopForNext = false;
                break;
            }
            // Any other state leaves loopForNext true, so the realignment below runs and another
            // header is read.
            default:
              logger.Warn("Transport: ParseADU: CallState is " + Enum.GetName(typeof(CallStateEnum), request.OperationResult.CallState));
              break;
          }
        } catch (TimeoutException) {
          // A read timeout ends this parse; the next data signal retries.
          if (logger.IsDebugEnabled) {
            StringBuilder message = new StringBuilder("Transport: ");
            message.Append(" ParseADU: timed out: ");
            logger.Debug(message.ToString());
          }
          loopForNext = false;
        }
        if (loopForNext && !STREAM_CLOSED) {
          // Realigns only when the stream still has unread bytes.
          if (NETWORK.Length > NETWORK.Position) {
            // With all 7 header bytes read, seekAmount is 1 - 7 = -6, and the log shows
            // READ_POSITION + seekAmount = 1 byte.
            int seekAmount = 1 - READ_POSITION;
            if (logger.IsDebugEnabled) {
              StringBuilder message = new StringBuilder("Transport:  ParseADU: dropping byte(s): ");
              message.Append(Helper.ToHexaDecimal(READ_BUFFER, 0, READ_POSITION + seekAmount, ' '));
              logger.Debug(message.ToString());
            }
            READ_POSITION = 0;
            NETWORK.Seek(seekAmount, SeekOrigin.Current); // go back to the byte after the first one read: drop only that first byte
          }
        }
      } while (loopForNext && !STREAM_CLOSED);

      if (STREAM_CLOSED && logger.IsDebugEnabled) logger.Debug("Transport: ParseADU: stream closed.");
      // Resets the position so the next parse writes the header from index 0, which the fixed
      // indexes in the helpers rely on.
      READ_POSITION = 0;
    }

    /// <summary>
    /// Loops until both bytes arrive and decodes big-endian. Bytes 0x01 0x2C give 1 * 256 + 44 =
    /// 300. The finally updates READ_POSITION even if Read throws.
    /// </summary>
    private bool GetTransactionId(out ushort transactionId)
    {
      int bytesToRead = 2;
      int bytesRead = 0;
      try {
        while (bytesToRead > 0) {
          int tmpBytesRead = NETWORK.Read(READ_BUFFER, READ_POSITION + bytesRead, bytesToRead);
          if (tmpBytesRead == 0) {
            if (logger.IsDebugEnabled) logger.Debug("Transport: GetTransactionId: stream closed.");
            transactionId = 0;
            STREAM_CLOSED = true;
            break;
          } else {
            bytesRead += tmpBytesRead;
            bytesToRead -= tmpBytesRead;
          }
        }
      } finally {
        READ_POSITION += bytesRead;
      }

      if (bytesToRead == 0) {
        // The fixed indexes 0 and 1 hold only because ParseADU enters with READ_POSITION at 0.
        transactionId = (ushort)(READ_BUFFER[0] * 256 + READ_BUFFER[1]);
        return true;
      } else {
        transactionId = 0;
        return false;
      }
    }

    /// <summary>
    /// Expects READ_POSITION to be 2, so the bytes land at indexes 2 and 3. Any nonzero byte, or a
    /// closed stream, fails the check.
    /// </summary>
    private bool CheckProtocolId()
    {
      int bytesToRead = 2;
      int bytesRead = 0;
      try {
        while (bytesToRead > 0) {
          int tmpBytesRead = NETWORK.Read(READ_BUFFER, READ_POSITION + bytesRead, bytesToRead);
          if (tmpBytesRead == 0) {
            if (logger.IsDebugEnabled) logger.Debug("Transport: CheckProtocolId: stream closed.");
            STREAM_CLOSED = true;
            break;
          } else {
            bytesRead += tmpBytesRead;
            bytesToRead -= tmpBytesRead;
          }
        }
      } finally {
        READ_POSITION += bytesRead;
      }

      // the expected protocol id is '00 00'
      return ((bytesToRead == 0) && (READ_BUFFER[2] == 0x00) && (READ_BUFFER[3] == 0x00));
    }

    /// <summary>
    /// Same big-endian decoding from indexes 4 and 5. For example, 0x00 0x06 gives 6.
    /// </summary>
    private bool GetLength(out ushort length)
    {
      int bytesToRead = 2;
      int bytesRead = 0;
      try {
        while (bytesToRead > 0) {
          int tmpBytesRead = NETWORK.Read(READ_BUFFER, READ_POSITION + bytesRead, bytesToRead);
          if (tmpBytesRead == 0) {
            if (logger.IsDebugEnabled) logger.Debug("Transport: GetLength: stream closed.");
            STREAM_CLOSED = true;
            break;
          } else {
            bytesRead += tmpBytesRead;
            bytesToRead -= tmpBytesRead;
          }
        }
      } finally {
        READ_POSITION += bytesRead;
      }

      if (bytesToRead == 0) {
        length = (ushort)(READ_BUFFER[4] * 256 + READ_BUFFER[5]);
        return true;
      } else {
        length = 0;
        return false;
      }
    }

    /// <summary>
    /// Reads the single unit-id byte into index 6. A mismatch is logged at debug level and returns
    /// false, like a closed stream.
    /// </summary>
    private bool CheckSlaveId(byte expectedSlaveId)
    {
      int bytesToRead = 1;
      int bytesRead = 0;
      try {
        while (bytesToRead > 0) {
          // Assigned rather than added because only one byte is requested.
          bytesRead = NETWORK.Read(READ_BUFFER, READ_POSITION, bytesToRead);
          if (bytesRead == 0) {
            if (logger.IsDebugEnabled) logger.Debug("Transport: CheckSlaveId: stream closed.");
            STREAM_CLOSED = true;
            break;
          } else {
            bytesToRead -= bytesRead;
          }
        }
      } finally {
        READ_POSITION += bytesRead;
      }

      if (bytesToRead == 0) {
        if (READ_BUFFER[6] == expectedSlaveId) {
          return true;
        } else {
          if (logger.IsDebugEnabled) logger.Debug("Transport: CheckSlaveId: nok");
        }
      }
      return false;
    }

    private void NetworkDataAvailableEvent(Object sender, DataAvailableEventArgs e)
    {
      // Notifications with zero bytes do not wake the response thread.
      if (e.NumberOfBytes > 0) {
        DATA_AVAILABLE.Set();
      }
    }

    /// <summary>
    /// The synchronous path is not provided and always throws NotSupportedException.
    /// </summary>
    public IModbusResponse CreateModbusRequestSync(Object asyncState, IModbusRequest request)
    {
      throw new NotSupportedException();
    }
  }
}
