/*
 * Rebuilds the item's property value as a bit mask. The value is first set to zero, then each
 * BitMaskOr child, in document order, ORs its mask in if its own condition holds. Because of the
 * reset, bits from earlier evaluations do not remain, and the result depends only on which
 * conditions are true now.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
	internal class ParameterDependencyValueBitMask
	{
		private readonly ParameterDependencyItem m_Item;

		internal ParameterDependencyBitMaskOr[] BitMaskOrs { get; set; }

		private ParameterDependencyValueBitMask(ParameterDependencyItem item, XElement element)
		{
			m_Item = item;
			BitMaskOrs = (from x in element.GetElements(ParameterDependencies.Namespace + "BitMaskOr")
				select ParameterDependencyBitMaskOr.Create(m_Item, x)).ToArray();
		}

		internal static ParameterDependencyValueBitMask Create(ParameterDependencyItem item, XElement element)
		{
			if (element == null)
			{
				return null;
			}
			return new ParameterDependencyValueBitMask(item, element);
		}

		internal void Evaluate(IDeviceParameterDependenciesFacade device)
		{
			IProperty property = (IProperty)device.GetParameterSetItem(m_Item.Name);
			// Example: with masks 0x01 and 0x04 and only the second condition true, the result is
			// 0x04, even if the value was 0x05 before.
			property.Value.SetValue(0, property.GetScale());
			ParameterDependencyBitMaskOr[] bitMaskOrs = BitMaskOrs;
			foreach (ParameterDependencyBitMaskOr parameterDependencyBitMaskOr in bitMaskOrs)
			{
				parameterDependencyBitMaskOr.Evaluate(device);
			}
		}

		internal IEnumerable<string> GetReferencedNames()
		{
			// Returns the names from all children's If expressions, in child order, with
			// duplicates kept.
			foreach (string item in BitMaskOrs.SelectMany((ParameterDependencyBitMaskOr x) => x.GetReferencedNames()))
			{
				yield return item;
			}
		}
	}
}
