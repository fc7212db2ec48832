/*
 * A Seabus transport that, on disposal, hands itself back to the factory and drops its dispatcher.
 */
namespace Siemens.Automation.PMC.Protocols.Seabus.Tcp
{
    using Siemens.Automation.PMC.Protocols.Modbus;

    public class SeabusTcpTransport : SeabusTransport
    {
        private bool disposed;

        internal SeabusTcpTransport(IModbusTransportDispatcher dispatcher) : base(dispatcher) { }

        /// <summary>
        /// Keeps its own disposed flag, separate from the base flag. It runs inside the base
        /// Dispose lock, sets the base flag so that EndRequest stops waiting, and releases the
        /// transport only while a dispatcher is still present.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    base.Dispose(true);

                    if (dispatcher != null)
                    {
                        ModbusFactory.ReleaseSeabusTcpTransport(this);
                    }
                    dispatcher = null;
                }
                disposed = true;
            }
        }
    }
}
