using System.IO.Ports;
using System.Diagnostics.CodeAnalysis;

using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Base.Driver.Helpers;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Seabus.Serial
{
  /// <summary>
  /// Represents a SEABUS RTU communication transport.
  /// </summary>
  [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed")]
  public class SeabusRtuTransport : Siemens.Automation.PMC.Base.Driver.Protocols.Seabus.SeabusTransport
  {

    /// <summary>
    /// Indicating whether this instance was already disposed.
    /// </summary>
    private bool disposed = false;

    /// <summary>
    /// The dispatcher is handed to the base class and released through the factory on Dispose.
    /// </summary>
    public SeabusRtuTransport(Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.IModbusTransportDispatcher dispatcher)
      : base(dispatcher)
    {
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
          // The transport is handed back to the factory only while a dispatcher is held. Clearing
          // dispatcher afterwards prevents a second release.
          if (dispatcher != null)
          {
            Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.ModbusFactory.ReleaseSeabusRtuTransport(this);
          }

          dispatcher = null;
        }

        disposed = true;
      }
    }
  }
}
