/*
 * Holds the PAC3200 configuration parameters and the rules that tie dependent ones together. The
 * constructor loads the parameter set, takes its root category, turns it into the m_Properties
 * dictionary and builds the category list, in that order because each step reads what the previous
 * one produced. The private Check methods adjust the state, range and value of linked parameters.
 * Transformer switches choose between a direct measured value and a primary/secondary pair whose
 * ranges bound each other, limit values get a range chosen by limit type, and the dimmed display
 * level is capped by the normal one. OnlineHelp maps a category to the shared help file and a
 * keyword from the resources.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOMPure;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Driver.PAC3200.Configuration;
using log4net;

namespace Siemens.Automation.PMC.Driver.PAC3200.Configuration
{
    /// <summary>
    /// Serialized under the contract name PAC3200ParameterProvider rather than the class name, so a
    /// DataContractSerializer reads and writes that name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "PAC3200ParameterProvider")]
    public class PAC3200PropertyProvider : PropertyProvider
    {
        public PAC3200PropertyProvider()
        {
            // Must run first, because it fills ParameterSet, which the next line indexes by the
            // root category key.
            Initialize();
            // initialize the root category
            PropertyRoot = ParameterSet.DictionaryProperties[PAC3200Constants.PARAM_SET_ROOT_CATEGORY];
            // let the whole structure be present as property dictionary
            m_Properties = PropertyRoot.CreateDictionary();
            // build view categories
            RebuildCategoryList();
        }

        #region IParameterProvider Member

        protected override void Initialize()
        {
            // The string returned for this set name is passed to PAC3200ParameterSet.Open, whose
            // result becomes the ParameterSet that the constructor reads.
            string paramSetPath = InitializeParameterSet("ParameterSet_PAC3200");
            ParameterSet = PAC3200ParameterSet.Open(paramSetPath);
        }

        #endregion

        #region Checker

        private void currProperty_ValueChangedEvent(object sender, System.EventArgs e)
        {
        }

        protected override void Checker()
        {
          try
          {
          }
          catch (KeyNotFoundException )
          {
          }
        }

        /// <summary>
        /// Keeps the voltage-transformer parameters consistent. While the transformer flag is on,
        /// primary and secondary are editable and bound each other's ranges; otherwise the plain
        /// measured voltage is editable. ParamPTTransformerPrev remembers the flag, so values are
        /// copied only when it flips.
        /// </summary>
        private void CheckPT()
        {
            // If the transformer switch itself is not Active, all three voltage parameters become
            // Inactive and nothing is copied.
            if (GetParameter(PAC3200ParameterEnum.ParamPTTransformer.ToString()).StateProvider.State == ParameterState.Active)
            {
                // If the parameter is editable -> change edit status
                if ((bool) GetParameter(PAC3200ParameterEnum.ParamPTTransformer.ToString()).Value == true)
                {
                    // Hide measured voltage parameter
                    GetParameter(PAC3200ParameterEnum.ParamMeasuredVoltage.ToString()).StateProvider.State = ParameterState.Inactive;

                    // Set Primary / Secondary editable
                    GetParameter(PAC3200ParameterEnum.ParamPTPrimary.ToString()).StateProvider.State = ParameterState.Active;
                    GetParameter(PAC3200ParameterEnum.ParamPTSecondary.ToString()).StateProvider.State = ParameterState.Active;

                    ulong measuredVoltage;

                    // Set Primary / Secondary, but only once when PT transformer has been activated
                    if((bool)GetParameter(PAC3200ParameterEnum.ParamPTTransformerPrev.ToString()).Value == false)
                    {
                        // Runs only on the off-to-on transition, seeding both sides with the
                        // measured voltage so that later calls keep user-edited values. The direct
                        // cast needs Value to be a boxed ulong.
                        measuredVoltage = (ulong) GetParameter(PAC3200ParameterEnum.ParamMeasuredVoltage.ToString()).Value;

                        GetParameter(PAC3200ParameterEnum.ParamPTSecondary.ToString()).Value = measuredVoltage;
                        GetParameter(PAC3200ParameterEnum.ParamPTPrimary.ToString()).Value = measuredVoltage;
                    }
                    
                    // Get Primary / Secondary
                    ulong PTPrimary = Convert.ToUInt64(GetParameter(PAC3200ParameterEnum.ParamPTPrimary.ToString()).Value);
                    // Convert.ToUInt64 accepts any numeric type stored in Value, unlike the
                    // unboxing casts used elsewhere in this method.
                    ulong PTSecondary = Convert.ToUInt64(GetParameter(PAC3200ParameterEnum.ParamPTSecondary.ToString()).Value);

                    // Set max and min value of Primary / Secondary based on relationship
                    GetParameter(PAC3200ParameterEnum.ParamPTPrimary.ToString()).StateProvider.SetRange(PTSecondary, 999999ul);
                    // Ranges keep primary at or above secondary. For example, primary 400 and
                    // secondary 100 give primary [100, 999999] and secondary [1, min(690, 400)] =
                    // [1, 400]; with primary 230 the secondary cap drops to 230.
                    GetParameter(PAC3200ParameterEnum.ParamPTSecondary.ToString()).StateProvider.SetRange(1ul, Math.Min(690ul, PTPrimary));
                }
                else
                {
                    // With the transformer off, measured voltage is editable again and the
                    // primary/secondary pair is inactive.
                    GetParameter(PAC3200ParameterEnum.ParamMeasuredVoltage.ToString()).StateProvider.State = ParameterState.Active;
                    GetParameter(PAC3200ParameterEnum.ParamPTPrimary.ToString()).StateProvider.State = ParameterState.Inactive;
                    GetParameter(PAC3200ParameterEnum.ParamPTSecondary.ToString()).StateProvider.State = ParameterState.Inactive;

                    // Set Measured Voltage according to PT
                    if ((bool)GetParameter(PAC3200ParameterEnum.ParamPTTransformerPrev.ToString()).Value == true)
                    {
                        // Only on the on-to-off transition: the secondary value carries over to
                        // measured voltage, and primary is set to the same value.
                        ulong newMeasuredVoltageValue = (ulong)GetParameter(PAC3200ParameterEnum.ParamPTSecondary.ToString()).Value;
                        GetParameter(PAC3200ParameterEnum.ParamMeasuredVoltage.ToString()).Value = newMeasuredVoltageValue;

                        GetParameter(PAC3200ParameterEnum.ParamPTPrimary.ToString()).Value = newMeasuredVoltageValue;
                    }
                }
            }
            else
            {
                GetParameter(PAC3200ParameterEnum.ParamMeasuredVoltage.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC3200ParameterEnum.ParamPTPrimary.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC3200ParameterEnum.ParamPTSecondary.ToString()).StateProvider.State = ParameterState.Inactive;
            }

            // Runs on every path, so the next call compares against the flag as it is now; without
            // it every call would look like a transition.
            GetParameter(PAC3200ParameterEnum.ParamPTTransformerPrev.ToString()).Value = (bool)GetParameter(PAC3200ParameterEnum.ParamPTTransformer.ToString()).Value;
        }

        /// <summary>
        /// Current-transformer counterpart of CheckPT, without a previous-state flag or any value
        /// copying. It only toggles states and bounds primary and secondary, and only while the
        /// switch is ReadOnly.
        /// </summary>
        private void CheckCT()
        {
            if (GetParameter(PAC3200ParameterEnum.ParamCTTransformer.ToString()).StateProvider.State == ParameterState.ReadOnly)
            {
                // If the parameter is ReadOnly -> change edit status
                if ((bool)GetParameter(PAC3200ParameterEnum.ParamCTTransformer.ToString()).Value == true)
                {
                    // Hide measured current parameter
                    GetParameter(PAC3200ParameterEnum.ParamMeasuredCurrent.ToString()).StateProvider.State = ParameterState.Inactive;
                    
                    // Set Primary / Secondary editable
                    GetParameter(PAC3200ParameterEnum.ParamCTPrimary.ToString()).StateProvider.State = ParameterState.Active;
                    GetParameter(PAC3200ParameterEnum.ParamCTSecondary.ToString()).StateProvider.State = ParameterState.Active;
                    
                    // Get Primary / Secondary
                    ulong CTPrimary = Convert.ToUInt64(GetParameter(PAC3200ParameterEnum.ParamCTPrimary.ToString()).Value);
                    ulong CTSecondary = Convert.ToUInt64(GetParameter(PAC3200ParameterEnum.ParamCTSecondary.ToString()).Value);

                    // Set max and min value of Primary / Secondary based on relationship
                    GetParameter(PAC3200ParameterEnum.ParamCTPrimary.ToString()).StateProvider.SetRange(CTSecondary, 99999ul);
                    // Secondary is capped at both 5 and the primary. For example, primary 3 gives
                    // secondary [1, 3], while primary 100 with secondary 5 gives primary [5,
                    // 99999].
                    GetParameter(PAC3200ParameterEnum.ParamCTSecondary.ToString()).StateProvider.SetRange(1ul, Math.Min(5ul, CTPrimary));
                }
                else
                {
                    GetParameter(PAC3200ParameterEnum.ParamMeasuredCurrent.ToString()).StateProvider.State = ParameterState.Active;
                    GetParameter(PAC3200ParameterEnum.ParamCTPrimary.ToString()).StateProvider.State = ParameterState.Inactive;
                    GetParameter(PAC3200ParameterEnum.ParamCTSecondary.ToString()).StateProvider.State = ParameterState.Inactive;
                }
            }
            else
            {
                // In any other state of the switch, measured current and both transformer values
                // become Inactive.
                GetParameter(PAC3200ParameterEnum.ParamMeasuredCurrent.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC3200ParameterEnum.ParamCTPrimary.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC3200ParameterEnum.ParamCTSecondary.ToString()).StateProvider.State = ParameterState.Inactive;
            }
        }

        /// <summary>
        /// Sets the allowed interval of limitValue from the numeric limit type in limitIndex and
        /// repairs a current value that falls outside it. limitIndex.Value must be a boxed ulong
        /// for the cast.
        /// </summary>
        private void CheckLimitValue(Property limitIndex, Property limitValue)
        {
            ulong limTyp = (ulong)limitIndex.Value;
            // Types not listed, such as 37 or higher, match no case and leave limitValue's range
            // and value untouched.
            switch (limTyp)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:

                    limitValue.StateProvider.RangeType = RangeType.Interval;
                    limitValue.StateProvider.SetRange(24f, float.MaxValue);

                    // Types 0–5 only have a lower bound, and a smaller value is raised to it, e.g.
                    // 10 becomes 24.
                    if (Convert.ToSingle(limitValue.Value) < 24f)
                        limitValue.Value = 24f;

                    break;

                case 6:
                case 7:
                case 8:

                    limitValue.StateProvider.RangeType = RangeType.Interval;
                    limitValue.StateProvider.SetRange(0.01f, float.MaxValue);

                    // Types 6–8: any value below 0.01 is raised to 0.01.
                    if (Convert.ToSingle(limitValue.Value) < 0.01f)
                        limitValue.Value = 0.01f;

                    break;

                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 28:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:

                    // These types get no range at all, and the current value is left as it is.
                    limitValue.StateProvider.ClearRange();
                    break;
                
                case 18:
                case 19:
                case 20:
                case 34:

                    limitValue.StateProvider.RangeType = RangeType.Interval;
                    limitValue.StateProvider.SetRange(0.0f, 1.0f);

                    // Out-of-range values are reset to 0 rather than clamped, e.g. 1.5 becomes 0,
                    // not 1.
                    if ((Convert.ToSingle(limitValue.Value) < 0.0f) || (Convert.ToSingle(limitValue.Value) > 1.0f))
                        limitValue.Value = 0.00f;
                    
                    break;

                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:

                    limitValue.StateProvider.RangeType = RangeType.Interval;
                    limitValue.StateProvider.SetRange(0f, 100f);

                    // Same reset rule on [0, 100]: 150 becomes 0.
                    if ((Convert.ToSingle(limitValue.Value) < 0) || (Convert.ToSingle(limitValue.Value) > 100))
                        limitValue.Value = 0f;

                    break;

                case 27:

                    limitValue.StateProvider.RangeType = RangeType.Interval;
                    limitValue.StateProvider.SetRange(45f, 65f);

                    // Type 27 falls back to its lower bound for any out-of-range value, so 70
                    // becomes 45, not 65.
                    if ((Convert.ToSingle(limitValue.Value) < 45) || (Convert.ToSingle(limitValue.Value) > 65))
                        limitValue.Value = 45f;

                    break;

                case 35:
                case 36:

                    limitValue.StateProvider.RangeType = RangeType.Interval;
                    limitValue.StateProvider.SetRange(0f, 100f);

                    if ((Convert.ToSingle(limitValue.Value) < 0) || (Convert.ToSingle(limitValue.Value) > 100))
                        limitValue.Value = 0f;
                    break;
            }
        }

        private void CheckDispDimmed()
        {
            Property dispDimmed = GetParameter(PAC3200ParameterEnum.ParamDispDimmed.ToString());
            Property dispNormal = GetParameter(PAC3200ParameterEnum.ParamDispNormal.ToString());

            // The dimmed level may range from 0 up to the current normal level, e.g. a normal
            // level of 80 allows 0–80. The dimmed value itself is not adjusted.
            dispDimmed.StateProvider.SetRange((ulong)0, Convert.ToUInt64(dispNormal.Value));
        }

        private void CheckDigitalInputs()
        {
            Property diAction = GetParameter(PAC3200ParameterEnum.ParamDIAction.ToString());
            // Only the action parameter is null-checked, and its Value must be a boxed ulong.
            // Value 1 activates both pulse settings; any other value, or a missing action, makes
            // them Inactive.
            if (diAction != null && (ulong)diAction.Value == 1)
            {
                // Set fast counting as current value => show parameter as editable
                GetParameter(PAC3200ParameterEnum.ParamInPulseTypeIdx.ToString()).StateProvider.State = ParameterState.Active;
                GetParameter(PAC3200ParameterEnum.ParamInPulseRatio.ToString()).StateProvider.State = ParameterState.Active;
            }
            else
            {
                GetParameter(PAC3200ParameterEnum.ParamInPulseTypeIdx.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC3200ParameterEnum.ParamInPulseRatio.ToString()).StateProvider.State = ParameterState.Inactive;
            }
        }

        private void CheckDigitalOutputs()
        {
        }
        private void CheckSyncViaDigitalInputs()
        {
        }
        private void CheckLangPack()
        {
        }

        #endregion

        #region Localization + Online Help

        /// <summary>
        /// Set the CultureInfo to be used for localized strings
        /// </summary>
        public override System.Globalization.CultureInfo CultureInfo
        {
            // Adds nothing to the base setter, and because only the setter is overridden, reads go
            // to the base getter.
            set
            {
                //set the culture info in the normal fashion
                base.CultureInfo = value;
            }
        }

        private string LocalizeCategory(string category)
        {
            // Returns an empty string whatever the category.
            return string.Empty;
        }

        /// <summary>
        /// Every category shares one help file name. The keyword is the resource string whose name
        /// equals the category, looked up for the current UI culture, and it is null when no such
        /// resource exists.
        /// </summary>
        public override OnlineHelpInfo OnlineHelp(string category)
        {
            OnlineHelpInfo ohi = new OnlineHelpInfo();

            ohi.Url = Siemens.Automation.PMC.Properties.Resources.strHelpFileName;
            ResourceManager resources = Siemens.Automation.PMC.Properties.Resources.ResourceManager;
            ohi.Keyword = resources.GetString(category);

            return ohi;
        }

        #endregion

    }
}
