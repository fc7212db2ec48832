/*
 * Single-value converter that turns the bound value into a string key and returns the localized
 * string LocalizationManager.GetString gives for it.
 */
using System;
using System.Globalization;
using System.Text;

namespace Siemens.Common.UI.Utilities
{
    public class ResourceConverter : OneSidedConverter
    {
        protected override object InternalConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string resourceKey = System.Convert.ToString(value);

            return Siemens.Common.Localization.LocalizationManager.GetString(resourceKey);
        }
    }
}
