namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    /// <summary>
    /// Use this interface on communication media independent modbus implementations.
    /// </summary>
    public interface IModbusRequest
    {
        /// <summary>
        /// The response timeout.
        /// </summary>
        int ResponseTimeout { get; }

        /// <summary>
        /// Identifier of the remote device. 
        /// When used on the serial network, this should be a value between 1 and 255.
        /// When used in conjunction with a bridging or gateway device, this parameter should be of value zero.
        /// </summary>
        byte SlaveId { get; }

        /// <summary>
        /// A byte array of the modbus PDU. This is a protocol data unit, i.e. a PDU.
        /// </summary>
        byte[] PduFrame { get;}


        /// <summary>
        /// This flag indicates if this is a query for which there is no response.
        /// </summary>
        bool NoResponse { get; }

        /// <summary>
        /// This method will execute the parsing of the response, and return the an object representing the result.
        /// It should not be called if the NoResponse flag is true.
        /// </summary>
        /// <param name="network">The receiving network stream.</param>
        /// <returns></returns>
        IModbusResponse Parse(WriteThroughStream network);
    }
}
