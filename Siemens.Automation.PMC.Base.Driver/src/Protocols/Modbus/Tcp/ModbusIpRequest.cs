/*
 * Tracks one Modbus TCP transaction as an IAsyncResult whose wait handle is set once its outcome
 * is known. Send writes the frame built from the request and TransactionId. A write error, a send
 * timeout or a request with NoResponse completes it at once; otherwise Send hooks the shared 50 ms
 * timer, which counts timeout down towards Abort. Receive parses the reply into OperationResult
 * but does not complete the request; completion comes through Confirm, RejectAndConfirm or Abort.
 * responseLock keeps a parsed reply from being overwritten by a timeout.
 */
using System;
using System.Threading;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using log4net;
using System.Reflection;
using System.IO;
using System.Text;
using System.Timers;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp
{
    public class ModbusIpRequest : IAsyncModbusResponse
	{
		protected const int MBAP_HEADER_LENGTH = 7;

		/// <summary>
		/// 7 header bytes plus 2 PDU bytes, so an exception reply is 9 bytes.
		/// </summary>
		protected const int FULL_RESPONSE_LENGTH_EXCEPTION_CASE = MBAP_HEADER_LENGTH + EXCEPTION_PDU_LENGTH;  // this is always the length of an exception response

		protected const int EXCEPTION_PDU_LENGTH = 2;


        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


		private ModbusIpFrame ipFrame = null;

		private object asyncState;

		private ManualResetEvent waitHandle;

		private bool completed;
		private readonly object responseLock = new object();
		/// <summary>
		/// Set by Receive under responseLock; Abort checks it under the same lock.
		/// </summary>
		private bool responseReceived;

		private WriteThroughStream ipNetwork;
		
		private IModbusRequest request;

		public readonly ushort TransactionId;
		
		/// <summary>
		/// Starts as Initiated; every state change swaps in a new instance while holding a lock.
		/// </summary>
		private IModbusResponse operationResult = new ModbusResponse(CallStateEnum.Initiated, null);

		public IModbusResponse OperationResult
		{
			get
			{
				lock (operationResult)
				{
					return operationResult;
				}
			}
		}

		/// <summary>
		/// Milliseconds left; each 50 ms tick subtracts 50.
		/// </summary>
		private int timeout = 1000;

		public bool NoResponseExpected
		{
			get
			{
				return noResponseExpected;
			}
		}

		private bool noResponseExpected;

		public byte SlaveId
		{
			get
			{
				return request.SlaveId;
			}
		}

		private System.Timers.Timer timer50MilliSeconds;

		public ModbusIpRequest(object asyncState, WriteThroughStream ipNetwork, IModbusRequest request, ushort transactionId, System.Timers.Timer timer50MilliSeconds, int timeout)
		{
			this.asyncState = asyncState;
			waitHandle = new ManualResetEvent(false);
			completed = false;
			this.ipNetwork = ipNetwork;
            this.request = request;
            this.TransactionId = transactionId;
			this.timeout = timeout;
			noResponseExpected = false;
			this.timer50MilliSeconds = timer50MilliSeconds;
		}

		/// <summary>
		/// Used without a timer: TransactionId is 0 and NoResponseExpected starts true.
		/// </summary>
		public ModbusIpRequest(object asyncState, WriteThroughStream ipNetwork, IModbusRequest request)
        {
            this.asyncState = asyncState;
            waitHandle = new ManualResetEvent(false);
            completed = false;
            this.ipNetwork = ipNetwork;
            this.request = request;
            this.TransactionId = 0;
			noResponseExpected = true;
		}

		public void Send()
		{
			ipFrame = new ModbusIpFrame(request, TransactionId);
			try
			{
			ipNetwork.Write(ipFrame.NetworkFrame, 0, ipFrame.NetworkFrame.Length);
			}
			catch (IOException e)
			{
				if (logger.IsDebugEnabled)
				{
					StringBuilder b = new StringBuilder("IOException thrown when writing. Network broken. Abort Request.");
					logger.Debug(b.ToString(), e);
				}
				lock (operationResult)
				{
					operationResult = new ModbusResponse(CallStateEnum.NetworkBroken, null);
				}
				// Marks the request done and expecting no reply, then wakes any waiter in
				// EndRequest.
				completed = true;
				noResponseExpected = true;
				waitHandle.Set();
				return;
			}
			catch (TimeoutException)
			{
				if (logger.IsDebugEnabled)				
                    logger.Debug("Request timeout on send.");
				lock (operationResult)
				{
					operationResult = new ModbusResponse(CallStateEnum.Timeout, null);
				}                
                completed = true;
                waitHandle.Set();
                return;
			}
			// A send timeout returns above, so only a request that was written ends here as OneWayCall.
			if (request.NoResponse)
			{
				if (logger.IsDebugEnabled)
					logger.Debug("Request complete. No response expected.");
				lock (operationResult)
				{
					operationResult = new ModbusResponse(CallStateEnum.OneWayCall, null);
				}
				completed = true;
				waitHandle.Set();
			}
			else
			{
				// Only requests that await a reply join the timer, and the handler runs every tick
				// until it removes itself.
				timer50MilliSeconds.Elapsed += new ElapsedEventHandler(timer50MilliSeconds_Elapsed);
			}
		}

		private void timer50MilliSeconds_Elapsed(object sender, ElapsedEventArgs e)
		{
			timeout -= 50;
			// Fires once timeout drops below zero. Starting from 1000, the count reaches 0 after
			// 20 ticks and -50 on the 21st, so Abort runs after about 1050 ms.
			if (timeout < 0)
			{
				// A new delegate for the same instance method on the same object equals the
				// subscribed one, so this removes it.
				timer50MilliSeconds.Elapsed -= new ElapsedEventHandler(timer50MilliSeconds_Elapsed);
				Abort();
			}
		}

		public void Receive()
		{
			lock (responseLock)
			{
				// If Parse throws, responseReceived stays false, so a later Abort can still report
				// Timeout.
				operationResult = request.Parse(ipNetwork);
				responseReceived = true;
			}
		}

		public void Confirm()
		{
			completed = true;
			waitHandle.Set();
		}

		public void Reject(CallStateEnum callState)
		{
			lock (operationResult)
			{
				operationResult = new ModbusResponse(callState, null);
			}
		}

		public void RejectAndConfirm(CallStateEnum callState)
		{
			lock (operationResult)
			{
				operationResult = new ModbusResponse(callState, null);
			}
			Confirm();
		}

		public void Abort()
		{
			// Does nothing once completed is set, for example after Confirm or a failed Send.
			if (!completed)
			{
				if (logger.IsDebugEnabled)
					logger.Debug("Receive Aborted for transaction: " + TransactionId);

				bool timedOut = false;
				lock (responseLock)
				{
					// A reply that was already parsed is kept, and Abort then neither changes the
					// result nor calls Confirm.
					if (!responseReceived)
					{
						operationResult = new ModbusResponse(CallStateEnum.Timeout, null);
						timedOut = true;
					}
				}
				if (timedOut)
					Confirm();
			}
		}

		public object AsyncState 
		{
			get
			{
				return asyncState;
			}
		}

		public System.Threading.WaitHandle AsyncWaitHandle
		{
			get
			{
				return waitHandle;
			}
		}

		public bool CompletedSynchronously
		{
			get
			{
				// Completion is always signalled later through the wait handle, never inside the
				// call.
				return false;
			}
		}

		public bool IsCompleted
		{
			get
			{
				return completed;
			}
		}

		public override string ToString()
		{
			return "ModbusIpRequest: inner IModbusRequest: " + request.ToString();
		}
	}
}
