/*
 * Writes imported Simaris settings into the parameter set of a SENTRON3WL10 project item, using
 * typed SetValue calls instead of raw values. AssignSimarisParameters needs an order number. Only
 * when one is present does it set the short MLFB, then call the helpers for nominal current and
 * for overload, short-time, instantaneous and ground-fault protection. Each helper reads optional
 * parameters with TryGet and writes only what is present. The short-time and ground-fault helpers
 * first choose between an I2t property pair and a fixed-curve pair, then send the current and time
 * values only to the chosen pair. The handle's adjusted and reset-to-defaults flags are cleared
 * whether or not an order number was found.
 */
using System.Globalization;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.SimarisImport.ValueParsers;

namespace Siemens.Automation.PMC.Business.SimarisImport.SimarisDevices
{
    /// <summary>
    ///     Implements the methods handling the simaris parameters of devices with device type SENTRON3WL10.
    /// </summary>
    internal class SimarisDeviceSentron3WL10 : SimarisDevice
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SimarisDeviceSentron3WL10" /> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="feedbackCollection">The feedback collection.</param>
        public SimarisDeviceSentron3WL10(SimarisParameters parameters, ParseFeedbackCollection feedbackCollection)
            : base(parameters, feedbackCollection)
        {
        }

        /// <summary>
        ///     Assigns the simaris parameters.
        /// </summary>
        /// <param name="handle">The project handle.</param>
        public override void AssignSimarisParameters(IProjectItemHandle handle)
        {
            // The raw body is shared by every helper below, and all of them write into the same
            // parameter set.
            ProjectItem projectItem = handle.GetRawBody();
            
            //Set order number
            if (Parameters.TryGet(SimarisParameterNames.OrderNumber, out OrderNumber order))
            {
                // The MLFB property receives the short form that OrderNumberParser derives from
                // the full order number.
                projectItem.ParameterSetProperties.Get<IProperty>("MLFB").SetValue(OrderNumberParser.Get_MLFB_ShortForm(order.Mlfb));
                // Without an order number none of these helpers run, and only the two handle flags
                // below change.
                SetIn(projectItem);
                SetOverloadProtection(projectItem);
                SetShortTimeProtection(projectItem);
                SetInstantaneousProtection(projectItem);
                SetGroundFaultProtection(projectItem);
            }

            // Both flags are cleared even when nothing was imported.
            handle.IsAdjusted = false;
            handle.IsResetToDefaults = false;
        }

        /// <summary>
        ///     Sets the in value.
        /// </summary>
        /// <param name="item">The project item.</param>
        private void SetIn(ProjectItem item)
        {
            // Without a nominal current, In keeps its existing selection.
            if (!Parameters.TryGet(SimarisParameterNames.I_Nominal, out double value))
            {
                return;
            }

            IProperty property = item.ParameterSetProperties.Get<IProperty>("In");
            // The value is truncated to an int and formatted with the invariant culture before the
            // lookup, so 1250.7 searches for "1250". The value is expected to match an entry in
            // the In drop-down.
            DropDownListItem ddlItem = property.DropDownCollection.FindItemByValueMember(((int)value).ToString(CultureInfo.InvariantCulture));
            // The entry is applied by its display name, not by its value member.
            property.SetDropDownValue(ddlItem.Name);
        }

        /// <summary>
        /// Sets the ground fault protection values
        /// </summary>
        /// <param name="item">The project item.</param>
        private void SetGroundFaultProtection(ProjectItem item)
        {
            if (Parameters.TryGet(SimarisParameterNames.GroundFaultProtectionEnabled, out bool enabled))
            {
                // The enable flag is written into the ground-fault configuration bitfield property
                // only when supplied.
                item.ParameterSetProperties.Get<IProperty>("G_CONFIGURATION_A/G_CONFIGURATION_BITFIELD_G_CONFIGURATION_PROTECTION_ENABLED").SetValue(enabled);
            }
            // The result of this TryGet is ignored. A missing or empty curve type falls through to
            // the fixed branch below.
            Parameters.TryGet(SimarisParameterNames.CurveTypeGroundFaultProtection, out string curveType);

            var i2t_onofs = item.ParameterSetProperties.Get<IProperty>("GF_I2t_ON_OFF_A");
            IProperty tr, ir;
            // Only an exact "I2T" selects the I2t properties and sets the I2t switch to 1. Any
            // other value selects the fixed-curve properties and sets it to 0.
            if (!string.IsNullOrEmpty(curveType) && curveType == "I2T")
            {
                i2t_onofs.SetValue(1);
                // tr holds the current (ISD) target and ir the delay (TSD) target for the chosen
                // curve.
                tr = item.ParameterSetProperties.Get<IProperty>("GF_ISD_ABS_A_I2T");
                ir = item.ParameterSetProperties.Get<IProperty>("GF_TSD_A_I2T");
            }
            else
            {
                i2t_onofs.SetValue(0);
                tr = item.ParameterSetProperties.Get<IProperty>("GF_ISD_ABS_A_Fixed");
                ir = item.ParameterSetProperties.Get<IProperty>("GF_TSD_A_Fixed");
            }

            if (Parameters.TryGet(SimarisParameterNames.I_GroundFaultProtection, out double i))
            {
                // The current goes only to the property of the selected curve. The other curve's
                // property is left untouched.
                tr.SetValue(i);
            }

            if (Parameters.TryGet(SimarisParameterNames.T_GroudFaultProtection, out double t))
            {
                // The time is written as received, without unit conversion.
                ir.SetValue(t);
            }
        }
        /// <summary>
        /// Sets the instantaneous protection values
        /// </summary>
        /// <param name="item">The project item.</param>
        private void SetInstantaneousProtection(ProjectItem item)
        {

            if (Parameters.TryGet(SimarisParameterNames.ShortCircuitProtectionInstEnabled, out bool enabled))
            {
                // The enable flag for instantaneous protection is written only when supplied.
                item.ParameterSetProperties.Get<IProperty>("I_CONFIGURATION_A/I_CONFIGURATION_BITFIELD_I_CONFIGURATION_PROTECTION_ENABLED").SetValue(enabled);
            }

            if (Parameters.TryGet(SimarisParameterNames.I_ShortCircuitProtectionInst, out double i))
            {
                // The instantaneous current is stored as received, with no curve selection
                // involved.
                item.ParameterSetProperties.Get<IProperty>("INST_II_ABS_A").SetValue(i);
            }
        }

