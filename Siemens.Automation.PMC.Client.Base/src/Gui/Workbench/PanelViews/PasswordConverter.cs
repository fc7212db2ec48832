/*
 * Masks a password in the property grid: typed text is never converted in, and the display always
 * shows twelve bullets.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Converter for password changes
    /// </summary>  
    public class PasswordConverter : StringConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
		{
			return false;
		}
        /// <summary>
        /// 12 mal •
        /// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
           // Value, culture and destination type are ignored, so neither the password nor its
           // length shows.
           return string.Empty.PadLeft(12,'•');            
		}
	}
}
