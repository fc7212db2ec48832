namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util
{
    /// <summary>
    /// The Modbus RTU CRC (polynomial 0xA001 reflected, start value 0xFFFF).
    /// </summary>
    public static class CRC16
    {
        /// <summary>
        /// Returns the CRC of length bytes from offset as the two bytes sent on the line: low byte first, then high byte.
        /// </summary>
        public static byte[] CalculateCrc(byte[] data, int offset, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = offset; i < offset + length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return new byte[] { (byte)(crc & 0xFF), (byte)(crc >> 8) };
        }
    }
}
