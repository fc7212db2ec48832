/*
 * Parses, clamps, rounds and formats numeric text for a float input field, using the current
 * culture. Validate clamps the parsed value to Minimum..Maximum, snaps it to a multiple of Step
 * and then clamps again. The FormatToFloat overloads render the result with a digit count taken
 * from the typed text. Increment and decrement move by Step, or by 1 or 0.1 when Step is zero.
 * IsInLimit, IsValidNumber and MaxPrecisionReached let a caller check text while it is being
 * typed.
 */
using System;
using System.Globalization;

namespace Siemens.Automation.PMC.Controls
{
    public class SiemensFloatController
    {
        public double Maximum { get; set; }
        public double Minimum { get; set; }
        public int Precision
        {
            get { return m_Precision; }
            set
            {
                // Values outside 0 to 4 are ignored and the previous precision is kept.
                if (value > -1 && value < 5)
                    m_Precision = value;
            }
        }
        public float Step { get; set; }
        public char DecimalSeparator
        {
            get { return char.Parse(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator); }
        }

        private int m_Precision;

        /// <summary>
        /// Minimum keeps its default of 0, so the default range is 0 to 100, and a Step of 0 turns
        /// snapping off.
        /// </summary>
        public SiemensFloatController()
        {
            Precision = 2;
            Maximum = 100;
            Step = 0;
        }

        public double Validate(string text)
        {
            double limitedNumber = LimitNumber(text);
            // The second clamp is needed because snapping can cross a bound. For example, with
            // Maximum 10 and Step 4, 10 snaps to 12 and is clamped back to 10.
            return LimitNumber(RoundToStep(limitedNumber));
        }

        private double LimitNumber(string text)
        {
            double value;
            // On a parse failure TryParse leaves value at 0, so unparsable text is treated as 0
            // before clamping.
            Double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);

            return LimitNumber(value);
        }

        public double LimitNumber(double value)
        {
            double result;
            if (value < Minimum)
                result = Minimum;
            else if (value > Maximum)
                result = Maximum;
            else
                result = value;
            return result;
        }

        public double IncrementToNextStep(double value)
        {
            double currentValue = RoundToStep(value);
            if (Step == 0)
            {
                // Whole values move by 1 and fractional ones by 0.1, so 2 becomes 3 and 2.5
                // becomes 2.6. The result is not clamped to Minimum or Maximum.
                if (value % 1.0 == 0)
                    return currentValue + 1.0;
                else
                    return currentValue + 0.1;
            }
            return currentValue + Step;
        }

        public double DecrementToPreviousStep(double value)
        {
            double currentValue = RoundToStep(value);
            if (Step == 0)
            {
                if (value % 1.0 == 0)
                    return currentValue - 1.0;
                else
                    return currentValue - 0.1;
            }
            return currentValue - Step;
        }

        public double RoundToStep(double value)
        {
            if (Step == 0)
                return value;
            // Divides by Step, rounds the quotient to Precision decimals, then rounds it to a
            // whole number with midpoints away from zero, and scales it back. For example, with
            // Step 0.5, 1.26 becomes 2.52, then 3, then 1.5.
            return Math.Round(Math.Round(value * (1 / Step), Precision), MidpointRounding.AwayFromZero) * Step;
        }

        public string FormatToFloatWithValidation(string text)
        {
            // Counts the digits after the separator in the typed text, so "3.14159" gives 5. Text
            // without a separator gives 0. The count is then capped at Precision.
            int precision = text.IndexOf(DecimalSeparator) == -1 ?
                                             0 :
                                             text.Length - (1 + text.IndexOf(DecimalSeparator));
            precision = Math.Min(m_Precision, precision);

            return FormatToFloat(Validate(text), precision, text.StartsWith("-"));
        }

        /// <summary>
        /// Works like FormatToFloatWithValidation but does not cap the digit count, so "1.23456"
        /// keeps five decimals even when Precision is 2.
        /// </summary>
        public string FormatToFloatWithUserPrecisionAndValidation(string text)
        {
            int precision = text.IndexOf(DecimalSeparator) == -1 ?
                                             0 :
                                             text.Length - (1 + text.IndexOf(DecimalSeparator));
            return FormatToFloat(Validate(text), precision, text.StartsWith("-"));
        }

        public string FormatToFloat(string s)
        {
            double value;
            Double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
            int precision = s.IndexOf(DecimalSeparator) == -1 ?
                                             0 :
                                             s.Length - (1 + s.IndexOf(DecimalSeparator));
            return FormatToFloat(value, precision, s.StartsWith("-"));

        }

        private static string FormatToFloat(double value, int precision, bool negative)
        {
            // Builds a custom format of one integer digit followed by precision zeros; precision 3
            // gives "0.000", and string.Format rounds to that many decimals.
            string format = "0";
            if (precision > 0)
                format += ".";
            for (int i = 0; i < precision; i++)
            {
                format += "0";
            }

            // When the source text began with a minus and the value is zero, the minus is written
            // out explicitly in front of the formatted zero.
            if (negative && value == 0)
            {
                return string.Format("-{0:" + format + "}", value);
            }
            return string.Format("{0:" + format + "}", value);
        }

        public bool IsInLimit(string text)
        {
            // Text with a leading "00" is rejected. Text that does not parse counts as within
            // limits, so partial input such as "-" passes.
            if (text.StartsWith("00"))
                return false;

            double value;
            return !Double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) || (value >= Minimum && value <= Maximum);
        }

        public static bool IsValidNumber(string text)
        {
            double value;
            return Double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        /// <summary>
        /// A separator at index 0, as in ".123", is not counted, so such text never reports that
        /// the precision limit is reached.
        /// </summary>
        public bool MaxPrecisionReached(string text)
        {
            // The caller passes the text with the typed digit already in, so this is true once the
            // digits after the separator exceed Precision, e.g. "1.234" with Precision 2.
            if (text.IndexOf(DecimalSeparator) > 0 && text.Length - Precision > 1 + text.IndexOf(DecimalSeparator)) // max. Stellen erreicht
            {
                return true;
            }
            return false;
        }
    }
}
