/*
 * Holds a read-holding-registers reply: the byte count from the frame and the register values as
 * passed in, both set once in the constructor.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames
{
    public class ReadHoldingRegistersResponse : ModbusFrame
    {
        public byte ByteCount { get; private set; }
        public ushort[] RegisterValues { get; private set; } = new ushort[0];

        #region Constructors

        public ReadHoldingRegistersResponse(byte slaveAddress, byte functionCode, byte[] crc, byte[] rawBytes,
            byte byteCount, ushort[] registerValues) : base(slaveAddress, functionCode, crc, rawBytes)
        {
            ByteCount = byteCount;
            RegisterValues = registerValues;
        }

        #endregion
    }
}
