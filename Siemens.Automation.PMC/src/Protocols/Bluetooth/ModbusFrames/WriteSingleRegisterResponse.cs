/*
 * Holds a write-single-register reply, which in Modbus echoes the register address and the value
 * written; both are fixed by the constructor.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames
{
    public class WriteSingleRegisterResponse : ModbusFrame
    {
        public ushort RegisterAddress { get; private set; }
        public ushort RegisterValue { get; private set; }

        public WriteSingleRegisterResponse(byte slaveAddress, byte functionCode, byte[] crc, byte[] rawBytes,
            ushort registerAddress, ushort registerValue)
            : base(slaveAddress, functionCode, crc, rawBytes)
        {
            RegisterAddress = registerAddress;
            RegisterValue = registerValue;
        }
    }
}
