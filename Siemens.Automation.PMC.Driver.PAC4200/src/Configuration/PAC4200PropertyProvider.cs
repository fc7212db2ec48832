/*
 * Opens the parameter set for the PAC4200 driver configuration and keeps its parameters consistent
 * with one another. The constructor calls Initialize to load the set, takes the root entry of the
 * set's property dictionary as PropertyRoot, builds m_Properties from it and rebuilds the category
 * list. Checker, an override of the base PropertyProvider hook, runs a fixed chain of checks that
 * switch parameters between Active and Inactive, narrow value ranges and correct values. Several
 * checks compare a setting with a companion "Prev" parameter holding its value from the previous
 * pass, so they react only to changes and then update that companion. NotifyError turns error
 * codes into resource messages in the provider's culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Runtime.Serialization;
using System.Globalization;
using System.Threading;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Driver.PAC4200.Configuration;
using Siemens.Automation.PMC.Base;

namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration
{
    /// <summary>
    /// Serialized data carries the contract name PAC4200ParameterProvider, not the class name, so
    /// renaming the class keeps stored data readable but changing this Name does not.
    /// </summary>
    [DataContract(Name = "PAC4200ParameterProvider")]
    public class PAC4200PropertyProvider : PropertyProvider
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public PAC4200PropertyProvider()
        {
            // Initialize must come first: it assigns ParameterSet, which the next line reads.
            Initialize();

            PropertyRoot = ParameterSet.DictionaryProperties[""];
            // RebuildCategoryList is called only after PropertyRoot and m_Properties have both
            // been set.
            m_Properties = PropertyRoot.CreateDictionary();

            RebuildCategoryList();
        }

        /// <summary>
        /// Öffnen des Parametersatzes
        /// </summary>
        protected override void Initialize()
        {
            // InitializeParameterSet resolves the set name to a file name, which
            // PAC4200ParameterSet.Open loads into the inherited ParameterSet.
            string filename = InitializeParameterSet("ParameterSet_PAC4200");
            ParameterSet = PAC4200ParameterSet.Open(filename);
        }

        protected override void NotifyError(string name, object val, IPropertyProviderErrorHandler errorHandler, ParameterErrorEnum error)
        {
            // The calling thread's UI culture is switched to the provider's CultureInfo so the
            // resource strings below come in that language; the finally block restores the saved
            // culture even if formatting or the handler throws.
            CultureInfo savedCultureInfo = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo;

                // With no error handler no message is built; the culture is still switched and
                // restored.
                if (errorHandler != null)
                {
                    StringBuilder msg = new StringBuilder();

                    // Each error code picks its own resource template: parameterNotFound and
                    // parameterExistsAlready insert the parameter name, the name-validation codes
                    // insert the offending value, and nameNullOrEmpty takes no argument.
                    switch (error)
                    {
                        case ParameterErrorEnum.parameterNotFound:
                            msg.Append(string.Format(Siemens.Automation.PMC.Properties.Resources.errParameterNotFound, name));
                            break;
                        case ParameterErrorEnum.nameUsedAlready:
                            msg.Append(string.Format(Siemens.Automation.PMC.Properties.Resources.errNameUsedAlready, val));
                            break;
                        case ParameterErrorEnum.parameterExistsAlready:
                            msg.Append(string.Format(Siemens.Automation.PMC.Properties.Resources.errParameterExistsAlready, name));
                            break;
                        case ParameterErrorEnum.nameNullOrEmpty:
                            msg.Append(Siemens.Automation.PMC.Properties.Resources.errNameNullOrEmpty);
                            break;
                        case ParameterErrorEnum.nameTooLong:
                            msg.Append(string.Format(Siemens.Automation.PMC.Properties.Resources.errNameTooLong, val));
                            break;
                        case ParameterErrorEnum.nameContainsInvalidCharacters:
                            msg.Append(string.Format(Siemens.Automation.PMC.Properties.Resources.errNameInvalidCharacters, val));
                            break;
                        // undefined and any code not listed above share the generic message with
                        // both name and value; a null value is shown as the literal text <null>.
                        case ParameterErrorEnum.undefined:
                        default:
                            if (val != null)
                                msg.Append(string.Format(Siemens.Automation.PMC.Properties.Resources.errUnknownError, name, val));
                            else
                                msg.Append(string.Format(Siemens.Automation.PMC.Properties.Resources.errUnknownError, name, "<null>"));
                            break;
                    }
                    // Meldung anzeigen
                    errorHandler.Notify(msg.ToString());
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = savedCultureInfo;
            }
        }

        /// <summary>
        /// The checks run in a fixed order: PT, CT, the six limit pairs, display dimming, digital
        /// inputs and outputs, then synchronisation. A KeyNotFoundException from any lookup ends
        /// the whole pass silently, so every check after the missing parameter is skipped as well.
        /// </summary>
        protected override void Checker()
        {
            try
            {
                #region PT/CT-Berechnung / Bereichseinstellung
                CheckPT();
                CheckCT();
                #endregion

                #region LimitValue-Check
                // Each of the six limit slots passes its DataListIdx parameter, whose value
                // selects the range rule, and its Limit parameter, which receives that range;
                // slots 0 to 5 are handled identically.
                CheckLimitValue(GetParameter(PAC4200ParameterEnum.ParamLimit0_DataListIdx.ToString()), GetParameter(PAC4200ParameterEnum.ParamLimit0_Limit.ToString()));
                CheckLimitValue(GetParameter(PAC4200ParameterEnum.ParamLimit1_DataListIdx.ToString()), GetParameter(PAC4200ParameterEnum.ParamLimit1_Limit.ToString()));
                CheckLimitValue(GetParameter(PAC4200ParameterEnum.ParamLimit2_DataListIdx.ToString()), GetParameter(PAC4200ParameterEnum.ParamLimit2_Limit.ToString()));
                CheckLimitValue(GetParameter(PAC4200ParameterEnum.ParamLimit3_DataListIdx.ToString()), GetParameter(PAC4200ParameterEnum.ParamLimit3_Limit.ToString()));
                CheckLimitValue(GetParameter(PAC4200ParameterEnum.ParamLimit4_DataListIdx.ToString()), GetParameter(PAC4200ParameterEnum.ParamLimit4_Limit.ToString()));
                CheckLimitValue(GetParameter(PAC4200ParameterEnum.ParamLimit5_DataListIdx.ToString()), GetParameter(PAC4200ParameterEnum.ParamLimit5_Limit.ToString()));
                #endregion

                CheckDispDimmed();

                CheckDigitalInputs();
                CheckDigitalOutputs();
                // CheckSyncViaDigitalInputs runs after CheckDigitalInputs, so a DI action it
                // rewrites here only changes the visibility of the input pulse entries on the next
                // pass.
                CheckSyncViaDigitalInputs();

                CheckLangPack();
            }
            catch (KeyNotFoundException)
            {
                // Property nicht im Plugin vorhanden, also ignorieren
            }
        }

        #region <------------------------------------ Anpassen, um Steuergrößen einzubeziehen  ------------------------------------>
        /// <summary>
        /// Shows only the parameters that fit the chosen connection type. It relies on enum order:
        /// every member from ParamActive through ParamGateway is made Inactive, then Name,
        /// ParamDemoMode and ParamActive are reactivated, and for SEABUSTCP the block from
        /// ParamWorkHourCtr through ParamGateway as well. Adding or moving an enum member inside
        /// these bounds changes which parameters are toggled.
        /// </summary>
        private void CheckConnectionType()
        {
            #region Sichtbarkeit der Optionen, je nach ausgewählter Kommunikationsart
            PAC4200ConnectionTypeEnum selectedType = (PAC4200ConnectionTypeEnum)GetParameter(PAC4200ParameterEnum.ParamConnection.ToString()).Value;

            PAC4200ParameterEnum e = PAC4200ParameterEnum.ParamActive;

            for (; e <= PAC4200ParameterEnum.ParamGateway; e++)
            {
                GetParameter(e.ToString()).StateProvider.State = ParameterState.Inactive;
            }

            GetParameter(PAC4200ParameterEnum.Name.ToString()).StateProvider.State = ParameterState.Active;
            GetParameter(PAC4200ParameterEnum.ParamDemoMode.ToString()).StateProvider.State = ParameterState.Active;
            GetParameter(PAC4200ParameterEnum.ParamActive.ToString()).StateProvider.State = ParameterState.Active;

            if (selectedType == PAC4200ConnectionTypeEnum.SEABUSTCP)
            {
                e = PAC4200ParameterEnum.ParamWorkHourCtr;
                for (; e <= PAC4200ParameterEnum.ParamGateway; e++)
                {
                    GetParameter(e.ToString()).StateProvider.State = ParameterState.Active;
                }
            }
            #endregion
        }
        #endregion

        #region <------------------------------------ Weitere hilfreiche Methoden ------------------------------------>
        /// <summary>
        /// Sichtbarkeits- und Wertebereichprüfung für den PT (und die darin enthaltene ID mit activeState und die PT-Parameter)
        /// </summary>
        private void CheckPT()
        {
            // Kalkulation der PT-Faktoren im Hintergrund
            if (GetParameter(PAC4200ParameterEnum.ParamPTTransformer.ToString()).StateProvider.State == ParameterState.Active)
            {
                // With a transformer, primary and secondary replace the single measured-voltage
                // entry; without one, the measured voltage is shown and both are hidden.
                if ((bool)GetParameter(PAC4200ParameterEnum.ParamPTTransformer.ToString()).Value)
                {
                    GetParameter(PAC4200ParameterEnum.ParamMeasuredVoltage.ToString()).StateProvider.State = ParameterState.Inactive;
                    GetParameter(PAC4200ParameterEnum.ParamPTPrimary.ToString()).StateProvider.State = ParameterState.Active;
                    GetParameter(PAC4200ParameterEnum.ParamPTSecondary.ToString()).StateProvider.State = ParameterState.Active;

                    // ParamPTTransformerPrev holds the switch value from the last pass, so this
                    // seeding happens only right after the transformer is switched on: primary and
                    // secondary both start at the measured voltage, a 1:1 ratio, e.g. measured 400
                    // gives 400/400.
                    if (!(bool)GetParameter(PAC4200ParameterEnum.ParamPTTransformerPrev.ToString()).Value)
                    {
                        // The direct cast requires a boxed UInt64; another stored type throws
                        // InvalidCastException, which Checker does not catch, while the range code
                        // below uses Convert and accepts other numeric types.
                        UInt64 measuredVoltage = (UInt64)GetParameter(PAC4200ParameterEnum.ParamMeasuredVoltage.ToString()).Value;
                        GetParameter(PAC4200ParameterEnum.ParamPTSecondary.ToString()).Value = measuredVoltage;
                        GetParameter(PAC4200ParameterEnum.ParamPTPrimary.ToString()).Value = measuredVoltage;
                    }

                    // The ranges are coupled so primary never drops below secondary: primary may
                    // run from the current secondary up to 999999, secondary from 1 up to the
                    // smaller of 690 and the current primary. Example: primary 400, secondary 100
                    // gives primary 100..999999 and secondary 1..400; with primary 20000 the
                    // secondary limit is 690.
                    UInt64 PTPriMax = Convert.ToUInt64(GetParameter(PAC4200ParameterEnum.ParamPTPrimary.ToString()).Value);
                    UInt64 PTSecMin = Convert.ToUInt64(GetParameter(PAC4200ParameterEnum.ParamPTSecondary.ToString()).Value);
                    GetParameter(PAC4200ParameterEnum.ParamPTPrimary.ToString()).StateProvider.SetRange(PTSecMin, 999999UL);
                    GetParameter(PAC4200ParameterEnum.ParamPTSecondary.ToString()).StateProvider.SetRange(1UL, Math.Min(690UL, PTPriMax));
                }
                else
                {
                    GetParameter(PAC4200ParameterEnum.ParamMeasuredVoltage.ToString()).StateProvider.State = ParameterState.Active;
                    GetParameter(PAC4200ParameterEnum.ParamPTPrimary.ToString()).StateProvider.State = ParameterState.Inactive;
                    GetParameter(PAC4200ParameterEnum.ParamPTSecondary.ToString()).StateProvider.State = ParameterState.Inactive;

                    // Right after switching the transformer off, the secondary value carries over
                    // to the measured voltage, and primary is set to the same value.
                    if ((bool)GetParameter(PAC4200ParameterEnum.ParamPTTransformerPrev.ToString()).Value)
                    {
                        UInt64 PTSecondary = (UInt64)GetParameter(PAC4200ParameterEnum.ParamPTSecondary.ToString()).Value;
                        GetParameter(PAC4200ParameterEnum.ParamMeasuredVoltage.ToString()).Value = PTSecondary;
                        GetParameter(PAC4200ParameterEnum.ParamPTPrimary.ToString()).Value = PTSecondary;
                    }
                }
            }
            else
            {
                // alle unabhängig vom State des ParamPTTransformer verbergen
                GetParameter(PAC4200ParameterEnum.ParamMeasuredVoltage.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC4200ParameterEnum.ParamPTPrimary.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC4200ParameterEnum.ParamPTSecondary.ToString()).StateProvider.State = ParameterState.Inactive;
            }

            // Änderung am PT in der z.Z. eingestellten Ausprägung sichern
            GetParameter(PAC4200ParameterEnum.ParamPTTransformerPrev.ToString()).Value = (bool)GetParameter(PAC4200ParameterEnum.ParamPTTransformer.ToString()).Value;
        }

        /// <summary>
        /// Sichtbarkeits- und Wertebereichprüfung für den CT (und die darin enthaltene ID mit activeState und die CT-Parameter)
        /// </summary>
        private void CheckCT()
        {
            // Kalkulation der CT-Faktoren im Hintergrund
            if (GetParameter(PAC4200ParameterEnum.ParamCTTransformer.ToString()).StateProvider.State == ParameterState.Active)
            {
                // Gated on the switch being active, as in CheckPT. If the CT switch is in any
                // other state, every current entry is hidden.
                if ((bool)GetParameter(PAC4200ParameterEnum.ParamCTTransformer.ToString()).Value)
                {
                    // No Prev parameter is kept for the CT switch, so toggling it changes only
                    // visibility and ranges; values are neither seeded nor carried over as for the
                    // PT.
                    GetParameter(PAC4200ParameterEnum.ParamMeasuredCurrent.ToString()).StateProvider.State = ParameterState.Inactive;
                    GetParameter(PAC4200ParameterEnum.ParamCTPrimary.ToString()).StateProvider.State = ParameterState.Active;
                    GetParameter(PAC4200ParameterEnum.ParamCTSecondary.ToString()).StateProvider.State = ParameterState.Active;

                    // Same coupling as for the PT, with limits 99999 and 5: primary 100, secondary
                    // 5 gives primary 5..99999 and secondary 1..5; primary 3 narrows the secondary
                    // to 1..3.
                    UInt64 CTPriMax = Convert.ToUInt64(GetParameter(PAC4200ParameterEnum.ParamCTPrimary.ToString()).Value);
                    UInt64 CTSecMin = Convert.ToUInt64(GetParameter(PAC4200ParameterEnum.ParamCTSecondary.ToString()).Value);
                    GetParameter(PAC4200ParameterEnum.ParamCTPrimary.ToString()).StateProvider.SetRange(CTSecMin, 99999UL);
                    GetParameter(PAC4200ParameterEnum.ParamCTSecondary.ToString()).StateProvider.SetRange(1UL, Math.Min(5UL, CTPriMax));
                }
                else
                {
                    GetParameter(PAC4200ParameterEnum.ParamMeasuredCurrent.ToString()).StateProvider.State = ParameterState.Active;
                    GetParameter(PAC4200ParameterEnum.ParamCTPrimary.ToString()).StateProvider.State = ParameterState.Inactive;
                    GetParameter(PAC4200ParameterEnum.ParamCTSecondary.ToString()).StateProvider.State = ParameterState.Inactive;
                }
            }
            else
            {
                // alle unabhängig vom State des ParamCTTransformer verbergen
                GetParameter(PAC4200ParameterEnum.ParamMeasuredCurrent.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC4200ParameterEnum.ParamCTPrimary.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC4200ParameterEnum.ParamCTSecondary.ToString()).StateProvider.State = ParameterState.Inactive;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Sets the range of a limit value by the index chosen in limitIndex and pulls a current
        /// value that breaks the new range back inside it. An index outside every case below leaves
        /// both range and value untouched.
        /// </summary>
        private void CheckLimitValue(Property limitIndex, Property limitValue)
        {
            // limitIndex.Value must be a boxed UInt64 for this cast to succeed.
            UInt64 baseUnit = (UInt64)limitIndex.Value;

            switch (baseUnit)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    {
                        // Only a lower bound applies here, as the upper bound is Single.MaxValue;
                        // a value below 24, e.g. 10, is raised to 24, larger values stay.
                        limitValue.StateProvider.RangeType = RangeType.Interval;
                        limitValue.StateProvider.SetRange(24.0F, Single.MaxValue);
                        if (Convert.ToSingle(limitValue.Value) < 24) limitValue.Value = 24.0F;
                    }
                    break;
                case 6:
                case 7:
                case 8:
                    {
                        limitValue.StateProvider.RangeType = RangeType.Interval;
                        // Same pattern with a minimum of 0.01: a value of 0 becomes 0.01.
                        limitValue.StateProvider.SetRange(0.01F, Single.MaxValue);
                        if (Convert.ToSingle(limitValue.Value) < 0.01F) limitValue.Value = 0.01F;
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
                    {
                        // For these indices any value is accepted: the range is removed and the
                        // current value is kept as it is.
                        limitValue.StateProvider.ClearRange();
                    }
                    break;
                case 18:
                case 19:
                case 20:
                case 34:
                    {
                        limitValue.StateProvider.RangeType = RangeType.Interval;
                        limitValue.StateProvider.SetRange(0.0F, 1.0F);
                        // Out-of-range values are reset to 0, not clamped to the nearer bound: 1.5
                        // becomes 0, not 1.
                        if (Convert.ToSingle(limitValue.Value) < 0.0F || Convert.ToSingle(limitValue.Value) > 1.0F) limitValue.Value = 0.0F;
                    }
                    break;
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                    {
                        limitValue.StateProvider.RangeType = RangeType.Interval;
                        limitValue.StateProvider.SetRange(0.0F, 100.0F);
                        // Same reset rule for the 0..100 interval: 120 becomes 0, as does -5.
                        if (Convert.ToSingle(limitValue.Value) < 0.0F || Convert.ToSingle(limitValue.Value) > 100.0F) limitValue.Value = 0.0F;
                    }
                    break;
                case 27:
                    {
                        limitValue.StateProvider.RangeType = RangeType.Interval;
                        limitValue.StateProvider.SetRange(45.0F, 65.0F);
                        // Any value outside 45..65 becomes 45, whether too low or too high: 70
                        // becomes 45.
                        if (Convert.ToSingle(limitValue.Value) < 45.0F || Convert.ToSingle(limitValue.Value) > 65.0F) limitValue.Value = 45.0F;
                    }
                    break;
                case 35:
                case 36:
                    {
                        limitValue.StateProvider.RangeType = RangeType.Interval;
                        limitValue.StateProvider.SetRange(0.0F, 100.0F);
                        // Same 0..100 interval and reset to 0 as the group for indices 21 to 26.
                        if (Convert.ToSingle(limitValue.Value) < 0.0F || Convert.ToSingle(limitValue.Value) > 100.0F) limitValue.Value = 0.0F;
                    }
                    break;
            }
        }

        /// <summary>
        /// Avoid that the value range for the "Dimmed" parameter and the "Normal"
        /// parameter overlap.
        /// </summary>
        private void CheckDispDimmed()
        {
            Property param = GetParameter(PAC4200ParameterEnum.ParamDispDimmed.ToString());
            Property paramDispNormal = GetParameter(PAC4200ParameterEnum.ParamDispNormal.ToString());
            // The dimmed value may range from 0 up to the current normal value, e.g. normal 80
            // allows dimmed 0..80. Only the range is set; a dimmed value already above it is not
            // changed here.
            param.StateProvider.SetRange(0UL, Convert.ToUInt64(paramDispNormal.Value));
        }

        /// <summary>
        /// Prüfung der digitalen Eingänge
        /// </summary>
        private void CheckDigitalInputs()
        {
            Property param = GetParameter(PAC4200ParameterEnum.ParamDIAction.ToString());
            // Pulse type and ratio are shown only for DI action 1; any other action, or a null
            // action parameter, hides both.
            if (param != null && (UInt64)param.Value == 1UL)
            {
                // Parameter für Zeitimpulse nur sichtbar, wenn die Aktion 1 gewählt ist
                GetParameter(PAC4200ParameterEnum.ParamInPulseTypeIdx.ToString()).StateProvider.State = ParameterState.Active;
                GetParameter(PAC4200ParameterEnum.ParamInPulseRatio.ToString()).StateProvider.State = ParameterState.Active;
            }
            else
            {
                GetParameter(PAC4200ParameterEnum.ParamInPulseTypeIdx.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC4200ParameterEnum.ParamInPulseRatio.ToString()).StateProvider.State = ParameterState.Inactive;
            }
        }

        /// <summary>
        /// Prüfung der abhängigen Parameter für die digitalen Ausgänge
        /// </summary>
        private void CheckDigitalOutputs()
        {
            Property param = GetParameter(PAC4200ParameterEnum.ParamDOAction.ToString());
            // Actions 0 to 3 hide all four output entries, 4 shows only the limit index, 5 shows
            // only the three pulse entries, and any other value, or a null parameter, shows all
            // four.
            if (param != null && ((UInt64)param.Value == 0UL || (UInt64)param.Value == 1UL
                || (UInt64)param.Value == 2UL || (UInt64)param.Value == 3UL))
            {
                GetParameter(PAC4200ParameterEnum.ParamOLimValIdx.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC4200ParameterEnum.ParamOutPulseTypeIdx.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC4200ParameterEnum.ParamOutPulseRatio.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC4200ParameterEnum.ParamOutPulseLen.ToString()).StateProvider.State = ParameterState.Inactive;
            }
            else if (param != null && (UInt64)param.Value == 4UL)
            {
                GetParameter(PAC4200ParameterEnum.ParamOLimValIdx.ToString()).StateProvider.State = ParameterState.Active;
                GetParameter(PAC4200ParameterEnum.ParamOutPulseTypeIdx.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC4200ParameterEnum.ParamOutPulseRatio.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC4200ParameterEnum.ParamOutPulseLen.ToString()).StateProvider.State = ParameterState.Inactive;
            }
            else if (param != null && (UInt64)param.Value == 5UL)
            {
                GetParameter(PAC4200ParameterEnum.ParamOLimValIdx.ToString()).StateProvider.State = ParameterState.Inactive;
                GetParameter(PAC4200ParameterEnum.ParamOutPulseTypeIdx.ToString()).StateProvider.State = ParameterState.Active;
                GetParameter(PAC4200ParameterEnum.ParamOutPulseRatio.ToString()).StateProvider.State = ParameterState.Active;
                GetParameter(PAC4200ParameterEnum.ParamOutPulseLen.ToString()).StateProvider.State = ParameterState.Active;
            }
            else
            {
                GetParameter(PAC4200ParameterEnum.ParamOLimValIdx.ToString()).StateProvider.State = ParameterState.Active;
                GetParameter(PAC4200ParameterEnum.ParamOutPulseTypeIdx.ToString()).StateProvider.State = ParameterState.Active;
                GetParameter(PAC4200ParameterEnum.ParamOutPulseRatio.ToString()).StateProvider.State = ParameterState.Active;
                GetParameter(PAC4200ParameterEnum.ParamOutPulseLen.ToString()).StateProvider.State = ParameterState.Active;
            }
        }

        /// <summary>
        /// Synchronisation via digitaler Eingang oder Bus möglich
        /// </summary>
        private void CheckSyncViaDigitalInputs()
        {
            // Keeps bus and DI synchronisation exclusive and the DI action in line with the DI
            // sync switch, comparing each setting with its Prev copy from the last pass; all six
            // values must be stored as the cast types.
            bool syncViaBusPrev = (bool)GetParameter(PAC4200ParameterEnum.ParamSyncViaBusPrev.ToString()).Value;
            bool syncViaBus = (bool)GetParameter(PAC4200ParameterEnum.ParamSyncViaBus.ToString()).Value;

            bool syncViaDIPrev = (bool)GetParameter(PAC4200ParameterEnum.ParamSyncViaDIPrev.ToString()).Value;
            bool syncViaDI = (bool)GetParameter(PAC4200ParameterEnum.ParamSyncViaDI.ToString()).Value;

            UInt64 diActionPrev = (UInt64)GetParameter(PAC4200ParameterEnum.ParamDIActionPrev.ToString()).Value;
            UInt64 diAction = (UInt64)GetParameter(PAC4200ParameterEnum.ParamDIAction.ToString()).Value;

            // im Normalfall gibt es nichts zu tun
            if (syncViaBusPrev == syncViaBus && syncViaDIPrev == syncViaDI && diActionPrev == diAction)
                return;

            // Synchronisation über Bus neu eingeschaltet
            if (!syncViaBusPrev && syncViaBus)
            {
                // Only the first matching change is handled in one pass, in this order: if bus and
                // DI sync are switched on together, bus wins, DI sync is cleared and the DI action
                // becomes 0.
                GetParameter(PAC4200ParameterEnum.ParamSyncViaDI.ToString()).Value = false;
                GetParameter(PAC4200ParameterEnum.ParamDIAction.ToString()).Value = 0UL;
            }
            // Synchronisation über DI neu eingeschaltet
            else if (!syncViaDIPrev && syncViaDI)
            {
                GetParameter(PAC4200ParameterEnum.ParamSyncViaBus.ToString()).Value = false;
                // Action 3 is the value the last branch treats as the synchronisation action, so
                // switching DI sync on selects it.
                GetParameter(PAC4200ParameterEnum.ParamDIAction.ToString()).Value = 3UL;
            }
            // Synchronisation über DI ausgeschaltet
            else if (syncViaDIPrev && !syncViaDI)
            {
                // Switching DI sync off also resets the DI action to 0.
                GetParameter(PAC4200ParameterEnum.ParamDIAction.ToString()).Value = 0UL;
            }
            // DI-Aktion Synchronisation wurde abgewählt
            else if (diActionPrev == 3UL && diAction != 3UL)
            {
                // Choosing another action while 3 was set turns DI sync off, e.g. changing the
                // action from 3 to 1 clears ParamSyncViaDI.
                GetParameter(PAC4200ParameterEnum.ParamSyncViaDI.ToString()).Value = false;
            }

            // Prev-Werte aktualisieren
            GetParameter(PAC4200ParameterEnum.ParamSyncViaBusPrev.ToString()).Value = GetParameter(PAC4200ParameterEnum.ParamSyncViaBus.ToString()).Value;
            // The Prev values are copied after the writes above, so the next pass sees the
            // corrected values, finds no difference and returns early.
            GetParameter(PAC4200ParameterEnum.ParamSyncViaDIPrev.ToString()).Value = GetParameter(PAC4200ParameterEnum.ParamSyncViaDI.ToString()).Value;
            GetParameter(PAC4200ParameterEnum.ParamDIActionPrev.ToString()).Value = GetParameter(PAC4200ParameterEnum.ParamDIAction.ToString()).Value;
        }

        private void CheckLangPack()
        {
        }
        #endregion
        #region Properties
        /// <summary>
        /// Only the setter is overridden and it forwards to the base; reads, such as the one in
        /// NotifyError, use the inherited getter.
        /// </summary>
        public override CultureInfo CultureInfo
        {
            set
            {
                base.CultureInfo = value;
            }
        }
        #endregion
        private string LocalizeCategory(string category)
        {
            return string.Empty;
        }

        /// <summary>
        /// Hilfe
        /// </summary>
        /// <returns>Hilfeinformationen</returns>
        public override OnlineHelpInfo OnlineHelp(string category)
        {
            // The URL is the help file name from the resources, and the keyword is the resource
            // string whose key is category; ResourceManager.GetString returns null for an unknown
            // key, which then leaves Keyword null.
            OnlineHelpInfo onlineHelpInfo = new OnlineHelpInfo();
            onlineHelpInfo.Url = Siemens.Automation.PMC.Properties.Resources.strHelpFileName;
            System.Resources.ResourceManager res = Siemens.Automation.PMC.Properties.Resources.ResourceManager;

            onlineHelpInfo.Keyword = res.GetString(category);
            return(onlineHelpInfo);
        }

    }
}
