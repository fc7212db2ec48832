/*
 * Builder for a write-single-register response, which carries a register address and a value; both
 * are parsed from RawBytes as 16-bit values and reused in that order as CRC input.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames.ModbusFrameBuilders
{
    public class WriteSingleRegisterResponseBuilder : ModbusFrameBuilder
    {
        public ushort RegisterAddress { get; set; }
        public ushort RegisterValue { get; set; }

        protected override ModbusFrame BuildFrame()
        {
            return new WriteSingleRegisterResponse(SlaveAddress, FunctionCode, Crc, RawBytes.ToArray(),
                RegisterAddress, RegisterValue);
        }

        protected override List<byte> BuildBytesForCrc()
        {
            var bytes = new List<byte>
            {
                SlaveAddress,
                FunctionCode
            };
            // Address comes before value in the CRC bytes, the same order in which
            // FillConcreteFrameValuesFromRawBytes reads them.
            bytes.AddRange(ModbusUtilities.ConvertToBigEndianBytes(RegisterAddress));
            bytes.AddRange(ModbusUtilities.ConvertToBigEndianBytes(RegisterValue));
            return bytes;
        }

        protected override bool FillConcreteFrameValuesFromRawBytes(ref int index)
        {
            // Four bytes from index are needed in total; each half is checked separately, so a
            // two-byte remainder sets RegisterAddress and then returns false.
            if (RawBytes.Count < index + 2)
                return false;

            RegisterAddress = ModbusUtilities.ConvertToRegisterValue(RawBytes[index], RawBytes[index + 1]);
            index += 2;

            if (RawBytes.Count < index + 2)
                return false;

            RegisterValue = ModbusUtilities.ConvertToRegisterValue(RawBytes[index], RawBytes[index + 1]);
            index += 2;
            return true;
        }
    }
}
