using System;
using System.Collections.Generic;
using System.Text;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Util.Collections;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Seabus.Serial
{
    /// <summary>
    /// Sends requests over one serial line strictly one at a time through a background worker. The
    /// synchronous and Begin/End request members always throw, so callers must go through
    /// CreateModbusRequest.
    /// </summary>
    public class SeabusSerialTransportDispatcher : IModbusTransport, IModbusTransportDispatcher, IDisposable
    {
        public SeabusSerialTransportDispatcher(WriteThroughStream network)
        {
            this.network = network;
            this.workerThread = new System.Threading.Thread(this.ProcessRequests);
            this.workerThread.Name = "SeabusSerialTransportDispatcher::" + network.NetworkId;
            this.stopThread = false;
            // The worker starts here and runs until the request queue is closed by Dispose, or
            // until it stops on repeated dequeue errors or a null request.
            this.workerThread.Start();
        }

        /// <summary>
        /// Gets the network associated with this transport layer.
        /// </summary>
        public WriteThroughStream Network
        {
            get { return this.network; }
        }

        /// <summary>
        /// Gets or sets the number of milliseconds the transport should wait for a response before timing out.
        /// </summary>
        public int ResponseTimeout
        {
            get { return responseTimeout; }
            set { responseTimeout = value; }
        }

        /// <summary>
        /// In milliseconds; used only for requests that expect a response.
        /// </summary>
        private int responseTimeout = 2000;

        /// <summary>
        /// Gets or sets the number of milliseconds the transport should wait before taking any new actions
        /// after transmitting a request that expects no response.
        /// </summary>
        public int TurnaroundDelay
        {
            get { return turnaroundDelay; }
            set { turnaroundDelay = value; }
        }

        /// <summary>
        /// In milliseconds; used only for requests that expect no response.
        /// </summary>
        private int turnaroundDelay = 200;

        /// <summary>
        /// Not supported by this dispatcher.
        /// </summary>
        /// <param name="request">The message to send over the network.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="T:System.NotSupportedException">Always thrown.</exception>
        public IModbusResponse Request(IModbusRequest request)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported by this dispatcher.
        /// </summary>
        /// <param name="request">The message to send over the network.</param>
        /// <param name="asyncState">A user-defined object that qualifies or contains information about an asynchronous operation.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="T:System.NotSupportedException">Always thrown.</exception>
        public IAsyncResult BeginRequest(IModbusRequest request, object asyncState)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported by this dispatcher.
        /// </summary>
        /// <param name="asyncResult">An <see cref="T:System.IAsyncResult"/> that represents the request for this response.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="T:System.NotSupportedException">Always thrown.</exception>
        public IModbusResponse EndRequest(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Add a secondary Modbus transport to this dispatcher.
        /// </summary>
        /// <param name="transport">The new transport to be dispatched. </param>
        public void AddTransport(Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.IModbusTransport transport)
        {
            // Secondary transports are only stored and counted here; the worker never uses them.
            transports.Add(transport);
        }

        /// <summary>
        /// Remove the specified transport.
        /// </summary>
        /// <param name="transport">The transport to be removed. </param>
        public void RemoveTransport(Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.IModbusTransport transport)
        {
            transports.Remove(transport);
        }

        /// <summary>
        /// Determine the number of secondary transports currently attached to this dispatcher. 
        /// </summary>
        public int TransportCount
        {
            get { return transports.Count; }
        }

        /// <summary>
        /// Create a new request and enqueue it for sending.
        /// </summary>
        /// <param name="asyncState">A user-defined object that qualifies or contains information 
        /// about an asynchronous operation.</param>
        /// <param name="request">The message to send over the network.</param>
        /// <returns>An instance of IAsyncModbusResponse.</returns>
        public IAsyncModbusResponse CreateModbusRequest(object asyncState, IModbusRequest request)
        {
            // The request is bound to this stream and sent by the worker in queue order. The
            // returned object is the caller's handle for waiting on the result.
            SeabusRtuRequest result = new SeabusRtuRequest(asyncState, network, request);
            requestQueue.Enqueue(result);
            return result;
        }

        #region Dispose
        /// <summary>
        /// This Transport may need to be disposed
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Close the queue before joining. A worker blocked in Dequeue gets an
                    // InvalidOperationException on a closed queue and returns; setting stopThread
                    // alone would not wake it.
                    requestQueue.Close();
                    stopThread = true;
                    // One second covers the 200 ms default turnaround delay but not a full 2000 ms
                    // response wait, so a worker still waiting on an answer is aborted.
                    if (!workerThread.Join(1000))
                    {
                        this.workerThread.Abort();
                    }
                    this.workerThread = null;
                    // The stream is disposed only after the worker has finished or been aborted.
                    if (network != null)
                        network.Dispose();
                    network = null;
                }
                disposed = true;
            }
        }
        #endregion // Dispose

        #region ----- Private Members -----
        //BlockingQueue uses its own internal synch, so we rarely have to lock it
        //  ourselves.
        public static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private WriteThroughStream network;
        private BlockingQueue<SeabusRtuRequest> requestQueue = new BlockingQueue<SeabusRtuRequest>();
        private System.Threading.Thread workerThread;
        private bool disposed = false;
        private bool stopThread = false;

        List<IModbusTransport> transports = new List<IModbusTransport>();

        private void ProcessRequests()
        {
            // This counts only consecutive failures and resets on every successful dequeue.
            // Because the check at the limit runs before the increment, the worker continues
            // through six failures in a row and returns on the seventh.
            int errorCount = 0; //number of consecutive errors on dequeue. Thread will stop at a limit.
            while (!stopThread)
            {
                SeabusRtuRequest req = null;
                try
                {
                    req = requestQueue.Dequeue();
                    errorCount = 0;
                }
                catch (InvalidOperationException e)
                {
                    // A closed queue is the normal shutdown path, so it is logged at debug level
                    // only.
                    if (requestQueue.Closed)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("RequestQueue is closed. End Thread: " + System.Threading.Thread.CurrentThread.Name);
                        return;
                    }
                    logger.Error(System.Threading.Thread.CurrentThread.Name + " InvalidOperationException on Dequeue but queue not closed. ???  Trying to continue...", e);
                    if (errorCount > 5)
                    {
                        logger.Error(System.Threading.Thread.CurrentThread.Name + " InvalidOperationException on Dequeue more than " +
                            5 + " times. Stop thread now.");
                        return;
                    }
                    errorCount++;
                    continue;
                }
                // The exception thrown here is not caught in this method, so it ends the worker
                // thread and no later request is sent.
                if (req == null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(System.Threading.Thread.CurrentThread.Name + " null in queue.");
                    logger.Error(sb.ToString());
                    throw new NullReferenceException(sb.ToString());
                }

                req.Send();
                // Whichever branch runs, the next request is dequeued only after an answer
                // arrives, the timeout expires, or the turnaround delay passes.
                if (req.NoResponseExpected)
                {
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder("SeabusRtuRequest no-response-type: ");
                        sb.Append(req.ToString());
                        logger.Debug(sb.ToString());
                    }

                    // we must wait until SeaBus executes the command.
                    // it will happen fast if we are in upload mode, but if we
                    // try to restart SeaBus or to start non-existent file, it won't even try to receive request
                    // thus we can't to Wait for transport. Only timeout.
                    System.Threading.Thread.Sleep(turnaroundDelay);
                }
                else
                {
                    // The wait is for this single request's handle, for at most responseTimeout
                    // milliseconds. The field is read for each request, so a new value applies
                    // from the next request on.
                    if (System.Threading.WaitHandle.WaitAll(
                        new System.Threading.WaitHandle[] { req.AsyncWaitHandle }, this.responseTimeout, false))
                    {
                        if (logger.IsDebugEnabled)
                        {
                            StringBuilder sb = new StringBuilder("SeabusRtuRequest finished: ");
                            sb.Append(req.ToString());
                            logger.Debug(sb.ToString());
                        }
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            StringBuilder sb = new StringBuilder("SeabusRtuRequest timed out: ");
                            sb.Append(req.ToString());
                            logger.Debug(sb.ToString());
                        }
                        // On timeout the request is aborted and the worker moves on, so a device
                        // that never answers holds the line for at most responseTimeout.
                        req.Abort();
                    }
                }
            }//while
        }
        #endregion //----- Private Members -----
    }
}
