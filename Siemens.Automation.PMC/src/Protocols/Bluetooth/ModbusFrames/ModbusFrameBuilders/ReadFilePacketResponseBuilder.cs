/*
 * Parses or assembles a read-file-packet reply, the only file-transaction frame here with a
 * variable length. The layout is slave address, function code, op code, transaction id (2 bytes),
 * packet id (4), payload size (1), that many payload bytes, then two CRC bytes. Build writes
 * PayloadSize and Payload exactly as set, so the frame parses back correctly only when PayloadSize
 * equals Payload.Count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames.ModbusFrameBuilders
{
    public class ReadFilePacketResponseBuilder : ModbusFrameBuilder
    {
        public byte OpCode { get; set; }
        public ushort TransactionId { get; set; }
        public uint PacketId { get; set; }
        public byte PayloadSize { get; set; }
        public List<byte> Payload { get; set; } = new List<byte>();

        protected override ModbusFrame BuildFrame()
        {
            return new ReadFilePacketResponse(SlaveAddress, FunctionCode, Crc, RawBytes.ToArray(), OpCode,
                TransactionId, PacketId, PayloadSize, Payload);
        }

        protected override List<byte> BuildBytesForCrc()
        {
            var result = new List<byte> {SlaveAddress, FunctionCode, OpCode};
            result.AddRange(ModbusUtilities.ConvertToBigEndianBytes(TransactionId));
            result.AddRange(ModbusUtilities.ConvertToBigEndianBytes(PacketId));
            result.Add(PayloadSize);
            result.AddRange(Payload);
            return result;
        }

        /// <summary>
        /// Index moves 2 → 3 → 5 → 9 → 10 and then past the payload. For a payload size of 4 the
        /// payload is bytes 10 to 13, the CRC must be at 14 and 15, and the whole frame is 16
        /// bytes.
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

            TransactionId = ModbusUtilities.ConvertToRegisterValue(RawBytes[index], RawBytes[index + 1]);
            index = index + 2;

            if (RawBytes.Count < index + 4)
            {
                return false;
            }

            byte[] array = RawBytes.GetRange(index, 4).ToArray();
            Array.Reverse(array);
            PacketId = BitConverter.ToUInt32(array, 0);
            index = index + 4;

            if (RawBytes.Count < index + 1)
            {
                return false;
            }

            PayloadSize = RawBytes[index++];

            if (RawBytes.Count < index + PayloadSize)
            {
                return false;
            }

            // GetRange copies the bytes, so Payload stays the same if the received list is changed
            // later.
            Payload = RawBytes.GetRange(index, PayloadSize);
            index = index + PayloadSize;
            return true;
        }
    }
}
