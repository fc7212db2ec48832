/*
 * Keeps a device's parameter set consistent. Checker runs a fixed sequence of checks, driven by
 * the current values of controlling parameters such as the transformer flags, the limit source
 * indices and the digital input/output actions. These checks switch dependent parameters between
 * Enabled and ReadOnly, narrow their allowed ranges and pull out-of-range values back inside.
 * Every check fetches parameters by the string form of a PAC3200SParameterEnum member through
 * GetParameter, so the checks share only the parameter store, and each one sees whatever the
 * earlier ones left there. The voltage-transformer check keeps its own previous-flag parameter, so
 * it can seed values only on the run in which the flag changes. NotifyError turns an error kind
 * into a localized message for a caller-supplied handler while the thread's UI culture is
 * temporarily switched to the provider's culture.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using System.Threading;
using System.Globalization;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    public partial class PAC3200SDeviceParameterProvider : DeviceParameterProvider, IDeviceParameterProvider
    {
        #region Error handling
        /// <summary>
        /// Builds one message from the resource string for the error kind and passes it to
        /// errorHandler. With a null handler nothing is reported, but the culture is still switched
        /// and restored. name fills the not-found, exists-already and fallback messages, while val
        /// fills the name-related ones.
        /// </summary>
        protected override void NotifyError(string name, object val, IDeviceParameterProviderErrorHandler errorHandler, ParameterErrorEnum error)
        {
            // The caller's UI culture is saved so that the finally block can restore it even if
            // formatting or the handler throws.
            CultureInfo currCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // Generated resource properties look up strings in the current UI culture unless
                // their own Culture is set. Switching to this.CultureInfo therefore makes the
                // message follow the provider's culture rather than the calling thread's.
                Thread.CurrentThread.CurrentUICulture = this.CultureInfo;
                if (errorHandler != null)
                {
                    StringBuilder message = new StringBuilder();
                    switch (error)
                    {
                        case ParameterErrorEnum.parameterNotFound:
                            message.Append(string.Format(Properties.Resources.errParameterNotFound, name));
                            break;
                        case ParameterErrorEnum.nameUsedAlready:
                            message.Append(string.Format(Properties.Resources.errNameUsedAlready, val));
                            break;
                        case ParameterErrorEnum.parameterExistsAlready:
                            message.Append(string.Format(Properties.Resources.errParameterExistsAlready, name));
                            break;
                        case ParameterErrorEnum.nameNullOrEmpty:
                            message.Append(Properties.Resources.errNameNullOrEmpty);
                            break;
                        case ParameterErrorEnum.nameTooLong:
                            message.Append(string.Format(Properties.Resources.errNameTooLong, val));
                            break;
                        case ParameterErrorEnum.nameContainsInvalidCharacters:
                            message.Append(string.Format(Properties.Resources.errNameInvalidCharacters, val));
                            break;
                        default:
                            // Any unlisted error kind gets the generic message with both name and
                            // value. A null value is shown as the literal text <null>, because
                            // string.Format would otherwise leave that placeholder blank.
                            if (val != null)
                                message.Append(string.Format(Properties.Resources.errUnknownError, name, val));
                            else
                                message.Append(string.Format(Properties.Resources.errUnknownError, name, "<null>"));
                            break;
                    }
                    errorHandler.Notify(message.ToString());
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = currCulture;
            }
        }
        #endregion

        #region Parameter Checking
        /// <summary>
        /// Runs the checks in a fixed order. A KeyNotFoundException from any check ends the whole
        /// pass silently, so every check after the failing one is skipped for that run. Moving a
        /// check earlier or later therefore changes what still runs when a parameter is absent.
        /// </summary>
        protected override void Checker()
        {
            try
            {
                CheckPT();
                CheckCT();
                // Six limit slots each pair a data-list index parameter with its limit value, and
                // all six go through the same CheckLimitValue rules.
                CheckLimitValue(this.GetParameter(PAC3200SParameterEnum.ParamLimit0_DataListIdx.ToString()), GetParameter(PAC3200SParameterEnum.ParamLimit0_Limit.ToString()));
                CheckLimitValue(this.GetParameter(PAC3200SParameterEnum.ParamLimit1_DataListIdx.ToString()), GetParameter(PAC3200SParameterEnum.ParamLimit1_Limit.ToString()));
                CheckLimitValue(this.GetParameter(PAC3200SParameterEnum.ParamLimit2_DataListIdx.ToString()), GetParameter(PAC3200SParameterEnum.ParamLimit2_Limit.ToString()));
                CheckLimitValue(this.GetParameter(PAC3200SParameterEnum.ParamLimit3_DataListIdx.ToString()), GetParameter(PAC3200SParameterEnum.ParamLimit3_Limit.ToString()));
                CheckLimitValue(this.GetParameter(PAC3200SParameterEnum.ParamLimit4_DataListIdx.ToString()), GetParameter(PAC3200SParameterEnum.ParamLimit4_Limit.ToString()));
                CheckLimitValue(this.GetParameter(PAC3200SParameterEnum.ParamLimit5_DataListIdx.ToString()), GetParameter(PAC3200SParameterEnum.ParamLimit5_Limit.ToString()));
                CheckDispDimmed();
                CheckDigitalInputs();
                CheckDigitalOutputs();
                CheckSyncViaDigitalInputs();
                CheckLangPack();
            }
            catch (KeyNotFoundException)
            { }
        }
        
        /// <summary>
        /// Relies on the declaration order of PAC3200SParameterEnum. Every member from ParamActive
        /// up to ParamDemoMode is first made ReadOnly, and then three parameters are re-enabled.
        /// For a SEABUSTCP connection, the span from ParamWorkHourCtr to ParamDemoMode is enabled
        /// as well. Inserting or reordering enum members inside either span changes which
        /// parameters these loops touch.
        /// </summary>
        private void CheckConnectionType()
        {
            PAC3200ConnectionTypeEnum ConnType = (PAC3200ConnectionTypeEnum)GetParameter(PAC3200SParameterEnum.ParamConnection.ToString()).Value;
            for (PAC3200SParameterEnum param = PAC3200SParameterEnum.ParamActive; param <= PAC3200SParameterEnum.ParamDemoMode; ++param)
            {
                GetParameter(param.ToString()).StateProvider.State = ParameterState.ReadOnly;
            }
            // Set after the loop so that Name, ParamDemoMode and ParamActive end up Enabled
            // whatever the connection type.
            GetParameter(PAC3200SParameterEnum.Name.ToString()).StateProvider.State = ParameterState.Enabled;
            GetParameter(PAC3200SParameterEnum.ParamDemoMode.ToString()).StateProvider.State = ParameterState.Enabled;
            GetParameter(PAC3200SParameterEnum.ParamActive.ToString()).StateProvider.State = ParameterState.Enabled;
            if (ConnType == PAC3200ConnectionTypeEnum.SEABUSTCP)
            {
                for (PAC3200SParameterEnum param = PAC3200SParameterEnum.ParamWorkHourCtr; param <= PAC3200SParameterEnum.ParamDemoMode; ++param)
                {
                    GetParameter(param.ToString()).StateProvider.State = ParameterState.Enabled;
                }
            }
        }
        
        /// <summary>
        /// Drives the measured-voltage, transformer-primary and transformer-secondary fields from
        /// the voltage transformer flag. With the flag on, the two winding fields are editable and
        /// range-linked. With it off, only the measured voltage is editable.
        /// </summary>
        private void CheckPT()
        {
            // The dependent fields are opened up only while the flag parameter itself is
            // Modifiable. In any other state, all three stay ReadOnly.
            if (GetParameter(PAC3200SParameterEnum.ParamPTTransformer.ToString()).StateProvider.State == ParameterState.Modifiable)
            {
                if ((bool)GetParameter(PAC3200SParameterEnum.ParamPTTransformer.ToString()).Value)
                {
                    GetParameter(PAC3200SParameterEnum.ParamMeasuredVoltage.ToString()).StateProvider.State = ParameterState.ReadOnly;
                    GetParameter(PAC3200SParameterEnum.ParamPTPrimary.ToString()).StateProvider.State = ParameterState.Enabled;
                    GetParameter(PAC3200SParameterEnum.ParamPTSecondary.ToString()).StateProvider.State = ParameterState.Enabled;
                    
                    // A previous flag of false with a current flag of true means the transformer
                    // was switched on since the last run. Both windings then start at the measured
                    // voltage, so the ratio begins at 1:1; for example, a measured voltage of 400
                    // gives primary 400 and secondary 400. The (UInt64) cast needs the stored
                    // value to be a boxed UInt64, unlike the Convert calls below.
                    if (!(bool)GetParameter(PAC3200SParameterEnum.ParamPTTransformerPrev.ToString()).Value)
                    {
                        var tmp = (UInt64)GetParameter(PAC3200SParameterEnum.ParamMeasuredVoltage.ToString()).Value;
                        GetParameter(PAC3200SParameterEnum.ParamPTSecondary.ToString()).Value = tmp;
                        GetParameter(PAC3200SParameterEnum.ParamPTPrimary.ToString()).Value = tmp;
                    }
                    
                    // The cross ranges keep primary at or above secondary. Primary may run from
                    // the secondary value up to 999999, and secondary from 1 up to the smaller of
                    // 690 and the primary. Example: primary 10000 with secondary 100 gives primary
                    // [100, 999999] and secondary [1, 690], while primary 400 gives secondary [1,
                    // 400].
                    UInt64 primVal = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamPTPrimary.ToString()).Value);
                    UInt64 secVal = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamPTSecondary.ToString()).Value);
                    
                    GetParameter(PAC3200SParameterEnum.ParamPTPrimary.ToString()).StateProvider.SetRange(secVal, (UInt64)999999);
                    GetParameter(PAC3200SParameterEnum.ParamPTSecondary.ToString()).StateProvider.SetRange((UInt64)1, Math.Min(690, primVal));
                }
                else
                {
                    GetParameter(PAC3200SParameterEnum.ParamMeasuredVoltage.ToString()).StateProvider.State = ParameterState.Enabled;
                    GetParameter(PAC3200SParameterEnum.ParamPTPrimary.ToString()).StateProvider.State = ParameterState.ReadOnly;
                    GetParameter(PAC3200SParameterEnum.ParamPTSecondary.ToString()).StateProvider.State = ParameterState.ReadOnly;
                    
                    // Switched off since the last run: the secondary winding value is carried back
                    // into the measured voltage and is also written to the primary.
                    if ((bool)GetParameter(PAC3200SParameterEnum.ParamPTTransformerPrev.ToString()).Value)
                    {
                        var tmp = (UInt64)GetParameter(PAC3200SParameterEnum.ParamPTSecondary.ToString()).Value;
                        GetParameter(PAC3200SParameterEnum.ParamMeasuredVoltage.ToString()).Value = tmp;
                        GetParameter(PAC3200SParameterEnum.ParamPTPrimary.ToString()).Value = tmp;
                    }
                }
            }
            else
            {
                GetParameter(PAC3200SParameterEnum.ParamMeasuredVoltage.ToString()).StateProvider.State = ParameterState.ReadOnly;
                GetParameter(PAC3200SParameterEnum.ParamPTPrimary.ToString()).StateProvider.State = ParameterState.ReadOnly;
                GetParameter(PAC3200SParameterEnum.ParamPTSecondary.ToString()).StateProvider.State = ParameterState.ReadOnly;
            }
            // Recorded on every run, including when the flag is not Modifiable. As a result, the
            // seeding branches above fire only on the first run after the flag changes; without
            // this line, they would overwrite the winding values on every pass.
            GetParameter(PAC3200SParameterEnum.ParamPTTransformerPrev.ToString()).Value = (bool)GetParameter(PAC3200SParameterEnum.ParamPTTransformer.ToString()).Value;
        }
        
        private void CheckCT()
        {
            // Like the voltage path, this path tests the transformer flag for the state its row
            // is made with (here ReadOnly). In any other state all three current fields stay
            // disabled. No values are seeded on a switch-over here; only the ranges follow the
            // flag.
            if (GetParameter(PAC3200SParameterEnum.ParamCTTransformer.ToString()).StateProvider.State == ParameterState.ReadOnly)
            {
                if ((bool)GetParameter(PAC3200SParameterEnum.ParamCTTransformer.ToString()).Value)
                {
                    GetParameter(PAC3200SParameterEnum.ParamMeasuredCurrent.ToString()).StateProvider.State = ParameterState.ReadOnly;
                    GetParameter(PAC3200SParameterEnum.ParamCTPrimary.ToString()).StateProvider.State = ParameterState.Enabled;
                    GetParameter(PAC3200SParameterEnum.ParamCTSecondary.ToString()).StateProvider.State = ParameterState.Enabled;
                    // Uses the same cross-range rule as the voltage path, with bounds 99999 and 5.
                    // Example: primary 100 with secondary 5 gives primary [5, 99999] and secondary
                    // [1, 5], and primary 3 caps secondary at 3.
                    UInt64 primVal = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamCTPrimary.ToString()).Value);
                    UInt64 secVal = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamCTSecondary.ToString()).Value);
                    GetParameter(PAC3200SParameterEnum.ParamCTPrimary.ToString()).StateProvider.SetRange(secVal, (UInt64)99999);
                    GetParameter(PAC3200SParameterEnum.ParamCTSecondary.ToString()).StateProvider.SetRange((UInt64)1, Math.Min(5, primVal));
                }
                else
                {
                    GetParameter(PAC3200SParameterEnum.ParamMeasuredCurrent.ToString()).StateProvider.State = ParameterState.Enabled;
                    GetParameter(PAC3200SParameterEnum.ParamCTPrimary.ToString()).StateProvider.State = ParameterState.ReadOnly;
                    GetParameter(PAC3200SParameterEnum.ParamCTSecondary.ToString()).StateProvider.State = ParameterState.ReadOnly;
                }
            }
            else
            {
                GetParameter(PAC3200SParameterEnum.ParamMeasuredCurrent.ToString()).StateProvider.State = ParameterState.ReadOnly;
                GetParameter(PAC3200SParameterEnum.ParamCTPrimary.ToString()).StateProvider.State = ParameterState.ReadOnly;
                GetParameter(PAC3200SParameterEnum.ParamCTSecondary.ToString()).StateProvider.State = ParameterState.ReadOnly;
            }
        }
        
        /// <summary>
        /// The limit index picks a range group for the paired limit value, and values outside the
        /// group's range are corrected at once. Indices above 36 leave the limit value and its
        /// range untouched. The (UInt64) cast needs the index to be stored as a boxed UInt64.
        /// </summary>
        private void CheckLimitValue(IDeviceParameter limitIndex, IDeviceParameter limitValue)
        {
            UInt64 limIdx = (UInt64)limitIndex.Value;
            if (limIdx >= 0 && limIdx <= 36)
            {
                switch (limIdx)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        // Indices 0 to 5 have a lower bound of 24 and no practical upper bound. A
                        // smaller value is raised to 24, so 10 becomes 24.
                        limitValue.StateProvider.RangeType = RangeType.Range;
                        limitValue.StateProvider.SetRange(24f, float.MaxValue);
                        if (Convert.ToSingle(limitValue.Value) < (float)24f)
                        {
                            limitValue.Value = 24f;
                        }
                        break;
                    case 6:
                    case 7:
                    case 8:
                        // Indices 6 to 8 use the same rule with a lower bound of 0.01, so 0
                        // becomes 0.01.
                        limitValue.StateProvider.RangeType = RangeType.Range;
                        limitValue.StateProvider.SetRange((float)0.01, float.MaxValue);
                        if (Convert.ToSingle(limitValue.Value) < (float)0.01)
                        {
                            limitValue.Value = (float)0.01;
                        }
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
                        // These indices have no range at all, so any value is accepted and the
                        // current value is kept as it is.
                        limitValue.StateProvider.ClearRange();
                        break;
                    case 18:
                    case 19:
                    case 20:
                    case 34:
                        // Values outside [0, 1] are reset to 0 rather than clamped to the nearer
                        // bound, so 1.5 becomes 0.
                        limitValue.StateProvider.RangeType = RangeType.Range;
                        limitValue.StateProvider.SetRange(0f, 1f);
                        if ((Convert.ToSingle(limitValue.Value) < (float)0f) || (Convert.ToSingle(limitValue.Value) > (float)1f))
                        {
                            limitValue.Value = 0f;
                        }
                        break;
                    case 21:
                    case 22:
                    case 23:
                    case 24:
                    case 25:
                    case 26:
                        // Values outside [0, 100] are reset to 0 in both directions, so 120
                        // becomes 0, not 100.
                        limitValue.StateProvider.RangeType = RangeType.Range;
                        limitValue.StateProvider.SetRange((float)0, (float)100);
                        if ((Convert.ToSingle(limitValue.Value) < 0) || (Convert.ToSingle(limitValue.Value) > 100))
                        {
                            limitValue.Value = (float)0;
                        }
                        break;
                    case 27:
                        // Values outside [45, 65] fall back to 45 on either side, so 70 becomes
                        // 45, just as 40 does.
                        limitValue.StateProvider.RangeType = RangeType.Range;
                        limitValue.StateProvider.SetRange((float)45, (float)65);
                        if ((Convert.ToSingle(limitValue.Value) < 45) || (Convert.ToSingle(limitValue.Value) > 65))
                        {
                            limitValue.Value = (float)45;
                        }
                        break;
                    case 35:
                    case 36:
                        // Indices 35 and 36 follow the same [0, 100] rule as 21 to 26, so a value
                        // of 120 is reset to 0.
                        limitValue.StateProvider.RangeType = RangeType.Range;
                        limitValue.StateProvider.SetRange((float)0, (float)100);
                        if ((Convert.ToSingle(limitValue.Value) < 0) || (Convert.ToSingle(limitValue.Value) > 100))
                        {
                            limitValue.Value = (float)0;
                        }
                        break;
                    default:
                        break;
                }

            }
        }
        
        /// <summary>
        /// Caps the dimmed setting at the normal setting through the range only; a current dimmed
        /// value above the cap is not changed here. Example: a normal value of 80 gives the dimmed
        /// range [0, 80].
        /// </summary>
        private void CheckDispDimmed()
        {
            IDeviceParameter upper = GetParameter(PAC3200SParameterEnum.ParamDispDimmed.ToString());
            IDeviceParameter lower = GetParameter(PAC3200SParameterEnum.ParamDispNormal.ToString());
            upper.StateProvider.SetRange((UInt64)0, Convert.ToUInt64(lower.Value));
        }
        
        /// <summary>
        /// Pulse type and pulse ratio are editable only when the input action equals 1. A null
        /// action parameter, or any other value, makes both ReadOnly.
        /// </summary>
        private void CheckDigitalInputs()
        {
            IDeviceParameter diAction = this.GetParameter(PAC3200SParameterEnum.ParamDIAction.ToString());
            if (diAction != null && (UInt64)diAction.Value == 1)
            {
                GetParameter(PAC3200SParameterEnum.ParamInPulseTypeIdx.ToString()).StateProvider.State = ParameterState.Enabled;
                GetParameter(PAC3200SParameterEnum.ParamInPulseRatio.ToString()).StateProvider.State = ParameterState.Enabled;
            }
            else
            {
                GetParameter(PAC3200SParameterEnum.ParamInPulseTypeIdx.ToString()).StateProvider.State = ParameterState.ReadOnly;
                GetParameter(PAC3200SParameterEnum.ParamInPulseRatio.ToString()).StateProvider.State = ParameterState.ReadOnly;
            }
        }
        
        /// <summary>
        /// Maps the output action to which of the four output settings are editable: the limit
        /// index, pulse type, pulse ratio and pulse length. Each branch returns early, so later
        /// branches apply only to values that earlier ones did not catch.
        /// </summary>
        private void CheckDigitalOutputs()
        {
            IDeviceParameter doAction = this.GetParameter(PAC3200SParameterEnum.ParamDOAction.ToString());
            if (doAction != null)
            {
                // Actions 0 to 3 use none of the output settings, so all four become ReadOnly.
                if ((UInt64)doAction.Value == 0 || (UInt64)doAction.Value == 1 || (UInt64)doAction.Value == 2 || (UInt64)doAction.Value == 3)
                {
                    GetParameter(PAC3200SParameterEnum.ParamOLimValIdx.ToString()).StateProvider.State = ParameterState.ReadOnly;
                    GetParameter(PAC3200SParameterEnum.ParamOutPulseTypeIdx.ToString()).StateProvider.State = ParameterState.ReadOnly;
                    GetParameter(PAC3200SParameterEnum.ParamOutPulseRatio.ToString()).StateProvider.State = ParameterState.ReadOnly;
                    GetParameter(PAC3200SParameterEnum.ParamOutPulseLen.ToString()).StateProvider.State = ParameterState.ReadOnly;
                    return;
                }
            }
            // Action 4 opens only the limit index and keeps the three pulse settings ReadOnly.
            if (doAction != null && (UInt64)doAction.Value == 4)
            {
                GetParameter(PAC3200SParameterEnum.ParamOLimValIdx.ToString()).StateProvider.State = ParameterState.Enabled;
                GetParameter(PAC3200SParameterEnum.ParamOutPulseTypeIdx.ToString()).StateProvider.State = ParameterState.ReadOnly;
                GetParameter(PAC3200SParameterEnum.ParamOutPulseRatio.ToString()).StateProvider.State = ParameterState.ReadOnly;
                GetParameter(PAC3200SParameterEnum.ParamOutPulseLen.ToString()).StateProvider.State = ParameterState.ReadOnly;
                return;
            }
            // Action 5 is the reverse of action 4: the pulse type, ratio and length open, and the
            // limit index is ReadOnly.
            if (doAction != null && (UInt64)doAction.Value == 5)
            {
                GetParameter(PAC3200SParameterEnum.ParamOLimValIdx.ToString()).StateProvider.State = ParameterState.ReadOnly;
                GetParameter(PAC3200SParameterEnum.ParamOutPulseTypeIdx.ToString()).StateProvider.State = ParameterState.Enabled;
                GetParameter(PAC3200SParameterEnum.ParamOutPulseRatio.ToString()).StateProvider.State = ParameterState.Enabled;
                GetParameter(PAC3200SParameterEnum.ParamOutPulseLen.ToString()).StateProvider.State = ParameterState.Enabled;
                return;
            }
            // Reached when the action parameter is null or its value is above 5, and in both cases
            // all four settings are Enabled.
            GetParameter(PAC3200SParameterEnum.ParamOLimValIdx.ToString()).StateProvider.State = ParameterState.Enabled;
            GetParameter(PAC3200SParameterEnum.ParamOutPulseTypeIdx.ToString()).StateProvider.State = ParameterState.Enabled;
            GetParameter(PAC3200SParameterEnum.ParamOutPulseRatio.ToString()).StateProvider.State = ParameterState.Enabled;
            GetParameter(PAC3200SParameterEnum.ParamOutPulseLen.ToString()).StateProvider.State = ParameterState.Enabled;
        }
        #endregion
    }   
}
