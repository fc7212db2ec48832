/*
 * Extension methods that compare two values as doubles and return false whenever compareValue is
 * null or not a value type. A null value becomes double.MaxValue in IsLower and double.MinValue in
 * IsGreater, so it never passes either test.
 */
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.Features
{
    public static class FeatureValueMinMaxComparer
    {
        public static bool IsLower(this object value, object compareValue)
        {
            if (compareValue != null && compareValue.GetType().IsValueType)
            {
                if (value == null)
                    value = double.MaxValue;

                // Example: 3.IsLower(5.0) converts both to double and returns true.
                return Convert.ToDouble(value) < Convert.ToDouble(compareValue);
            }
            return false;
        }

        public static bool IsGreater(this object value, object compareValue)
        {
            if (compareValue != null && compareValue.GetType().IsValueType)
            {
                if (value == null)
                    value = double.MinValue;
                return Convert.ToDouble(value) > Convert.ToDouble(compareValue);
            }

            return false;
        }
    }
}
