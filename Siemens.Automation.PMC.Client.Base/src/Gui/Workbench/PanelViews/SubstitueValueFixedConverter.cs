/*
 * Lets a double property be typed in only while the edited measuring point's substitute value type
 * is not DISABLED.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
	public class SubstitueValueFixedConverter:DoubleConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
		{
			bool result = false;//false, weil der Convert ausgeführt werden kann, wenn ein MeasuringPoint ausgewählt ist der einen Wert hat und dieser funktioniert.
			if (context.Instance is PropertyTable)
			{
				PropertyTable source = context.Instance as PropertyTable;
				if(source != null && source.Entity is MeasuringPointWithMeasurement)
				{
					// The table holds the displayed value, which getRawValue maps back to the
					// SubstituteValueTypeEnum member before the comparison; any entity other than
					// MeasuringPointWithMeasurement leaves the result false.
					object sourceObject = source["SubstituteValueType"];
					object rawValue = PropertyDictionary.getRawValue(typeof(SubstituteValueTypeEnum),sourceObject);
					if(rawValue.Equals(SubstituteValueTypeEnum.DISABLED))
					{
						result = false;
					}
					else
					{
						result = true;
					}
				}
			}
			return result;
		}

    }
}
