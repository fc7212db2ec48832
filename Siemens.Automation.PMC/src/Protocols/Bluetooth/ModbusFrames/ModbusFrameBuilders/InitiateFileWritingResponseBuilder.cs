/*
 * Parses or assembles the reply to an initiate-file-writing request: slave address, function code,
 * op code, then file type, file id and transaction id at two bytes each (most significant first),
 * then two CRC bytes, 11 bytes in all. It follows the reading builder's layout without the file
 * size, and BuildBytesForCrc and FillConcreteFrameValuesFromRawBytes keep the same field order, so
 * a built frame parses back unchanged.
 */
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames.ModbusFrameBuilders
{
    public class InitiateFileWritingResponseBuilder : ModbusFrameBuilder
    {
        public byte OpCode { get; set; }
        public ushort FileType { get; set; }
        public ushort FileId { get; set; }
        public ushort TransactionId { get; set; }

        protected override ModbusFrame BuildFrame()
        {
            return new InitiateFileWritingResponse(SlaveAddress, FunctionCode, Crc, RawBytes.ToArray(), OpCode, FileType,
                FileId, TransactionId);
        }

        protected override List<byte> BuildBytesForCrc()
        {
            var result = new List<byte> {SlaveAddress, FunctionCode, OpCode};
            result.AddRange(ModbusUtilities.ConvertToBigEndianBytes(FileType));
            result.AddRange(ModbusUtilities.ConvertToBigEndianBytes(FileId));
            result.AddRange(ModbusUtilities.ConvertToBigEndianBytes(TransactionId));

            return result;
        }

        /// <summary>
        /// Index moves 2 → 3 → 5 → 7 → 9. Any field that would run past the list ends the parse
        /// with false, and the base class then needs the CRC at indexes 9 and 10.
        /// </summary>
        protected override bool FillConcreteFrameValuesFromRawBytes(ref int index)
        {
            if (RawBytes.Count < index + 1)
            {
                return false;
            }

            OpCode = RawBytes[index++];

            if (RawBytes.Count < index + 2)
            {
                return false;
            }

            FileType = ModbusUtilities.ConvertToRegisterValue(RawBytes[index], RawBytes[index + 1]);
            index = index + 2;

            if (RawBytes.Count < index + 2)
            {
                return false;
            }

            FileId = ModbusUtilities.ConvertToRegisterValue(RawBytes[index], RawBytes[index + 1]);
            index = index + 2;

            if (RawBytes.Count < index + 2)
            {
                return false;
            }

            TransactionId = ModbusUtilities.ConvertToRegisterValue(RawBytes[index], RawBytes[index + 1]);
            index = index + 2;
            return true;
        }
    }
}
