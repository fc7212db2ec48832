/*
 * Shows a DateTime as its time of day only and passes every other value to StringConverter;
 * conversion from other types is refused.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    public class TimeConverter : StringConverter
    {
        /// <summary>
        /// Returning false for every source type means text cannot be converted back into a value.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            object retVal = null;
            if (value is DateTime)
            {
                DateTime dTime = (DateTime)value;
                // The date is dropped; 14:30:00 on any day becomes "14:30:00", and fractional
                // seconds add a ".fffffff" part.
                retVal = dTime.TimeOfDay.ToString();
            }
            else
            {
                retVal = base.ConvertTo(context, culture, value, destinationType);
            }
            return retVal;
        }
    }
}
