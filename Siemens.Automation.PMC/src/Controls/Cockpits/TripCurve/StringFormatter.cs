/*
 * Turns doubles into short display strings for the trip-curve view. Format3DigitsWithPrefix scales
 * a value to an SI prefix from nano to giga and passes the scaled number to Format3Digits, which
 * shows fewer decimals as the number grows. FormatTime renders a duration given in seconds,
 * picking the unit by size, from h:mm down to thousandths of a millisecond.
 */
using System;
using System.Globalization;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public static class StringFormatter
    {
        /// <summary>
        /// Read once when the type is initialized, so a later change of the current culture does
        /// not reach the separator used in FormatTime's sub-100 ms branches.
        /// </summary>
        private static readonly string Sep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

        /// <summary>
        ///     3 significant digit formatting with SI size prefix and unit
        /// </summary>
        /// <param name="unit">unit of the base value, is shown after size prefix and space separator e.g.: "A"</param>
        /// <returns>value formatted e.g.: "4.56 µA"</returns>
        public static string Format3DigitsWithPrefix(double value, string unit)
        {
            double f;
            string prefix;

            // Thresholds are tested from largest down, and zero or anything under 1e-6 falls to
            // the nano branch. Example: 1234 with unit "A" gives f = 1.234, prefix "k" and the
            // result "1.23 kA".
            if (value >= 1e9)
            {
                f = value*1e-9;
                prefix = "G";
            }
            else if (value >= 1e6)
            {
                f = value*1e-6;
                prefix = "M";
            }
            else if (value >= 1e3)
            {
                f = value*1e-3;
                prefix = "k";
            }
            else if (value >= 1)
            {
                f = value*1;
                prefix = "";
            }
            else if (value >= 1e-3)
            {
                f = value*1e3;
                prefix = "m";
            }
            else if (value >= 1e-6)
            {
                f = value*1e6;
                prefix = "µ";
            }
            else
            {
                f = value*1e9;
                prefix = "n";
            }

            object displayValue = Format3Digits(f);
            return $@"{displayValue} {prefix}{unit}";
        }

        public static string FormatTime(double time)
        {
            if (double.IsInfinity(time))
            {
                return "  ∞  ";
            }

            var cc = (CultureInfo) CultureInfo.CurrentCulture.Clone();
            // TimeSpan counts 1e7 ticks per second, and the cast truncates anything finer than one
            // tick.
            TimeSpan s = new TimeSpan((long) (time*1E7));

            if (s.TotalHours >= 1)
            {
                return string.Format(cc, "{0:h\\:mm} h", s);
            }
            if (s.TotalMinutes >= 1)
            {
                return string.Format(cc, "{0:m\\:ss} min", s);
            }
            if (s.TotalSeconds >= 10)
            {
                return string.Format(cc, "{0:s\\.f} s", s);
            }
            if (s.TotalSeconds >= 1)
            {
                return string.Format(cc, "{0:s\\.ff} s", s);
            }
            if (s.TotalMilliseconds >= 100)
            {
                return string.Format(cc, "{0:fff} ms", s);
            }
            // Below 100 ms the digits are built by hand: ms holds the whole milliseconds and ms2
            // the next three digits, truncated. Example: 12.5 ms gives ms = 12 and ms2 = 500,
            // shown as "12.5 ms". For 2.25 ms, ms2 / 10 = 25, shown as "2.25 ms".
            int ms = (int) s.TotalMilliseconds;
            int ms2 = (int) (s.TotalMilliseconds*1000)%1000;

            if (ms >= 10)
            {
                return string.Format(cc, "{0:##0}{1}{2:0} ms", ms, Sep, ms2/100);
            }
            if (ms >= 1)
            {
                return string.Format(cc, "{0:##0}{1}{2:00} ms", ms, Sep, ms2/10);
            }
            if (ms == 0 && ms2 == 0)
            {
                return string.Format(cc, "{0:0}{1}{2:00} ms", 0, Sep, 0);
            }
            // Under 1 ms all three microsecond digits are kept, padded to three,
            // so e.g. 0.05 ms shows "0.050 ms".
            return string.Format(cc, "{0:0}{1}{2:000} ms", ms, Sep, ms2);
        }

        private static object Format3Digits(double value)
        {
            // About three digits stay visible: 45.67 gives "45.7" and 4.567 gives "4.57". Above
            // 100 the format adds a leading space, so 456.7 gives " 457".
            if (value > 100)
            {
                return value.ToString(" 0", CultureInfo.CurrentCulture);
            }
            if (value > 10)
            {
                return value.ToString("0.0", CultureInfo.CurrentCulture);
            }
            return value.ToString("0.00", CultureInfo.CurrentCulture);
        }
    }
}
