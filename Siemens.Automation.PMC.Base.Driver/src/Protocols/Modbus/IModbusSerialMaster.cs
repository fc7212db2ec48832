using System;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    /// <summary>
    /// This is a IModbusMaster used when the physical medium is serial.
    /// </summary>
    public interface IModbusSerialMaster : IModbusMaster, IDisposable
    {
        /// <summary>
        /// Reads the contents of eight Exception Status outputs in a remote device.
        /// This is a same as Modbus/RTU function 0x07. 
        /// </summary>
        /// <returns></returns>
        IModbusResponseWithData<byte> ReadExceptionStatus();

        /// <summary>
        /// This method is used to provide a series of tests for checking the communication system between a client (Master) device and a server (Slave),
        /// or for checking various internal error conditions within a server. 
        /// This is a same as Modbus/RTU function 0x08.
        /// </summary>
        /// <param name="subFunctionCode">Indicates the test type.</param>
        /// <param name="sentData">Depending on the test, this can indicate the interface repetitions, short circuit, character delimiter or something else.</param>
        /// <returns></returns>
        IModbusResponseWithData<ushort> Diagnostics(DiagnosticsSubFuncCodeEnum subFunctionCode, ushort sentData);

        /// <summary>
        /// Returns the status word and event count from the communication event counter of a remote device.
        /// This is a same as Modbus/RTU function 0x0B. 
        /// </summary>
        /// <returns></returns>
        IModbusResponseWithData<ushort> GetCommEventCounter();

        /// <summary>
        /// Returns the device communications event log for a remote device. 
        /// This is a same as Modbus/RTU function 0x0C. 
        /// </summary>
        /// <returns></returns>
        IModbusResponseWithData<byte[]> GetCommEventLog();

        /// <summary>
        /// Returns the slave ID code, run indicator status, 
        /// and additional data as defined by each manufacturer.
        /// This is a same as Modbus/RTU function 0x11. 
        /// </summary>
        /// <returns></returns>
        IModbusResponseWithData<byte[]> ReportSlaveID();
    }
}
