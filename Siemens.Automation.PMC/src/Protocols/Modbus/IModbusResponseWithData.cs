namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public interface IModbusResponseWithData<T> : IModbusResponse
    {
        T Result { get; }
    }
}
