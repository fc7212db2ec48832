/*
 * Links one dependency item to a single condition and copies the condition's result into the
 * active state of the item's property. The condition is built once from the XML element. Evaluate
 * reads the current device through the facade, and GetReferencedNames reports the names the
 * condition depends on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// This class is for determining the availability a property in the user interface
    /// </summary>
    internal class ParameterDependencyActive
    {
        private readonly IParameterDependencyItem m_Item;

        internal ParameterDependencyIfExpression If { get; set; }

        private ParameterDependencyActive(IParameterDependencyItem item, XElement element)
        {
            m_Item = item;
            // Create always yields at least one expression, so First cannot fail. Only the first
            // top-level If, And or Or child is kept; any later ones are ignored.
            If = ParameterDependencyIfExpression.Create(item, element).First();
        }

        internal static ParameterDependencyActive Create(ParameterDependencyItem item, XElement element)
        {
            // A missing element gives null rather than an instance, so callers must check before
            // using the result.
            return element != null ? new ParameterDependencyActive(item, element) : null;
        }

        internal void Evaluate(IDeviceParameterDependenciesFacade device)
        {
            var property = device.GetParameterSetItem(m_Item.Name) as IProperty;
            if (property != null) property.SetActive(If.Evaluate(device));
        }

        internal IEnumerable<string> GetReferencedNames()
        {
            return If.GetReferencedNames();
        }
    }
}
