/*
 * Forces or resets the owning item's value when an If expression holds. Evaluate first writes
 * Value if one is given. Then, if ValueNot is given and the current value equals it, it writes
 * Default instead, and because of this order the check sees a value just written. The method
 * always reports success, and only the condition's names are reported as references.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Utils;

    internal class ParameterDependencyHandleValue
        : ParameterDependencyBase
    {
        internal string Default { get; set; }

        internal string Value { get; set; }

        internal string ValueNot { get; set; }

        internal ParameterDependencyIfExpression If { get; set; }

        private ParameterDependencyHandleValue(ParameterDependencyHandleItem item, XElement element)
            : base(item)
        {
            this.Default = this.ReplaceWithPattern(element.GetAttributeValue("default", ""), "");
            this.Value = this.ReplaceWithPattern(element.GetAttributeValue("value", ""), "");
            this.ValueNot = this.ReplaceWithPattern(element.GetAttributeValue("valueNot", ""), "");
            // Only the first If expression of the element is used.
            this.If = ParameterDependencyIfExpression.Create(item, element).First();
        }

        internal static ParameterDependencyHandleValue Create(ParameterDependencyHandleItem item, XElement element)
        {
            if (element != null)
            {
                return new ParameterDependencyHandleValue(item, element);
            }
            return null;
        }

        internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            if (this.If.Evaluate(device))
            {
                if (this.Value.IsNotNullOrEmpty())
                {
                    PathInvoker.SetPath(device, this.Item.Name, this.Value, 0);
                }

                if (this.ValueNot.IsNotNullOrEmpty())
                {
                    // Example: with ValueNot "0" and Default "1", a current value of "0" is
                    // replaced by "1".
                    if (PathInvoker.GetPath(device, this.Item.Name, 0).ToString() == this.ValueNot)
                    {
                        PathInvoker.SetPath(device, this.Item.Name, this.Default, 0);
                    }
                }
            }

            return true;
        }

        internal override IEnumerable<string> GetReferencedNames()
        {
            foreach (string name in this.If.GetReferencedNames())
            {
                yield return name;
            }
        }
    }
}
