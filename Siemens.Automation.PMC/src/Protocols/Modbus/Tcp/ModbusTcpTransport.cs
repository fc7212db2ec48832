using System;
using System.Threading;
namespace Siemens.Automation.PMC.Protocols.Modbus.Tcp
{
	public class ModbusTcpTransport : ModbusTransport
	{
		private readonly object m_Lock = new object();
		private bool disposed;

		internal ModbusTcpTransport(IModbusTransportDispatcher dispatcher)
			: base(dispatcher)
		{
		}

		public override IModbusResponse EndRequest(IAsyncResult asyncResult)
		{
			if (!(asyncResult is IAsyncModbusResponse))
			{
				throw new ArgumentException(string.Format("Given parameter is of an invalid type. Only IAsyncResult instances returned from {0}.BeginRequest(...) are allowed.", this.GetType().AssemblyQualifiedName), "asyncResult");
			}
			var asyncMessage = (IAsyncModbusResponse)asyncResult;
			// Waiting inside the lock makes Dispose block until a pending wait finishes, and after
			// disposal the result is returned without waiting.
			lock (m_Lock)
			{
				if (!disposed)
				{
					// Waits until the request ends. Its own timer starts when the dispatcher sends it,
					// so a request still queued behind others is not returned unfinished.
					WaitHandle.WaitAll(new WaitHandle[1] { asyncResult.AsyncWaitHandle });
				}
			}
			return asyncMessage.OperationResult;
		}

		protected override void Dispose(bool disposing)
		{
			lock (m_Lock)
			{
				if (!disposed)
				{
					if (disposing)
					{
						// Release to the factory happens at most once, guarded by the disposed
						// flag.
						if (this.dispatcher != null)
						{
							ModbusFactory.ReleaseTcpTransport(this);
						}
						this.dispatcher = null;
					}
					disposed = true;
				}
			}
		}

	}
}
