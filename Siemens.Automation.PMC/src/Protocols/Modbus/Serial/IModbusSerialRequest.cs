using System;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    /// <summary>
    /// A queued serial request: sent by the dispatcher, which then waits on it for the response.
    /// </summary>
    public interface IModbusSerialRequest : IAsyncResult
    {
        bool NoResponseExpected { get; }

        int ResponseTimeout { get; }

        void Send();

        void Abort();
    }
}
