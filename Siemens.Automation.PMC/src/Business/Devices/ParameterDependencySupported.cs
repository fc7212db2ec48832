/*
 * Shows or hides the item's device property according to its If expression and tells the caller
 * whether visibility changed. Items that are not device properties are left untouched and give
 * false.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
	internal class ParameterDependencySupported
	{

		private readonly IParameterDependencyItem m_Item;

		internal ParameterDependencyIfExpression If { get; set; }


		private ParameterDependencySupported(IParameterDependencyItem item, XElement element)
		{
			m_Item = item;
			If = ParameterDependencyIfExpression.Create(item, element).First();
		}

		internal static ParameterDependencySupported Create(IParameterDependencyItem item, XElement element)
		{
			if (element == null)
			{
				return null;
			}
			return new ParameterDependencySupported(item, element);
		}

		internal bool Evaluate(IDeviceParameterDependenciesFacade device)
		{
			IDeviceProperty deviceProperty = device.GetParameterSetItem(m_Item.Name) as IDeviceProperty;
			if (deviceProperty != null)
			{
				bool flag = If.Evaluate(device);
				// Active is set on every call, but Visible is written, and true returned, only
				// when the state changes. A hidden property whose condition becomes true returns
				// true once and false on later calls.
				deviceProperty.Active = flag;
				if (deviceProperty.Visible != flag)
				{
					deviceProperty.Visible = flag;
					return true;
				}
			}
			return false;
		}

		internal IEnumerable<string> GetReferencedNames()
		{
			return If.GetReferencedNames();
		}
	}
}
