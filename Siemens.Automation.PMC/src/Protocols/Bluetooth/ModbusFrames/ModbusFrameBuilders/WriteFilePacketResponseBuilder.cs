/*
 * Builder for a write-file-packet response: it parses an op code, a 16-bit transaction id and a
 * 32-bit packet id from RawBytes, supplies the same fields in the same order as CRC input, and
 * creates the WriteFilePacketResponse.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames.ModbusFrameBuilders
{
    public class WriteFilePacketResponseBuilder : ModbusFrameBuilder
    {
        public byte OpCode { get; set; }
        public ushort TransactionId { get; set; }
        public uint PacketId { get; set; }

        protected override ModbusFrame BuildFrame()
        {
            return new WriteFilePacketResponse(SlaveAddress, FunctionCode, Crc, RawBytes.ToArray(), OpCode,
                TransactionId, PacketId);
        }

        protected override List<byte> BuildBytesForCrc()
        {
            var bytes = new List<byte>
            {
                SlaveAddress,
                FunctionCode,
                OpCode
            };
            bytes.AddRange(ModbusUtilities.ConvertToBigEndianBytes(TransactionId));
            bytes.AddRange(ModbusUtilities.ConvertToBigEndianBytes(PacketId));
            return bytes;
        }

        protected override bool FillConcreteFrameValuesFromRawBytes(ref int index)
        {
            if (RawBytes.Count < index + 1)
                return false;

            OpCode = RawBytes[index++];

            if (RawBytes.Count < index + 2)
                return false;

            TransactionId = ModbusUtilities.ConvertToRegisterValue(RawBytes[index], RawBytes[index + 1]);
            index += 2;

            // A short buffer returns false before any of the three fields is read past its end.
            if (RawBytes.Count < index + 4)
                return false;
            var packetIdBytes = RawBytes.GetRange(index, 4).ToArray();
            // The received bytes are most significant first; reversing them lets BitConverter read
            // them on a little-endian host, e.g. 00 00 01 02 becomes 258.
            Array.Reverse(packetIdBytes);
            PacketId = BitConverter.ToUInt32(packetIdBytes, 0);
            index += 4;

            return true;
        }
    }
}
