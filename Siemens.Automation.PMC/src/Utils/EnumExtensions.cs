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

        public static bool IsSet<T>(this T value, T flag) where T : struct
        {
            // Plain numbers (a register, a byte) test their bits the same way.
            if (!(value is Enum)) return (Convert.ToUInt64(value) & Convert.ToUInt64(flag)) == Convert.ToUInt64(flag);
            return ((Enum)(object)value).HasFlag((Enum)(object)flag);
        }

        /// <summary>
        /// True when value has at least one of the bits of flags.
        /// </summary>
        public static bool IsAnySet<T>(this T value, T flags) where T : struct
        {
            return (Convert.ToUInt64(value) & Convert.ToUInt64(flags)) != 0;
        }

        /// <summary>
        /// value with flag switched on or off.
        /// </summary>
        public static T Set<T>(this T value, T flag, bool on) where T : struct
        {
            ulong bits = on ? Convert.ToUInt64(value) | Convert.ToUInt64(flag) : Convert.ToUInt64(value) & ~Convert.ToUInt64(flag);
            return (T)Enum.ToObject(typeof(T), bits);
        }

        public static bool IsNotSet<T>(this T value, T flag) where T : struct
        {
            return !value.IsSet(flag);
        }

        public static TAttribute GetAttributeOfType<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            return (TAttribute)value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(TAttribute), false)[0];
        }

        public static T Parse<T>(this string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
