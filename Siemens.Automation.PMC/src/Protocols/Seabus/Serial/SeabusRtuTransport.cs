/*
 * Serial variant of SeabusTransport whose disposal hands the transport back to ModbusFactory.
 */
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Protocols.Seabus.Serial
{
    public class SeabusRtuTransport : SeabusTransport
    {
        private bool disposed = false;

        public SeabusRtuTransport(
            IModbusTransportDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        /// <summary>
        /// Runs only once per instance. On disposal with disposing true and a dispatcher still set,
        /// it calls ModbusFactory.ReleaseSeabusRtuTransport and then clears the dispatcher. Calls
        /// with disposing false only set the flag.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.dispatcher != null)
                    {
                        ModbusFactory.ReleaseSeabusRtuTransport(this);
                    }
                    this.dispatcher = null;
                }
                this.disposed = true;
            }
        }
    }
}
