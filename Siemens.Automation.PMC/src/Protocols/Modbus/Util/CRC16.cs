namespace Siemens.Automation.PMC.Protocols.Modbus.Util
{
    /// <summary>
    /// Modbus CRC-16 (polynomial 0xA001, start value 0xFFFF). Returned low byte first, the order it
    /// goes on the line, so a CRC over a frame including its own CRC is zero.
    /// </summary>
    public static class CRC16
    {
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
