/*
 * Builder for a terminate-file-transaction response; it parses an op code and a 16-bit transaction
 * id from RawBytes and supplies the same fields as CRC input.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames.ModbusFrameBuilders
{
    public class TerminateFileTransactionResponseBuilder : ModbusFrameBuilder
    {
        public byte OpCode { get; set; }
        public ushort TransactionId { get; set; }

        protected override ModbusFrame BuildFrame()
        {
            return new TerminateFileTransactionResponse(SlaveAddress, FunctionCode, Crc, RawBytes.ToArray(), OpCode, TransactionId);
        }

        protected override List<byte> BuildBytesForCrc()
        {
            var bytes = new List<byte>
            {
                SlaveAddress,
                FunctionCode,
                OpCode
            };
            // The field order here (address, function code, op code, transaction id) mirrors the
            // parse order below.
            bytes.AddRange(ModbusUtilities.ConvertToBigEndianBytes(TransactionId));
            return bytes;
        }

        protected override bool FillConcreteFrameValuesFromRawBytes(ref int index)
        {
            // Each field is length-checked before it is read; a short buffer returns false with
            // index left after the last field that was read.
            if (RawBytes.Count < index + 1)
                return false;

            OpCode = RawBytes[index++];

            if (RawBytes.Count < index + 2)
                return false;

            // Two consecutive bytes form the id; index moves on only after both are read.
            TransactionId = ModbusUtilities.ConvertToRegisterValue(RawBytes[index], RawBytes[index + 1]);

            index += 2;

            return true;
        }
    }
}
