/*
 * Makes the owning item read-only or editable according to an If expression. Unlike the sibling
 * dependencies, it does not derive from ParameterDependencyBase and keeps its item itself.
 * Evaluate returns true only when the ReadOnly flag actually changed, and the condition's names
 * are its only references.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using Business.Properties;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    internal class ParameterDependencyReadonly
    {
        private readonly IParameterDependencyItem m_Item;

        internal ParameterDependencyIfExpression If { get; set; }

        private ParameterDependencyReadonly(IParameterDependencyItem item, XElement element)
        {
            m_Item = item;
            // Only the first If expression of the element is used.
            If = ParameterDependencyIfExpression.Create(item, element).First();
        }

        internal static ParameterDependencyReadonly Create(IParameterDependencyItem item, XElement element)
        {
            if (element != null)
            {
                return new ParameterDependencyReadonly(item, element);
            }

            return null;
        }

        internal bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            IParameterSetItem parameterSetItem = device.GetParameterSetItem(this.m_Item.Name);

            bool isReadonly = this.If.Evaluate(device);

            // Writing only on a change lets the return value report whether anything happened.
            if (parameterSetItem.ReadOnly != isReadonly)
            {
                parameterSetItem.ReadOnly = isReadonly;
                return true;
            }

            return false;
        }

        internal IEnumerable<string> GetReferencedNames()
        {
            return this.If.GetReferencedNames();
        }
    }
}
