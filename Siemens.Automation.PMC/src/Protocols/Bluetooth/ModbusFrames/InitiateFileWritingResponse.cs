/*
 * Holds the decoded reply to an initiate-file-writing request: op code, file type, file id and
 * transaction id from an 11-byte frame built by InitiateFileWritingResponseBuilder. Unlike the
 * reading reply it carries no file size.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames
{
    public class InitiateFileWritingResponse : ModbusFrame
    {
        public byte OpCode { get; private set; }
        public ushort FileType { get; private set; }
        public ushort FileId { get; private set; }
        public ushort TransactionId { get; private set; }

        public InitiateFileWritingResponse(byte slaveAddress, byte functionCode, byte[] crc, byte[] rawBytes,
            byte opCode, ushort fileType, ushort fileId, ushort transactionId) : base(slaveAddress, functionCode, crc,
            rawBytes)
        {
            OpCode = opCode;
            FileType = fileType;
            FileId = fileId;
            TransactionId = transactionId;
        }
    }
}
