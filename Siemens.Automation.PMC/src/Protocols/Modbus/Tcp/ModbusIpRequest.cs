/*
 * Wraps a single Modbus TCP request as an IAsyncResult: Send builds the frame, writes it to the
 * stream and, when a reply is due, starts counting down on a caller-supplied timer. Whoever reads
 * the socket calls Receive to parse the reply, then Confirm; Reject or RejectAndConfirm replace
 * the result with a failure state. If the countdown runs out before Receive has run, Abort records
 * Timeout and completes. Every completion path goes through IsCompleted, which signals the wait
 * handle that waiters block on; responseLock keeps Receive and Abort from both writing the result.
 */
namespace Siemens.Automation.PMC.Protocols.Modbus.Tcp {

  using System;
  using System.Timers;

  using log4net;

  public class ModbusIpRequest : IAsyncModbusResponse, IAsyncResult {

    public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    protected const int MBAP_HEADER_LENGTH = 7;
    /// <summary>
    /// Nine bytes is the 7-byte MBAP header plus the 2-byte exception PDU (function code and
    /// exception code).
    /// </summary>
    protected const int FULL_RESPONSE_LENGTH_EXCEPTION_CASE = 9;
    protected const int EXCEPTION_PDU_LENGTH = 2;

    private readonly object asyncState;
    private readonly System.Threading.ManualResetEvent waitHandle;
    private bool completed;
    private readonly object responseLock = new object();
    private bool responseReceived;

    private readonly WriteThroughStream ipNetwork;
    private readonly IModbusRequest request;

    /// <summary>
    /// Starts as Initiated with no data, so OperationResult has a value before any send or reply.
    /// </summary>
    private IModbusResponse operationResult = new Functions.ModbusResponse(CallStateEnum.Initiated, null);
    private ModbusIpFrame ipFrame;
    private bool noResponseExpected;
    public readonly ushort TransactionId;

    /// <summary>
    /// Only the five-argument constructor sets this timer; Send subscribes to it when a reply is
    /// expected.
    /// </summary>
    private readonly Timer timer50MilliSeconds;
    /// <summary>
    /// Milliseconds left before Abort; each Elapsed event takes off 50.
    /// </summary>
    private int timeout = 1000;

    public ModbusIpRequest(object asyncState, WriteThroughStream ipNetwork, IModbusRequest request, ushort transactionId, Timer timer50MilliSeconds, int timeout) {
      this.asyncState = asyncState;
      waitHandle = new System.Threading.ManualResetEvent(false);
      completed = false;

      this.ipNetwork = ipNetwork;
      this.request = request;

      TransactionId = transactionId;

      this.timeout = timeout;
      noResponseExpected = false;

      this.timer50MilliSeconds = timer50MilliSeconds;
    }

    /// <summary>
    /// Builds a request that expects no reply: the fixed transaction ID and noResponseExpected mark
    /// it, and no timer or timeout is stored.
    /// </summary>
    public ModbusIpRequest(object asyncState, WriteThroughStream ipNetwork, IModbusRequest request) {
      this.asyncState = asyncState;
      waitHandle = new System.Threading.ManualResetEvent(false);
      completed = false;

      this.ipNetwork = ipNetwork;
      this.request = request;

      TransactionId = 0xFFFF; // unique no TransactionId.
      noResponseExpected = true;
    }

