/*
 * An IAsyncResult that also exposes the Modbus response when the operation ends.
 */
using System;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    public interface IAsyncModbusResponse : IAsyncResult
    {
        IModbusResponse OperationResult { get; }
    }
}
