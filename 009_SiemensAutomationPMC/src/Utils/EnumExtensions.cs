using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Utils
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The single flags (non-zero members) set in value.
        /// </summary>
        public static IEnumerable<T> GetFlags<T>(this T value) where T : struct
        {
            Enum e = (Enum)(object)value;
            return Enum.GetValues(typeof(T)).Cast<Enum>()
                .Where(x => Convert.ToUInt64(x) != 0 && e.HasFlag(x))
                .Cast<T>();
        }

        public static T Parse<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
