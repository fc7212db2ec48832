using System.Linq;
using System.Text.RegularExpressions;

namespace Siemens.Automation.PMC.Utils
{
    public static class StringExtensions
    {
        /// <summary>
        /// Keeps the end of a text longer than maxLength, marked by the prefix, e.g. "...\\folder\\file".
        /// </summary>
        public static string SubstringRight(this string value, string prefix, int maxLength)
        {
            if (value == null || value.Length <= maxLength)
            {
                return value;
            }
            return prefix + value.Substring(value.Length - (maxLength - prefix.Length));
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotNullOrEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// The string itself, or an empty string for null.
        /// </summary>
        public static string ToNotNull(this string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>
        /// Splits at the separator and trims each part; empty parts are dropped.
        /// </summary>
        public static string[] SplitTrim(this string value, char separator)
        {
            return value.ToNotNull().Split(separator).Select(x => x.Trim()).Where(x => x.Length > 0).ToArray();
        }

        /// <summary>
        /// False for null; otherwise whether the pattern matches somewhere in the string.
        /// </summary>
        public static bool RegexMatch(this string value, string pattern)
        {
            return value != null && Regex.IsMatch(value, pattern);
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

        /// <summary>
        /// True when the text equals one of the values.
        /// </summary>
        public static bool Contains(this string value, params string[] values)
        {
            return System.Array.IndexOf(values, value) >= 0;
        }

        /// <summary>
        /// The text without the first count occurrences of the part, e.g. "Trips PLUS".Remove("PLUS", 1) gives "Trips ".
        /// </summary>
        public static string Remove(this string value, string part, int count)
        {
            for (int i = 0; i < count; i++)
            {
                int index = value.IndexOf(part, System.StringComparison.Ordinal);
                if (index < 0)
                {
                    break;
                }
                value = value.Remove(index, part.Length);
            }
            return value;
        }
    }
}
