namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial
{
	using System;
	using System.Reflection;
	using System.Text;
	using System.Collections.Generic;
	using System.Threading;
	using System.Collections.Concurrent;
	using log4net;

	using Siemens.Automation.PMC.Base.Util.Collections;

	/// <summary>
	/// One worker thread per network sends queued requests strictly one at a time in enqueue order.
	/// The next request is not sent until the current one has finished, timed out or served its
	/// turnaround pause.
	/// </summary>
	public class ModbusSerialTransportDispatcher : IModbusTransportDispatcher, IDisposable
	{
		public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private WriteThroughStream network;

		private Thread workerThread = null;
		/// <summary>
		/// Set only by Dispose and checked between requests. A worker blocked in Dequeue is woken
		/// by closing the queue, not by this flag.
		/// </summary>
		private bool stopThread = false;

		private readonly BlockingQueue<ModbusRtuRequest> requestQueue = new BlockingQueue<ModbusRtuRequest>();
		private int turnaroundDelay = 1000;

		/// <summary>
		/// Dispose finalization test variable.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// List of transport instances connected to the dispatcher.
		/// </summary>
		private readonly List<IModbusTransport> transports = new List<IModbusTransport>();

		#region Public Properties

		public WriteThroughStream Network
		{
			get { return network; }
		}

		#endregion


		/// <summary>
		/// Creates the dispatcher for the given network and starts its worker thread.
		/// </summary>
		/// <param name="network"></param>
		internal ModbusSerialTransportDispatcher(WriteThroughStream network)
		{
			this.network = network;

			// The worker starts inside the constructor, so requests may be queued right away. The
			// network must be non-null because NetworkId is read here.
			workerThread = new Thread(ProcessRequests);
			workerThread.Name = "ModbusSerialTransportDispatcher::" + network.NetworkId;
			stopThread = false;
			workerThread.Start();
		}

		/// <summary>
		/// Add transport to port dispatcher.
		/// </summary>
		/// <param name="transport"></param>
		public void AddTransport(IModbusTransport transport)
		{
			// This list only feeds TransportCount. Requests reach the worker through
			// CreateModbusRequest, not through this list.
			transports.Add(transport);
		}

		/// <summary>
		/// Remove transport instance from port dispatcher.
		/// </summary>
		/// <param name="transport"></param>
		public void RemoveTransport(IModbusTransport transport)
		{
			transports.Remove(transport);
		}

		/// <summary>
		/// Number of transport instances connected to dispatcher instance.
		/// </summary>
		public int TransportCount
		{
			get { return transports.Count; }
		}

		public int TurnaroundDelay
		{
			get { return turnaroundDelay; }
			// Milliseconds slept after each no-response request. The worker reads it per request,
			// so a change applies from the next one.
			set { turnaroundDelay = value; }
		}


		/// <summary>
		/// Returns without sending. The worker sends the request later and completes the returned
		/// object.
		/// </summary>
		public IAsyncModbusResponse CreateModbusRequest(object asyncState, IModbusRequest request)
		{
			ModbusRtuRequest modbusRequest = new ModbusRtuRequest(asyncState, network, request);
			requestQueue.Enqueue(modbusRequest);

			return modbusRequest;
		}


		#region IDisposable Members

		/// <summary>
		/// dispose all resources used by instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// This call tells the GC not to call the dtor, since
			// we managed to cleanup everything ourselves.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					// Closing the queue first makes a blocked Dequeue throw with Closed set, so
					// the worker returns. If it is still waiting on a response or turnaround pause
					// after 1000 ms, it is aborted. The network is disposed only after that, so
					// the worker never sends on a disposed stream.
					requestQueue.Close();

					stopThread = true;
					if (!workerThread.Join(1000))
					{
						workerThread.Abort();
					}
					workerThread = null;

					if (network != null)
						network.Dispose();
					network = null;
				}
				disposed = true;
			}
		}

		#endregion

		private void ProcessRequests()
		{
			// Reset by every successful Dequeue. With the check below the thread exits on the
			// seventh consecutive unexpected exception (counts 0 to 5 pass, 6 > 5 stops).
			int consecutiveInvalidOperationExceptionCount = 0;
			while (!stopThread)
			{
				ModbusRtuRequest modbusRequest;


				try
				{
					modbusRequest = requestQueue.Dequeue();
					consecutiveInvalidOperationExceptionCount = 0;
				}
				catch (InvalidOperationException ioex)
				{
					if (requestQueue.Closed)
					{
						if (logger.IsDebugEnabled)
							logger.Debug("RequestQueue is closed. End Thread: " + Thread.CurrentThread.Name);
						return;
					}
					else
					{
						// According to the BlockingQueue description, this case should never happen..
						logger.Error(Thread.CurrentThread.Name + " InvalidOperationException on Dequeue but queue not closed. ???  Trying to continue...", ioex);
						if (consecutiveInvalidOperationExceptionCount > 5)
						{
							logger.Error(
								String.Concat(
									Thread.CurrentThread.Name,
									" InvalidOperationException on Dequeue more than ",
									5,
									" times. Stop thread now.")
							);
							// Stop the thread
							return;
						}
						consecutiveInvalidOperationExceptionCount++;
						continue;
					}

				}


				if (modbusRequest == null)
				{
					StringBuilder sb = new StringBuilder();
					sb.Append(Thread.CurrentThread.Name);
					sb.Append(" null in queue.");
					logger.Error(sb.ToString());
					// Thrown outside any handler on this thread. The worker ends, and by default
					// an unhandled thread exception ends the process.
					throw new NullReferenceException(sb.ToString());
				}

				// Send is not guarded either, so an exception here ends the worker the same way.
				modbusRequest.Send();

				// If no response is expected (i.e. Broadcast...) no need to wait. 
				// Just sleep some turnaround time to free up wire 
				// Return already set as finished..., anyway we don't wait for any event...
				if (modbusRequest.NoResponseExpected)
				{
					if (logger.IsDebugEnabled)
					{
						StringBuilder sb = new StringBuilder("ModbusRtuRequest no-response-type: ");
						sb.Append(modbusRequest.ToString());
						logger.Debug(sb.ToString());
					}
					// sleep some turnaround time to free up wire
					Thread.Sleep(turnaroundDelay);
				}

				// Blocking until response is received
				else if (WaitHandle.WaitAll(new WaitHandle[] { modbusRequest.AsyncWaitHandle },
											modbusRequest.ResponseTimeout,
											false))
				{
					if (logger.IsDebugEnabled)
					{
						StringBuilder sb = new StringBuilder("ModbusRtuRequest finished: ");
						sb.Append(modbusRequest.ToString());
						logger.Debug(sb.ToString());
					}
				}
				// Response timeout reached
				else
				{
					if (logger.IsDebugEnabled)
					{
						StringBuilder sb = new StringBuilder("ModbusRtuRequest timed out: ");
						sb.Append(modbusRequest.ToString());
						logger.Debug(sb.ToString());
					}
					// Abort the pending request
					modbusRequest.Abort();
				}
			}
		}
	}
}
