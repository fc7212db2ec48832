/*
 * Provides a Modbus TCP byte stream whose connection is opened lazily by a background thread. Each
 * Write signals connectRequest and blocks on connectConfirmed. The read thread waits on
 * connectRequest, then creates and connects the socket, sets connectConfirmed and loops on
 * asynchronous receives, handing each received chunk to the base class through FillBuffer. When
 * the peer closes, a receive fails or a wait times out, the thread closes the socket, clears
 * connectConfirmed, raises a Disconnected event and waits for the next request. Write, the timeout
 * setters, IsConnected and the read thread all share the socket field, so every access to it is
 * serialized by socketLock.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp
{
  public class TcpClientAdapter : WriteThroughStream
  {
    #region Private fields

    private bool disposed;
    private readonly IPEndPoint endPoint;
    /// <summary>
    /// Guards the socket field and every call on it, because the read thread replaces or nulls the
    /// socket while writers and timeout setters use it.
    /// </summary>
    private readonly object socketLock = new object();
    private Socket socket;

    private Thread readThread;
    private bool doRead;
    /// <summary>
    /// Auto-reset: every Write sets it, but the read thread consumes it only while waiting to
    /// connect. A request set during a live connection therefore stays pending and makes the thread
    /// reconnect at once after a disconnect, unless the receive-timeout path has reset it.
    /// </summary>
    private readonly AutoResetEvent connectRequest = new AutoResetEvent(false);
    /// <summary>
    /// Manual-reset: it stays set for the whole connection, so writes after the first pass through
    /// SignalAndWait without blocking. It is reset whenever the connection ends.
    /// </summary>
    private readonly ManualResetEvent connectConfirmed = new ManualResetEvent(false);
    private readonly byte[] receiveBuffer;
    #endregion Private fields

    #region Properties

    /// <summary>
    /// Get the IP-Address
    /// </summary>
    public IPAddress IpAddress { get { return this.endPoint.Address; } }
    
    /// <summary>
    /// Get the IP port
    /// </summary>
    public UInt16 IpPort { get { return (UInt16)this.endPoint.Port; } }

    #endregion

    #region Constructors

    /// <summary>
    /// Uses the default read buffer length of 512.
    /// </summary>
    public TcpClientAdapter(IPEndPoint endPoint, string networkId) :
      this(endPoint, networkId, 512)
    { }

    /// <summary>
    /// Initializes a new instance of the  <see cref="TcpClientAdapter"/> 
    /// class with the specified IP-EndPoint and network identifier.
    /// </summary>
    /// <param name="endPoint">ip end point</param>
    /// <param name="networkId">the network identifier for creating unqiue thread names</param>
    /// <param name="readBufferLength">size of the internal read buffer</param>
    protected TcpClientAdapter(IPEndPoint endPoint, string networkId, int readBufferLength)
      : base(networkId, readBufferLength)
    {
      // The receive chunk is half the base read buffer length, so the default of 512 gives at most
      // 256 bytes per receive.
      this.receiveBuffer = new byte[readBufferLength / 2];

      this.endPoint = endPoint;

      // The read thread starts here but blocks until the first Write sets connectRequest. Its name
      // carries networkId so that threads of different networks can be told apart.
      doRead = true;

      readThread = new Thread(ReadProcessing) { Name = "TcpClientAdapter::" + networkId };
      readThread.Start();
    }

    #endregion constructors

    #region Members

    public override bool IsConnected
    {
      // Reports the result of a 100 ms write-readiness poll, not merely whether a socket object
      // exists.
      get { return IsSocketConnected(); }
    }

    public override int InfiniteTimeout
    {
      // Timeout.Infinite is -1, the value that the timeout checks in Write and ReadProcessing
      // compare against.
      get { return Timeout.Infinite; }
    }

    public override int ReadTimeout
    {
      get { return readTimeout; }

      set
      {
        // The value is stored first so that a socket created later by the read thread picks it up.
        // A live socket is updated under the lock, and a socket disposed concurrently is ignored.
        readTimeout = value;
        lock (socketLock)
        {
          if (socket != null)
          {
            try
            {
              socket.ReceiveTimeout = value;
            }
            catch (ObjectDisposedException)
            { /* We don't have to care about it */ }
          }
        }
      }
    }

    public override int WriteTimeout
    {
      get { return writeTimeout; }

      set
      {
        // Same pattern as ReadTimeout: the value is stored for future sockets and applied to the
        // current one if present.
        writeTimeout = value;
        lock (socketLock)
        {
          if (socket != null)
          {
            try
            {
              socket.SendTimeout = value;
            }
            catch (ObjectDisposedException)
            { /* We don't have to care about it */ }
          }
        }
      }
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
      if (logger.IsDebugEnabled)
      {
        logger.Debug("Write: " + Helper.ToHexaDecimal(buffer, offset, count, ' '));
      }

      int timeOutValue;
      if (writeTimeout == InfiniteTimeout)
      {
        timeOutValue = -1;
      }
      else
      {
        timeOutValue = writeTimeout;
      }

      // Signals the read thread to connect and waits for confirmation; once connected this returns
      // at once. If no confirmation arrives within the write timeout, for example because Connect
      // failed and the thread went back to waiting, the write fails with IOException.
      if (!WaitHandle.SignalAndWait(connectRequest, connectConfirmed, timeOutValue, false))
      {
        if (logger.IsDebugEnabled)
        {
          logger.Debug("Write: connect request not confirmed in time. WriteTimeout: " + WriteTimeout + "ms.");
        }
        throw new IOException();
      }

      try
      {
        int sentBytes = 0;

        // Send may transfer only part of the data, so the offset advances by sentBytes until all
        // count bytes are out. For example, count 12 with a first send of 8 resends the last 4.
        while (sentBytes < count)
        {
          SocketError errorCode;
          lock (socketLock)
          {
            // The read thread can null the socket between the handshake and this point, and that
            // ends the write with IOException.
            if (socket != null)
            {
              sentBytes += socket.Send(buffer, offset + sentBytes, count - sentBytes,
                                      SocketFlags.None, out errorCode);
            }
            else
            {
              throw new IOException("Write failed because the socket is closed.");
            }
          }
          switch (errorCode)
          {
            case SocketError.Success:
              break;

            // The loop simply retries the remaining bytes.
            case SocketError.WouldBlock:
              // occured after disconnecting the cable
              // Socket.Select was not capable of distingueshing between
              // this and a disabled dialog connection
              // and thus there was given back a wrong 'connected' status
              break;

            case SocketError.TimedOut:
              if (logger.IsDebugEnabled)
              {
                logger.Debug("Write: connect request not confirmed in time. WriteTimeout: " + WriteTimeout + "ms.");
              }
              // A send timeout surfaces as TimeoutException, kept apart from the IOException used
              // for other socket errors.
              throw new TimeoutException();

            default:
              StringBuilder sb = new StringBuilder("Write failed because of SocketError: ");
              sb.Append(Enum.GetName(typeof(SocketError), errorCode));
              if (logger.IsDebugEnabled)
              {
                logger.Debug(sb.ToString());
              }
              throw new IOException(sb.ToString());
          }
          if (logger.IsDebugEnabled)
          {
            logger.Debug("Write: ...done.");
          }
        }
      }
      catch (SocketException e)
      {
        logger.Error("Write: SocketException: ", e);
        // Socket and disposal exceptions are rewrapped so that callers only see IOException here.
        throw new IOException("Write failed because of SocketException.", e);
      }
      catch (ObjectDisposedException e)
      {
        logger.Error("Write: ObjectDisposedException: ", e);
        throw new IOException("Write failed because the socket is no more available.", e);
      }
    }

    public override event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChangedEvent;

    #endregion

    #region Protected functions

    protected override void Dispose(bool disposing)
    {
      if (!disposed)
      {
        try
        {
          if (disposing)
          {
            // Stops the read loop, closes the socket so a pending receive completes, and sets the
            // base class's waitOnRead handle. The read thread then gets 100 ms to exit before it
            // is aborted. A thread idle in its wait on connectRequest is not woken here, so it
            // ends through Abort.
            doRead = false;
            if (socket != null)
            {
              socket.Close();
            }
            waitOnRead.Set();
            if (readThread != null)
            {
              if (!readThread.Join(100))
              {
                readThread.Abort();
              }
            }
          }
          // The fields are cleared and disposed is set even when disposing is false. base.Dispose
          // runs in every case through finally.
          readThread = null;
          socket = null;

          disposed = true;
        }
        finally
        {
          base.Dispose(disposing);
        }
      }
    }

    #endregion

    #region Private functions

    private void ReadProcessing()
    {
      if (logger.IsDebugEnabled)
      {
        logger.Debug("ReadProcessing: Started.");
      }

      while (doRead)
      {
        // Blocks until a Write requests a connection; this is the only place connectRequest is
        // consumed.
        WaitHandle.WaitAll(new WaitHandle[] { connectRequest });

        lock (socketLock)
        {
          // A socket is created only when none exists, and it takes the stored timeouts. Blocking
          // is forced to true for the synchronous Connect.
          if (socket == null)
          {
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.ReceiveTimeout = readTimeout;
            socket.SendTimeout = writeTimeout;

            if (logger.IsDebugEnabled)
            {
              logger.Debug("ReadProcessing: new socket created.");
            }
          }
          socket.Blocking = true;

          try
          {
            // On any caught connect failure the thread logs the error and goes back to waiting for
            // the next request, leaving connectConfirmed unset.
            socket.Connect(endPoint);
          }
          catch (SocketException e)
          {
            logger.Error("ReadProcessing: SocketException: ", e);
            continue;
          }
          catch (ObjectDisposedException e)
          {
            logger.Error("ReadProcessing: ObjectDisposedException: ", e);
            continue;
          }
          catch (System.Security.SecurityException e)
          {
            logger.Error("ReadProcessing: SecurityException: ", e);
            continue;
          }
          catch (InvalidOperationException e)
          {
            logger.Error("ReadProcessing: InvalidOperationException: ", e);
            continue;
          }
        }

        // Pauses 100 ms after connecting, before confirming to the waiting writer and raising
        // Connected.
        Thread.Sleep(100);

        bool connected = true;
        connectConfirmed.Set();

        if (logger.IsDebugEnabled)
        {
          logger.Debug("ReadProcessing: connected.");
        }

        OnConnectionStateChangedEvent(CommunicationStateEnum.Connected);

        while (doRead && connected)
        {
          IAsyncResult readResult = null;

          SocketError errorCode;
          try
          {
            if (logger.IsDebugEnabled)
            {
              logger.Debug("ReadProcessing: BeginReceive...");
            }
            lock (socketLock)
            {
              // Each iteration starts one asynchronous receive into receiveBuffer and waits on its
              // handle, so at most one receive is pending at a time.
              readResult = socket.BeginReceive(receiveBuffer, 0, receiveBuffer.Length,
                                               SocketFlags.None, out errorCode,
                                               null, null);
            }

            if (logger.IsDebugEnabled)
            {
              StringBuilder s = new StringBuilder("ReadProcessing: BeginReceive... returned. Errorcode: ");
              s.Append(Enum.GetName(typeof(SocketError), errorCode));
              logger.Debug(s.ToString());
            }
          }
          catch (SocketException e)
          {
            // A SocketException reporting Success is not handled here, but readResult then stays
            // null and the check below ends the connection.
            if (e.ErrorCode != (int)SocketError.Success)
            {
              if (logger.IsWarnEnabled)
              {
                logger.Warn("ReadProcessing: Catched SocketException. Stopping thread.", e);
              }
              connected = false;
              continue;
            }
          }
          catch (ObjectDisposedException e)
          {
            //Can occur within main dialog wait, while connection is open and dialog not yet closed
            if (logger.IsWarnEnabled)
            {
              logger.Warn("ReadProcessing: Catched ObjectDisposedException. Stopping thread.", e);
            }
            connected = false;
            continue;
          }
          if (readResult == null)
          {
            connected = false;
            continue;
          }

          if (logger.IsDebugEnabled)
          {
            logger.Debug("ReadProcessing: Wait...");
          }

          // Waits 5 s longer than the read timeout, so a readTimeout of 1000 gives 6000 ms. An
          // infinite read timeout waits without limit.
          if (WaitHandle.WaitAll(new WaitHandle[] { readResult.AsyncWaitHandle },
                                 readTimeout == InfiniteTimeout ? Timeout.Infinite : readTimeout + 5000, false))
          {
            if (logger.IsDebugEnabled)
            {
              logger.Debug("ReadProcessing: Wait... returned.");
            }

            // Dispose clears doRead and closes the socket, which completes the receive. The thread
            // then returns directly, skipping the disconnect handling and the final Disconnected
            // event below.
            if (!doRead)
            {
              if (logger.IsDebugEnabled)
              {
                logger.Debug("ReadProcessing: read aborted. End Thread.");
              }
              return;
            }
          }
          else
          {
            if (logger.IsDebugEnabled)
            {
              logger.Debug("ReadProcessing: Wait... timed out. Close socket.");
            }
            // On timeout the socket is discarded and both handshake events are reset, so the next
            // Write must request and wait for a fresh connection.
            lock (socketLock)
            {
              socket.Close();
              socket = null;
            }
            connected = false;
            connectConfirmed.Reset();
            connectRequest.Reset();
            continue;
          }

          // read value
          int readBytes;
          try
          {
            lock (socketLock)
            {
              readBytes = socket.EndReceive(readResult, out errorCode);
            }

            if (logger.IsDebugEnabled)
            {
              var s = new StringBuilder("ReadProcessing: read ");
              s.Append(readBytes);
              s.Append(" bytes.");
              logger.Debug(s.ToString());
            }

            if ((readBytes == 0) && (errorCode == SocketError.Success))
            {
              // zero bytes have been received
              // this happens when the remote side has closed the socket. 
              if (logger.IsDebugEnabled)
              {
                logger.Debug("ReadProcessing: socket closed.");
              }
              connected = false;
              continue;
            }

            if ((readBytes == 0) && (errorCode == SocketError.Shutdown))
            {
              // zero bytes have been received
              // this happens when the remote side has closed the socket. 
              if (logger.IsDebugEnabled)
              {
                logger.Debug("ReadProcessing: Shutdown.");
              }
              connected = false;
              continue;
            }
          }
          catch (SocketException e)
          {
            if (logger.IsWarnEnabled)
            {
              logger.Warn("ReadProcessing: Catched SocketException. ", e);
            }
            connected = false;
            continue;
          }
          catch (ObjectDisposedException e)
          {
            if (logger.IsWarnEnabled)
            {
              logger.Warn("ReadProcessing: Catched ObjectDisposedException. ", e);
            }
            connected = false;
            continue;
          }
          catch (Exception e)
          {
            logger.Error("ReadProcessing: Catched Exception. ", e);
            connected = false;
            continue;
          }

          if (logger.IsDebugEnabled)
          {
            var s = new StringBuilder("ReadProcessing: read:");
            s.Append(Helper.ToHexaDecimal(receiveBuffer, 0, readBytes, ' '));
            logger.Debug(s.ToString());
          }

          // Passes only the readBytes actually received to the base class buffer.
          FillBuffer(receiveBuffer, 0, readBytes);
        }

        // Clearing connectConfirmed first makes new Writes block until the next connect. The
        // socket is then closed and nulled so that the next request builds a new one.
        connectConfirmed.Reset();
        lock (socketLock)
        {
          if (socket != null)
          {
            socket.Close();
            socket = null;
          }
        }
        if (logger.IsDebugEnabled)
        {
          logger.Debug("ReadProcessing: socket closed.");
        }

        OnConnectionStateChangedEvent(CommunicationStateEnum.Disconnected);
      }

      // Reached once doRead is false at the top of the loop. It raises Disconnected again and
      // shuts down any remaining socket, logging failures instead of throwing them.
      OnConnectionStateChangedEvent(CommunicationStateEnum.Disconnected);
      lock (socketLock)
      {
        if (socket != null)
        {
          try
          {
            socket.Shutdown(SocketShutdown.Both);
            socket.Close();
          }
          catch (Exception e)
          {
            logger.Error("ReadProcessing: catched exception on shutdown/close.", e);
          }
        }
      }
      if (logger.IsDebugEnabled)
      {
        logger.Debug("ReadProcessing: end thread.");
      }
    }

    private bool IsSocketConnected()
    {
      bool connectionCheck = false;

      try
      {
        lock (socketLock)
        {
          if (socket == null) return false;
          // Poll waits up to 100000 microseconds (100 ms) for the socket to become writable.
          connectionCheck = socket.Poll(100000, SelectMode.SelectWrite);
        }
      }
      catch (SocketException sockEx)
      {
        // A disposed socket leaves the result false and counts as not connected.
        if (sockEx.ErrorCode == 0) // No error occured, socket connected
        {
          connectionCheck = true;
        }
      }
      catch (ObjectDisposedException) { }

      return connectionCheck;
    }

    protected void OnConnectionStateChangedEvent(CommunicationStateEnum communicationState)
    {
      if (ConnectionStateChangedEvent != null)
      {
        // The Boolean argument is true only for the Connected state.
        ConnectionStateChangedEvent(this, new ConnectionStateChangedEventArgs(communicationState == CommunicationStateEnum.Connected, communicationState));
      }
    }

    #endregion
  }
}
