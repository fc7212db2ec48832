/*
 * Wraps a TCP socket as a WriteThroughStream in which a background thread owns connecting and
 * receiving. Each Write signals m_ConnectRequest and waits up to ComTimeout for
 * m_ConnectConfirmed. On that signal the read thread creates or reuses the socket, connects and
 * sets the confirmation, then loops on BeginReceive and EndReceive, handing each chunk to
 * FillBuffer. When a receive waits longer than ComTimeout or the connection ends, the thread drops
 * the socket and clears the confirmation, so the next Write starts a new connect. m_SocketLock
 * serializes socket use across Write, the read thread and the timeout setters.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.Text;

using log4net;

using Siemens.Automation.PMC.Protocols.Modbus.Util;

namespace Siemens.Automation.PMC.Protocols.Modbus.Tcp
{
	/// <summary>
	/// Summary description for TcpClientAdapter.
	/// </summary>
	public class TcpClientAdapter : WriteThroughStream
	{
		// flag to detect redundant calls
		private volatile bool m_Disposed = false;

		/// <summary>
		/// Shared by all instances and copied once when each read thread starts, so a change made
		/// after a thread has started does not reach it. A value of 0 means a blocking Connect with
		/// no time limit.
		/// </summary>
		private static int m_ConnectTimeout;

		readonly IPEndPoint m_EndPoint;

		Socket m_Socket;

		Thread m_ReadThread;

		/// <summary>
		/// Cleared by Dispose; both read loops test it, so the thread ends at its next check.
		/// </summary>
		bool m_DoRead;
		byte[] m_ReceiveBuffer;
		readonly object m_SocketLock = new object();

		/// <summary>
		/// Diagnostic counts of Send calls, BeginReceive calls and completed receive waits; the
		/// code shown only increments them.
		/// </summary>
		private long mSendCounter;
		private long mReceiveCounter;
		private long mCounter;

		/// <summary>
		/// Auto-reset, so each signal releases one connect attempt. A signal given while the thread
		/// is receiving stays pending, so after a disconnect the thread may connect again without
		/// waiting for a new Write.
		/// </summary>
		readonly AutoResetEvent m_ConnectRequest = new AutoResetEvent(false);
		/// <summary>
		/// Manual-reset, so once set it lets every following Write pass at once until the read
		/// thread resets it on disconnect.
		/// </summary>
		readonly ManualResetEvent m_ConnectConfirmed = new ManualResetEvent(false);

		public System.Net.IPAddress IpAddress => m_EndPoint.Address;

		public int ComTimeout { get; set; }

		public ushort IpPort
		{
			get { return (ushort)m_EndPoint.Port; }
		}

		public TcpClientAdapter(IPEndPoint endPoint, string networkId) : this(endPoint, networkId, 40000)
		{
		}

		protected TcpClientAdapter(IPEndPoint endPoint, string networkId, int readBufferLength)
			: base(networkId, readBufferLength)
		{
			// The receive buffer is half the base stream's read buffer: 20000 bytes with the
			// default 40000.
			m_ReceiveBuffer = new byte[readBufferLength / 2];

			this.m_EndPoint = endPoint;
			m_DoRead = true;
			// The thread starts here but makes no connection until the first Write signals a
			// connect request.
			m_ReadThread = new Thread(this.ReadProcessing)
			{
				Name = "TcpClientAdapter::" + networkId,
				IsBackground = true
			};
			m_ReadThread.Start();
		}

		public override int InfiniteTimeout
		{
			get { return -1; }
		}

		public override int ReadTimeout
		{
			get { return this.readTimeout; }
			set
			{
				this.readTimeout = value;
				// A socket that is created later picks up this value when it is created.
				Socket socket = m_Socket;
				if (socket != null)
				{
					try { socket.ReceiveTimeout = value; }
					catch (ObjectDisposedException) { }
				}
			}
		}

		public override int WriteTimeout
		{
			get { return this.writeTimeout; }
			set
			{
				this.writeTimeout = value;
				Socket socket = m_Socket;
				if (socket != null)
				{
					try { socket.SendTimeout = value; }
					catch (ObjectDisposedException) { }
				}
			}
		}
		public static void SetConnectionTimeout(int milisec)
		{
			m_ConnectTimeout = milisec;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (PowerManagement.AdvancedLogging)
			{
				if (logger.IsDebugEnabled)
				{
					logger.Debug(("Network: Write: " + Helper.ToHexaDecimal(buffer, offset, count, ' ')));
				}
			}

			// Signals a connect request and waits up to ComTimeout ms for confirmation; an already
			// confirmed connection passes at once. With ComTimeout at 0, the wait only checks the
			// current state.
			if (!WaitHandle.SignalAndWait(m_ConnectRequest, m_ConnectConfirmed, ComTimeout, false))
			{
				if (logger.IsDebugEnabled)
				{
					logger.Debug("Network: Write: connect request not confirmed in time. WriteTimeout: " + this.ComTimeout + "ms.");
				}
				throw new IOException();
			}

			try
			{
				int bytesSend = 0;
				// Send may transmit fewer bytes than asked, so the loop advances the offset by the
				// count actually sent.
				while (bytesSend < count)
				{
					SocketError error;
					lock (m_SocketLock)
					{
						if (m_Socket != null)
						{
							// Holding the lock keeps the read thread from replacing or dropping
							// the socket during the call.
							bytesSend += m_Socket.Send(buffer, offset + bytesSend, count - bytesSend, SocketFlags.None, out error);
							mSendCounter++;
						}
						else
						{
							throw new IOException("Write failed because the socket is closed.");
						}
					}
					switch (error)
					{
						case SocketError.Success:
							break;
						case SocketError.WouldBlock:
							// should try again after calling select() ...
							break;
						// A send timeout surfaces as TimeoutException, while other socket errors
						// become IOException.
						case SocketError.TimedOut:
							if (logger.IsDebugEnabled)
							{
								logger.Debug("Network: Write: connect request not confirmed in time. WriteTimeout: " + this.WriteTimeout + "ms.");
							}
							throw new TimeoutException();
						default:
							StringBuilder errorMessage = new StringBuilder("Write failed because of SocketError: ");
							errorMessage.Append(Enum.GetName(typeof(SocketError), error));
							if (logger.IsDebugEnabled)
							{
								logger.Debug(errorMessage.ToString());
							}
							throw new IOException(errorMessage.ToString());
					}
				}
			}
			catch (SocketException exc)
			{
				// Socket and disposal exceptions are wrapped as IOException, keeping the original
				// as the inner exception.
				logger.Error("Network: Write: SocketException: ", exc);
				throw new IOException("Write failed because of SocketException.", exc);
			}
			catch (ObjectDisposedException exc)
			{
				logger.Error("Network: Write: ObjectDisposedException: ", exc);
				throw new IOException("Write failed because the socket is no more available.", exc);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Once a Dispose call completes without a SocketException, later calls do nothing.
			// base.Dispose runs in the finally block even if closing the socket throws.
			if (!m_Disposed)
			{
				try
				{
					if (disposing)
					{
						// Cleared first so the read loops stop instead of reconnecting. A thread
						// blocked waiting for a connect request is not woken by this; the 100 ms
						// Join followed by Abort covers that case.
						m_DoRead = false;
						// The read thread may drop the socket meanwhile (a read that timed out), so it is taken once.
						Socket socket = m_Socket;
						if (socket != null)
						{
							if(socket.Connected)
								socket.Shutdown(SocketShutdown.Both);
							socket.Close();
							m_Socket = null;
						}
						// Sets waitOnRead, releasing anything waiting on it after disposal.
						waitOnRead.Set();
						if (m_ReadThread != null && !m_ReadThread.Join(100))
						{
							m_ReadThread.Abort();
						}
					}

					m_ReadThread = null;
					m_Socket = null;

					m_Disposed = true;
				}
				catch (SocketException ex)
				{
					logger.Warn("Network: ReadProcessing: SocketException: ", ex);
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
		}

		private void ReadProcessing()
		{
			int iTimeoutMilisec = m_ConnectTimeout;
			if (logger.IsDebugEnabled)
			{
				logger.Debug("Network: ReadProcessing: Started.");
			}
			for (/* nothing */; m_DoRead; /* nothing */)
			{
				// Blocks until a Write signals; this wait consumes the auto-reset signal.
				WaitHandle.WaitAll(new WaitHandle[] { m_ConnectRequest });
				bool isConnected;
				lock (m_SocketLock)
				{
					// A socket left over from a failed connect attempt is reused; a new one takes
					// the current ReadTimeout and WriteTimeout.
					if (m_Socket == null)
					{
						m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
						m_Socket.ReceiveTimeout = this.readTimeout;
						m_Socket.SendTimeout = this.writeTimeout;
						if (logger.IsDebugEnabled)
						{
							logger.Debug("Network: ReadProcessing: new socket created.");
						}
					}
					m_Socket.Blocking = true;
					try
					{
						if (iTimeoutMilisec == 0)
						{
							m_Socket.Connect(m_EndPoint);
						}
						else
						{
							IAsyncResult result = m_Socket.BeginConnect(m_EndPoint, null, null);

							// On a connect timeout the loop goes back to waiting for a connect
							// request without setting the confirmation, so the waiting Write gets
							// none.
							bool success = result.AsyncWaitHandle.WaitOne(iTimeoutMilisec, true);

							if (!success)
							{
								logger.Warn("Network: ReadProcessing: Cannot connect to : " + m_EndPoint.Address);
								continue;
							}
						}
					}
					catch (SocketException socketExc)
					{
						// Connect failures are logged, and the next attempt happens only after
						// another connect request.
						logger.Warn("Network: ReadProcessing: SocketException: ", socketExc);
						continue;
					}
					catch (ObjectDisposedException objExc)
					{
						logger.Error("Network: ReadProcessing: ObjectDisposedException: ", objExc);
						continue;
					}
					catch (System.Security.SecurityException secExc)
					{
						logger.Error("Network: ReadProcessing: SecurityException: ", secExc);
						continue;
					}
					catch (InvalidOperationException invalidExc)
					{
						logger.Error("Network: ReadProcessing: InvalidOperationException: ", invalidExc);
						continue;
					}
					// The confirmation is set while still holding the lock, only after a
					// successful connect.
					isConnected = true;
					m_ConnectConfirmed.Set();
					if (logger.IsDebugEnabled)
					{
						logger.Debug("Network: ReadProcessing: connected.");
					}
				}
				IAsyncResult reader = null;
				for (/* nothing */; m_DoRead && isConnected; /* nothing */)
				{
					SocketError errorCode;
					try
					{
						lock (m_SocketLock)
						{
							reader = m_Socket.BeginReceive(m_ReceiveBuffer, 0, m_ReceiveBuffer.Length, SocketFlags.None, out errorCode, null, null);
							mReceiveCounter++;
						}
					}
					catch (SocketException excUnhandled)
					{
						if (excUnhandled.ErrorCode != 0)
						{
							if (logger.IsWarnEnabled) logger.Warn("Network: ReadProcessing: Catched SocketException. Stopping thread.", excUnhandled);
							isConnected = false;
						}
						break;
					}
					catch (ObjectDisposedException excUnhandled)
					{
						if (logger.IsWarnEnabled) logger.Warn("Network: ReadProcessing: Catched ObjectDisposedException. Stopping thread.", excUnhandled);
						isConnected = false;
						break;
					}

					if (reader == null)
					{
						isConnected = false;
						break;
					}
					// Waits ComTimeout ms for data. A connection that receives nothing for that
					// long is closed below and reopened on the next Write.
					if (WaitHandle.WaitAll(new[] { reader.AsyncWaitHandle }, this.ComTimeout, false))
					{
						mCounter++;

						// If Dispose runs during the wait, the thread ends here and skips the
						// cleanup after the loops, which Dispose itself performs.
						if (!m_DoRead)
						{
							if (logger.IsDebugEnabled)
							{
								logger.Debug("Network: ReadProcessing: read aborted. End Thread.");
							}
							return;
						}
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("Network: ReadProcessing: Read timed out. Close socket.");

						lock (m_SocketLock)
						{
							// Dispose may have closed and dropped the socket meanwhile.
							Socket socket = m_Socket;
							try { socket?.Disconnect(false); }
							catch (ObjectDisposedException) { }
							m_Socket = null;
						}
						isConnected = false;
						// Resetting both events makes the next Write wait for a fresh connect and
						// discards any connect request left pending.
						m_ConnectConfirmed.Reset();
						m_ConnectRequest.Reset();
						break;
					}

					int actualLength;
					try
					{
						lock (m_SocketLock)
						{
							actualLength = m_Socket.EndReceive(reader, out errorCode);
						}

						// Zero bytes with Success means the peer closed the connection.
						if ((actualLength == 0) && (errorCode == SocketError.Success))
						{
							if (logger.IsDebugEnabled) logger.Debug("Network: ReadProcessing: socket closed.");
							isConnected = false;
							break;
						}
						if ((actualLength == 0) && (errorCode == SocketError.Shutdown))
						{
							if (logger.IsDebugEnabled) logger.Debug("Network: ReadProcessing: Shutdown.");
							isConnected = false;
							break;
						}
					}
					catch (SocketException excReceive)
					{
						if (logger.IsWarnEnabled) logger.Warn("Network: ReadProcessing: Catched SocketException. ", excReceive);
						isConnected = false;
						break;
					}
					catch (ObjectDisposedException excReceive)
					{
						if (logger.IsWarnEnabled) logger.Warn("Network: ReadProcessing: Catched ObjectDisposedException. ", excReceive);
						isConnected = false;
						break;
					}
					catch (Exception excReceive)
					{
						logger.Error("Network: ReadProcessing: Catched Exception. ", excReceive);
						isConnected = false;
						break;
					}

					if (PowerManagement.AdvancedLogging && logger.IsDebugEnabled)
					{
						StringBuilder message = new StringBuilder("Network: ReadProcessing: Read: ");
						message.Append(Helper.ToHexaDecimal(m_ReceiveBuffer, 0, actualLength, ' '));
						logger.Debug(message.ToString());
					}

					// Hands the received bytes to the base WriteThroughStream, from which the
					// request parsers read.
					FillBuffer(m_ReceiveBuffer, 0, actualLength);
				}

				// Leaving the receive loop for any reason blocks further Writes until a reconnect.
				// A socket that is still connected is disconnected and dropped.
				m_ConnectConfirmed.Reset();
				lock (m_SocketLock)
				{
					if (m_Socket != null && m_Socket.Connected)
					{
						m_Socket.Disconnect(false);
						m_Socket = null;
					}
				}
				if (logger.IsDebugEnabled)
				{
					logger.Debug("Network: ReadProcessing: socket closed.");
				}
			}

			// Always do shutdown & close of socket connection.
			lock (m_SocketLock)
			{
				// Reached only after m_DoRead has been cleared.
				if (m_Socket != null)
				{
					try
					{
						m_Socket.Shutdown(SocketShutdown.Both);
						m_Socket.Disconnect(false);
					}
					catch (Exception exc)
					{
						logger.Error("Network: ReadProcessing: catched exception on shutdown/close.", exc);
					}
				}
			}

			if (logger.IsDebugEnabled)
			{
				logger.Debug("Network: ReadProcessing: end thread.");
			}
		}

		/// <summary>
		/// Polls up to 100 ms (100000 microseconds) for writability. A missing or disposed socket
		/// counts as not connected, and a SocketException with code 0 counts as connected.
		/// </summary>
		bool IsSocketConnected()
		{
			bool connected = false;
			try
			{
				lock (m_SocketLock)
				{
					if (m_Socket == null) return false;

					connected = m_Socket.Poll(100000, SelectMode.SelectWrite);
				}
			}
			catch (SocketException socketExc)
			{
				// code 0 = With a nonblocking socket, no data was available to be read.
				if (socketExc.ErrorCode == 0)
				{
					connected = true;
				}
			}
			catch (ObjectDisposedException) { }
			return connected;
		}
	}
}
