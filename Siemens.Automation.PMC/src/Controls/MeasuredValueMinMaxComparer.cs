using System;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Extension helpers for checking a measured value against a limit; a limit that is null or not
    /// a value type never counts as exceeded.
    /// </summary>
    public static class MeasuredValueMinMaxComparer
    {
        /// <summary>
        /// Determines whether [is lower] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="compareValue">The compare value.</param>
        /// <returns></returns>
        public static bool IsLower(this object value, object compareValue)
        {
            if (compareValue != null && compareValue.GetType().IsValueType)
            {
                // A missing value becomes double.MaxValue so it is never lower than a numeric
                // limit.
                if (value == null)
                {
                    value = double.MaxValue;
                }

                return Convert.ToDouble(value) < Convert.ToDouble(compareValue);
            }

            return false;
        }

        /// <summary>
        /// Determines whether [is greater] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="compareValue">The compare value.</param>
        /// <returns></returns>
        public static bool IsGreater(this object value, object compareValue)
        {
            if (compareValue != null && compareValue.GetType().IsValueType)
            {
                // A missing value becomes double.MinValue so it is never greater than a numeric
                // limit.
                if (value == null)
                {
                    value = double.MinValue;
                }

                return Convert.ToDouble(value) > Convert.ToDouble(compareValue);
            }

            return false;
        }
    }
}
