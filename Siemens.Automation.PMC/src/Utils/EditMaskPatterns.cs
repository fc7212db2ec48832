using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Regular expressions for the RegEx edit masks of the address and port editors. The masks
    /// match whole input, so only the station name pattern, which is used with Regex.IsMatch,
    /// carries anchors.
    /// </summary>
    public static class EditMaskPatterns
    {
        private const string IpByte = "(25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[1-9]?[0-9])";

        public static string CreateIpAddress()
        {
            return IpByte + "\\." + IpByte + "\\." + IpByte + "\\." + IpByte;
        }

        public static string CreateHostAddress()
        {
            return CreateIpAddress() + "|[A-Za-z0-9]([A-Za-z0-9.-]*[A-Za-z0-9])?";
        }

        public static string CreateStationName()
        {
            return "^[a-z0-9]([a-z0-9-]{0,61}[a-z0-9])?(\\.[a-z0-9]([a-z0-9-]{0,61}[a-z0-9])?)*$";
        }

        public static string CreateTcpPort()
        {
            return CreateFrom(1, 65535);
        }

        public static string CreateModbusAddress()
        {
            return CreateFrom(1, 247);
        }

        public static string CreateProfibusAddress()
        {
            return CreateFrom(1, 126);
        }

        /// <summary>
        /// Pattern of the whole numbers from min to max (both included, no leading zeros).
        /// </summary>
        public static string CreateFrom(int min, int max)
        {
            var parts = new List<string>();
            // One sub-range per digit count, each written digit by digit.
            for (int low = min; low <= max; )
            {
                string lowText = low.ToString(CultureInfo.InvariantCulture);
                int lengthEnd = (int)System.Math.Min(max, System.Math.Pow(10, lowText.Length) - 1);
                parts.Add(SameLength(lowText, lengthEnd.ToString(CultureInfo.InvariantCulture)));
                if (lengthEnd == int.MaxValue)
                {
                    break;
                }
                low = lengthEnd + 1;
            }
            return "(" + string.Join("|", parts) + ")";
        }

        private static string SameLength(string low, string high)
        {
            if (low.Length == 1)
            {
                return low == high ? low : "[" + low + "-" + high + "]";
            }
            if (low[0] == high[0])
            {
                return low[0] + SameLength(low.Substring(1), high.Substring(1));
            }
            string rest = new string('9', low.Length - 1);
            string zeros = new string('0', low.Length - 1);
            var parts = new List<string> { low[0] + SameLength(low.Substring(1), rest) };
            if (high[0] - low[0] > 1)
            {
                parts.Add(SameLength(((char)(low[0] + 1)).ToString(), ((char)(high[0] - 1)).ToString()) + string.Concat(Enumerable.Repeat("[0-9]", low.Length - 1)));
            }
            parts.Add(high[0] + SameLength(zeros, high.Substring(1)));
            return "(" + string.Join("|", parts) + ")";
        }
    }
}
