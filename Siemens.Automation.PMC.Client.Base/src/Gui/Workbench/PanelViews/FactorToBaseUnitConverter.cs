/*
 * Decides whether a numeric factor can be entered for the entity behind a property grid row.
 * Conversion is accepted only for a Unit that is not a base unit, whatever the source type.
 */
using System;
using System.ComponentModel;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;


namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    public class FactorToBaseUnitConverter : DoubleConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            ConfigurableElement element = null;
            // With a multi-selection the instance is an array, and only its first PropertyTable
            // decides the result.
            if (context.Instance is Object[])
            {
                PropertyTable propTbl = (PropertyTable)((Object[])context.Instance)[0];
                element = propTbl.Entity;
            }
            else
            {
                element = ((PropertyTable)context.Instance).Entity;
            }

            bool isEditable = false;

            // Any other entity stays non-editable, and so does a base unit: a base unit gives
            // false, a non-base unit true.
            if (element is Unit)
            {
                Unit unit = (Unit)element;
                if (unit.IsBaseUnit)
                {
                    isEditable = false;
                }
                else
                {
                    isEditable = true;
                }
            }
            return isEditable;

        }

    }
}
