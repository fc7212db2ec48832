/*
 * Turns a hex string into bytes two characters at a time, so "0A1F" gives 0x0A, 0x1F, and an odd
 * trailing character is ignored.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace ProfiBusMaster
{
    internal static class ResponseConverter
    {
        public static byte[] ToByteArray(string response)
        {
            var split = Regex.Matches(response, "..").Cast<Match>().Select(m => m.Value).ToArray();

            var data = new byte[split.Length];
            for (var i = 0; i < split.Length; i++)
            {
                data[i] = System.Convert.ToByte(split[i], 16);
            }
            return data;
        }
    }
}
