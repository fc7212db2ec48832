using System;

namespace Siemens.Automation.PMC.Base.Driver
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The member's name with its value, e.g. "Even (2)".
        /// </summary>
        public static string EvaluateEnumMemberValueString(this Enum value)
        {
            return value + " (" + Convert.ToInt64(value) + ")";
        }
    }
}
