using System;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    /// <summary>
    /// The serial-line functions a Modbus serial master offers besides the register reads and writes.
    /// </summary>
    public interface IModbusSerialMaster : IDisposable
    {
        IModbusResponseWithData<byte> ReadExceptionStatus();

        IModbusResponseWithData<ushort> Diagnostics(DiagnosticsSubFuncCodeEnum subFunctionCode, ushort sentData);

        IModbusResponseWithData<ushort> GetCommEventCounter();

        IModbusResponseWithData<byte[]> GetCommEventLog();

        IModbusResponseWithData<byte[]> ReportSlaveID();
    }
}
