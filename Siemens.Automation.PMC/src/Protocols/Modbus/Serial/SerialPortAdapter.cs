/*
 * Wraps a SerialPort as a write-through stream for Modbus traffic. Write opens the port on demand
 * under a shared lock and sends bytes, while the port's DataReceived event reads incoming bytes
 * under the same lock and passes them to FillBuffer. When NumberOfRegisters is above zero, a read
 * waits until a whole register reply or an error frame has arrived. Any failed write or read
 * closes the port, so the next Write reopens it. Dispose closes the port on a background thread.
 */
namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
	using System;
	using System.IO;
	using System.IO.Ports;
	using System.Threading;

	public class SerialPortAdapter : WriteThroughStream
	{
		/// <summary>
		/// Fixed minimum length of the receive buffer allocated per register reply.
		/// </summary>
		private const int MaxPduFrameSize = 253;


		#region Members

		/// <summary>
		/// Guards m_Port across the caller's Write, the DataReceived event thread and Dispose.
		/// </summary>
		private readonly object portLock = new object();
		private bool disposed = false;
		private SerialPort m_Port;

		#endregion //Members

		#region CTOR

		/// <summary>Initializes a new instance of the <see cref="SerialPortAdapter"/> class.</summary>
		public SerialPortAdapter(SerialPort port, String networkId)
			: this(networkId)
		{
			m_Port = port;
			// A threshold of 1 makes DataReceived fire as soon as any byte is waiting.
			m_Port.ReceivedBytesThreshold = 1;
			m_Port.ReadTimeout = 3000;
			m_Port.DataReceived += this.port_DataReceived;

			this.networkId = networkId;
		}

		/// <summary>Initializes a new instance of the <see cref="SerialPortAdapter"/> class.</summary>
		private SerialPortAdapter(String networkId)
			: base(networkId, 1024)
		{
			/* nothing to do */
		}

		#endregion //CTOR

		public override int InfiniteTimeout
		{
			get
			{
				// Timeout.Infinite is -1, the value SerialPort accepts for no timeout.
				return Timeout.Infinite;
			}
		}

		/// <summary>Gets or sets a value that specifies the amount of time the <see cref="SerialPortAdapter" /> will wait
		/// to receive data before timing out. The unit of measurement is <strong>milliseconds</strong>.</summary>
		public override int ReadTimeout
		{
			get
			{
				lock (this.portLock)
				{
					return this.m_Port.ReadTimeout;
				}
			}

			set
			{
				// The value is stored even when no port is attached, and it is forwarded to the
				// port only when one exists.
				readTimeout = value;

				if (null != this.m_Port)
				{
					lock (this.portLock)
					{
						this.m_Port.ReadTimeout = value;
					}
				}
			}
		}

		/// <summary>Gets or sets a value that specifies the amount of time the <see cref="SerialPortAdapter" /> will wait
		/// to send data before timing out. The unit of measurement is <strong>milliseconds</strong>.</summary>
		public override int WriteTimeout
		{
			get
			{
				lock (this.portLock)
				{
					return this.m_Port.WriteTimeout;
				}
			}

			set
			{
				writeTimeout = value;

				if (null != this.m_Port)
				{
					lock (this.portLock)
					{
						this.m_Port.WriteTimeout = value;
					}
				}
			}
		}

		/// <summary>Writes the specified buffer to the serial port</summary>
		/// <param name="buffer">Buffer to send</param>
		/// <param name="offset">Data will be read out from this position</param>
		/// <param name="count">Defines the Data length starting with the offset</param>
		public override void Write(byte[] buffer, int offset, int count)
		{
			bool doClose = true;
			lock (this.portLock)
			{
				if (PowerManagement.AdvancedLogging && logger.IsDebugEnabled)
				{
					logger.Debug("Network: Write: " + Protocols.Modbus.Util.Helper.ToHexaDecimal(buffer, offset, count, ' '));
				}

				if (!this.m_Port.IsOpen)
				{
					// At most two open attempts are made: the first UnauthorizedAccessException
					// waits one second and retries, and the second one is thrown as an
					// IOException.
					int openTryCount = 0;
					bool doOpenTry = true;
					while (doOpenTry)
					{
						try
						{
							openTryCount++;
							this.m_Port.Open();
							// Stops the garbage collector from running the base stream's finalizer
							// while the adapter holds the port open; the finalizer is
							// re-registered just before every Close.
							GC.SuppressFinalize(this.m_Port.BaseStream);
							doOpenTry = false;
						}
						catch (UnauthorizedAccessException ex)
						{
							if (openTryCount > 1)
							{
								if (logger.IsDebugEnabled)
								{
									logger.Debug("Network: UnauthorizedAccessException at Open() call.");
								}

								throw new IOException("Serial port not accessible. Maybe port is occupied by an other application.", ex);
							}

							if (logger.IsDebugEnabled)
							{
								logger.Debug("Network: UnauthorizedAccessException at Open() call: Maybe port not yet ready. Wait and retry.");
							}
							Thread.Sleep(1000);
						}
						catch (ArgumentException e)
						{
							if (logger.IsInfoEnabled)
							{
								logger.Debug("Argument Exception for Argument " + e.ParamName, e);
							}
							throw new IOException("Port not accessible because of bad argument.", e);
						}
					}
				}
			}

			try
			{
				// The send runs outside portLock, so the event thread can read replies while a
				// write is in progress.
				this.m_Port.Write(buffer, offset, count);
				// Only a completed write clears doClose; every exception path closes the port in
				// the finally block.
				doClose = false;
			}
			catch (IOException ex)
			{
				// Waits five seconds before rethrowing, which delays the caller's next attempt.
				Thread.Sleep(5000);
				throw ex;
			}
			catch (TimeoutException ex)
			{
				if (logger.IsWarnEnabled)
				{
					var sb = new System.Text.StringBuilder("Network: TimeoutException at Write() call: ");
					if (!this.m_Port.IsOpen)
					{
						sb.Append(" SerialPort is closed. ");
					}

					logger.Warn(sb.ToString(), ex);
				}

				throw;
			}
			catch (InvalidOperationException ex)
			{
				var sb = new System.Text.StringBuilder("Network: InvalidOperationException at Write() call: ");
				if (!this.m_Port.IsOpen)
				{
					sb.Append("SerialPort is closed and has to be opened first. ");
				}

				logger.Error(sb.ToString(), ex);
				throw;
			}
			finally
			{
				if (doClose && this.m_Port.IsOpen)
				{
					lock (this.portLock)
					{
						GC.ReRegisterForFinalize(this.m_Port.BaseStream);
						try
						{
							this.m_Port.Close();
						}
						catch (Exception ex)
						{
							logger.ErrorFormat("Unable to close port, exception: {0}", ex.ToString());
						}
					}
				}
			}
		}
		/// <summary>Closes and disposes the used serial port. This code added to correctly implement the disposable pattern.</summary>
		protected override void Dispose(bool disposing)
		{
			if (!disposed)
			{
				
				try
				{
					lock (this.portLock) {
						if (disposing && this.m_Port != null)
						{
							var port = this.m_Port;
							// Close runs on a background thread and Dispose waits for it at most
							// 100 ms, so a hanging Close cannot block disposal. The port is
							// captured in a local because m_Port is set to null right after.
							Thread thread = new Thread(() => {

								port.DataReceived -= this.port_DataReceived;
								port.Close();
								port.Dispose();
							}) {
								Name = "PortClosing",
								IsBackground = true
							};
							thread.Start();
							thread.Join(100);
						}
						this.m_Port = null;
					}

					disposed = true;
				}
				catch (Exception ex)
				{
					logger.ErrorFormat("Unknown Exception at Disposing Serial Port: {0}", ex.ToString());
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
		}

		#region Private methods

		private void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			// A cheap check without the lock. m_Port is checked again under the lock, because
			// Dispose may set it to null in between.
			var port = this.m_Port;
			if (port == null || !port.IsOpen)
			{
				return;
			}
			lock (this.portLock)
			{
				if (m_Port == null)
				{
					logger.ErrorFormat("Port is already closed: {0}", e.EventType.ToString());
					return;
				}

				int count = this.m_Port.BytesToRead;
				if (count > 0)
				{
					// Reading happens while portLock is held, so Write cannot open or close the
					// port during a read.
					ReadFromSerialPort(count);
				}
			}
		}
		
		private void ReadFromSerialPort(int count)
		{
			
			int bytesRead = 0;
			bool doClose = true;
			try
			{
				if (null == this.m_Port) {
					return;
				}
				byte[] buffer;
				if(NumberOfRegisters > 0) {
					// The buffer holds at least 253 bytes, and more when the expected reply is larger.
					buffer = new byte[Math.Max(MaxPduFrameSize, 3 + NumberOfRegisters * 2 + 2)];
					int size = 0;
					int retries = 0;
					// Expected reply length is address, function code and byte count (3), two
					// bytes per register, and a 2-byte CRC. For example, 10 registers give 3 + 20
					// + 2 = 25 bytes, which fits the 253-byte buffer, while 200 registers need
					// 405.
					int expectedSize = 3 + NumberOfRegisters * 2 + 2;
					bool isErrorFrame = false;

					// Each pass drains the waiting bytes and then sleeps 100 ms if the reply is
					// short. With 30 passes, a partial reply is given about three seconds before
					// whatever has arrived is passed on.
					while(size < expectedSize && retries < 30 && !isErrorFrame) {
						while(this.m_Port.BytesToRead != 0 && size < expectedSize) {
							int receivedValue = this.m_Port.ReadByte();
							buffer[size] = (byte)receivedValue;
							size++;
						}

						retries++;
						if(size < expectedSize) {
							Thread.Sleep(100);
						}
						//Error Frame is received
						if(size >= 5 && buffer[1] == 0x83) {
							isErrorFrame = true;
						}
					}
					this.FillBuffer(buffer, 0, size);
					bytesRead = size;
				}
				else
				{

					// Without an expected register count, only the bytes reported by the event are
					// read.
					buffer = new byte[count];
					bytesRead = this.m_Port.Read(buffer, 0, count);
					this.FillBuffer(buffer, 0, bytesRead);
				}
				if (PowerManagement.AdvancedLogging && logger.IsDebugEnabled)
				{
					var sb = new System.Text.StringBuilder("Network: ReadFromSerialPort: read ");
					sb.Append(bytesRead);
					sb.Append(" bytes: ");
					sb.Append(Protocols.Modbus.Util.Helper.ToHexaDecimal(buffer, 0, bytesRead, ' '));
					logger.Debug(sb.ToString());
				}
				doClose = false;
			}
			catch (IOException ex)
			{
				// Read errors are logged but not rethrown, because this runs on the event thread.
				// The finally block then closes the port.
				logger.Error("Network: IOException at Read() call: ", ex);
			}
			catch (InvalidOperationException ex)
			{
				var sb = new System.Text.StringBuilder("Network: InvalidOperationException at Read() call: ");
				if (!this.m_Port.IsOpen)
				{
					sb.Append("SerialPort is closed and has to be opened first. ");
				}

				logger.Error(sb.ToString(), ex);
				
			}
			finally
			{
				if (doClose && null != this.m_Port && this.m_Port.IsOpen)
				{
					GC.ReRegisterForFinalize(this.m_Port.BaseStream);
					try
					{
						this.m_Port.Close();
					}
					catch (Exception ex)
					{
						logger.ErrorFormat("Unable to close port, exception: {0}", ex.ToString());
					}
				}
			}
		}

		#endregion //Private methods
	}
}
