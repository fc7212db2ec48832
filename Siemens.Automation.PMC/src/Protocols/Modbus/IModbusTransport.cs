using System;

namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public interface IModbusTransport : IDisposable
    {
        WriteThroughStream Network { get; }

        IModbusResponse Request(IModbusRequest request);

        IAsyncResult BeginRequest(IModbusRequest request, object asyncState);

        IModbusResponse EndRequest(IAsyncResult asyncResult);

        IModbusResponse RequestSync(IModbusRequest request, object asyncState = null);
    }
}
