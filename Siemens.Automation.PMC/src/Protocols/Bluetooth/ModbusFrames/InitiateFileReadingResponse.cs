/*
 * Holds the decoded reply to an initiate-file-reading request: op code, file type, file id, 32-bit
 * file size and transaction id. InitiateFileReadingResponseBuilder takes these from a 15-byte
 * frame, reading every multi-byte field most significant byte first, and the properties are set
 * once in the constructor.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames
{
    public class InitiateFileReadingResponse : ModbusFrame
    {
        public byte OpCode { get; private set; }
        public ushort FileType { get; private set; }
        public ushort FileId { get; private set; }
        public uint FileSize { get; private set; }
        public ushort TransactionId { get; private set; }

        public InitiateFileReadingResponse(byte slaveAddress, byte functionCode, byte[] crc, byte[] rawBytes,
            byte opCode, ushort fileType, ushort fileId, uint fileSize, ushort transactionId) : base(slaveAddress,
            functionCode, crc, rawBytes)
        {
            OpCode = opCode;
            FileType = fileType;
            FileId = fileId;
            FileSize = fileSize;
            TransactionId = transactionId;
        }
    }
}
