/*
 * Sets a parameter item's visibility from a single XML condition and reports whether it changed.
 * Create returns null for a missing element, so a caller can treat that rule as absent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
	internal class ParameterDependencyVisible
	{

		private readonly IParameterDependencyItem m_Item;

		internal ParameterDependencyIfExpression If { get; set; }

		private ParameterDependencyVisible(IParameterDependencyItem item, XElement element)
		{
			m_Item = item;
			If = ParameterDependencyIfExpression.Create(item, element).First();
		}

		internal static ParameterDependencyVisible Create(IParameterDependencyItem item, XElement element)
		{
			if (element == null)
			{
				return null;
			}
			return new ParameterDependencyVisible(item, element);
		}

		internal bool Evaluate(IDeviceParameterDependenciesFacade device)
		{
			// The item is looked up by the owning rule item's name before the condition is
			// evaluated.
			IParameterSetItem parameterSetItem = device.GetParameterSetItem(m_Item.Name);
			bool flag = If.Evaluate(device);
            // Visible is written only on a real change, and true is returned only then, so callers
            // can tell when visibility changed.
            if (parameterSetItem.Visible != flag)
			{
                parameterSetItem.Visible = flag;
				return true;
			}
			return false;
		}

		internal IEnumerable<string> GetReferencedNames()
		{
			// Only the condition's names are listed; the owning item itself is not.
			return If.GetReferencedNames();
		}
	}
}
