using System;
using System.Linq;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Markup;

namespace Siemens.Common.UI
{
    /// <summary>
    /// IValueConverter class to compare a int value to a property or a markup extesion
    /// 
    /// </summary>
    public sealed class EqualsConverter :
        MarkupExtension,
        IValueConverter
    {

        /// <summary>
        /// Value to compare the value from the binding with
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Set to true if the return value should be inverted
        /// </summary>
        public bool Invert { get; set; }

        public EqualsConverter()
        {
            Value = 0;
            Invert = false;
        }

        /// <summary>
        /// True when the bound value parses as an Int32 equal to Value; Invert flips the result.
        /// Unparsable input gives Invert. A null value also gives Invert.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int iValue = 0;
            if (value == null || !Int32.TryParse(value.ToString(), out iValue))
            {
                return Invert;
            }

            if (iValue == Value)
            {
                return !Invert;
            }
            else
            {
                return Invert;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.Data.Binding.DoNothing;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
