namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    /// <summary>
    /// This interface is used when modbus request parsing on a communication independent level.
    /// </summary>
    public interface IModbusResponse
    {
        /// <summary>
        /// The state of the call.
        /// </summary>
        CallStateEnum CallState { get; }
        
        /// <summary>
        /// The exception code.
        /// </summary>
        ModbusExceptionEnum ExceptionCode { get; }

        /// <summary>
        /// The returned PDU from the Modbus slave, including the function code.
        /// </summary>
        byte[] ResponsePdu { get; }
    }
}
