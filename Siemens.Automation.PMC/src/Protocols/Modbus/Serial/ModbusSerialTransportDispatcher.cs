using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
	/// <summary>
	/// This dispatcher handles the transactions with Modbus slaves.
	/// </summary>
	public class ModbusSerialTransportDispatcher : IModbusTransportDispatcher, IDisposable
	{
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// To detect redundant calls
		/// </summary>
		private bool disposed = false;
		private readonly BlockingQueue<IModbusSerialRequest> requestQueue = new BlockingQueue<IModbusSerialRequest>();

        private bool mUseAscii;

        /// <summary>
        /// Milliseconds, passed to Thread.Sleep. It must not be negative.
        /// </summary>
        private int turnaroundDelay = 1000;

		private WriteThroughStream network = null;
		/// <summary>
		/// Thread of signal sending processing.
		/// </summary>
		private Thread workerThread;
		/// <summary>
		/// Indicator for signal sending processing thread end.
		/// </summary>
		private bool stopThread;

        private readonly List<IModbusTransport> transports = new List<IModbusTransport>();

        public WriteThroughStream Network
        {
            get { return network; }
        }

        public int TurnaroundDelay
        {
            get { return turnaroundDelay; }
            set { turnaroundDelay = value; }
        }

        internal ModbusSerialTransportDispatcher(WriteThroughStream network, bool useAscii = false)
		{
            mUseAscii = useAscii;
            this.network = network;
            // network must not be null. A background thread does not keep the process alive.
            workerThread = new Thread(ProcessRequests) {Name = "ModbusSerialTransportDispatcher::" + network.NetworkId, IsBackground = true};
            stopThread = false;
            workerThread.Start();
		}

        public void AddTransport(IModbusTransport transport)
        {
            transports.Add(transport);
        }

        public void RemoveTransport(IModbusTransport transport)
        {
            transports.Remove(transport);
        }

        public int TransportCount
        {
            get { return transports.Count; }
        }

        public IAsyncModbusResponse CreateModbusRequest(object asyncState, IModbusRequest request)
        {
            ModbusSerialRequest req;
            if(mUseAscii)
                req = new ModbusAsciiRequest(asyncState, network, request);
            else
                req = new ModbusRtuRequest(asyncState, network, request);
            // The caller gets the request back as its response handle, and the worker sends it
            // later in queue order.
            requestQueue.Enqueue(req);

            return req;
        }
        

        public IModbusResponse CreateModbusRequestSync(object asyncState, IModbusRequest request)
        {
            ModbusSerialRequest req;
            if (mUseAscii)
                req = new ModbusAsciiRequest(asyncState, network, request);
            else
                req = new ModbusRtuRequest(asyncState, network, request);

            req.Send();
            // Only a timeout is retried, and only once. The second result is returned whatever it
            // is. A null OperationResult is returned without a retry.
            if (req.OperationResult != null && CallStateEnum.Timeout == req.OperationResult.CallState)
            {
                logger.Info("Trying to write the block again in case of timeout error...");
                // A new request object is built for the retry instead of sending the timed-out one
                // again.
                if (mUseAscii)
                    req = new ModbusAsciiRequest(asyncState, network, request);
                else
                    req = new ModbusRtuRequest(asyncState, network, request);
                req.Send();
            }
            return req.OperationResult;
        }

		/// <summary>
		/// IDisposable method
		/// </summary>
		public void Dispose()
		{
			// Do not change this code. Put clean-up code in 
			// Dispose(bool disposing).
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose(bool disposing) executes in two distinct scenarios.
		/// If disposing equals true, the method has been called directly
		/// or indirectly by a user's code. Managed and unmanaged resources
		/// can be disposed.
		/// If disposing equals false, the method has been called by the 
		/// runtime from inside the finalizer and you should not reference 
		/// other objects. Only unmanaged resources can be disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!this.disposed)
			{
                if (disposing)
                {
                    // close and empty queue
					requestQueue.Close();

					// stop thread
					stopThread = true;
					// The worker gets up to 1000 ms to finish its current request, for example a
					// long reply wait, before it is aborted.
					if (!workerThread.Join(1000))
					{
						workerThread.Abort();
					}

                    workerThread = null;

                    // Close network connection
                    if (network != null)
                    {
                        // The dispatcher owns the stream it was given and disposes it, so callers
                        // must not use it afterwards.
                        network.Dispose();
                    }
                    network = null;
                }

                // Indicate that the instance has been disposed.
                this.disposed = true;
			}
		}

		/// <summary>
		/// Task execution Thread.
		/// </summary>
		void ProcessRequests()
		{
			while (!stopThread)
			{
				// A null request means the queue has been closed. The worker ends here, because
				// stopThread is only checked between requests.
				IModbusSerialRequest request = requestQueue.Dequeue();

				if (request == null)
				{
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Transport: RequestQueue is closed. End Thread: " + Thread.CurrentThread.Name);
                    }
					return;
				}

                request.Send();
                if (request.NoResponseExpected)
                {
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder("Transport: ModbusRtuRequest no-response-type: ");
                        sb.Append(request);
                        logger.Debug(sb.ToString());
                    }

                    // One-way messages get no reply to wait for, so the line is held idle for
                    // turnaroundDelay ms before the next send. With the fixed 50 ms pause after
                    // each request, that is 1050 ms by default.
                    Thread.Sleep(turnaroundDelay);
                }
                else
                {
                    // wait for the response of this message
                    if (!WaitHandle.WaitAll(new WaitHandle[] { request.AsyncWaitHandle }, request.ResponseTimeout, false))
                    {
                        if (logger.IsDebugEnabled)
                        {
                            StringBuilder sb = new StringBuilder("Transport: ModbusRtuRequest timed out: ");
                            sb.Append(request);
                            logger.Debug(sb.ToString());
                        }
                        // After a timeout the request is aborted and the worker moves on to the
                        // next queued request.
                        request.Abort();
                    }    
                }

                // Add a small sleep so that connected blocks have the chance to read the same value
                Thread.Sleep(50);
			}
		}
	}
}
