using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Siemens.Common.UI.Utilities
{
    /// <summary>
    /// This is an multi-value Convertor base class for one-sided conversions. 
    /// Classes that derive from this class override the InternalConvert function where the conversion takes place.  
    /// </summary>
    public abstract class OneSidedMultiConverter : IMultiValueConverter
    {
        /// <summary>Signature of the function that will be overwritten in the
        /// deriving classes  
        /// </summary>
        protected abstract object InternalConvert(object[] values, Type targetType, object parameter, CultureInfo culture);

        #region IConverter Members

        /// <summary>Calls InternalConvert in a try-catch block. If an exception was thrown in
        /// InternalConvert, Convert will return null to avoid crashes.  
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any exception from InternalConvert is swallowed and the binding receives null, so a
            // failing conversion shows an empty target rather than stopping the interface.
            try
            {
                return this.InternalConvert(values, targetType, parameter, culture);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary> 
        /// For one-sided converters this function does nothing but return null.  
        /// </summary> 
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only suitable for one-way bindings, because nothing is ever converted back to the
            // sources.
            return null;
        }
        #endregion
    }

}
