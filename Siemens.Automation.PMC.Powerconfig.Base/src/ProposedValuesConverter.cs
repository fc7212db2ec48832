using System;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	/// <summary>
	/// Wrapper class for the default TypeConverter to support proposed Values in the PropertyGrid.
	/// </summary>
	public   class ProposedValuesConverter : StringConverter
	{
		public   override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
			// Every source type is reported as convertible, not only string.
			return true;
		}
        ///<summary>
        /// Returns the given value unchanged.
        ///</summary>
        public   override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,  object value, Type destinationType)
        {
            // Culture and destinationType are ignored, so a non-string value is returned as-is.
            return value;
		}
        // Mono's property grid hands a value picked from the list (of the parameter's type) to the row, typed as its
        // shown text, through ConvertFrom: it is taken as it is.
        public   override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return value;
        }
	}
}
