/*
 * Tracks one Modbus request sent over a Seabus IP connection and exposes it to callers as an
 * IAsyncResult. Send frames the wrapped request with its transaction id and writes it. One-way
 * requests and write failures complete at once, while other requests join a shared 50 ms timer.
 * Receive stores the parsed reply, and Confirm completes the operation by setting IsCompleted and
 * signalling AsyncWaitHandle; a caller waiting on the handle then reads OperationResult. If no
 * reply arrives before the countdown runs out, the timer handler calls Abort, which records a
 * Timeout. receiveLock keeps Receive and Abort from interleaving.
 */
using System;
using System.Reflection;
using System.Threading;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using log4net;
using System.Timers;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Seabus.Tcp
{
    public class SeabusIpRequest : IAsyncModbusResponse
    {
        #region private fields
        private object asyncState;
        /// <summary>
        /// Created unsignalled and set on every completing path, so callers waiting on
        /// AsyncWaitHandle wake up.
        /// </summary>
        private ManualResetEvent waitHandle;
        private bool completed;
        private readonly object receiveLock = new object();
        /// <summary>
        /// Set by Receive under receiveLock; once it is true, Abort no longer overwrites the parsed
        /// result with Timeout.
        /// </summary>
        private bool received;

        private WriteThroughStream ipNetwork;
        private IModbusRequest request;
        private bool noResponseExpected;

        public readonly byte TransactionId;

        private SeabusIpFrame ipFrame = null;

        private IModbusResponse operationResult = new ModbusResponse(CallStateEnum.Initiated, null);

        private System.Timers.Timer timer50MilliSeconds;
        /// <summary>
        /// The remaining milliseconds, lowered by 50 on each timer tick.
        /// </summary>
        private int timeout = 1000;
        #endregion

        #region IAsyncModbusResponse Members
        

        /// <summary>
        /// Returns the state stored last: Initiated until Send, Receive, Reject, RejectAndConfirm
        /// or Abort replaces it.
        /// </summary>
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

        #endregion

        public bool NoResponseExpected
        {
            get 
            {
                return noResponseExpected;
            }
        }

        public byte SlaveId
        {
            get 
            {
                return request.SlaveId;
            }
        }


        [SuppressMessage("Microsoft.UsageRules", "CA2241:ProvideCorrectArgumentsToFormattingMethods", Justification = "There is only one argument.")]
        public SeabusIpRequest(object asyncState, WriteThroughStream ipNetwork, IModbusRequest request, byte transactionId, System.Timers.Timer timer50MilliSeconds, int timeout)
        {
            this.asyncState = asyncState;
            waitHandle = new ManualResetEvent(false);
            completed = false;
            this.ipNetwork = ipNetwork;
            this.request = request;
            TransactionId = transactionId;
            this.timeout = timeout;

            noResponseExpected = false;
            this.timer50MilliSeconds = timer50MilliSeconds;
        }

        /// <summary>
        /// Leaves the timer unset and the transaction id at 0, so it fits only requests whose
        /// NoResponse is true; Send reaches the timer only when NoResponse is false.
        /// </summary>
        [SuppressMessage("Microsoft.UsageRules", "CA2241:ProvideCorrectArgumentsToFormattingMethods", Justification = "There is only one argument.")]
        public SeabusIpRequest(object asyncState, WriteThroughStream ipNetwork, IModbusRequest request)
        {
            this.asyncState = asyncState;
            waitHandle = new ManualResetEvent(false);
            completed = false;
            this.ipNetwork = ipNetwork;
            this.request = request;
            TransactionId = 0;
            noResponseExpected = true;
        }

        
        /// <summary>
        /// A write failure ends the request with NetworkBroken or Timeout. Only after a successful
        /// write does the NoResponse check decide between completing as OneWayCall and waiting on
        /// the timer.
        /// </summary>
        public void Send()
        {
            ipFrame = new SeabusIpFrame(request, TransactionId);

            try
            {
                ipNetwork.Write(ipFrame.NetworkFrame, 0, ipFrame.NetworkFrame.Length);
            }
            catch (System.IO.IOException e)
            {
                if (logger.IsDebugEnabled)
                {
                    var sb = new StringBuilder();
                    sb.Append("IOException thrown when writing. Network broken. Abort Request.");
                    logger.Debug(sb.ToString(), e);
                }
                lock (operationResult)
                {
                    operationResult = new ModbusResponse(CallStateEnum.NetworkBroken, null);
                }
                completed = true;
                // After a broken network, the request is marked as not awaiting a reply.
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
                // The request ends here, so a one-way request keeps its Timeout result.
                completed = true;
                waitHandle.Set();
                return;
			}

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
                // Attaches this request's countdown to the timer passed in; the handler is
                // detached only when the countdown expires.
                timer50MilliSeconds.Elapsed += new ElapsedEventHandler(timer50MilliSeconds_Elapsed);
            }
        }

        
        /// <summary>
        /// Parses the reply under receiveLock and marks it received but does not complete the
        /// operation; Confirm or RejectAndConfirm must follow to wake waiters.
        /// </summary>
        public void Receive()
        {
            lock (receiveLock)
            {
                lock (operationResult)
                {
                    operationResult = request.Parse(ipNetwork);
                }
                received = true;
            }
        }

        
        public void Confirm()
        {
            completed = true;
            waitHandle.Set();
        }

        
        /// <summary>
        /// Replaces the result without completing, so a later Confirm publishes this state.
        /// </summary>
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

        
        /// <summary>
        /// Acts only while the request is neither completed nor received, so a reply already
        /// parsed, or a request already finished, keeps its result.
        /// </summary>
        public void Abort()
        {
            lock (receiveLock)
            {
                if (!completed && !received)
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Receive Aborted for transaction: " + TransactionId);
                    lock (operationResult)
                    {
                        operationResult = new ModbusResponse(CallStateEnum.Timeout, null);
                    }
                    Confirm();
                }
            }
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

        #region protected members
        
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region overrides of object
        
        public override string ToString()
        {
            return "SeabusIpRequest: inner IModbusRequest: " + request.ToString();
        }

        #endregion

        #region private methods
        /// <summary>
        /// With a timeout of 1000, the 20th tick leaves 0, which is not below zero, and the 21st
        /// tick gives -50, so Abort runs about 1050 ms after Send.
        /// </summary>
        private void timer50MilliSeconds_Elapsed(object sender, ElapsedEventArgs e)
        {
            timeout -= 50;
            if (timeout < 0)
            {
                timer50MilliSeconds.Elapsed -= new ElapsedEventHandler(timer50MilliSeconds_Elapsed);
                Abort();
            }

        }

        #endregion
    }
}
