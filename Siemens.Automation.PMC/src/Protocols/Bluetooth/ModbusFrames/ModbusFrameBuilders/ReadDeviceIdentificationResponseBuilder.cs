/*
 * Builds a read-device-identification response frame from a slave address, function code and one
 * byte count.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames.ModbusFrameBuilders
{
    /// <summary>
    /// Keeps only the byte count; the base builder's default CRC input and parsing are used
    /// unchanged.
    /// </summary>
    public class ReadDeviceIdentificationResponseBuilder : ModbusFrameBuilder
    {
        public byte ByteCount { get; set; }

        protected override ModbusFrame BuildFrame()
        {
            return new ReadDeviceIdentificationResponse(SlaveAddress, FunctionCode, Crc, RawBytes.ToArray(), ByteCount);
        }

        protected override List<byte> BuildBytesForCrc()
        {
            // The CRC input is these three header bytes, with the byte count last.
            return new List<byte> { SlaveAddress, FunctionCode, ByteCount };
        }

        protected override bool FillConcreteFrameValuesFromRawBytes(ref int index)
        {
            // At least one byte must remain at index: with index 2, Count must be 3 or more,
            // otherwise parsing fails and index stays unchanged.
            if (RawBytes.Count < index + 1)
                return false;

            ByteCount = RawBytes[index++];
            return true;
        }
    }
}
