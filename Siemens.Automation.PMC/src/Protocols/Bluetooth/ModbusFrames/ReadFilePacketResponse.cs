/*
 * Holds one packet of file data from a read-file-packet reply: op code, transaction id, 32-bit
 * packet id, the payload size byte and the payload itself. The payload list is stored as passed,
 * so the instance shares it with the builder that created it.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames
{
    public class ReadFilePacketResponse : ModbusFrame
    {
        public byte OpCode { get; private set; }
        public ushort TransactionId { get; private set; }
        public uint PacketId { get; private set; }
        public byte PayloadSize { get; private set; }
        public List<byte> Payload { get; private set; } = new List<byte>();

        public ReadFilePacketResponse(byte slaveAddress, byte functionCode, byte[] crc, byte[] rawBytes, byte opCode,
            ushort transactionId, uint packetId, byte payloadSize, List<byte> payload) : base(slaveAddress,
            functionCode, crc, rawBytes)
        {
            OpCode = opCode;
            TransactionId = transactionId;
            PacketId = packetId;
            PayloadSize = payloadSize;
            Payload = payload;
        }
    }
}
