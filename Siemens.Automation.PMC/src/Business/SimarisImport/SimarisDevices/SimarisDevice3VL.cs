/*
 * Copies the protection settings parsed from a Simaris import onto the parameter set of a 3VL
 * project item, with every property looked up by name. ETU is first reset to 0 and is then
 * replaced only when the order number's ETU type names an item in the "CONFIG ETU" dropdown. After
 * that, each setting is written only when its parameter was parsed. Enabled flags become the int 1
 * or 0, currents and times are written as doubles, and curve strings become 1 for "I2T" and 0
 * otherwise. At the end only IsResetToDefaults is cleared on the handle.
 */
using System;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.SimarisImport.ValueParsers;

namespace Siemens.Automation.PMC.Business.SimarisImport.SimarisDevices
{
    internal class SimarisDevice3VL:SimarisDevice
    {

       #region Constructor

        public SimarisDevice3VL(SimarisParameters parameters, ParseFeedbackCollection feedbackCollection)
            :base(parameters,feedbackCollection)
        {
        }
        #endregion

        #region Overridden methods

        public override void AssignSimarisParameters(Siemens.Automation.PMC.Business.IProjectItemHandle handle)
        {
            Siemens.Automation.PMC.Business.ProjectItem projectItem = handle.GetRawBody();
            // ETU is reset to 0 up front, so an item with no order number, no ETU type or no
            // matching dropdown item ends with 0 rather than whatever value it held before.
            projectItem.ParameterSetProperties.Get<IProperty>("ETU").SetValueRaw((int)0);

            OrderNumber orderNumber;
            if (Parameters.TryGet(SimarisParameterNames.OrderNumber, out orderNumber)&& (orderNumber.EtuType!=null))
            {
                // Here the EtuType string is used as the item name directly, whereas the 3VA
                // import prefixes it.
                var etuTypeDropDownItem = projectItem.GetParameterSet().GetDropDownCollection("CONFIG ETU").FindItemByName(orderNumber.EtuType);

                if (etuTypeDropDownItem != null)
                {
                    var peopertyETU = projectItem.ParameterSetProperties.Get<IProperty>("ETU");
                    // ValueMember has to be convertible by Convert.ToInt32. A null lookup result
                    // leaves ETU at the 0 written above.
                    peopertyETU.SetValueRaw((int)Convert.ToInt32(etuTypeDropDownItem.ValueMember));
                }

            }

            bool overloadProtectionEnabled;
            if (Parameters.TryGet(SimarisParameterNames.OverloadProtectionEnabled,out overloadProtectionEnabled))
            {
                // A parsed true is written as the int 1 and false as 0. When the flag is absent,
                // ParaIrAActive is left unchanged.
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIrAActive").SetValueRaw(overloadProtectionEnabled?(int)1:(int)0);
            }

            double overloadProtectionCurrent;
            if (Parameters.TryGet(SimarisParameterNames.I_OverloadProtection,out overloadProtectionCurrent))
            {
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIrA").SetValueRaw(overloadProtectionCurrent);
            }

            double overloadProtectionTime;
            if (Parameters.TryGet(SimarisParameterNames.T_OverloadProtection, out overloadProtectionTime))
            {
                projectItem.ParameterSetProperties.Get<IProperty>("ParatrA").SetValueRaw(overloadProtectionTime);
            }

            bool shortCircuitProtectionEnabled;
            if (Parameters.TryGet(SimarisParameterNames.ShortCircuitProtectionEnabled, out shortCircuitProtectionEnabled))
            {
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIsdAActive").SetValueRaw(shortCircuitProtectionEnabled?(int)1:(int)0);
            }

            double shortCircuitProtectionCurrent;
            if (Parameters.TryGet(SimarisParameterNames.I_ShortCircuitProtection, out shortCircuitProtectionCurrent))
            {
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIsdA").SetValueRaw(shortCircuitProtectionCurrent);
            }

            double shortCircuitProtectionTime;
            if (Parameters.TryGet(SimarisParameterNames.T_ShortCircuitProtection, out shortCircuitProtectionTime))
            {
                projectItem.ParameterSetProperties.Get<IProperty>("ParatsdA").SetValueRaw(shortCircuitProtectionTime);
            }

            string shortCircuitProtectionCurve;
            if (Parameters.TryGet(SimarisParameterNames.CurveTypeShortCircuitProtection, out shortCircuitProtectionCurve))
            {
                // The comparison is ordinal and case-sensitive, so only the exact string "I2T"
                // gives 1.
                projectItem.ParameterSetProperties.Get<IProperty>("ParaSwitchI2tdA").SetValueRaw(shortCircuitProtectionCurve == "I2T" ? 1 : 0);
            }

            bool shortCircuitProtectionInstEnabled;
            if (Parameters.TryGet(SimarisParameterNames.ShortCircuitProtectionInstEnabled, out shortCircuitProtectionInstEnabled))
            {
                // The same 1/0 mapping applies to the instantaneous short-circuit flag. The
                // current for that stage is set separately below.
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIiAActive").SetValueRaw(shortCircuitProtectionInstEnabled ? (int)1 : (int)0);
            }

            double shortCircuitInstantCurrent;
            if (Parameters.TryGet(SimarisParameterNames.I_ShortCircuitProtectionInst, out shortCircuitInstantCurrent))
            {
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIiA").SetValueRaw(shortCircuitInstantCurrent);
            }

            double groundFaultCurrent;
            if (Parameters.TryGet(SimarisParameterNames.I_GroundFaultProtection, out groundFaultCurrent))
            {
                // The ground-fault settings go to ParaIgA, ParatgA and ParaSwitchI2tgA. These
                // names differ from the GF_* names the 3VA import uses.
                projectItem.ParameterSetProperties.Get<IProperty>("ParaIgA").SetValueRaw(groundFaultCurrent);
            }

            double groundFaultTime;
            if (Parameters.TryGet(SimarisParameterNames.T_GroudFaultProtection, out groundFaultTime))
            {
                projectItem.ParameterSetProperties.Get<IProperty>("ParatgA").SetValueRaw(groundFaultTime);
            }

            string groundFaultCurve;
            if (Parameters.TryGet(SimarisParameterNames.CurveTypeGroundFaultProtection, out groundFaultCurve))
            {
                projectItem.ParameterSetProperties.Get<IProperty>("ParaSwitchI2tgA").SetValueRaw(groundFaultCurve == "I2T" ? 1 : 0);
            }


            // IsAdjusted is not touched here, unlike in the 3VA import.
            handle.IsResetToDefaults = false;

        }

    #endregion
   }
}
