using System;

namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public interface IModbusTransportDispatcher : IDisposable
    {
        WriteThroughStream Network { get; }

        void AddTransport(IModbusTransport transport);

        void RemoveTransport(IModbusTransport transport);

        int TransportCount { get; }

        IAsyncModbusResponse CreateModbusRequest(object asyncState, IModbusRequest request);

        IModbusResponse CreateModbusRequestSync(object asyncState, IModbusRequest request);
    }
}
