/*
 * Wraps a CalculatedValue rule so that its numeric result becomes the MinValue of this
 * dependency's own item, with Evaluate delegating to the calculation and GetReferencedNames
 * forwarding its operand names.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System.Collections.Generic;
    using System.Xml.Linq;
    using Utils;
    using Business.Properties;

    /// <summary>
    /// Sets the item's MinValue from an optional CalculatedValue child element.
    /// </summary>
    internal class ParameterDependencyMinValue
        : ParameterDependencyBase
    {
        internal string Value { get; set; }

        internal ParameterDependencyCalculatedValue CalculatedValue { get; set; }

        private ParameterDependencyMinValue(ParameterDependencyItem item, XElement element)
            : base(item)
        {
            // A missing child gives a null CalculatedValue, since Create returns null for a null
            // element; Evaluate then changes nothing.
            CalculatedValue = ParameterDependencyCalculatedValue.Create(item, element.GetElement(ParameterDependencies.Namespace + "CalculatedValue"));
        }

        /// <summary>
        /// Returns null for a null element, so callers must check the result.
        /// </summary>
        internal static ParameterDependencyMinValue Create(ParameterDependencyItem item, XElement element)
        {
            if (element != null)
            {
                return new ParameterDependencyMinValue(item, element);
            }

            return null;
        }

        /// <summary>
        /// Always returns true, whether or not the calculation ran or succeeded.
        /// </summary>
        internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            if (CalculatedValue != null)
            {
                // CalculatedValue.Evaluate also returns true when its If condition is false;
                // OpResultF then holds the last computed result, or 0 before any.
                if (CalculatedValue.Evaluate(device))
                {
                    var channel = (IProperty)device.GetParameterSetItem(this.Item.Name);
                    // The calculated result overwrites any MinValue the CalculatedValue itself
                    // wrote through fieldTarg.
                    channel.MinValue = (float)CalculatedValue.OpResultF;
                }
            }

            return true;
        }

        internal override IEnumerable<string> GetReferencedNames()
        {
            if (CalculatedValue != null)
            {
                // This reports the operand names used by the calculation.
                foreach (var name in this.CalculatedValue.GetReferencedNames())
                {
                    yield return name;
                }
            }
        }
    }
}
