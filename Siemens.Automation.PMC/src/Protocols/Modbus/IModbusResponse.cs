namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public interface IModbusResponse
    {
        CallStateEnum CallState { get; }

        ModbusExceptionEnum ExceptionCode { get; }

        /// <summary>
        /// The returned PDU from the Modbus slave, including the function code.
        /// </summary>
        byte[] ResponseData { get; }

        int ResponsePduLength { get; }
    }
}
