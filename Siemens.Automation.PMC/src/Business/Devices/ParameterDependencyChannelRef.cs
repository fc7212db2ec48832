/*
 * Builds channel-reference rules from XML, one per element, and applies them to a device. When a
 * rule's condition holds, the target channel is found by formatting Name with the owning item's
 * current value. That channel then gets its text from another parameter, and its unit either fixed
 * or copied from another parameter. Every attribute passes through ReplaceWithPattern at
 * construction, and GetReferencedNames lists every parameter the rule reads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
	internal class ParameterDependencyChannelRef : ParameterDependencyBase
	{
		internal string Name { get; set; }

		internal string Unit { get; set; }

		internal string TextIsValueOf { get; set; }

		internal string UnitIsValueOf { get; set; }

		internal ParameterDependencyIfExpression If { get; set; }

		internal ParameterDependencyChannelRefVisible Visible { get; set; }

		private ParameterDependencyChannelRef(IParameterDependencyItem item, XElement element) : base(item)
		{
			// Missing attributes default to empty and stay empty, because ReplaceWithPattern
			// returns them unchanged; Evaluate tests for emptiness to skip a step.
			Name = ReplaceWithPattern(element.GetAttributeValue("name", ""));
			TextIsValueOf = ReplaceWithPattern(element.GetAttributeValue("textIsValueOf", ""));
			Unit = ReplaceWithPattern(element.GetAttributeValue("unit", ""));
			UnitIsValueOf = ReplaceWithPattern(element.GetAttributeValue("unitIsValueOf", ""));
			// Only the first condition that Create yields is kept.
			If = ParameterDependencyIfExpression.Create(item, element).First();
			// Visible may be null when the element has no Visible child; Evaluate and
			// GetReferencedNames both check for that.
			Visible = ParameterDependencyChannelRefVisible.Create(this, element.GetElement(ParameterDependencies.Namespace + "Visible"));
		}

		/// <summary>
		/// Runs lazily, so new rule objects are built each time the result is enumerated; null
		/// elements yield nothing.
		/// </summary>
		internal static IEnumerable<ParameterDependencyChannelRef> Create(IParameterDependencyItem item, IEnumerable<XElement> elements)
		{
			if (elements != null)
			{
                foreach (XElement element in elements)
                {
                    yield return new ParameterDependencyChannelRef(item, element);
                }
            }
        }

		internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
		{
			// The renaming and unit steps run only when the condition holds; the Visible rule
			// further down runs either way.
			if (If.Evaluate(device))
			{
				string name = Name;
				// When the owning item is not a property, Name is used unformatted as the channel
				// name.
				IProperty property = device.GetParameterSetItem(Item.Name) as IProperty;
				if (property != null)
				{
					name = Name.FormatString(property.Value.ToString());
				}
				// The casts to IChannel below assume the resolved item is a channel whenever a
				// unit attribute is set.
				IParameterSetItem parameterSetItem = device.GetParameterSetItem(name);
				if (TextIsValueOf.IsNotNullOrEmpty())
				{
					IProperty property2 = (IProperty)device.GetParameterSetItem(TextIsValueOf);
					// The displayed text of the referenced property is trimmed before it becomes
					// the channel text.
					parameterSetItem.Text = property2.Value.ToDisplayString().Trim();
				}
				if (Unit.IsNotNullOrEmpty())
				{
                    ((IChannel)parameterSetItem).Unit = Unit;
				}
				// Runs after the fixed unit, so when both attributes are given, the referenced
				// value wins.
				if (UnitIsValueOf.IsNotNullOrEmpty())
				{
					IProperty property3 = (IProperty)device.GetParameterSetItem(UnitIsValueOf);
                    ((IChannel)parameterSetItem).Unit = property3.Value.ToString();
				}
			}
			if (Visible != null)
			{
				Visible.Evaluate(device);
			}
			// Reports true whatever was changed.
			return true;
		}

		internal override IEnumerable<string> GetReferencedNames()
		{
			// The owning item is always listed because its value picks the channel name.
			yield return Item.Name;
			if (TextIsValueOf.IsNotNullOrEmpty())
			{
				yield return TextIsValueOf;
			}
			if (UnitIsValueOf.IsNotNullOrEmpty())
			{
				yield return UnitIsValueOf;
			}
			foreach (string item in If.GetReferencedNames())
			{
				yield return item;
			}
			if (Visible != null)
			{
				foreach (string item2 in Visible.GetReferencedNames())
				{
					yield return item2;
				}
			}
		}
	}
}
