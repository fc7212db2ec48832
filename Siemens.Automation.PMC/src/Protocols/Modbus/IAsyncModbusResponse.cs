using System;

namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public interface IAsyncModbusResponse : IAsyncResult
    {
        IModbusResponse OperationResult { get; }
    }
}
