using System;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using System.Reflection;
using log4net;

using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Protocols.Seabus.Serial
{
	/// <summary>
	/// Handles MODBUS transport for a serial (RS-232 or RS-485) network.
	/// </summary>
	public class SeabusSerialTransportDispatcher : IModbusTransport, IDisposable, IModbusTransportDispatcher
	{
		#region Construction / Destruction

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="network"></param>
		public SeabusSerialTransportDispatcher(WriteThroughStream network)
		{
			this.network = network;

			this.workerThread = new Thread(new ThreadStart(this.ProcessRequests));
			this.workerThread.Name = "SeabusSerialTransportDispatcher::" + network.NetworkId ;
			this.workerThread.IsBackground = true;
			this.stopThread = false;
			// Because it is a background thread, the worker does not keep the process alive.
			// Dispose stops it.
			this.workerThread.Start();
		}

		#endregion

		#region Members

		private readonly BlockingQueue<SeabusRtuRequest> requestQueue = new BlockingQueue<SeabusRtuRequest>();

		private bool disposed = false;

		private WriteThroughStream network;

		private Thread workerThread;
		private bool stopThread;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the network that this dispatcher is bound to.
		/// </summary>
		public WriteThroughStream Network
		{
			get { return this.network; }
		}

		/// <summary>
		/// This value is read on every wait, so a change applies from the next request on.
		/// </summary>
		private int responseTimeout = 2000;

		/// <summary>
		/// Gets or sets the response timeout in milliseconds.
		/// </summary>
		public int ResponseTimeout
		{
			get { return this.responseTimeout; }
			set { this.responseTimeout = value; }
		}

		private int turnaroundDelay = 200;

		/// <summary>
		/// Gets or sets the turnaround delay in milliseconds.
		/// </summary>
		public int TurnaroundDelay
		{
			get
			{
				return this.turnaroundDelay;
			}
			set
			{
				this.turnaroundDelay = value;
			}
		}
	
		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="request">The Modbus request. Not used.</param>
		/// <returns>Never returns; always throws <see cref="NotSupportedException"/>.</returns>
		public IModbusResponse Request(IModbusRequest request)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="request">The Modbus request. Not used.</param>
		/// <param name="asyncState">The state parameter. Not used.</param>
		/// <returns>Never returns; always throws <see cref="NotSupportedException"/>.</returns>
		public IAsyncResult BeginRequest(IModbusRequest request, object asyncState)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="asyncResult">The async result. Not used.</param>
		/// <returns>Never returns; always throws <see cref="NotSupportedException"/>.</returns>
		public IModbusResponse EndRequest(IAsyncResult asyncResult)
		{
			throw new NotSupportedException();
		}

		private readonly List<IModbusTransport> transports = new List<IModbusTransport>();

		/// <summary>
		/// Adds an <see cref="IModbusTransport"/> to the dispatcher.
		/// </summary>
		/// <param name="transport">The transport to add.</param>
		public void AddTransport(IModbusTransport transport)
		{
			this.transports.Add(transport);
		}

		/// <summary>
		/// Removes an <see cref="IModbusTransport"/> from the dispatcher.
		/// </summary>
		/// <param name="transport">The transport to remove.</param>
		public void RemoveTransport(IModbusTransport transport)
		{
			this.transports.Remove(transport);
		}

		/// <summary>
		/// Gets an <see cref="IModbusTransport"/> count.
		/// </summary>
		public int TransportCount
		{
			get { return transports.Count;  }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Creates a new asynchronous Modbus request.
		/// </summary>
		/// <param name="asyncState">User defined state information.</param>
		/// <param name="request">Modbus request contained for this async request.</param>
		/// <returns>The newly instantiated <see cref="IAsyncModbusResponse"/> object.</returns>
		public IAsyncModbusResponse CreateModbusRequest(object asyncState, IModbusRequest request)
		{
			// The request is only queued here and sent later on the worker thread. Callers wait on
			// the returned object for the result.
			SeabusRtuRequest seabusRequest = new SeabusRtuRequest(asyncState, network , request);
			this.requestQueue.Enqueue(seabusRequest);
			return seabusRequest;
		}

		#region IDisposable Members

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					// Closing the queue first makes a Dequeue that is blocked return null, so the
					// worker can exit. Setting stopThread alone would not wake it.
					this.requestQueue.Close();

					this.stopThread = true;
					// A worker waiting on a reply can outlast this join. With the default 2000 ms
					// timeout, a wait longer than 1000 ms leads to Abort.
					if (!this.workerThread.Join(1000))
					{
						this.workerThread.Abort();
					}
					this.workerThread = null;

					if (this.network != null)
					{
						// The dispatcher disposes the stream it was given, so callers must not
						// keep using it afterwards.
						this.network.Dispose();
					}
					this.network = null;
				}
				this.disposed = true;
			}
		}

		#endregion

		#endregion

		public static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType); 

		private void ProcessRequests()
		{
			// This flag is only checked between requests. A request in progress runs until its
			// reply or its timeout.
			while (!stopThread)
			{
				// Blocks while the queue is empty.
				SeabusRtuRequest req = requestQueue.Dequeue();

				//BlockingQueue.Dequeue returns null, if BlockingQueue is closed (and signals about the events)
				if (req == null)
				{
					if (logger.IsDebugEnabled)
						logger.Debug("RequestQueue is closed. End Thread: " + Thread.CurrentThread.Name);
					return;
				}
				this.ProcessRequest(req);
			}
		}

		private void ProcessRequest(SeabusRtuRequest req)
		{
			req.Send();

			if (req.NoResponseExpected)
			{
				if (logger.IsDebugEnabled)
				{
					StringBuilder builder = new StringBuilder("SeabusRtuRequest no-response-type: ");
					builder.Append(req.ToString());

					logger.Debug(builder.ToString());
				}
				// With no reply to wait for, this pause keeps the next send from following
				// immediately on the line.
				Thread.Sleep(TurnaroundDelay);
			}
			else
			{
				// Block until the reply signals the request's wait handle or responseTimeout runs
				// out. The next request is only dequeued after this returns, so at most one
				// request is ever outstanding on the line.
				bool bSignaled = WaitHandle.WaitAll(new WaitHandle[] { req.AsyncWaitHandle }, responseTimeout, false);

				if (!bSignaled)
				{
					//bail
					if (logger.IsDebugEnabled)
					{
						StringBuilder builder = new StringBuilder("SeabusRtuRequest timed out: ");
						builder.Append(req.ToString());
						logger.Debug(builder.ToString());
					}

					// No reply came within the timeout, so the request is ended here and the
					// worker moves on to the next one.
					req.Abort();
				}
			}
		}

		#region unsupported IModbusTransportDispatcher methods

		public IModbusResponse RequestSync(IModbusRequest request, object asyncState)
		{
			throw new NotSupportedException();
		}

		public IModbusResponse CreateModbusRequestSync(object asyncState, IModbusRequest request)
		{
			throw new NotSupportedException();
		}

		#endregion


	}
}
