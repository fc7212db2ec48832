/*
 * Builds one string by walking an index range. For each index, starting at the From number and
 * stopping before the integer value of the ToValueOf parameter, it adds either the index itself
 * or, when a DropDown child is configured and evaluates true, that drop-down's result. The pieces
 * are then turned into one string with the With value. During each step the index is pushed as the
 * item's context, so nested evaluation can use it.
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
	internal class ParameterDependencyConcat : ParameterDependencyBase
	{

		internal string From { get; set; }
		internal string ToValueOf { get; set; }
		internal string With { get; set; }

		internal ParameterDependencyDropDown DropDown { get; set; }

		private ParameterDependencyConcat(IParameterDependencyItem item, XElement element) : base(item)
		{
			From = ReplaceWithPattern(element.GetAttributeValue("from", ""));
			ToValueOf = ReplaceWithPattern(element.GetAttributeValue("toValueOf", ""));
			With = ReplaceWithPattern(element.GetAttributeValue("with", ""));
			DropDown = ParameterDependencyDropDown.Create(item, element.GetElement(ParameterDependencies.Namespace + "DropDown"));
		}

		internal static ParameterDependencyConcat Create(IParameterDependencyItem item, XElement element)
		{
			if (element == null)
			{
				return null;
			}
			return new ParameterDependencyConcat(item, element);
		}

		/// <summary>
		/// The concat result comes only from EvaluateReturn; as a plain rule this always reports
		/// success.
		/// </summary>
		internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
		{
			return true;
		}

		internal string EvaluateReturn(IDeviceParameterDependenciesFacade device)
		{
			int first = Convert.ToInt32(From, CultureInfo.InvariantCulture);
			int value = ((IProperty)device.GetParameterSetItem(ToValueOf)).Value.ToInt();
			List<string> list = new List<string>();
			// Example: From "1" and a ToValueOf value of 4 give indexes 1, 2 and 3. If the value
			// is not greater than From, the list stays empty.
			for (int i = first; i < value; i++)
			{
				Item.PushContext(i.ToString(CultureInfo.InvariantCulture));
				try
				{
					if (DropDown != null)
					{
						if (DropDown.Evaluate(device))
						{
							list.Add(DropDown.EvaluateReturn(device));
						}
					}
					else
					{
						list.Add(i.ToString(CultureInfo.InvariantCulture));
					}
				}
				finally
				{
					// The pop in finally keeps pushes and pops paired even when drop-down
					// evaluation throws.
					Item.PopContext();
				}
			}
			
			return list.ToString(With);
		}

		internal override IEnumerable<string> GetReferencedNames()
		{
			if (ToValueOf.IsNotNullOrEmpty())
			{
				yield return ToValueOf;
			}
			if (DropDown != null)
			{
				foreach (string item in DropDown.GetReferencedNames())
				{
					yield return item;
				}
			}
		}
	}
}
