/*
 * Dependency item for a handle value. Its name is the XML name attribute prefixed with "Handle.",
 * so name "X" becomes "Handle.X", the same key OnSetHandleValue builds when that handle property
 * changes. Evaluate runs the base evaluation first, then the optional Value child.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// This class is for connecting a 'value' and then defining what connection type the parameter has.
    /// </summary>
    internal class ParameterDependencyHandleItem : ParameterDependencyItemBase, ISimplyEvaluatableParameterDependencyItem
    {
        internal ParameterDependencyHandleValue Value { get; set; }

        internal ParameterDependencyHandleItem(ParameterDependencies parameterDependencies, XElement element)
            : base(parameterDependencies, "Handle." + element.GetAttributeValue("name", ""), "Handle." + element.GetAttributeValue("name", ""), element)
        {
            // Value can be null, and both Evaluate and GetReferencedNames skip it in that case.
            Value = ParameterDependencyHandleValue.Create(this, element.GetElement(ParameterDependencies.Namespace + "Value"));
            AddReferences();
        }

        public override void Evaluate(IDeviceParameterDependenciesFacade device, List<string> changedProperties)
        {
            base.Evaluate(device, changedProperties);
            if (Value != null)
                Value.Evaluate(device);
        }
        protected override void AddReferences(string name)
        {
            // Registers in the simple-evaluation list, which ParameterDependencies later matches
            // by exact string equality, not as a pattern.
            ParameterDependencies.AddSimpleEvaluatableReference(name, this);
        }
        protected override IEnumerable<string> GetReferencedNames()
        {
            if (Value != null) foreach (string item in Value.GetReferencedNames()) yield return item;
        }
    }
}
