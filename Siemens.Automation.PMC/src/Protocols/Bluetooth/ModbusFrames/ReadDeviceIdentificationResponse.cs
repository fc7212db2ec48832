/*
 * Holds only a byte count on top of the common Modbus frame fields, set once through the
 * constructor.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames
{
    public class ReadDeviceIdentificationResponse : ModbusFrame
    {
        public byte ByteCount { get; private set; }

        public ReadDeviceIdentificationResponse(byte slaveAddress, byte functionCode, byte[] crc, byte[] rawBytes,
            byte byteCount) : base(slaveAddress, functionCode, crc, rawBytes)
        {
            ByteCount = byteCount;
        }
    }
}
