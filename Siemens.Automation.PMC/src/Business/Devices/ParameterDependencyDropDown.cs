/*
 * Looks up an entry in a named drop-down list and returns a field of it, optionally feeding that
 * result into a nested lookup. Evaluate works out the key, either from a fixed pattern or from
 * another parameter's value, both formatted with the item's current context, and caches the
 * matching entry. EvaluateReturn must follow a successful Evaluate because it reads that cached
 * entry. For a nested DropDown, it pushes the found text as context, evaluates the child and pops
 * the context again.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using Business.Properties;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using Utils;

    internal class ParameterDependencyDropDown
        : ParameterDependencyBase
    {
        /// <summary>
        /// Set by Evaluate and read by EvaluateReturn. It is null when no entry matched.
        /// </summary>
        private IDropDownListItem m_DropDownListItem;

        internal string Name { get; set; }

        internal string Return { get; set; }

        internal string ValueMemberIs { get; set; }

        internal string ValueMemberIsValueOf { get; set; }

        /// <summary>
        /// Optional nested lookup built from a DropDown child element. The chain ends at the first
        /// level with no such child.
        /// </summary>
        internal ParameterDependencyDropDown DropDown { get; set; }

        private ParameterDependencyDropDown(IParameterDependencyItem item, XElement element)
            : base(item)
        {
            Name = this.ReplaceWithPattern(element.GetAttributeValue("name", ""), "");
            Return = this.ReplaceWithPattern(element.GetAttributeValue("return", ""), "");
            ValueMemberIs = this.ReplaceWithPattern(element.GetAttributeValue("valueMemberIs", ""), "");
            ValueMemberIsValueOf = this.ReplaceWithPattern(element.GetAttributeValue("valueMemberIsValueOf", ""), "");
            DropDown = Create(item, element.GetElement(ParameterDependencies.Namespace + "DropDown"));
        }

        internal static ParameterDependencyDropDown Create(IParameterDependencyItem item, XElement element)
        {
            if (element != null)
            {
                return new ParameterDependencyDropDown(item, element);
            }
            return null;
        }

        internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            var context = this.Item.GetContext();
            string value = "";
            // ValueMemberIs takes precedence. If neither attribute is set, the empty string is
            // looked up.
            if (this.ValueMemberIs.IsNotNullOrEmpty())
            {
                value = this.ValueMemberIs.FormatString(context);
            }
            else if (this.ValueMemberIsValueOf.IsNotNullOrEmpty())
            {
                string parameterName = this.ValueMemberIsValueOf.FormatString(context);
                value = ((IProperty)device.GetParameterSetItem(parameterName)).Value.ToString();
            }

            DropDownCollection list = device.GetDropDownList(Name);

            this.m_DropDownListItem = list.FindItemByValueMember(value);

            return this.m_DropDownListItem != null;
        }

        internal string EvaluateReturn(IDeviceParameterDependenciesFacade device)
        {
            string text = "";
            if (this.m_DropDownListItem != null)
            {
                // Only "text" is supported. Any other Return value throws, but only when an entry
                // was found.
                switch (Return)
                {
                    case "text":
                        text = this.m_DropDownListItem.Text;
                        break;
                    default:
                        throw new System.ArgumentException("Unknown return value {0}".FormatString(this.Return));
                }
            }

            if (this.DropDown != null)
            {
                // The found text becomes the nested lookup's context. The finally block pops it
                // even if the nested call throws, which keeps pushes and pops balanced.
                this.Item.PushContext(text);
                try
                {
                    if (this.DropDown.Evaluate(device))
                    {
                        // If the nested lookup finds nothing, the outer text is kept.
                        text = this.DropDown.EvaluateReturn(device);
                    }
                }
                finally
                {
                    this.Item.PopContext();
                }
            }

            return text;
        }

        /// <summary>
        /// This dependency reports no referenced names.
        /// </summary>
        internal override IEnumerable<string> GetReferencedNames()
        {
            yield break;
        }
    }
}
