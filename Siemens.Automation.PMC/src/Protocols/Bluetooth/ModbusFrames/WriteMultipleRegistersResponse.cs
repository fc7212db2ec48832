/*
 * Holds a write-multiple-registers reply, which in Modbus echoes the starting address and the
 * number of registers rather than any data; both are set once in the constructor.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames
{
    public class WriteMultipleRegistersResponse : ModbusFrame
    {
        public ushort StartingAddress { get; private set; }
        public ushort QuantityOfRegisters { get; private set; }

        public WriteMultipleRegistersResponse(byte slaveAddress, byte functionCode, byte[] crc, byte[] rawBytes,
            ushort startingAddress, ushort quantityOfRegisters) : base(slaveAddress, functionCode, crc, rawBytes)
        {
            StartingAddress = startingAddress;
            QuantityOfRegisters = quantityOfRegisters;
        }
    }
}
