/*
 * Sets the maximum of the owning parameter from up to three sources in the element: a Select
 * chain, a literal value guarded by an If, and a CalculatedValue. Evaluate applies them in that
 * order, so when more than one applies, the later one's maximum wins. The first two also lower the
 * current value when it lies above the new maximum, while the calculated value only sets the
 * bound.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using Business.Properties;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using Utils;

    internal class ParameterDependencyMaxValue
        : ParameterDependencyBase
    {

        internal ParameterDependencySelect Select { get; set; }

        internal ParameterDependencyIfExpression If { get; set; }

        internal ParameterDependencyCalculatedValue CalculatedValue { get; set; }

        internal string Value { get; set; }

        private ParameterDependencyMaxValue(ParameterDependencyItem item, XElement element)
            : base(item)
        {
            this.Select = ParameterDependencySelect.Create(item, element.GetElement(ParameterDependencies.Namespace + "Select"));
            // Select and CalculatedValue are optional children, and Create returns null when they
            // are absent.
            this.CalculatedValue = ParameterDependencyCalculatedValue.Create(item, element.GetElement(ParameterDependencies.Namespace + "CalculatedValue"));
            // Check if there is at least one if element
            if (DoesIfExistAtLeastOne(element))
            {
                this.If = ParameterDependencyIfExpression.Create(item, element).First();
            }

            this.Value = this.ReplaceWithPattern(element.GetAttributeValue("value", ""), "");
        }

        internal static ParameterDependencyMaxValue Create(ParameterDependencyItem item, XElement element)
        {
            if (element != null)
            {
                return new ParameterDependencyMaxValue(item, element);
            }
            return null;
        }

        internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            if (this.Select != null)
            {
                if (this.Select.Evaluate(device))
                {
                    string value = this.Select.EvaluateReturn(device);

                    var channel = (Business.Properties.IProperty)device.GetParameterSetItem(this.Item.Name);

                    // The Select result is parsed with the invariant culture, so it needs a dot as
                    // the decimal separator.
                    channel.MaxValue = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
                    if (channel.Value.ToFloat() > channel.MaxValue)
                    {
                        channel.SetValueRaw(channel.MaxValue);
                    }
                }
            }

            if (this.If != null && this.If.Evaluate(device))
            {
                var channel = (Business.Properties.IProperty)device.GetParameterSetItem(this.Item.Name);

                channel.MaxValue = System.Convert.ToSingle(this.Value, CultureInfo.InvariantCulture);
                // The bound is compared after scaling by ten to the power of the parameter's
                // scale. Example: Value "100" with scale 1 gives 1000, so a current value of 1200
                // is set to 1000.
                float MaxVal= (float)(channel.MaxValue * System.Math.Pow(10, channel.GetScale()));
                if (channel.Value.ToFloat() > MaxVal)
                {
                    channel.SetValueRaw(MaxVal);
                }
            }

            if (this.CalculatedValue != null)
            {
                if (this.CalculatedValue.Evaluate(device))
                {
                    var channel = (Business.Properties.IProperty)device.GetParameterSetItem(this.Item.Name);
                    // Only a successful calculation changes the bound, and the current value is
                    // not clamped here.
                    channel.MaxValue = (float)CalculatedValue.OpResultF;
                }
            }

            return true;
        }

        internal override IEnumerable<string> GetReferencedNames()
        {
            if (this.Select != null)
            {
                foreach (string name in this.Select.GetReferencedNames())
                {
                    yield return name;
                }
            }

            if (this.If != null)
            {
                foreach (string name in this.If.GetReferencedNames())
                {
                    yield return name;
                }
            }
        }

        /// <summary>
        /// Follows only the first child at each level, because the loop returns on its first pass.
        /// It is true when the leaf reached is an If element. Example: an If as first child gives
        /// true, but a childless Select placed before an If gives false.
        /// </summary>
        private static bool DoesIfExistAtLeastOne(XElement element)
        {
            foreach (XElement child in element.Elements())
            {
                return DoesIfExistAtLeastOne(child);
            }

            // No child element...so the element itself needs to be an if
            return element.Name == ParameterDependencies.Namespace + "If";
        }
    }
}
