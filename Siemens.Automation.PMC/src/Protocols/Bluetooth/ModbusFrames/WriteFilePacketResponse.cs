/*
 * Holds a write-file-packet reply: op code, transaction id and a 32-bit packet id. Unlike the
 * read-packet reply it carries no payload.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames
{
    public class WriteFilePacketResponse : ModbusFrame
    {
        public byte OpCode { get; private set; }
        public ushort TransactionId { get; private set; }
        public uint PacketId { get; private set; }

        public WriteFilePacketResponse(byte slaveAddress, byte functionCode, byte[] crc, byte[] rawBytes, byte opCode,
            ushort transactionId, uint packetId) : base(slaveAddress, functionCode, crc, rawBytes)
        {
            OpCode = opCode;
            TransactionId = transactionId;
            PacketId = packetId;
        }
    }
}
