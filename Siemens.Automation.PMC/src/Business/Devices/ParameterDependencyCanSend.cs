/*
 * Works like the active-state class, but the condition result goes to the CanSend flag of the
 * item's property. The condition is built once from the XML element and re-evaluated against the
 * device facade on each Evaluate call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// This class is for defining if the property can send
    /// </summary>
    internal class ParameterDependencyCanSend
    {
        private readonly IParameterDependencyItem m_Item;

        internal ParameterDependencyIfExpression If { get; set; }

        private ParameterDependencyCanSend(IParameterDependencyItem item, XElement element)
        {
            m_Item = item;
            If = ParameterDependencyIfExpression.Create(item, element).First();
        }

        internal static ParameterDependencyCanSend Create(IParameterDependencyItem item, XElement element)
        {
            return element != null ? new ParameterDependencyCanSend(item, element) : null;
        }

        internal void Evaluate(IDeviceParameterDependenciesFacade device)
        {
            // The property is looked up by the item's name. If it is missing or is not an
            // IDeviceProperty, the cast gives null and nothing is set.
            var property = device.GetParameterSetItem(m_Item.Name) as IDeviceProperty;
            if (property != null) property.CanSend = If.Evaluate(device);
        }

        internal IEnumerable<string> GetReferencedNames()
        {
            return If.GetReferencedNames();
        }
    }
}
