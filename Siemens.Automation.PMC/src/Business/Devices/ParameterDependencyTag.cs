/*
 * Adds or removes tag names on the device depending on a condition. The constructor resolves the
 * tag name through the item's name regex and keeps the first if-expression of the element.
 * Evaluate passes the condition result and the "|"-separated names to Update on either the
 * device's Tags or its ReadOnlyTags, chosen by the tags type given at construction.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using Siemens.Automation.PMC.Utils;

    [DebuggerDisplay("Name = {Name}")]
    internal class ParameterDependencyTag
    {
        private readonly IParameterDependencyItem m_Item;
        private readonly Tags.TagsType m_TagsType;

        internal string Name { get; set; }

        internal ParameterDependencyIfExpression If { get; set; }

        internal ParameterDependencyTag(IParameterDependencyItem item, Tags.TagsType tagsType, XElement element)
        {
            m_Item = item;
            m_TagsType = tagsType;
            Name = element.GetAttributeValue("name", "");
            if (Name.IsNotNullOrEmpty())
            {
                // After substitution, Name may hold several tags separated by "|", e.g.
                // "Alarm|Warn" gives two tags.
                Name = new Regex(m_Item.NamePattern).Replace(m_Item.Name, Name);
            }
            // First() requires Create to yield at least one expression, otherwise construction
            // throws.
            If = ParameterDependencyIfExpression.Create(item, element).First();
        }

        internal void Evaluate(IDeviceParameterDependenciesFacade device)
        {
            var ifResult = If.Evaluate(device);
            var tags = Name.Split('|');
            // Any other TagsType value leaves both device collections untouched.
            switch (m_TagsType)
            {
                case Tags.TagsType.Tags:
                    device.Tags.Update(ifResult, tags);
                    break;
                case Tags.TagsType.ReadOnlyTags:
                    device.ReadOnlyTags.Update(ifResult, tags);
                    break;
            }
        }

        internal IEnumerable<string> GetReferencedNames()
        {
            // Only the condition contributes names, because the tag names themselves are not
            // parameters.
            return If.GetReferencedNames();
        }
    }
}
