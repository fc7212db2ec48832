/*
 * Copies the protection and identity settings parsed from a Simaris import onto the parameter set
 * of a 3VA project item. The order number is handled first. It sets the order number, description,
 * MLFB and ETU type, and the ETU type is resolved through a dropdown lookup. That order matters
 * because the overload-time step later reads the same order number to decide whether the time
 * belongs in ParatrElisaA (ETU340) or ParatrA. Every other setting is written only when its
 * parameter was parsed, and the two curve strings become 1 for "I2T" or 0 otherwise.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.SimarisImport.ValueParsers;


namespace Siemens.Automation.PMC.Business.SimarisImport.SimarisDevices
{
   internal class SimarisDevice3VA:SimarisDevice
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        
        #region Constructor

        public SimarisDevice3VA(SimarisParameters parameters, ParseFeedbackCollection feedbackCollection)
            :base(parameters,feedbackCollection)
        {
        }
        #endregion


        #region Overridden methods

        public override void AssignSimarisParameters(IProjectItemHandle handle)
        {

        // All the writes below go to this raw body's parameter set. The handle itself is changed
        // only through the two flags at the end.
        var projectItem =     handle.GetRawBody();

        OrderNumber   orderNumber;
            // Debug.Assert and its argument are dropped in release builds, so TryGet is called
            // again below to fill orderNumber in every build.
            Debug.Assert((Parameters.TryGet(SimarisParameterNames.OrderNumber,out orderNumber)));

            // The whole identity block is skipped when no order number was parsed or when it has
            // no ETU type, which leaves the order, description, MLFB and ETU properties unchanged.
            if (Parameters.TryGet(SimarisParameterNames.OrderNumber, out orderNumber) && (orderNumber.EtuType != null))
        {
                var orderProperty = projectItem.ParameterSetProperties.Get<IProperty>("IDENT_BREAKER_IM0_DATA_ORIG_OrderNumber");
                orderProperty.SetValueRaw(orderNumber.MlfbDisplayString());

                var descriptionProperty = projectItem.ParameterSetProperties.Get<IProperty>("Description");
                // The description is the order property's Text, read back after the write above,
                // then a colon, then the display string. It therefore depends on that write coming
                // first.
                descriptionProperty.SetValueRaw(projectItem.ParameterSetProperties.Get<IProperty>("IDENT_BREAKER_IM0_DATA_ORIG_OrderNumber").Text + ":" + orderNumber.MlfbDisplayString());
       
                // Item names are prefixed, so an EtuType of "ETU340" is looked up as
                // "SnG_CD_ETU_TYPE_ETU340". A null result sends control to the else branch.
                var etuTypeDropDownItem = projectItem.GetParameterSet().GetDropDownCollection("ETU_TYPE").FindItemByName("SnG_CD_ETU_TYPE_" + orderNumber.EtuType);
                if (etuTypeDropDownItem != null)
                {

                    var mlfbProperty = projectItem.ParameterSetProperties.Get<IProperty>("MLFB");
                    mlfbProperty.SetValueRaw(OrderNumberParser.Get_MLFB_ShortForm(orderNumber.Mlfb));

                    var  etuTypeProperty= projectItem.ParameterSetProperties.Get<IProperty>("EtuType");
                    // EtuType and IDENT_ETU_TYPE both receive the item's ValueMember, which
                    // Convert.ToInt32 must be able to turn into an integer.
                    etuTypeProperty.SetValueRaw(Convert.ToInt32(etuTypeDropDownItem.ValueMember));

                    var identEtuTypeProperty = projectItem.ParameterSetProperties.Get<IProperty>("IDENT_ETU_TYPE");
                    identEtuTypeProperty.SetValueRaw(Convert.ToInt32(etuTypeDropDownItem.ValueMember));

                    
                }
                else
                {
                    // With no matching dropdown item, MLFB is cleared and EtuType is set to -1.
                    // IDENT_ETU_TYPE is not written in this case.
                    var mlfbProperty = projectItem.ParameterSetProperties.Get<IProperty>("MLFB");
                    mlfbProperty.SetValueRaw(string.Empty);

                    var etuTypeProperty = projectItem.ParameterSetProperties.Get<IProperty>("EtuType");
                    etuTypeProperty.SetValueRaw(-1);
                }
            }


        double overloadProtectionCurrent;
            if (Parameters.TryGet(SimarisParameterNames.I_OverloadProtection,out overloadProtectionCurrent))
            {
                projectItem.ParameterSetProperties.GetByCompareId<IProperty>("ParaIrA").SetValueRaw(overloadProtectionCurrent);
            }

        double overloadProtectionTime;
            if (Parameters.TryGet(SimarisParameterNames.T_OverloadProtection, out overloadProtectionTime))
            {
                // The null check covers the case where no order number was parsed. Only the exact
                // string "ETU340" routes the time to ParatrElisaA, and any other ETU type, or
                // none, uses ParatrA.
                if ((orderNumber!= null) && (orderNumber.EtuType=="ETU340"))
                {
                    projectItem.ParameterSetProperties.GetByCompareId<IProperty>("ParatrElisaA").SetValueRaw(overloadProtectionTime);
                }
                else
                {
                    projectItem.ParameterSetProperties.GetByCompareId<IProperty>("ParatrA").SetValueRaw(overloadProtectionTime);             
                }
            }

        double shortCircuitProtectionCurrent;
            if (Parameters.TryGet(SimarisParameterNames.I_ShortCircuitProtection, out shortCircuitProtectionCurrent))
            {
                projectItem.ParameterSetProperties.GetByCompareId<IProperty>("ParaIsdA").SetValueRaw(shortCircuitProtectionCurrent);
                
            }

        double shortCircuitProtectionTime;
            if (Parameters.TryGet(SimarisParameterNames.T_ShortCircuitProtection, out shortCircuitProtectionTime))
            {
                projectItem.ParameterSetProperties.GetByCompareId<IProperty>("ParatsdA").SetValueRaw(shortCircuitProtectionTime);
            }

        string shortCircuitProtectionCurve;
            if (Parameters.TryGet(SimarisParameterNames.CurveTypeShortCircuitProtection, out shortCircuitProtectionCurve))
            {
                 // The == comparison is ordinal and case-sensitive, so "I2T" gives 1, while "i2t",
                 // any other string or an empty string gives 0.
                 projectItem.ParameterSetProperties.GetByCompareId<IProperty>("ParaSwitchI2tdA").SetValueRaw(shortCircuitProtectionCurve == "I2T" ? 1 : 0);
            }
 
        double shortCircuitInstantCurrent;
            if (Parameters.TryGet(SimarisParameterNames.I_ShortCircuitProtectionInst, out shortCircuitInstantCurrent))
            {
                projectItem.ParameterSetProperties.GetByCompareId<IProperty>("ParaIiA").SetValueRaw(shortCircuitInstantCurrent);
            }

        double groundFaultCurrent;
            if (Parameters.TryGet(SimarisParameterNames.I_GroundFaultProtection, out groundFaultCurrent))
            {
                // The ground-fault settings are found by property name with Get, while the
                // protection settings above are found with GetByCompareId.
                projectItem.ParameterSetProperties.Get<IProperty>("GF_IG_A").SetValueRaw(groundFaultCurrent);
            }

        double groundFaultTime;
            if (Parameters.TryGet(SimarisParameterNames.T_GroudFaultProtection, out groundFaultTime))
            {
                projectItem.ParameterSetProperties.Get<IProperty>("GF_TG_A").SetValueRaw(groundFaultTime);
            }

        string groundFaultCurve;
            if (Parameters.TryGet(SimarisParameterNames.CurveTypeGroundFaultProtection, out groundFaultCurve))
            {
                projectItem.ParameterSetProperties.Get<IProperty>("GF_I2t_ON_OFF_A").SetValueRaw(groundFaultCurve == "I2T" ? 1 : 0);
            }

            // Unlike the 3VL import, this clears IsAdjusted as well as IsResetToDefaults.
            handle.IsAdjusted = false;
            handle.IsResetToDefaults = false;

        }
        #endregion
    }
}
