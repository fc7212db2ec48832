using System.Text;

namespace Siemens.Automation.PMC.Protocols.Modbus.Util
{
    public static class Helper
    {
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
