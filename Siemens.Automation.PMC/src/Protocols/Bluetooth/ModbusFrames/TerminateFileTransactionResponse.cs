/*
 * Holds a terminate-file-transaction reply, which carries only the op code and the transaction id
 * in addition to the common frame fields.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames
{
    public class TerminateFileTransactionResponse : ModbusFrame
    {
        public byte OpCode { get; private set; }
        public ushort TransactionId { get; private set; }

        public TerminateFileTransactionResponse(byte slaveAddress, byte functionCode, byte[] crc, byte[] rawBytes,
            byte opCode, ushort transactionId) : base(slaveAddress, functionCode, crc, rawBytes)
        {
            OpCode = opCode;
            TransactionId = transactionId;
        }
    }
}
