/*
 * Builder for a write-multiple-registers response, which carries a starting address and a register
 * count; both are parsed from RawBytes as 16-bit values and written back in the same order as CRC
 * input.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames.ModbusFrameBuilders
{
    public class WriteMultipleRegistersResponseBuilder : ModbusFrameBuilder
    {
        public ushort StartingAddress { get; set; }
        public ushort QuantityOfRegisters { get; set; }

        protected override ModbusFrame BuildFrame()
        {
            return new WriteMultipleRegistersResponse(SlaveAddress, FunctionCode, Crc, RawBytes.ToArray(),
                StartingAddress, QuantityOfRegisters);
        }

        protected override List<byte> BuildBytesForCrc()
        {
            var bytes = new List<byte>
            {
                SlaveAddress,
                FunctionCode
            };
            bytes.AddRange(ModbusUtilities.ConvertToBigEndianBytes(StartingAddress));
            bytes.AddRange(ModbusUtilities.ConvertToBigEndianBytes(QuantityOfRegisters));
            return bytes;
        }

        protected override bool FillConcreteFrameValuesFromRawBytes(ref int index)
        {
            // Each 16-bit field needs two remaining bytes and advances index by 2, so a complete
            // parse consumes 4 bytes.
            if (RawBytes.Count < index + 2)
                return false;

            StartingAddress = ModbusUtilities.ConvertToRegisterValue(RawBytes[index], RawBytes[index + 1]);
            index += 2;

            // A buffer holding only the address returns false after index has already moved past
            // it.
            if (RawBytes.Count < index + 2)
                return false;

            QuantityOfRegisters = ModbusUtilities.ConvertToRegisterValue(RawBytes[index], RawBytes[index + 1]);
            index += 2;
            return true;
        }
    }
}
