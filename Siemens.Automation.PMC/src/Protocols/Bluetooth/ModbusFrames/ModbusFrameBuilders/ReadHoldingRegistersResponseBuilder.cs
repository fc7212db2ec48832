/*
 * Builder for a read-holding-registers response: it parses the byte count and register data from
 * RawBytes, supplies the bytes the CRC is computed over, and creates the
 * ReadHoldingRegistersResponse frame.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames.ModbusFrameBuilders
{
    public class ReadHoldingRegistersResponseBuilder : ModbusFrameBuilder
    {
        public byte ByteCount { get; set; }
        public ushort[] RegisterValues { get; set; } = new ushort[0];

        protected override ModbusFrame BuildFrame()
        {
            return new ReadHoldingRegistersResponse(SlaveAddress, FunctionCode, Crc, RawBytes.ToArray(), ByteCount,
                RegisterValues);
        }

        protected override List<byte> BuildBytesForCrc()
        {
            var list = new List<byte>();
            list.Add(SlaveAddress);
            list.Add(FunctionCode);
            list.Add(ByteCount);
            // The CRC input is rebuilt from the parsed register values rather than copied from the
            // raw slice.
            foreach (var item in RegisterValues)
            {
                list.AddRange(ModbusUtilities.ConvertToBigEndianBytes(item));
            }
            return list;
        }

        protected override bool FillConcreteFrameValuesFromRawBytes(ref int index)
        {
            // Returns false when the byte count itself is missing; otherwise index moves past it.
            if (RawBytes.Count < index + 1)
                return false;

            ByteCount = RawBytes[index++];

            // The byte count must be fully backed by data, e.g. ByteCount 4 read at index 2 needs
            // at least 7 raw bytes, yields two register values and leaves index at 7.
            if (RawBytes.Count < index + ByteCount)
                return false;

            RegisterValues = ModbusUtilities.ConvertToRegisterValues(RawBytes.GetRange(index, ByteCount));
            index += ByteCount;

            return true;
        }
    }
}
