/*
 * Offers a property grid drop-down filled with localized values for the edited property's type,
 * looked up through PropertyDictionary.getLocalizedValues. Typed text is never converted back, and
 * the value list is not marked exclusive.
 */
using System;
using System.ComponentModel;

using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    public class DropDownConverter : StringConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }

        /// <summary>
        /// Sollen Standardwerte unterstützt werden true, sonst falsch
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Gibt die erlaubten Werte für den Converter zurück.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The property being edited comes from the grid context, and only its type decides
            // which values are listed.
            string property_name = context.PropertyDescriptor.Name;
            Type propertyType = context.PropertyDescriptor.PropertyType;
            
            string entityTypeName;
            // With several objects selected, the grid passes an object array, so its first element
            // is taken as the PropertyTable; otherwise Instance is cast directly.
            if (context.Instance is object[])
            {
                PropertyTable table = (PropertyTable)((object[])context.Instance)[0];
                entityTypeName = table.Entity.DefaultName;
            }
            else
            {
                entityTypeName = ((PropertyTable)context.Instance).Entity.DefaultName;

            }

            return new StandardValuesCollection(PropertyDictionary.getLocalizedValues(propertyType));
        }


        /// <summary>
        /// Returning false tells the grid that the listed values are not the only allowed set.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

    }
}
