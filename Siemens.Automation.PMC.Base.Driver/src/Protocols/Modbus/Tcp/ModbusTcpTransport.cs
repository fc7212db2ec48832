/*
 * A Modbus TCP transport. EndRequest blocks until a request's wait handle is set and then returns
 * that request's OperationResult; Dispose hands the transport back to ModbusFactory.
 */
using System;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp
{
    public class ModbusTcpTransport : ModbusTransport
    {
        private bool disposed = false;
		internal ModbusTcpTransport(IModbusTransportDispatcher dispatcher)
			: base(dispatcher)
		{
		}

		public override IModbusResponse EndRequest(IAsyncResult asyncResult)
		{
			if (asyncResult is IAsyncModbusResponse == false)
			{
				throw new ArgumentException("Given parameter is of an invalid type. Only IAsyncResult instances returned from " + this.GetType().AssemblyQualifiedName
											+ ".BeginRequest(...) are allowed.", "asyncResult");
			}
			// The wait below has no timeout; it returns only once Send, Confirm or Abort sets the
			// handle.
			IAsyncModbusResponse asyncResultTcp = asyncResult as IAsyncModbusResponse;
			//wait for response to finish
			System.Threading.WaitHandle.WaitAll(new System.Threading.WaitHandle[] { asyncResult.AsyncWaitHandle });

			return asyncResultTcp.OperationResult;
		}

		protected override void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls do nothing. The release happens only when
			// disposing is true and a dispatcher is still set.
			if (!disposed)
			{
				if (disposing)
				{
					if (dispatcher != null)
					{
						ModbusFactory.ReleaseTcpTransport(this);
					}
					dispatcher = null;
				}
				disposed = true;
			}
		}
	}
}
