using System.Text;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util
{
    /// <summary>
    /// Formatting helpers for frame logging.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Writes count bytes from offset as two-digit hex values, separated by the given character.
        /// </summary>
        public static string ToHexaDecimal(byte[] data, int offset, int count, char separator)
        {
            StringBuilder sb = new StringBuilder(count * 3);
            for (int i = offset; i < offset + count; i++)
            {
                if (i > offset) sb.Append(separator);
                sb.Append(data[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
