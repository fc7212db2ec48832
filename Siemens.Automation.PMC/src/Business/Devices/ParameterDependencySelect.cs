/*
 * Reads the maximum or value of a named parameter, optionally passing the result down a chain of
 * nested Select elements. The name is a pattern formatted with the item's current context.
 * EvaluateReturn pushes the value it found as context before evaluating a nested Select and pops
 * it in a finally block, so the nested name can be formed from the parent's value. Evaluate only
 * checks the nested chain and EvaluateReturn does the reading; ParameterDependencyMaxValue calls
 * them in that order.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml.Linq;
    using Utils;

    internal class ParameterDependencySelect
        : ParameterDependencyBase
    {

        internal string Name { get; set; }

        internal string Return { get; set; }

        internal ParameterDependencySelect Select { get; set; }

        private ParameterDependencySelect(ParameterDependencyItem item, XElement element)
            : base(item)
        {
            Name = this.ReplaceWithPattern(element.GetAttributeValue("name", ""), "");
            Return = this.ReplaceWithPattern(element.GetAttributeValue("return", ""), "");
            Select = Create(item, element.GetElement(ParameterDependencies.Namespace + "Select"));
        }

        internal static ParameterDependencySelect Create(ParameterDependencyItem item, XElement element)
        {
            if (element != null)
            {
                return new ParameterDependencySelect(item, element);
            }
            return null;
        }

        internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            // With no nested Select there is nothing to check; otherwise the result comes from the
            // chain below.
            return Select == null || Select.Evaluate(device);
        }

        internal string EvaluateReturn(IDeviceParameterDependenciesFacade device)
        {
            var context = Item.GetContext();
            string parItemName = Name.FormatString(context);

            var value = "";
            switch (Return)
            {
                case "maxValue":
                    var property = (Properties.IProperty)device.GetParameterSetItem(parItemName);
                    // The maximum is formatted with the invariant culture, matching the parse in
                    // ParameterDependencyMaxValue.
                    value = property.MaxValue.ToString(CultureInfo.InvariantCulture);
                    break;
                case "value":
                    var prop = (Properties.IProperty)device.GetParameterSetItem(parItemName);
                    value = prop.Value.ToString();
                    break;
                default:
                    // Any Return other than maxValue or value throws before the nested Select is
                    // considered.
                    throw new System.ArgumentException("Unknown return value {0}".FormatString(Return));
            }

            if (Select != null)
            {
                Item.PushContext(value);
                try
                {
                    if (Select.Evaluate(device))
                    {
                        // If the nested check fails, this level's value is returned.
                        value = Select.EvaluateReturn(device);
                    }
                }
                finally
                {
                    Item.PopContext();
                }
            }

            return value;
        }

        internal override IEnumerable<string> GetReferencedNames()
        {
            // The name is yielded as the unformatted pattern, followed by the names of the nested
            // chain.
            yield return Name;

            if (Select != null)
            {
                foreach (string name in Select.GetReferencedNames())
                {
                    yield return name;
                }
            }
        }
    }
}
