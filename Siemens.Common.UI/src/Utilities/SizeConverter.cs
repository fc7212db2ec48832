/*
 * Returns TrueCaseSize or FalseCaseSize depending on Convert.ToBoolean of the bound value. An
 * unset value gives FalseCaseSize, and input that cannot be converted yields null through
 * OneSidedConverter. Both sizes default to 0.
 */
using System;
using System.Windows;
using System.Globalization;

namespace Siemens.Common.UI.Utilities
{
    public class SizeConverter : OneSidedConverter
    {
        public int FalseCaseSize { get; set; }
        public int TrueCaseSize { get; set; }

        protected override object InternalConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == DependencyProperty.UnsetValue)
            {
                return FalseCaseSize;
            }
            if (System.Convert.ToBoolean(value))
            {
                return TrueCaseSize;
            }
            else
            {
                return FalseCaseSize;
            }
        }
    }

}
