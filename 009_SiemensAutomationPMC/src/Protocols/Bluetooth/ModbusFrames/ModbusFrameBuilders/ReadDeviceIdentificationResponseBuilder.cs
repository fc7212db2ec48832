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
    }
}
