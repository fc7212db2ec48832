/*
 * Tracks one Seabus request from sending to completion and acts as the async result that the
 * transport waits on. Send writes the frame. On a write failure or a one-way call, Send sets the
 * result and signals the wait handle itself. Otherwise it subscribes to a shared 50 ms timer.
 * Receive parses the reply into the result but does not signal. The wait handle is released by
 * Confirm, by RejectAndConfirm, or by Abort once the timeout runs out. Abort and Receive share a
 * lock, so a reply that has already been parsed is never overwritten by a timeout.
 */
namespace Siemens.Automation.PMC.Protocols.Seabus.Tcp
{
    using System;
    using System.Text;
    using System.Threading;
    using System.Timers;

    using log4net;

    using Siemens.Automation.PMC.Protocols.Modbus;
    using Siemens.Automation.PMC.Protocols.Modbus.Functions;

    using Timer = System.Timers.Timer;

    public class SeabusIpRequest : IAsyncModbusResponse
    {
        public static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly object asyncState;

        private readonly ManualResetEvent waitHandle;
        private bool completed;
        private readonly object receiveLock = new object();
        private bool received;

        private readonly WriteThroughStream ipNetwork;
        private readonly IModbusRequest request;
        private SeabusIpFrame ipFrame;
        private bool noResponseExpected;
        /// <summary>
        /// Reports Initiated until Send, Receive, Reject or Abort replaces it.
        /// </summary>
        private IModbusResponse operationResult = new ModbusResponse(CallStateEnum.Initiated, null);
        /// <summary>
        /// A countdown in milliseconds that the timer handler lowers by 50 on each tick.
        /// </summary>
        private int timeout = 1000;

        private readonly Timer timer50MilliSeconds;
        public readonly byte TransactionId;

        /// <summary>
        /// Used for requests that expect a reply. The timer is shared with other requests, and this
        /// one only attaches its handler during Send.
        /// </summary>
        public SeabusIpRequest(object asyncState, WriteThroughStream ipNetwork, IModbusRequest request, byte transactionId, Timer timer50MilliSeconds, int timeout)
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
        /// No transaction id and no timer are set, and NoResponseExpected is true from the start.
        /// </summary>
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

        #region IModbusRequest Members

        /// <summary>
        /// The frame is rebuilt on every call, using the transaction id fixed at construction.
        /// </summary>
        public void Send()
        {
            ipFrame = new SeabusIpFrame(request, TransactionId);
            try
            {
                ipNetwork.Write(ipFrame.NetworkFrame, 0, ipFrame.NetworkFrame.Length);
            }
            catch (System.IO.IOException ioex)
            {
                if (logger.IsDebugEnabled)
                {
                    StringBuilder logStr = new StringBuilder();
                    logStr.Append("IOException thrown when writing. Network broken. Abort Request.");
                    logger.Debug(logStr.ToString(), (ioex as Exception));
                }
                lock (operationResult)
                {
                    operationResult = new ModbusResponse(CallStateEnum.NetworkBroken, null);
                }
                // NoResponseExpected is also set here, so a broken network marks the request as
                // not awaiting a reply. The timeout branch below does not do this.
                completed = true;
                noResponseExpected = true;
                waitHandle.Set();
                return;
            }
            catch (TimeoutException)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Request timeout on send.");
                }
                lock (operationResult)
                {
                    operationResult = new ModbusResponse(CallStateEnum.Timeout, null);
                }
                completed = true;
                waitHandle.Set();
                return;
            }

            // In this branch the request is finished as soon as the write succeeds. In the other
            // branch completion comes later, from Confirm, RejectAndConfirm or the timer running
            // out.
            if (request.NoResponse)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Request complete. No response expected.");
                }

                lock (operationResult)
                {
                    operationResult = new ModbusResponse(CallStateEnum.OneWayCall, null);
                }

                completed = true;
                waitHandle.Set();
            }
            else
            {
                timer50MilliSeconds.Elapsed += timer50MilliSeconds_Elapsed;
            }
        }

        /// <summary>
        /// Reads the reply straight from the network stream. The received flag stops a later Abort
        /// from replacing the parsed result. This method does not signal the wait handle, so
        /// Confirm must follow to release EndRequest.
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

        /// <summary>
        /// The ManualResetEvent stays set, so every later wait on the handle returns at once.
        /// </summary>
        public void Confirm()
        {
            completed = true;
            waitHandle.Set();
        }

        /// <summary>
        /// Replaces the result but does not signal. Callers that need to release waiters use
        /// RejectAndConfirm.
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
        /// Only has an effect while the request is neither completed nor received. It then sets
        /// Timeout and confirms. Otherwise a result that is already in place stays as it is.
        /// </summary>
        public void Abort()
        {
            lock (receiveLock)
            {
                if (!completed && !received)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Receive Aborted for transaction: " + TransactionId);
                    }
                    lock (operationResult)
                    {
                        operationResult = new ModbusResponse(CallStateEnum.Timeout, null);
                    }
                    Confirm();
                }
            }
        }

        public byte SlaveId => request.SlaveId;

        public bool NoResponseExpected => noResponseExpected;

        #endregion

        #region IAsyncResult Members

        public object AsyncState => asyncState;

        public WaitHandle AsyncWaitHandle => waitHandle;
  
        public bool CompletedSynchronously => false;
      
        public bool IsCompleted => completed;

        public override string ToString()
        {
            return $"SeabusIpRequest: inner {nameof(IModbusRequest)}: {request}";
        }
        /// <summary>
        /// With the default 1000 ms, the countdown reaches 0 after 20 ticks and turns negative on
        /// the 21st, so Abort runs after about 1050 ms. The handler detaches only when the
        /// countdown expires. If the request finishes earlier, later ticks keep counting and the
        /// eventual Abort call does nothing.
        /// </summary>
        private void timer50MilliSeconds_Elapsed(object sender, ElapsedEventArgs e)
        {
            timeout -= 50;
            if (timeout < 0)
            {
                timer50MilliSeconds.Elapsed -= timer50MilliSeconds_Elapsed;
                Abort();
            }
        }

        #endregion
    }
}
