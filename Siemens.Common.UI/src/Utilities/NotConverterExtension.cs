using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;

namespace Siemens.Common.UI.Utilities
{
    /// <summary>
    /// Converts a boolean value by returning the inverse
    /// </summary>
    public class NotConverterExtension : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Whenever binding cannot be used, this method is used to pass a converter to the calling instance (eg. control, panel..). 
        /// </summary>
        /// <param name="serviceProvider">Service Provider</param>
        /// <returns>Reference to converter object</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Convert method
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="targetType">Target Type</param>
        /// <param name="parameter">Optional paramter</param>
        /// <param name="culture">Culture Identifier</param>
        /// <returns>Converted object</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a bool; null or other types throw at the unboxing cast.
            return !(bool)value;
        }

        /// <summary>
        /// Back Convert method
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="targetType">Target Type</param>
        /// <param name="parameter">Optional paramter</param>
        /// <param name="culture">Culture Identifier</param>
        /// <returns>ConvertedBack object</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

    }
}
