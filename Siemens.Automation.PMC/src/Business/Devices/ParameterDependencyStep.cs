/*
 * Conditionally sets the step size of the item's property. When the If expression holds, the
 * parsed Value is passed to SetStep; otherwise the property keeps its step. Evaluate always
 * reports true, and the only names it reads come from its If expression.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
	internal class ParameterDependencyStep : ParameterDependencyBase
	{

		private readonly IParameterDependencyItem m_Item;

		internal ParameterDependencyIfExpression If { get; set; }

		internal float Value { get; set; }

		private ParameterDependencyStep(ParameterDependencyItem item, XElement element) : base(item)
		{
			m_Item = item;
			If = ParameterDependencyIfExpression.Create(item, element).First();
			// The parse uses the invariant culture, so the decimal separator in the XML does not
			// depend on the running culture.
			Value = float.Parse(ReplaceWithPattern(element.GetAttributeValue("Value", "")), CultureInfo.InvariantCulture);
		}

		internal static ParameterDependencyStep Create(ParameterDependencyItem item, XElement element)
		{
			if (element == null)
			{
				return null;
			}
			return new ParameterDependencyStep(item, element);
		}

		internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
		{
			IProperty property = (IProperty)device.GetParameterSetItem(m_Item.Name);
			if (If != null && If.Evaluate(device))
			{
                property.SetStep(Value);
			}
			return true;
		}


		internal override IEnumerable<string> GetReferencedNames()
		{
			if (If != null)
			{
				foreach (string item in If.GetReferencedNames())
				{
					yield return item;
				}
			}
		}
	}
}
