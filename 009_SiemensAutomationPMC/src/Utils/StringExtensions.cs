using System.Text.RegularExpressions;

namespace Siemens.Automation.PMC.Utils
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotNullOrEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        public static string FormatString(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// Like Substring, but a part reaching past the end is cut at the end: "AB".SubstringSafe(0, 4) gives "AB".
        /// </summary>
        public static string SubstringSafe(this string value, int startIndex, int length)
        {
            if (startIndex >= value.Length)
            {
                return string.Empty;
            }
            return value.Substring(startIndex, System.Math.Min(length, value.Length - startIndex));
        }

        public static string RegexReplace(this string value, string pattern, string replacement)
        {
            return Regex.Replace(value, pattern, replacement);
        }
    }
}
