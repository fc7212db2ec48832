/*
 * Parses a string to an int with int.Parse; when parsing fails, the original string is returned
 * unchanged. Non-string values go to Int32Converter.
 */
namespace Siemens.Automation.PMC.Powerconfig.Base
{
    using System.ComponentModel;
    using System.Globalization;

    public class IntConverter:Int32Converter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            object convertedValue;
            if (value is string)
            {
                try
                {
                    // int.Parse uses the current thread culture, not the culture argument.
                    convertedValue = int.Parse(value.ToString());
                }
                catch (System.Exception)
                {
                    // For example, "12a" comes back as the string "12a" instead of throwing.
                    convertedValue = value;
                }
            }
            else
            {
                return base.ConvertFrom(context, culture,value);
            }
            return convertedValue;
        }
    }
}
