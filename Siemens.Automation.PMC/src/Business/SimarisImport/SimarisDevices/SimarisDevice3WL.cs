/*
 * Copies imported Simaris values for a 3WL breaker into the raw parameter set of a project item.
 * AssignSimarisParameters takes the ProjectItem behind the handle and resets the ETU property. It
 * then reads each optional Simaris parameter with TryGet and writes it with SetValueRaw only when
 * it is present, so a missing parameter leaves the item's current value in place. Order-number
 * data drives the ETU, voltage and catalogue fields, and later blocks map the nominal current and
 * the overload, short-time and instantaneous protection settings. An unknown ETU name is reported
 * as feedback and an unmatched nominal current is logged, but neither stops the import.
 */
using System;
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.SimarisImport.SimarisDevices
{
    /// <summary>
    /// Implements the methods handling the simaris parameters of devices with device type Sentron3WL
    /// </summary>
    internal class SimarisDevice3WL : SimarisDevice
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimarisDevice3WL" /> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="feedbackCollection">The feedback collection.</param>
        public SimarisDevice3WL(SimarisParameters parameters, ParseFeedbackCollection feedbackCollection) : base(parameters, feedbackCollection)
        {
        }

        /// <summary>
        /// Logger keyed on the declaring type; in this class it is used only to report a nominal
        /// current with no matching rating plug.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Assigns the simaris parameters.
        /// </summary>
        /// <param name="handle">The project handle.</param>
        public override void AssignSimarisParameters(IProjectItemHandle handle)
        {
            // set defaults of 3WL Devices
            ProjectItem projectItem = handle.GetRawBody();
            // ETU is reset to 0 first. If there is no order number, no ETU type, or an ETU name
            // that is not found, it stays 0.
            projectItem.ParameterSetProperties.Get<IProperty>("ETU")
                .SetValueRaw(0);

            // Every order-derived field below depends on this parameter parsing as
            // Sentron3WLOrderNumberValues.
            if (Parameters.TryGet(SimarisParameterNames.OrderNumber, out Sentron3WLOrderNumberValues order))
            {
                // A null ETU type skips both the ETU lookup and the voltage defaults, but the MLFB
                // block further down still runs.
                if (order.EtuType != null)
                {
                    // The ETU name is matched by item name in the "CONFIG ETU" drop-down. Its
                    // value member, not the name, is what gets stored.
                    DropDownListItem item = projectItem.GetParameterSet()
                        .GetDropDownCollection("CONFIG ETU")
                        .FindItemByName(order.EtuType);

                    // Only a known ETU updates ETU, Ue and EnvLL. An unknown one leaves ETU at the
                    // 0 written above.
                    if (item != null)
                    {
                        // The value member is a string, so it is converted to an int before being
                        // stored as the raw ETU value.
                        projectItem.ParameterSetProperties.Get<IProperty>("ETU")
                                .SetValueRaw(Convert.ToInt32(item.ValueMember));
                        // The "Ue" definition is read from the static Sentron3WLDevice parameter
                        // set, not from this item. The "as" cast gives null if that entry is not a
                        // Property.
                        var property =
                            Sentron3WLDevice.ParameterSet.DictionaryProperties["Ue"] as
                                Property;
                        // When the cast fails, Ue and EnvLL keep whatever the item already holds.
                        if (property != null)
                        {
                            // Ue and EnvLL both receive the minimum value of the template "Ue"
                            // property.
                            projectItem.ParameterSetProperties.Get<IProperty>("Ue")
                                .SetValueRaw(property.MinValue);
                            projectItem.ParameterSetProperties.Get<IProperty>("EnvLL")
                                .SetValueRaw(property.MinValue);
                        }
                    }
                    else
                    {
                        // Reported with Information severity, so the import continues with ETU
                        // left at 0.
                        FeedBackCollection.Add(
                            () =>
                                string.Format(Resource.Simaris3WLError_UnknownETUError),
                            ParseFeedbackCollection.Severity.Information);
                    }


                }

                if (order.Mlfb != null)
                {
                    // The catalogue field receives the display form of the order number, not the
                    // raw Mlfb.
                    projectItem.ParameterSetProperties.Get<IProperty>("EnvCatalogBreaker")
                        .SetValueRaw(order.MlfbDisplayString());
                    // Frame size, Aic and poles are each written only when greater than 0. A zero
                    // or negative value leaves both the device property and its Env counterpart
                    // unchanged.
                    if (order.FrameSize > 0)
                    {
                        projectItem.ParameterSetProperties.Get<IProperty>("FrameSize")
                            .SetValueRaw(order.FrameSize);
                        projectItem.ParameterSetProperties.Get<IProperty>("EnvSizeCircuitBreaker")
                            .SetValueRaw(order.FrameSize);
                    }
                    if (order.Aic > 0)
                    {
                        // Aic goes both to the device property and to the EnvInterruptClass
                        // environment field.
                        projectItem.ParameterSetProperties.Get<IProperty>("Aic")
                            .SetValueRaw(order.Aic);
                        projectItem.ParameterSetProperties.Get<IProperty>("EnvInterruptClass")
                            .SetValueRaw(order.Aic);
                    }
                    if (order.Poles > 0)
                    {
                        // Poles goes both to the device property and to EnvPol.
                        projectItem.ParameterSetProperties.Get<IProperty>("Poles")
                            .SetValueRaw(order.Poles);
                        projectItem.ParameterSetProperties.Get<IProperty>("EnvPol")
                            .SetValueRaw(order.Poles);
                    }


                }

            }

            // The nominal current is handled whether or not an order number was found.
            if (Parameters.TryGet(SimarisParameterNames.I_Nominal, out double inValue))
            {
                // The value is looked up by its plain ToString form in the rating-plug drop-down,
                // purely as a check.
                if (projectItem.GetParameterSet().GetDropDownCollection("DDC_RatingPlug").FindItemByValueMember(inValue.ToString()) == null)
                {
                    // A missing match is only logged with the order number and the value. The
                    // assignments below still run.
                    s_Logger.ErrorFormat("SimarisDevice: Unknown value {1} for In of {0}. \n", order.Mlfb, inValue);
                }
                // In and EnvRatingPlug receive the same unvalidated value.
                projectItem.ParameterSetProperties.Get<IProperty>("In").SetValueRaw(inValue);
                projectItem.ParameterSetProperties.Get<IProperty>("EnvRatingPlug").SetValueRaw(inValue);
            }

            // Enabled flags are stored as integers: true becomes 1 and false becomes 0.
            if (Parameters.TryGet(SimarisParameterNames.OverloadProtectionEnabled,
                out bool overloadProtectionEnabled))
            {
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIrAActive")
                    .SetValueRaw(overloadProtectionEnabled ? 1 : 0);
            }

            if (Parameters.TryGet(SimarisParameterNames.I_OverloadProtection, out double ol_i))
            {
                // The overload current is stored as received, without conversion.
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIrA")
                    .SetValueRaw(ol_i);
            }

            if (Parameters.TryGet(SimarisParameterNames.T_OverloadProtection, out double ol_t))
            {
                // The overload time is stored unconverted, unlike the short-time delay further
                // down.
                projectItem.ParameterSetProperties.Get<IProperty>("ParatrA")
                    .SetValueRaw(ol_t);
            }

            if (Parameters.TryGet(SimarisParameterNames.CurveTypeOverloadProtection, out string ol_curveType))
            {
                // Only the exact, case-sensitive string "I4T" sets the switch to 1. "I2T" or any
                // other text sets it to 0.
                projectItem.ParameterSetProperties.Get<IProperty>("ParaSwitchI4tRA")
                    .SetValueRaw((ol_curveType == "I4T") ? 1 : 0);
            }

            if (Parameters.TryGet(SimarisParameterNames.ShortCircuitProtectionEnabled,
                out bool shortCircuitProtectionEnabled))
            {
                // Same 1/0 mapping as the overload flag.
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIsdAActive")
                    .SetValueRaw((shortCircuitProtectionEnabled ? 1 : 0));
            }

            if (Parameters.TryGet(SimarisParameterNames.I_ShortCircuitProtection, out double sc_i))
            {
                // The short-time current is stored as received.
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIsdA")
                    .SetValueRaw(sc_i);
            }

            // For example, a Simaris delay of 0.4 becomes 400 in ParatsdA.
            if (Parameters.TryGet(SimarisParameterNames.T_ShortCircuitProtection, out double sc_t))
            {
                // Simaris has s, our project has ms -> convert
                projectItem.ParameterSetProperties.Get<IProperty>("ParatsdA")
                    .SetValueRaw(sc_t * 1000);
            }

            if (Parameters.TryGet(SimarisParameterNames.CurveTypeShortCircuitProtection, out string sc_curveType))
            {
                // Only the exact string "I2T" sets the switch to 1; every other value sets it to
                // 0.
                projectItem.ParameterSetProperties.Get<IProperty>("ParaSwitchI2tdA")
                    .SetValueRaw((sc_curveType == "I2T") ? 1 : 0);
            }

            if (Parameters.TryGet(SimarisParameterNames.ShortCircuitProtectionInstEnabled,
                out bool shortCircuitProtectionInstEnabled))
            {
                // Same 1/0 mapping for the instantaneous protection flag.
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIiAActive")
                    .SetValueRaw((shortCircuitProtectionInstEnabled ? 1 : 0));
            }

            if (Parameters.TryGet(SimarisParameterNames.I_ShortCircuitProtectionInst, out double inst_i))
            {
                // The instantaneous current is stored without conversion.
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIiA")
                    .SetValueRaw(inst_i);
            }

            // Cleared after all writes so the item is marked as not adjusted.
            handle.IsAdjusted = false;
        }
    }
}
