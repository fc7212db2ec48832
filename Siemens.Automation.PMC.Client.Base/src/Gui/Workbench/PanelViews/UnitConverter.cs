/*
 * Displays a Unit in a property grid as its name and refuses all typed input, so a unit can only
 * be changed through a dropdown editor. Values that are not Units go to the standard
 * TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    // A specialized converter that shows a Unit by its name
    public class UnitConverter : TypeConverter
    {
        #region TypeConverter methods
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Always force the user to select from the dropdown
            return false;
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            Object retVal = null;

            // A Unit becomes its Name whatever destinationType asks for, and a null Name is
            // returned as null.
            if (value is Unit)
            {
                retVal = ((Unit)value).Name;
            }
            else
            {
                retVal = base.ConvertTo(context, culture, value, destinationType);
            }
            return retVal;

        }
        #endregion
    }
}