    public void Send() {
      // The frame is built here rather than in the constructor, so each Send encodes the request
      // with this instance's TransactionId.
      ipFrame = new ModbusIpFrame(request, TransactionId);
      try {
        if (logger.IsDebugEnabled) {
          logger.Debug("ModbusIpRequest: Send: sending request with transaction ID:" + TransactionId);
          Utils.ModbusLogger.ModbusLogger.LogDebug(ipFrame.NetworkFrame, logger);
        }
        if (Utils.FeatureToggle.LogModbusSend.IsActive)
          Utils.ModbusLogger.ModbusLogger.Log(ipFrame.NetworkFrame);
        Utils.Logging.Logger.Logger.AddLogEntry($"sending request with transaction ID: {TransactionId}, Networkframe: {(ipFrame.NetworkFrame != null ? BitConverter.ToString(ipFrame.NetworkFrame) : "")}", Utils.Logging.Logger.BufferType.ModbusTCP, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
        ipNetwork.Write(ipFrame.NetworkFrame, 0, ipFrame.NetworkFrame.Length);
      }
      catch (System.IO.IOException ioe) {
        if (logger.IsDebugEnabled) {
          System.Text.StringBuilder sb = new System.Text.StringBuilder("IOException thrown when writing. Network broken. Abort Request.");
          logger.Debug(sb.ToString(), ioe);
        }
        // After a failed write, the request completes as NetworkBroken and also reports
        // NoResponseExpected, because nothing was sent.
        lock (operationResult) {
          operationResult = new Functions.ModbusResponse(CallStateEnum.NetworkBroken, null);
        }
        Utils.Logging.Logger.Logger.AddLogEntry("IOException thrown when writing.Network broken.Abort Request.", Utils.Logging.Logger.BufferType.ModbusTCP, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
        Utils.Logging.Logger.Logger.Dump();
        IsCompleted = true;
        // The send-timeout branch below leaves this flag unchanged.
        noResponseExpected = true;       
        return;
      }
      catch (TimeoutException) {
        if (logger.IsDebugEnabled) {
          logger.Debug("Request timeout on send.");
        }
        lock (operationResult) {
          operationResult = new Functions.ModbusResponse(CallStateEnum.Timeout, null);
        }
        Utils.Logging.Logger.Logger.AddLogEntry("Request timeout on send.", Utils.Logging.Logger.BufferType.ModbusTCP, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
        Utils.Logging.Logger.Logger.Dump();
        IsCompleted = true;
        return;
      }
      // A send timeout returns above, so only a request that was written ends here as OneWayCall.
      if (request.NoResponse) {
        if (logger.IsDebugEnabled) {
          logger.Debug("Request complete. No response expected.");
        }
        lock (operationResult) {
          operationResult = new Functions.ModbusResponse(CallStateEnum.OneWayCall, null);
        }
        Utils.Logging.Logger.Logger.AddLogEntry("Request complete. No response expected.", Utils.Logging.Logger.BufferType.ModbusTCP, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
        IsCompleted = true;
        return;
      }      
      // The countdown starts only after a successful write of a request that expects a reply. The
      // handler is this instance's own and is removed again when it fires Abort.
      timer50MilliSeconds.Elapsed += timer50MilliSeconds_Elapsed;
    }

    /// <summary>
    /// Init a response and read from ModbusTCPNetwork.
    /// </summary>
    public void Receive() {
      // Shares responseLock with Abort, so a parsed reply and a Timeout result cannot overwrite
      // each other.
      lock (responseLock) {
        operationResult = request.Parse(ipNetwork);
        responseReceived = true;
      }
    }

    /// <summary>
    /// request response is received.
    /// </summary>
    public void Confirm() {
      if (Utils.FeatureToggle.LogModbusReceive.IsActive)
        Utils.ModbusLogger.ModbusLogger.Log(operationResult.ResponseData);
      Utils.Logging.Logger.Logger.AddLogEntry($"{(operationResult.ResponseData != null ? BitConverter.ToString(operationResult.ResponseData) : "Empty ResponseData.")}", Utils.Logging.Logger.BufferType.ModbusTCP, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);

      // Setting IsCompleted to true also signals the wait handle.
      IsCompleted = true;
    }

    /// <summary>
    /// request response is invalid, Response isn't received or returned is not valid.
    /// </summary>
    public void Reject(CallStateEnum callState) {
      lock (operationResult) {
        operationResult = new Functions.ModbusResponse(callState, null);
      }
      IsCompleted = true;
    }
    /// <summary>
    /// Stores a reply-less result, so Confirm logs "Empty ResponseData." before completing. Reject
    /// completes without that log entry.
    /// </summary>
    public void RejectAndConfirm(CallStateEnum callState) {
      lock (operationResult) {
        operationResult = new Functions.ModbusResponse(callState, null);
      }

      Confirm();
    }

    /// <summary>
    /// Does nothing once the request has completed. If Receive has already set responseReceived,
    /// the parsed result is kept and completion is left to Confirm.
    /// </summary>
    public void Abort() {
      if (!completed) {
        if (logger.IsDebugEnabled) {
          logger.Debug("Receive Aborted for transaction: " + TransactionId);
        }
        Utils.Logging.Logger.Logger.AddLogEntry("Receive Aborted for transaction.", Utils.Logging.Logger.BufferType.ModbusTCP, GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
        bool timedOut = false;
        lock (responseLock) {
          if (!responseReceived) {
            operationResult = new Functions.ModbusResponse(CallStateEnum.Timeout, null);
            timedOut = true;
          }
        }

        if (timedOut) {
          // Confirm is called outside responseLock; it only logs and sets completion.
          Confirm();
        }
      }
    }

    public IModbusResponse OperationResult {
      get {
        lock (operationResult) {
          return operationResult;
        }
      }
    }

    #region AsyncResult
    public object AsyncState {
      get {
        return asyncState;
      }
    }

    public System.Threading.WaitHandle AsyncWaitHandle {
      get {
        return waitHandle;
      }
    }

    /// <summary>
    /// Completion always comes later through Confirm, Reject or Abort, never inside the call that
    /// began the request, so this is always false.
    /// </summary>
    public bool CompletedSynchronously {
      get {
        return false;
      }
    }

    public bool IsCompleted {
      get {
        return completed;
      }
      // Only a true value sets the ManualResetEvent; it is never reset, so the handle stays
      // signaled once the request completes.
      private set {
        completed = value;
        if (completed)
        {
          waitHandle.Set();
        }
      }
    }
    #endregion


    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString() {
      return "ModbusIpRequest: inner IModbusRequest: " + request;
    }

    #region Helper Functions

    public bool NoResponseExpected {
      get { return noResponseExpected; }
    }

    /// <summary>
    /// Gets the slave id.
    /// </summary>
    /// <value>The slave id.</value>
    public byte SlaveId {
      get { return request.SlaveId; }
    }

    private void timer50MilliSeconds_Elapsed(object sender, ElapsedEventArgs e) {
      // With timeout 1000, the 20th event leaves 0, which is not below zero, and the 21st leaves
      // −50 and triggers Abort.
      timeout -= 50;
      if (timeout < 0) {
        timer50MilliSeconds.Elapsed -= timer50MilliSeconds_Elapsed;
        Abort();
      }
    }

    #endregion

  }

}
