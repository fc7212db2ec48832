using System;

namespace Siemens.Automation.PMC.Utils
{
    public static class ComparableExtensions
    {
        /// <summary>
        /// The value limited to [min, max]: below min gives min, above max gives max.
        /// </summary>
        public static T GetValueInRange<T>(this T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
            {
                return min;
            }
            if (value.CompareTo(max) > 0)
            {
                return max;
            }
            return value;
        }
    }
}
