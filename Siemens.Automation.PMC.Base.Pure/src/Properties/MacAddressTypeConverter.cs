/*
 * Converts between six-byte arrays and hyphen-separated two-digit hexadecimal text for display and
 * editing. ConvertTo and ConvertFrom hand the work to the static GetString and GetValue, which can
 * also be called directly. Any other source or destination type falls through to the base
 * TypeConverter.
 */
using System.ComponentModel;
using System;
using System.Globalization;

namespace Siemens.Automation.PMC.Base.Properties
{
    public class MacAddressTypeConverter : TypeConverter
    {
        /// <summary>
        /// Pads the uppercase hex form to two digits. For example, 10 gives "A" and then "0A", and
        /// 171 gives "AB" unchanged.
        /// </summary>
        public static string FormatByte(byte b)
        {
            string retVal = b.ToString("X");
            if (retVal.Length == 2) return retVal; else return "0" + retVal;
        }

        public static string GetString(object value)
        {
            // Null, a non-byte-array value, or an array of any length other than six is all shown
            // as the all-zero text.
            Byte[] test = value as Byte[];
            if (test == null || test.Length != 6)
            {
                return "00-00-00-00-00-00";
            }
            else
            {
                return string.Format("{0}-{1}-{2}-{3}-{4}-{5}", FormatByte(test[0]), FormatByte(test[1]), FormatByte(test[2]), FormatByte(test[3]), FormatByte(test[4]), FormatByte(test[5]));
            }
        }

        public static object GetValue(string text)
        {
          
            string test = text;         

            string[] blubb = test.Split(new char[] { '-' });
            // Fewer than six hyphen-separated parts yields null. Parts after the sixth are
            // ignored, so "01-02-03-04-05-06-07" still parses to six bytes.
            if (blubb.Length < 6)
            {
                return null;
            }
            byte[] retVal = new byte[6];
            for (int i = 0; i < 6; i++)
            {
                // Each part is parsed as hex straight into the result array, so "a" and "0A" both
                // give 10. One unparsable or out-of-range part, such as "1FF", makes the whole
                // result null.
                if (!(byte.TryParse(blubb[i], System.Globalization.NumberStyles.HexNumber, null, out retVal[i])))
                {
                    return null;
                }
            }
            return retVal;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return GetString(value);
            }
            else
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // byte[] is reported as a convertible destination. Every other destination type is
            // decided by the base class.
            if (destinationType == typeof(byte[]))
            {
                return true;
            }
            else
            {
                return base.CanConvertTo(context, destinationType);
            }
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            else
            {
                return base.CanConvertFrom(context, sourceType);
            }
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // A malformed string comes back as null from GetValue rather than throwing.
            if (value is string)
            {
                return GetValue(value as string);
            }
            else
            {
                return base.ConvertFrom(context, culture, value);
            }
        }
    }


}
