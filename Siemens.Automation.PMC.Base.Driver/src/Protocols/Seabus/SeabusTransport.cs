using System;
using System.Threading;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Seabus
{
    public class SeabusTransport : IModbusTransport, IDisposable
    {
        protected IModbusTransportDispatcher dispatcher;

        internal SeabusTransport(IModbusTransportDispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        internal IModbusTransportDispatcher Dispatcher { get { return dispatcher; } }

        public WriteThroughStream Network { get { return dispatcher.Network; } }

        public IModbusResponse Request(IModbusRequest request)
        {
            return EndRequest(BeginRequest(request, null));
        }

        public IAsyncResult BeginRequest(IModbusRequest request, object asyncState)
        {
            return dispatcher.CreateModbusRequest(asyncState, request);
        }

        /// <summary>
        /// Blocks until the request signals its wait handle; timeouts are enforced by the request itself.
        /// </summary>
        public virtual IModbusResponse EndRequest(IAsyncResult asyncResult)
        {
            if (!(asyncResult is IAsyncModbusResponse))
            {
                throw new ArgumentException("Given parameter is of an invalid type. Only IAsyncResult instances returned from " + GetType().AssemblyQualifiedName + ".BeginRequest(...) are allowed.", "asyncResult");
            }
            WaitHandle.WaitAll(new WaitHandle[] { asyncResult.AsyncWaitHandle });
            return ((IAsyncModbusResponse)asyncResult).OperationResult;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
