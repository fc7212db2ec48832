using System;

namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public abstract class ModbusTransport : IModbusTransport, IDisposable
    {
        protected IModbusTransportDispatcher dispatcher;

        protected ModbusTransport(IModbusTransportDispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public WriteThroughStream Network => dispatcher.Network;

        public IModbusResponse Request(IModbusRequest request)
        {
            return EndRequest(BeginRequest(request, null));
        }

        public IAsyncResult BeginRequest(IModbusRequest request, object asyncState)
        {
            return dispatcher.CreateModbusRequest(asyncState, request);
        }

        public abstract IModbusResponse EndRequest(IAsyncResult asyncResult);

        public IModbusResponse RequestSync(IModbusRequest request, object asyncState = null)
        {
            return dispatcher.CreateModbusRequestSync(asyncState, request);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected abstract void Dispose(bool disposing);
    }
}
