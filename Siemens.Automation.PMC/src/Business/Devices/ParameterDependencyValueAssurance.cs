/*
 * Keeps the item's property valid while the If expression holds. A drop-down value that has been
 * filtered out is repaired according to Fallback, variant values are refreshed on request, and
 * numeric formats get their value checked against MinValue and MaxValue. Evaluate always returns
 * true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
	internal class ParameterDependencyValueAssurance : ParameterDependencyBase
	{

		internal string Fallback { get; set; }

		internal string UpdateVariantValues { get; set; }

		internal ParameterDependencyIfExpression If { get; set; }

		private ParameterDependencyValueAssurance(ParameterDependencyItem item, XElement element) : base(item)
		{
			UpdateVariantValues = element.GetAttributeValue("updateVariantValues", "");
			Fallback = element.GetAttributeValue("fallback", "");
			If = ParameterDependencyIfExpression.Create(item, element).First();
		}

		internal static ParameterDependencyValueAssurance Create(ParameterDependencyItem item, XElement element)
		{
			if (element == null)
			{
				return null;
			}
			return new ParameterDependencyValueAssurance(item, element);
		}

		internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
		{
			if (If.Evaluate(device))
			{
				IProperty property = (IProperty)device.GetParameterSetItem(Item.Name);
				if (property.DropDownListName.IsNotNullOrEmpty() && device.IsDropDownListItemFiltered(property))
				{
					string fallback = Fallback;
					// Fallback "" or "default" hands repair to the property's own ValueAssurance,
					// "last" picks the last entry of the filtered list, and any other text leaves
					// the drop-down value as it is.
					if (!(fallback == "") && !(fallback == "default"))
					{
						if (fallback == "last")
						{
							IDropDownListItem dropDownListItem = property.GetFilteredDropDownCollection().Last();
							property.SetDropDownValue(dropDownListItem.Name);
						}
					}
					else
					{
						property.ValueAssurance();
					}
				}
				// Convert.ToBoolean accepts only "true" or "false", in any letter case; any other
				// text throws FormatException.
				if (UpdateVariantValues.IsNotNullOrEmpty() && Convert.ToBoolean(UpdateVariantValues, CultureInfo.InvariantCulture))
				{
					device.UpdateVariantValues();
				}
				if (property.Format == PropertyFormat.Float || property.Format == PropertyFormat.Integer || property.Format == PropertyFormat.Integer_ || property.Format == PropertyFormat.Unsigned || property.Format == PropertyFormat.Unsigned100)
				{
					string fallback = Fallback;
					float value;
					// With fallback "default", a value outside MinValue to MaxValue is replaced by
					// the property's Default, parsed with the invariant culture. For example, 120
					// with a range of 0 to 100 becomes the default. Any other fallback goes
					// through GetValueInRange.
					if (fallback == null || !(fallback == "default"))
					{
						value = property.Value.ToFloat().GetValueInRange(property.MinValue, property.MaxValue);
					}
					else
					{
						value = (property.Value.ToFloat().IsBetween(property.MinValue, property.MaxValue) ? property.Value.ToFloat() : float.Parse(property.Default, CultureInfo.InvariantCulture));
					}
					// The chosen number is written back raw on every evaluation of a numeric
					// property, whether or not it changed.
					property.SetValueRaw(value);
				}
			}
			return true;
		}

		internal override IEnumerable<string> GetReferencedNames()
		{
			foreach (string item in If.GetReferencedNames())
			{
				yield return item;
			}
		}
	}
}
