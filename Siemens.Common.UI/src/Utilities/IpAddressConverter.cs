using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;

namespace Siemens.Common.UI.Utilities
{
    /// <summary>
    /// This converter removes 0.0.0.0 addresses for targets that do not have IP addresses
    /// </summary>
    public class IpAddressConverter : MarkupExtension, IValueConverter
    {
        //the markup extension (data bindings have to fall back to xmlns if not directly assigned a converter, 
        //so you'll need to use this with your namespace reference if you don't want to hard code it somewhere)
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string targetip = (string)value;

            if (string.IsNullOrEmpty(targetip))
            {
                return string.Empty;
            }
            if (targetip == "0.0.0.0")
            {
                return string.Empty;
            }
            return (string)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (string)value;
        }
    }
}
