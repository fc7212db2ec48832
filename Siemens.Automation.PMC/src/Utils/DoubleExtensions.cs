/*
 * Numeric helpers that replace NaN floats with a fallback and format doubles with an engineering
 * SI prefix letter.
 */
using System;

namespace Siemens.Automation.PMC.Utils
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// The int fallback is widened to float on return; every non-NaN value, infinities
        /// included, passes through unchanged.
        /// </summary>
        public static float ReplaceNaN(this float f, int value = 0)
        {
            if (float.IsNaN(f))
            {
                return value;
            }
            return f;
        }

        public static string ToSIPrefix(this double d, string format)
        {
            var suffixes = new[] { 'k', 'M', 'G', 'T', 'P', 'E', 'Z', 'Y' };
            var prefixes = new[] { 'm', 'μ', 'n', 'p', 'f', 'a', 'z', 'y' };

            // exp counts groups of three decimal digits, e.g. 1234 gives floor(3.09/3) = 1 and
            // prints as 1.234 with 'k'; 0.005 gives floor(-2.30/3) = -1, which the check below
            // sends to plain formatting; zero gives log10 of -infinity and is caught by
            // IsInfinity.
            var exp = Math.Floor(Math.Log10(Math.Abs(d)) / 3);
            if (double.IsInfinity(exp) || double.IsNaN(d) || Math.Abs(exp - -1) < 0.0000001)
            {
                return d.ToString(format);
            }

            var expInt = (int)exp;
            var newd = d * Math.Pow(1000, -expInt);

            char? prefix = null;
            switch (Math.Sign(expInt))
            {
                case -1:
                    if (-expInt - 1 < prefixes.Length)
                    {
                        prefix = prefixes[-expInt - 1];
                    }
                    break;
                case 1:
                    if (expInt - 1 < suffixes.Length)
                    {
                        prefix = suffixes[expInt - 1];
                    }
                    break;
            }

            // Appending a null char? adds nothing, so values with exp 0 print without a letter.
            return newd.ToString(format) + prefix;
        }
    }
}
