using System;
using System.Linq;
using System.Windows;
using System.Globalization;

namespace Siemens.Common.UI.Utilities
{
    /// <summary>
    /// Converter that is derived from IValueConverter but will never
    /// perform a two-way conversion. The ConvertBack will always return null.
    /// </summary>
    public abstract class OneSidedConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// If any exception is thrown in the internal convert function the method returns null.
        /// </summary>
        /// <param name="value">The value to be converted</param>
        /// <param name="targetType">The type of the target property/value</param>
        /// <param name="parameter">Parameter that can be passed when referencing a converter with in a binding</param>
        /// <param name="culture">Current CultureInfo</param>
        /// <returns>Converted value or null if there was an exception</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any exception from InternalConvert becomes null, so faulty input clears the target
            // instead of breaking the binding.
            try
            {
                return this.InternalConvert(value, targetType, parameter, culture);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Calls InternalConvert.
        /// </summary>
        /// <param name="value">The value to be converted</param>        
        /// <param name="targetType">The type of the target property/value</param>
        /// <param name="parameter">Parameter that can be passed when referencing a converter with in a binding</param>
        /// <param name="culture">Current CultureInfo</param>
        /// <returns>Converted value</returns>
        protected abstract object InternalConvert(object value, Type targetType, object parameter, CultureInfo culture);

        /// <summary>
        /// This method always returns null.
        /// </summary>
        /// <param name="value">most recent converted value</param>       
        /// <param name="targetType">type value/property of value that is being converted</param>
        /// <param name="parameter">parameter that can be passed when referencing a converter</param>
        /// <param name="culture">CultureInfo</param>
        /// <returns>Always null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning null writes null back to the source in two-way bindings; it is not
            // Binding.DoNothing.
            return null;
        }
    }

}
