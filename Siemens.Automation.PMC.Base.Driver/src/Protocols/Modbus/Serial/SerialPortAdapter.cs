using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.IO.Ports;

using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial {
  /// <summary>
  /// Encapsulates System.IO.Ports.SerialPort by deriving from System.IO.Stream class.
  /// </summary>
  [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
  public class SerialPortAdapter : WriteThroughStream {

    /// <summary>
    /// Indicating whether this instance was already disposed.
    /// </summary>
    private bool disposed = false;

    /// <summary>
    /// object reference to lock the serial port instance.
    /// </summary>
    private object portLock = new object();

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="networkId">A network identifier that is used to identify the serial port instance.</param>
    public SerialPortAdapter(string networkId)
      : base(networkId, 1024)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="port"></param>
    /// <param name="networkId"></param>
    public SerialPortAdapter(SerialPort port, string networkId)
      : this(networkId)
    {
      // This constructor attaches the port directly rather than through the Port setter, so no
      // earlier port is disposed here.
      this.port = port;
      // A threshold of 1 makes DataReceived fire as soon as a single byte is buffered, so partial
      // frames reach FillBuffer without waiting for more bytes.
      this.port.ReceivedBytesThreshold = 1;
      this.port.DataReceived += new SerialDataReceivedEventHandler(port_DataReceived);
      this.port.ErrorReceived += new SerialErrorReceivedEventHandler(port_ErrorReceived);
      this.port.Disposed += new EventHandler(port_Disposed);
      this.networkId = networkId;
    }

    /// <summary>
    /// The SerialPort instance.
    /// </summary>
    private SerialPort port;

    /// <summary>
    /// The SerialPort, that is wrapped by this adapter.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
    public SerialPort Port
    {
      get
      {
        lock (portLock)
        {
          return port;
        }
      }
      set
      {
        lock (portLock)
        {
          if (port != null)
          {
            // The handlers are detached before the old port is disposed. Otherwise its Disposed
            // event would reach port_Disposed and report this adapter as Broken.
            port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.port_DataReceived);
            port.ErrorReceived -= new System.IO.Ports.SerialErrorReceivedEventHandler(this.port_ErrorReceived);
            port.Disposed -= new EventHandler(this.port_Disposed);

            port.Dispose();
          }

          port = value;
          // The value must not be null, because it is dereferenced right away.
          port.ReceivedBytesThreshold = 1;

          port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.port_DataReceived);
          port.ErrorReceived += new System.IO.Ports.SerialErrorReceivedEventHandler(this.port_ErrorReceived);
          port.Disposed += new EventHandler(this.port_Disposed);
        }
      }
    }

    /// <summary>
    /// The name of the SerialPort, that is wrapped by this adapter.
    /// </summary>
    public string Portname
    {
      // These getters read port without portLock, and port is null after Dispose.
      get { return port.PortName; }
    }

    /// <summary>
    /// Gets the baud rate of the wrapped port instance.
    /// </summary>
    public int Baudrate
    {
      get { return port.BaudRate; }
    }

    /// <summary>
    /// The SerialPort parity, that is wrapped by this adapter.
    /// </summary>
    public System.IO.Ports.Parity Parity
    {
      get { return port.Parity; }
    }

    /// <summary>
    /// The SerialPort stop bits, that is wrapped by this adapter.
    /// </summary>
    public System.IO.Ports.StopBits StopBits
    {
      get { return port.StopBits; }
    }

    #region WriteThroughStream overrides

    /// <summary>
    /// Returns the value that indicates that value should be interperted as a infinite timeeout.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
    public override int InfiniteTimeout
    {
      get { return System.Threading.Timeout.Infinite; }
    }

    /// <summary>
    /// Gets and sets the ReadTimeout property, that is delegated to the wrapped port instance.
    /// </summary>
    public override int ReadTimeout
    {
      get { lock (portLock) { return port.ReadTimeout; } }
      set
      {       
        // The value is stored even when no port is attached yet.
        readTimeout = value;

        if (port != null)
        {
          lock (portLock)
          {
            port.ReadTimeout = value;
          }
        }
      }
    }

    /// <summary>
    /// Gets and sets the WriteTimeout property, that is delegated to the wrapped port instance.
    /// </summary>
    public override int WriteTimeout
    {
      get { lock (portLock) { return port.WriteTimeout; } }
      set
      {
        writeTimeout = value;

        if (port != null)
        {
          lock (portLock)
          {
            port.WriteTimeout = value;
          }
        }
      }
    }

    /// <summary>
    /// Writes a sequence of bytes to the serial port.
    /// </summary>
    /// <param name="buffer">The buffer.</param>
    /// <param name="offset">The offset.</param>
    /// <param name="count">The count.</param>
    /// <exception cref="System.TimeoutException">If port not opened after trying for a second, this method throws a <see cref="System.TimeoutException"/>.</exception>
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "sb"), SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "StringBuilder.#ctor(System.String)")]
    public override void Write(byte[] buffer, int offset, int count)
    {
      if (logger.IsDebugEnabled)
      {
        logger.Debug("Write: " + Helper.ToHexaDecimal(buffer, offset, count, ' '));
      }

      // doClose only becomes false when port.Write returns normally, so any exception thrown from
      // Write closes the port and reports Broken in the finally block.
      bool doClose = true;

      if (!port.IsOpen)
      {
        // Open is tried at most twice. The first UnauthorizedAccessException waits 1 s and
        // retries, and the second is rethrown as IOException. Other exceptions from Open are not
        // retried.
        int tries = 0;
        bool carryOn = true;
        while (carryOn)
        {
          {
            try
            {
              tries++;

              port.Open();

              if (ConnectionStateChangedEvent != null)
              {
                // Connected is raised only when this call opened the port itself.
                ConnectionStateChangedEvent(this, new ConnectionStateChangedEventArgs(true, CommunicationStateEnum.Connected));
              }

              carryOn = false;
            }
            catch (UnauthorizedAccessException ex)
            {
              if (tries > 1)
              {
                if (logger.IsDebugEnabled)
                {
                  logger.Debug("UnauthorizedAccessException at Open() call.");
                }
                throw new IOException("Serial port not accessible. Maybe port is occupied by an other application.", ex);
              }
              else
              {
                if (logger.IsDebugEnabled)
                {
                  logger.Debug("UnauthorizedAccessException at Open() call: Maybe port not yet ready. Wait and retry.");
                }
                Thread.Sleep(1000);
              }
            }
          }
        } // while
      }

      try
      {

        port.Write(buffer, offset, count);
        doClose = false;
      } // try
      catch (TimeoutException ex)
      {

        if (logger.IsWarnEnabled)
        {
          StringBuilder sb = new StringBuilder("TimeoutException at Write() call: ");
          if (!port.IsOpen)
            sb.Append(" SerialPort is closed. ");
          logger.Warn(sb.ToString(), ex);
        }

        throw;
      }
      catch (InvalidOperationException ex)
      {
        StringBuilder sb = new StringBuilder("InvalidOperationException at Write() call: ");

        if (!port.IsOpen)
          sb.Append("SerialPort is closed and has to be opened first. ");
        logger.Error(sb.ToString(), ex);

        throw;
      }
      finally
      {
        // The IsOpen check avoids a second Close and a duplicate Broken event when the port is
        // already closed.
        if (doClose && port.IsOpen)
        {
          lock (portLock)
          {
            port.Close();
          }

          if (ConnectionStateChangedEvent != null)
          {
            ConnectionStateChangedEvent(this, new ConnectionStateChangedEventArgs(false, CommunicationStateEnum.Broken));
          }
        }
      }
    }

    /// <summary>
    /// Indicates, whether this stream is currently opened.
    /// </summary>
    public override bool IsConnected
    {
      get
      {
        // After Dispose the port is null, which reports as not connected.
        if (port == null)
          return false;
        else
          return port.IsOpen;
      }
    }

    /// <summary>
    /// Synchronized makes event add and remove lock on this instance.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "id")]
    [method: MethodImpl(MethodImplOptions.Synchronized)]
    public override event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChangedEvent;

    #endregion

    /// <summary>
    /// Disposes this instance.
    /// </summary>
    /// <param name="disposing">Indicates whether the dispose method was called due to a regular Dispose or was it called within the finalizer queue.</param>
    protected override void Dispose(bool disposing)
    {
      // The disposed flag makes repeated Dispose calls do nothing.
      if (!disposed)
      {
        if (disposing)
        {
          // The handlers are removed before the port is disposed, so the adapter's own Dispose
          // does not raise a Broken state change.
          if (port != null)
          {
            // unregister from event handler.
            port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.port_DataReceived);
            port.ErrorReceived -= new System.IO.Ports.SerialErrorReceivedEventHandler(this.port_ErrorReceived);
            port.Disposed -= new EventHandler(this.port_Disposed);

            // dispose underlying port instance.
            port.Dispose();

            // wait for dispose.
            System.Threading.Thread.Sleep(100);
          }
        }

        // release port unmanaged.
        port = null;

        disposed = true;
      }
    }

    /// <summary>
    /// The serial port eventhandler.
    /// </summary>
    /// <param name="sender">The source.</param>
    /// <param name="e">The EventArgs.</param>
    private void port_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
    {
      // SerialPort raises DataReceived on a secondary thread, so this can run while Write is in
      // progress. BytesToRead can be 0 when the bytes were already drained, and then nothing is
      // read. An event that comes after Dispose finds the port null and returns.
      var port = this.port;
      if (port == null)
        return;
      int count = port.BytesToRead;
      if (count > 0)
        this.ReadFromSerialPort(count);
    }

    /// <summary>
    /// Port_s the error received.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The SerialErrorReceivedEventArgs.</param>
    private void port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
    {
      // A reported line error only changes the announced state to Broken. The port stays open.
      if (ConnectionStateChangedEvent != null)
      {
        ConnectionStateChangedEvent(this, new ConnectionStateChangedEventArgs(false, CommunicationStateEnum.Broken));
      }
    }

    /// <summary>
    /// Port_d the disposed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The EventArgs.</param>
    private void port_Disposed(object sender, EventArgs e)
    {
      if (ConnectionStateChangedEvent != null)
      {
        ConnectionStateChangedEvent(this, new ConnectionStateChangedEventArgs(false, CommunicationStateEnum.Broken));
      }
    }

    /// <summary>
    /// Reads the specified bytes from the serial port.
    /// </summary>
    private void ReadFromSerialPort(int count)
    {
      int readBytes = 0;
      bool doClose = true;
      // Read may return fewer bytes than count, so only readBytes are passed on and logged.
      byte[] data = new byte[count];

      try
      {
        lock (portLock)
        {
          readBytes = port.Read(data, 0, count);
          // FillBuffer runs inside the lock so that the bytes are buffered in the same order they
          // were read, even if the Port setter runs at the same time.
          this.FillBuffer(data, 0, readBytes);
        } // lock


        if (logger.IsDebugEnabled)
        {
          StringBuilder sb = new StringBuilder("ReadFromSerialPort: read ");
          sb.Append(readBytes);
          sb.Append(" bytes: ");
          sb.Append(Helper.ToHexaDecimal(data, 0, readBytes, ' '));
          logger.Debug(sb.ToString());
        }

        doClose = false;
      }
      catch (IOException ex)
      {
        // Logged, not rethrown: this runs on the port's event thread. The port is closed below.
        logger.Error("IOException at Read() call: ", ex);
      }
      catch (InvalidOperationException ex)
      {
        StringBuilder sb = new StringBuilder("InvalidOperationException at Read() call: ");

        if (!port.IsOpen)
          sb.Append("SerialPort is closed and has to be opened first. ");
        logger.Error(sb.ToString(), ex);

        return;
      }
      finally
      {
        // A failed read reports Disconnected, while a failed write reports Broken.
        if (doClose && port.IsOpen)
        {
          lock (portLock)
          {
            port.Close();
          }
          
          if (ConnectionStateChangedEvent != null)
          {
            ConnectionStateChangedEvent(this, new ConnectionStateChangedEventArgs(false, CommunicationStateEnum.Disconnected));
          }
        }
      } // finally
    }
  }
}
