namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    /// <summary>
    /// This interface is used for responses that have return values. This is an extension of IModbusResponse.
    /// </summary>
    /// <typeparam name="T">The type of the return value.</typeparam>
    public interface IModbusResponseWithData<T>: IModbusResponse
    {
        /// <summary>
        /// Return value of the request. The type is the specified generic type.
        /// </summary>
        T Result { get; }
    }
}
