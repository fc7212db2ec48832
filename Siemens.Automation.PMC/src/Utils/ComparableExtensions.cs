using System;

namespace Siemens.Automation.PMC.Utils
{
    public static class ComparableExtensions
    {
        /// <summary>
        /// True when min &lt;= value &lt;= max.
        /// </summary>
        public static bool IsBetween<T>(this T value, T min, T max) where T : IComparable<T>
        {
            return value.CompareTo(min) >= 0 && value.CompareTo(max) <= 0;
        }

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

        /// <summary>
        /// Whether min &lt; value &lt; max: the limits themselves are outside.
        /// </summary>
        public static bool IsBetweenOnly<T>(this T value, T min, T max) where T : IComparable<T>
        {
            return value.CompareTo(min) > 0 && value.CompareTo(max) < 0;
        }

        /// <summary>
        /// Compares element by element; where one array is the start of the other, the shorter is less.
        /// </summary>
        public static int StructuralCompare<T>(this T[] lhs, T[] rhs) where T : IComparable<T>
        {
            for (int i = 0; i < lhs.Length && i < rhs.Length; i++)
            {
                int result = lhs[i].CompareTo(rhs[i]);
                if (result != 0)
                {
                    return result;
                }
            }
            return lhs.Length.CompareTo(rhs.Length);
        }
    }
}
