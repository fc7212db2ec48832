/*
 * Base class for dependency rules. Each rule keeps the item it belongs to, evaluates itself
 * against a device facade and reports the parameter names it reads.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
	internal abstract class ParameterDependencyBase
	{

		private readonly IParameterDependencyItem m_Item;

		internal IParameterDependencyItem Item
		{
			get
			{
				return m_Item;
			}
		}

		internal abstract bool Evaluate(IDeviceParameterDependenciesFacade device);

		internal abstract IEnumerable<string> GetReferencedNames();

		protected ParameterDependencyBase(IParameterDependencyItem item)
		{
			m_Item = item;
		}

		/// <summary>
		/// Runs the NamePattern regex over the item's Name with attribute as the replacement, so
		/// substitutions such as $1 take parts of the name. For example, pattern "Ch(\d+)", name
		/// "Ch3" and attribute "Gain$1" give "Gain3". Empty or null attributes come back unchanged,
		/// without the prefix.
		/// </summary>
		protected string ReplaceWithPattern(string attribute, string prefix = "")
		{
			if (attribute.IsNotNullOrEmpty())
			{
				return prefix + new Regex(Item.NamePattern).Replace(Item.Name, attribute);
			}
			return attribute;
		}
	}
}
