/*
 * Converts a reply to an initiate-file-reading request into an InitiateFileReadingResponse, or
 * assembles one for Build. The layout is slave address, function code, op code, file type (2
 * bytes), file id (2), file size (4), transaction id (2) and CRC (2), 15 bytes in all, with
 * multi-byte fields most significant byte first. BuildBytesForCrc writes the fields in the order
 * FillConcreteFrameValuesFromRawBytes reads them, so a built frame parses back to the same values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames.ModbusFrameBuilders
{
    public class InitiateFileReadingResponseBuilder : ModbusFrameBuilder
    {
        public byte OpCode { get; set; }
        public ushort FileType { get; set; }
        public ushort FileId { get; set; }
        public uint FileSize { get; set; }
        public ushort TransactionId { get; set; }

        protected override ModbusFrame BuildFrame()
        {
            return new InitiateFileReadingResponse(SlaveAddress, FunctionCode, Crc, RawBytes.ToArray(), OpCode, FileType,
                FileId, FileSize, TransactionId);
        }

        protected override List<byte> BuildBytesForCrc()
        {
            var result = new List<byte> {SlaveAddress, FunctionCode, OpCode};
            result.AddRange(ModbusUtilities.ConvertToBigEndianBytes(FileType));
            result.AddRange(ModbusUtilities.ConvertToBigEndianBytes(FileId));
            result.AddRange(ModbusUtilities.ConvertToBigEndianBytes(FileSize));
            result.AddRange(ModbusUtilities.ConvertToBigEndianBytes(TransactionId));

            return result;
        }

        /// <summary>
        /// Starts at index 2 and checks the remaining length before each field, returning false at
        /// the first field that is too short. On success index ends at 13, where the base class
        /// expects the CRC.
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

            if (RawBytes.Count < index + 4)
            {
                return false;
            }

            // BitConverter follows the machine byte order, so reversing the four bytes makes a
            // little-endian host decode them most significant first: 00 00 01 00 gives 256.
            byte[] array = RawBytes.GetRange(index, 4).ToArray();
            Array.Reverse(array);
            FileSize = BitConverter.ToUInt32(array, 0);
            index = index + 4;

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
