/*
 * A Seabus transport over TCP whose only own behaviour is Dispose, which hands itself back to
 * ModbusFactory once, when called with disposing true while a dispatcher is set.
 */
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Seabus.Tcp
{
    public class SeabusTcpTransport : SeabusTransport
    {
        private bool disposed = false;

		internal SeabusTcpTransport(IModbusTransportDispatcher dispatcher)
            : base(dispatcher)
        {
        }

		protected override void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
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