        /// <summary>
        /// Sets the short time protection values
        /// </summary>
        /// <param name="item">The project item.</param>
        private void SetShortTimeProtection(ProjectItem item)
        {
            if (Parameters.TryGet(SimarisParameterNames.ShortCircuitProtectionEnabled, out bool enabled))
            {
                // The enable flag for short-time protection is written only when supplied.
                item.ParameterSetProperties.Get<IProperty>("S_CONFIGURATION_A/S_CONFIGURATION_BITFIELD_S_CONFIGURATION_PROTECTION_ENABLED").SetValue(enabled);
            }
            // The result is ignored here as well. A missing value leads to the fixed-curve branch.
            Parameters.TryGet(SimarisParameterNames.CurveTypeShortCircuitProtection, out string curveType);

            
            var i2t_onofs = item.ParameterSetProperties.Get<IProperty>("ST_I2t_ON_OFF_A");
            IProperty tr, ir;
            // Same choice as for ground fault: exact "I2T" selects the I2t pair and sets the
            // switch to 1; anything else selects the fixed pair and sets it to 0.
            if (!string.IsNullOrEmpty(curveType) && curveType == "I2T")
            {
                i2t_onofs.SetValue(1);
                tr = item.ParameterSetProperties.Get<IProperty>("ST_ISD_ABS_A_I2T");
                ir = item.ParameterSetProperties.Get<IProperty>("ST_TSD_A_I2T");
            }
            else
            {
                i2t_onofs.SetValue(0);
                tr = item.ParameterSetProperties.Get<IProperty>("ST_ISD_ABS_A_Fixed");
                ir = item.ParameterSetProperties.Get<IProperty>("ST_TSD_A_Fixed");
            }

            if (Parameters.TryGet(SimarisParameterNames.I_ShortCircuitProtection, out double i))
            {
                // The short-time current is written only to the selected curve's ISD property.
                tr.SetValue(i);
            }

            if (Parameters.TryGet(SimarisParameterNames.T_ShortCircuitProtection, out double t))
            {
                // The delay goes to the chosen TSD property unchanged, with no
                // seconds-to-milliseconds conversion.
                ir.SetValue(t);
            }
        }

        /// <summary>
        /// Sets the overload protection values
        /// </summary>
        /// <param name="item">The project item.</param>
        private void SetOverloadProtection(ProjectItem item)
        {
            if (Parameters.TryGet(SimarisParameterNames.OverloadProtectionEnabled, out bool enabled))
            {
                // The overload enable flag is written to the READ_ONLY bitfield property path.
                item.ParameterSetProperties.Get<IProperty>("L_CONFIGURATION_A/L_CONFIGURATION_BITFIELD_L_CONFIGURATION_PROTECTION_ENABLED_READ_ONLY").SetValue(enabled);
            }
            if (Parameters.TryGet(SimarisParameterNames.CurveTypeOverloadProtection, out string curveType))
            {
                // The curve type code becomes 4 for "I4T" and 0 for any other value, including
                // "I2T".
                item.ParameterSetProperties.Get<IProperty>("L_CURVE_TYPE_A").SetValue(curveType == "I4T" ? 4 : 0);
            }

            IProperty tr, ir;
            // The pair is chosen differently from the code stored above. "I4T" gives code 4 and
            // the IEC255 pair, "I2T" or a missing value gives the LT_IR/LT_TR pair, and another
            // string such as "ABC" gives code 0 but still the IEC255 pair.
            if (!string.IsNullOrEmpty(curveType) && curveType != "I2T")
            {
                tr = item.ParameterSetProperties.Get<IProperty>("L_THRESHOLD_IEC255_ABS_A");
                ir = item.ParameterSetProperties.Get<IProperty>("L_TIME_IEC255_A");
            }
            else
            {
                tr = item.ParameterSetProperties.Get<IProperty>("LT_IR_ABS_A");
                ir = item.ParameterSetProperties.Get<IProperty>("LT_TR_A");
            }

            if (Parameters.TryGet(SimarisParameterNames.I_OverloadProtection, out double i))
            {
                // The overload current goes only to the threshold property of the selected pair.
                tr.SetValue(i);
            }

            if (Parameters.TryGet(SimarisParameterNames.T_OverloadProtection, out double t))
            {
                // The overload time goes unconverted to the time property of the selected pair.
                ir.SetValue(t);
            }
        }
    }
}
