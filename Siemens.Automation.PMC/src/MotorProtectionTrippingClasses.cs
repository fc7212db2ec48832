using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Siemens.Automation.PMC
{
    /// <summary>
    /// The tripping classes a motor protection trip unit offers. A class is named by its number,
    /// which is also its tripping time in seconds (class 10 trips within 10 s).
    /// </summary>
    public class MotorProtectionTrippingClasses
    {
        private readonly int[] m_Values;

        private MotorProtectionTrippingClasses(int[] values)
        {
            m_Values = values;
        }

        /// <summary>
        /// Null when no classes are listed.
        /// </summary>
        public static MotorProtectionTrippingClasses CreateFromArray(int[] values)
        {
            return values == null ? null : new MotorProtectionTrippingClasses(values);
        }

        public int[] GetValues()
        {
            return m_Values;
        }

        /// <summary>
        /// Id, display text and tripping time of each class.
        /// </summary>
        public IEnumerable<Tuple<int, string, double>> GetTextValues()
        {
            return m_Values.Select(x => Tuple.Create(x, x.ToString(CultureInfo.InvariantCulture), (double)x));
        }

        /// <summary>
        /// The tripping time of the class.
        /// </summary>
        public double GetValue(int trippingClass)
        {
            return GetTextValues().First(x => x.Item1 == trippingClass).Item3;
        }
    }
}
