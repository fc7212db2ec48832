using System;
using System.Globalization;

namespace Siemens.Automation.PMC.Controls
{
    public static class SpinEditExtensions
    {
        /// <summary>
        /// The value a spin editor takes while it is edited: a value that is not a number keeps
        /// the old value, a number outside min..max is pulled to the nearest bound.
        /// </summary>
        public static object HandleEditValueChanging(object oldValue, object newValue, int minValue, int maxValue)
        {
            decimal value;
            if (newValue == null || !decimal.TryParse(Convert.ToString(newValue, CultureInfo.CurrentCulture), NumberStyles.Number, CultureInfo.CurrentCulture, out value))
            {
                return oldValue;
            }
            if (value < minValue)
            {
                return (decimal)minValue;
            }
            if (value > maxValue)
            {
                return (decimal)maxValue;
            }
            return newValue;
        }
    }
}
