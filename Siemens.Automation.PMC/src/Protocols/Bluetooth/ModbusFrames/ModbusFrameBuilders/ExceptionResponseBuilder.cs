/*
 * Builds or parses the 5-byte exception reply: slave address, function code, exception code, then
 * two CRC bytes. ModbusResponseBuilderFactory picks it for function codes that carry the 0x80
 * exception offset.
 */
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames.ModbusFrameBuilders
{
    public class ExceptionResponseBuilder : ModbusFrameBuilder
    {
        public byte ExceptionCode { get; set; }

        protected override ModbusFrame BuildFrame()
        {
            return new ExceptionResponse(SlaveAddress, FunctionCode, Crc, RawBytes.ToArray(), ExceptionCode);
        }

        protected override List<byte> BuildBytesForCrc()
        {
            return new List<byte>
            {
                SlaveAddress,
                FunctionCode,
                ExceptionCode
            };
        }

        /// <summary>
        /// Reads the one byte at index 2 and fails if the list ends before it; the two CRC bytes
        /// after it are left to the base class.
        /// </summary>
        protected override bool FillConcreteFrameValuesFromRawBytes(ref int index)
        {
            if (RawBytes.Count < index + 1)
            {
                return false;
            }

            ExceptionCode = RawBytes[index++];
            return true;
        }
    }
}
