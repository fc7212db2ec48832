using System;
using log4net.Util.TypeConverters;

namespace Siemens.Automation.PMC.Utils.Logging.Log4NetExt
{
    /// <summary>
    /// A Log4Net <see cref="IConvertFrom"/>/<see cref="IConvertTo"/> converter
    /// to load and save <see cref="ConfigOption"/>s from/to Log4Net appender definitions.
    /// </summary>
    public class ConfigOptionConverter : IConvertFrom, IConvertTo
    {
        /// <summary>
        /// Determines whether this instance can convert from the context type.
        /// Overridden to support <see cref="string"/> values as source.
        /// </summary>
        /// <param name="sourceType">Type of the source.</param>
        /// <returns>
        ///     <c>true</c> if this instance [can convert from] the specified source type; otherwise, <c>false</c>.
        /// </returns>
        public bool CanConvertFrom(Type sourceType)
        {
            // Only an exact string source is accepted, not types derived from it.
            return sourceType == typeof(string) ? true : false;
        }

        /// <summary>
        /// Converts a <see cref="string"/> to <see cref="ConfigOption"/>s.
        /// </summary>
        /// <param name="source">The string to convert to an object.</param>
        /// <returns>the <see cref="ConfigOption"/>s</returns>
        public object ConvertFrom(object source)
        {
            // A null or non-string source reaches the exception rather than producing a default
            // option.
            string srcString = source as string;
            if (srcString != null)
            {
                return new ConfigOption(srcString);
            }
            else
            {
                throw ConversionNotSupportedException.Create(typeof(ConfigOption), source);
            }
        }

        /// <summary>
        /// Determines whether this instance can convert to the type.
        /// Only <see cref="string"/> values are supported as target type.
        /// </summary>
        /// <param name="targetType">The target type.</param>
        /// <returns>
        ///     <c>true</c> if this instance [can convert to] the specified target type; otherwise, <c>false</c>.
        /// </returns>
        public bool CanConvertTo(Type targetType)
        {
            // True for string and for any type a string can be assigned to, such as object.
            return typeof(string).IsAssignableFrom(targetType);
        }

        /// <summary>
        /// Converts the specified <see cref="object"/> to the specified <see cref="Type"/>.
        /// </summary>
        /// <param name="source">The <see cref="ConfigOption"/>s.</param>
        /// <param name="targetType">Type of the target <see cref="string"/>.</param>
        /// <returns>The Log4Net appender definition string</returns>
        public object ConvertTo(object source, Type targetType)
        {
            ConfigOption cfgOption = source as ConfigOption;
            // The target type is rechecked here, so calling without CanConvertTo still throws for
            // unsupported targets.
            if (cfgOption != null && CanConvertTo(targetType))
            {
                return cfgOption.Format();
            }
            else
            {
                throw ConversionNotSupportedException.Create(targetType, source);
            }
        }
    }
}
