/*
 * Performs one conditional OR step of a bit-mask rule. When its If expression holds, a fixed mask,
 * read from the hex value attribute, is ORed into the integer value of the item's property. The
 * value bit-mask rule builds one instance per BitMaskOr element and clears the property before
 * running them.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
	internal class ParameterDependencyBitMaskOr
	{
		private readonly ParameterDependencyItem m_Item;

		internal uint Value { get; set; }

		internal ParameterDependencyIfExpression If { get; set; }

		private ParameterDependencyBitMaskOr(ParameterDependencyItem item, XElement element)
		{
			m_Item = item;
			// The first two characters are skipped as a prefix and the rest is parsed as a
			// hexadecimal number.
			Value = uint.Parse(element.Attribute("value").Value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			// Only the first expression built from the element is kept. Enumerable.First throws if
			// none is built.
			If = ParameterDependencyIfExpression.Create(item, element).First();
		}

		internal static ParameterDependencyBitMaskOr Create(ParameterDependencyItem item, XElement element)
		{
			if (element == null)
			{
				return null;
			}
			return new ParameterDependencyBitMaskOr(item, element);
		}

		internal void Evaluate(IDeviceParameterDependenciesFacade device)
		{
			if (If.Evaluate(device))
			{
				IProperty property = (IProperty)device.GetParameterSetItem(m_Item.Name);
				// Example: a current value of 0x05 ORed with a mask of 0x0A stores 0x0F. The
				// property's own scale is passed back in when the value is set.
				uint currentValue = property.Value.ToUInt();
				property.Value.SetValue(currentValue | Value, property.GetScale());
			}
		}

		internal IEnumerable<string> GetReferencedNames()
		{
			return If.GetReferencedNames();
		}
	}
}
