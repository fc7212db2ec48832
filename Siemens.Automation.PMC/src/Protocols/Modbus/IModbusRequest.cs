namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public interface IModbusRequest
    {
        int ResponseTimeout { get; }

        byte SlaveId { get; }

        byte[] PduFrame { get; }

        bool NoResponse { get; }

        int NumberOfRegisters { get; }

        IModbusResponse Parse(WriteThroughStream network);
    }
}
