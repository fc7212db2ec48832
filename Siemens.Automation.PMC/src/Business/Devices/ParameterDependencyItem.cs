/*
 * Builds the rules attached to one parameter from its XML element and applies them to a device.
 * The constructor creates one optional rule object per single child element kind in the
 * ParameterDependencies namespace, plus arrays for the repeatable CalculatedValue and Value
 * elements. It then calls AddReferences once all of them are set. Evaluate runs the base
 * evaluation and then each present rule in a fixed order, and GetReferencedNames gathers the names
 * of the item and of every rule in that same order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// A ParameterDependency contains a list of ParameterDependencyItem
    /// A ParameterDependencyItem contains flags which indicate if a property must be visible or not.
    /// Evaluate will update this flag according to the XML dependency rules.
    /// ParameterDependencyItem has virtual Evaluate method to performs the additional operations on properties.
    /// </summary>
    internal abstract class ParameterDependencyItem : ParameterDependencyItemBase
    {
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Each single rule may be null when its element is absent, which is why Evaluate and
        /// GetReferencedNames test them. The two arrays come from ToArray and so are empty rather
        /// than null.
        /// </summary>
        internal ParameterDependencyActive Active { get; set; }
        internal ParameterDependencyCalculatedValue[] CalculatedValues { get; set; }
        internal ParameterDependencyCanSend CanSend { get; set; }
        internal ParameterDependencyMinValue MinValue { get; set; }
        internal ParameterDependencyMaxValue MaxValue { get; set; }
        internal ParameterDependencyMinMaxValue MinMaxValue { get; set; }
        internal ParameterDependencyValue[] Values { get; set; }
        internal ParameterDependencyValueAssurance ValueAssurance { get; set; }
        internal ParameterDependencyValueBitMask ValueBitMask { get; set; }
        internal ParameterDependencyVisible Visible { get; set; }
        internal ParameterDependencySupported Supported { get; set; }
        internal ParameterDependencyReadonly Readonly { get; set; }
        internal ParameterDependencyStep Step { get; set; }

        internal ParameterDependencyItem(ParameterDependencies parameterDependencies, string namePattern, string name, XElement element)
            : base(parameterDependencies, namePattern, name, element)
        {
            // Children are looked up by name in the ParameterDependencies namespace, so elements
            // without that namespace are not picked up.
            Active = ParameterDependencyActive.Create(this, element.GetElement(Devices.ParameterDependencies.Namespace + "Active"));
            CalculatedValues = ParameterDependencyCalculatedValue.Create((IParameterDependencyItem)this, element.GetElements(Devices.ParameterDependencies.Namespace + "CalculatedValue")).ToArray();
            CanSend = ParameterDependencyCanSend.Create(this, element.GetElement(Devices.ParameterDependencies.Namespace + "CanSend"));
            MinValue = ParameterDependencyMinValue.Create(this, element.GetElement(Devices.ParameterDependencies.Namespace + "MinValue"));
            MaxValue = ParameterDependencyMaxValue.Create(this, element.GetElement(Devices.ParameterDependencies.Namespace + "MaxValue"));
            MinMaxValue = ParameterDependencyMinMaxValue.Create(this, element.GetElement(Devices.ParameterDependencies.Namespace + "MinMaxValue"));
            Values = ParameterDependencyValue.Create(this, element.GetElements(Devices.ParameterDependencies.Namespace + "Value")).ToArray();
            ValueAssurance = ParameterDependencyValueAssurance.Create(this, element.GetElement(Devices.ParameterDependencies.Namespace + "ValueAssurance"));
            ValueBitMask = ParameterDependencyValueBitMask.Create(this, element.GetElement(Devices.ParameterDependencies.Namespace + "ValueBitMask"));
            Visible = ParameterDependencyVisible.Create(this, element.GetElement(Devices.ParameterDependencies.Namespace + "Visible"));
            Supported = ParameterDependencySupported.Create(this, element.GetElement(Devices.ParameterDependencies.Namespace + "Supported"));
            Readonly = ParameterDependencyReadonly.Create(this, element.GetElement(Devices.ParameterDependencies.Namespace + "Readonly"));
            Step = ParameterDependencyStep.Create(this, element.GetElement(Devices.ParameterDependencies.Namespace + "Step"));
            // Runs last, so every rule field is already assigned when it is called.
            AddReferences();
        }

        /// <summary>
        /// Evaluate the depencies and update the device properties.
        /// </summary>
        /// <param name="device">Device facade.</param>
        /// <param name="changedProperties">List of properties which are changed.</param>
        public override void Evaluate(IDeviceParameterDependenciesFacade device, List<string> changedProperties)
        {
            // The base evaluation runs before any rule of this item.
            base.Evaluate(device, changedProperties);

            // Rules run in a fixed order: Active, calculated values, CanSend, then the limits
            // (MinValue, Step, MaxValue, MinMaxValue), then assigned values, ValueAssurance and
            // ValueBitMask, and finally Visible, Supported and Readonly. A rule that reads a value
            // set by an earlier one depends on this order.
            if (Active != null)
            {
                Active.Evaluate(device);
            }
            // Calculated values are evaluated in document order. The debug line is written only
            // when OperandA is not blank, but evaluation happens in every case.
            foreach (var calculated in CalculatedValues)
            {
                if (!string.IsNullOrWhiteSpace(calculated.OperandA))
                {
                    s_Logger.DebugFormat("Evaluating value of '{0}'", calculated.OperandA);
                }
                calculated.Evaluate(device);
            }

            if (CanSend != null)
            {
                CanSend.Evaluate(device);
            }
            if (MinValue != null)
            {
                MinValue.Evaluate(device);
            }
            if (Step != null)
            {
                Step.Evaluate(device);
            }
            if (MaxValue != null)
            {
                MaxValue.Evaluate(device);
            }
            if (MinMaxValue != null)
            {
                MinMaxValue.Evaluate(device);
            }

            // Value rules run in document order after all limits are set; the log line appears
            // only when ValueOf is not blank.
            foreach (ParameterDependencyValue value in Values)
            {
                if (!string.IsNullOrWhiteSpace(value.ValueOf))
                {
                    s_Logger.DebugFormat("Evaluating value of '{0}'", value.ValueOf);
                }
                value.Evaluate(device);
            }

            if (ValueAssurance != null)
            {
                s_Logger.DebugFormat("ValueAssurance will be evaluated");
                ValueAssurance.Evaluate(device);
            }

            if (ValueBitMask != null)
            {
                ValueBitMask.Evaluate(device);
            }
            // Only Visible and Supported report changes. When their Evaluate returns true, the
            // item's Name is appended, so it can appear twice if both return true, and the list is
            // never cleared here.
            if ((Visible != null) && Visible.Evaluate(device))
            {
                changedProperties.Add(Name);
            }
            if ((Supported != null) && Supported.Evaluate(device))
            {
                changedProperties.Add(Name);
            }
            // Readonly's result is not checked and never adds to changedProperties.
            if (Readonly != null)
            {
                Readonly.Evaluate(device);
            }
        }

        /// <summary>
        /// Yields the item's own Name first, then the names of each present rule in the order
        /// Evaluate uses. Duplicates are not removed, so a name referenced by several rules appears
        /// once per reference.
        /// </summary>
        protected override IEnumerable<string> GetReferencedNames()
        {
            yield return Name;

            if (Active != null)
            {
                foreach (string information in Active.GetReferencedNames())
                {
                    yield return information;
                }
            }

            foreach (ParameterDependencyCalculatedValue calculated in CalculatedValues)
            {
                foreach (string information in calculated.GetReferencedNames())
                {
                    yield return information;
                }
            }

            if (CanSend != null)
            {
                foreach (string information in CanSend.GetReferencedNames())
                {
                    yield return information;
                }
            }

            if (MinValue != null)
            {
                foreach (string information in MinValue.GetReferencedNames())
                {
                    yield return information;
                }
            }

            if (Step != null)
            {
                foreach (string information in Step.GetReferencedNames())
                {
                    yield return information;
                }
            }

            if (MaxValue != null)
            {
                foreach (string information in MaxValue.GetReferencedNames())
                {
                    yield return information;
                }
            }

            if (MinMaxValue != null)
            {
                foreach (string information in MinMaxValue.GetReferencedNames())
                {
                    yield return information;
                }
            }

            foreach (ParameterDependencyValue value in Values)
            {
                foreach (string information in value.GetReferencedNames())
                {
                    yield return information;
                }
            }

            if (ValueAssurance != null)
            {
                foreach (string information in ValueAssurance.GetReferencedNames())
                {
                    yield return information;
                }
            }

            if (ValueBitMask != null)
            {
                foreach (string information in ValueBitMask.GetReferencedNames())
                {
                    yield return information;
                }
            }

            if (Visible != null)
            {
                foreach (string information in Visible.GetReferencedNames())
                {
                    yield return information;
                }
            }

            if (Supported != null)
            {
                foreach (string information in Supported.GetReferencedNames())
                {
                    yield return information;
                }
            }

            if (Readonly != null)
            {
                foreach (string information in Readonly.GetReferencedNames())
                {
                    yield return information;
                }
            }
        }
    }
}
