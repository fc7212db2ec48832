using System;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    /// <summary>
    /// Base of the Modbus transports: hands each request to the shared dispatcher of its network.
    /// </summary>
    public abstract class ModbusTransport : IModbusTransport
    {
        protected IModbusTransportDispatcher dispatcher;

        internal ModbusTransport(IModbusTransportDispatcher dispatcher)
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

        public abstract IModbusResponse EndRequest(IAsyncResult asyncResult);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected abstract void Dispose(bool disposing);
    }
}
