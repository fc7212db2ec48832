using System;
using System.ComponentModel;
using System.Globalization;

using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	/// <summary>
	/// Converter to show drop down list with predefined values
	/// </summary>
	public class LocalizedStringsConverter : StringConverter
	{
		/// <summary>Overrides the CanConvertFrom method of TypeConverter. The ITypeDescriptorContext interface provides the context for the conversion. Typically, this interface is used at design time to provide information about the design-time container.</summary>		
		/// <returns>true if this converter can perform the conversion; otherwise, false</returns>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context. </param>
		/// <param name="sourceType">A <see cref="System.Type"></see> that represents the type you want to convert to. </param>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// Returning false means no value can be typed in as text; values come only from the
			// drop-down editor.
			return false;
		}

		/// <summary>Overrides the ConvertTo method of TypeConverter.</summary>
		/// <returns>An <see cref="System.Object"></see> that represents the converted value.</returns>
		/// <param name="context">A formatter context. This object can be used to access additional information about the environment this converter is being invoked from. 
		///    This may be null, so you should always check. Also, properties on the context object may also return null.</param>
		/// <param name="culture">The <see cref="System.Globalization.CultureInfo"></see> to use as the current culture. </param>
		/// <param name="value">The <see cref="System.Object"></see> to convert. </param>
		/// <param name="destinationType">The <see cref="System.Type"></see> to convert the <paramref name="value"></paramref> parameter to. </param>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// The value is returned as it is, whatever the destination type.
			return value;
		}
	}
}
