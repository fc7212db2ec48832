using System;
using System.Diagnostics.CodeAnalysis;
using System.IO.Ports;
using System.Threading;

using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial {
  /// <summary>
  /// Represents a Modbus RTU communication transport.
  /// </summary>
  [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed")]
  public class ModbusSerialTransport : ModbusTransport {

    /// <summary>
    /// Indicating whether this instance was already disposed.
    /// </summary>
    private bool disposed = false;

    /// <summary>
    /// Internal constructor, called by modbus factory.
    /// </summary>
    /// <param name="dispatcher">The dispatcher to exchange data.</param>
    internal ModbusSerialTransport(IModbusTransportDispatcher dispatcher)
      : base(dispatcher)
    {
    }

    /// <summary>
    /// Ends a request started by a BeginRequest(ModbusRequest) call.
    /// </summary>
    /// <param name="asyncResult">An IAsyncResult instance as returned from a BeginRequest(ModbusRequest) call.</param>
    /// <returns>An appropriate object implementing <see cref="IModbusResponse"/>.</returns>
    /// <exception cref="ArgumentException">If the provided parameter is not an result of an GetResponse(ModbusRequest)-call.</exception>
    public override IModbusResponse EndRequest(IAsyncResult asyncResult)
    {
      // Only results from this transport's BeginRequest carry an IAsyncModbusResponse.
      if (asyncResult is IAsyncModbusResponse == false)
      {
        throw new ArgumentException("Given parameter is of invalid type. Only IAsyncResult instances returned from " + this.GetType().AssemblyQualifiedName + ".BeginRequest(...) are allowed.", "asyncResult");
      }

      // The caller is blocked with no timeout until the request's wait handle is signaled.
      // OperationResult is read only after that.
      IAsyncModbusResponse response = (IAsyncModbusResponse)asyncResult;

      // wait synchronous.
      System.Threading.WaitHandle.WaitAll(new WaitHandle[] { asyncResult.AsyncWaitHandle });

      return response.OperationResult;
    }

    /// <summary>
    /// Releases the unmanaged resources used by an instance of this class and optionally disposes the managed resources.
    /// </summary>
    /// <param name="disposing">Indicating whether disposing of managed resources.</param>
    protected override void Dispose(bool disposing)
    {
      // The disposed flag makes repeated Dispose calls do nothing.
      if (!disposed)
      {
        if (disposing)
        {
          if (dispatcher != null)
          {
            // The transport is handed back to the factory only while a dispatcher is held.
            // Clearing dispatcher afterwards prevents a second release.
            ModbusFactory.ReleaseSerialTransport(this);
          }

          dispatcher = null;
        }

        disposed = true;
      }
    }
  }
}
