/*
 * Applies culture-specific display names, descriptions, group labels and value-to-text maps to the
 * PAC3200 device parameters. For each parameter, LocalizePAC3200Parameter gets three things: the
 * enum member's name as its key, a name resource and a description resource. When the
 * IDeviceParameter it returns is not null, that parameter may also get a LocalizedGroup and a
 * PAC3200SParameterFormatProvider filled through AddValue. The thread's UI culture is switched to
 * this.CultureInfo for the whole run and restored in a finally block, so the resource reads happen
 * in the target language without leaving the caller's thread changed. Once every parameter is
 * done, FireChangedConfiguration announces the new state a single time.
 */
using System;
using System.Threading;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;

using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util.TFTP;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    public partial class PAC3200SDeviceParameterProvider : DeviceParameterProvider
    {
        #region Private Methods

        /// <summary>
        /// Every call builds fresh format provider instances and assigns them, replacing whatever
        /// FormatProvider each parameter held before. Running it again after CultureInfo changes
        /// therefore rebuilds the labels rather than adding to them. Any code it calls,
        /// LocalizePAC3200Parameter and the provider constructors included, runs while
        /// this.CultureInfo is the thread's UI culture.
        /// </summary>
        private void LocalizePAC3200Parameters()
        {

            // The caller's UI culture must be captured before the switch below. The finally block
            // then has the original value to put back, even when a later step throws.
            CultureInfo orgCulture = Thread.CurrentThread.CurrentUICulture;
            // The try covers every resource read and every parameter update, so the finally always
            // restores the culture. FireChangedConfiguration sits after the try/finally rather
            // than inside it, so an exception anywhere here propagates and skips the change event.
            try
            {

                // The Properties.Resources getters read below are resolved for this culture. A
                // standard generated resource class with no Culture of its own falls back to
                // CurrentUICulture, so the culture is set once here instead of per call. If
                // this.CultureInfo is null, this setter throws ArgumentNullException before any
                // parameter is touched. The finally block then reassigns the unchanged original
                // culture, and no event fires.
                Thread.CurrentThread.CurrentUICulture = this.CultureInfo;

                #region General

                // The key is the enum member's name produced by ToString, for example
                // "ParamActive". Renaming an enum member therefore changes the key passed here.
                // The return value is discarded, so this parameter gets only its name and
                // description, with no group or format provider.
                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamActive.ToString(),
                                          Properties.Resources.strActive,
                                          Properties.Resources.strActiveDesc
                    );

                // Same pattern as the previous call: key, name and description only, with the
                // result not kept.
                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamDemoMode.ToString(),
                                                                  Properties.Resources.strDemoMode,
                                                                  Properties.Resources.strDemoModeDesc
                    );

                // This enum member has no Param prefix, so the key passed is exactly "Name".
                LocalizePAC3200Parameter(PAC3200SParameterEnum.Name.ToString(),
                                          Properties.Resources.strName,
                                          Properties.Resources.strNameDesc
                    );

                // The work hour counter and counter configuration are localized with name and
                // description only. Neither is given a group.
                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamWorkHourCtr.ToString(),
                                             Properties.Resources.strWrkHourCtr,
                                             Properties.Resources.strWrkHourCtrDesc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamCtrCfg.ToString(),
                                                                 Properties.Resources.strCtrCfg,
                                                                 Properties.Resources.strCtrCfgDesc
                    );

                // The ten tariff energy calls that follow share one shape: import and export,
                // tariff 1 and 2, active and reactive, then the apparent pair. None of them keeps
                // the returned parameter, so none gets a group or value map here.
                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamActEngImp_Tariff1.ToString(),
                                                                   Properties.Resources.strActEngImp_Tariff1,
                                                                   Properties.Resources.strActEngImp_Tariff1Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamActEngImp_Tariff2.ToString(),
                                                                   Properties.Resources.strActEngImp_Tariff2,
                                                                   Properties.Resources.strActEngImp_Tariff2Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamActEngExp_Tariff1.ToString(),
                                                                   Properties.Resources.strActEngExp_Tariff1,
                                                                   Properties.Resources.strActEngExp_Tariff1Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamActEngExp_Tariff2.ToString(),
                                                                  Properties.Resources.strActEngExp_Tariff2,
                                                                  Properties.Resources.strActEngExp_Tariff2Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamReactEngImp_Tariff1.ToString(),
                                                                   Properties.Resources.strReactEngImp_Tariff1,
                                                                   Properties.Resources.strReactEngImp_Tariff1Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamReactEngImp_Tariff2.ToString(),
                                                                 Properties.Resources.strReactEngImp_Tariff2,
                                                                 Properties.Resources.strReactEngImp_Tariff2Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamReactEngExp_Tariff1.ToString(),
                                                                Properties.Resources.strReactEngExp_Tariff1,
                                                                Properties.Resources.strReactEngExp_Tariff1Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamReactEngExp_Tariff2.ToString(),
                                                                  Properties.Resources.strReactEngExp_Tariff2,
                                                                  Properties.Resources.strReactEngExp_Tariff2Desc
                    );

                // The apparent energy parameters take the strAppEng_Tariff1 and strAppEng_Tariff2
                // resources for both name and description.
                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamAppEngExp_Tariff1.ToString(),
                                                                Properties.Resources.strAppEng_Tariff1,
                                                                Properties.Resources.strAppEng_Tariff1Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamAppEngExp_Tariff2.ToString(),
                                                                 Properties.Resources.strAppEng_Tariff2,
                                                                 Properties.Resources.strAppEng_Tariff2Desc
                    );

                // This is the first call whose result is kept. The param variable declared here is
                // reused by every later call, and each assignment overwrites the previous
                // reference. A block below must therefore finish with one parameter before the
                // next call replaces it.
                IDeviceParameter param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamConnection.ToString(),
                                                                    Properties.Resources.strConnectionType,
                                                                    Properties.Resources.strConnectionTypeDesc
                    );

                // The follow-up work runs only when a parameter object came back. On null the
                // provider is never built and the method moves straight on to the next parameter.
                if (param != null)
                {
                    // The provider is created after the culture switch, so the label strings added
                    // to it come from the target language. Each parameter block creates its own
                    // instance. The data list provider under Limits is the one exception.
                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    // The keys here are members of PAC3200ConnectionTypeEnum rather than raw ulong
                    // codes as in most later maps. Two connection types are mapped, each to its
                    // own resource label.
                    fp.AddValue(PAC3200ConnectionTypeEnum.SEABUSTCP, Properties.Resources.strConnectionTypeTCP);
                    fp.AddValue(PAC3200ConnectionTypeEnum.S7PLC, Properties.Resources.strConnectionTypeS7);

                    // The provider is attached only after all AddValue calls, so the parameter
                    // never holds a partly filled map during this method.
                    param.FormatProvider = fp;
                }

                #endregion

                #region Measurement Configuration

                #region Voltage Input

                // Voltage connection type is the first parameter given a group.
                // strGroupVoltageInput is shared by the five parameters in the voltage input
                // region, which sets them apart from the current input ones.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamVoltageConnectionType.ToString(),
                                                        Properties.Resources.strVoltageConnectionType,
                                                        Properties.Resources.strVoltageConnectionTypeDesc
                    );

                if (param != null)
                {
                    // The group is set before the provider is built, for every grouped parameter
                    // that also gets a value map.
                    param.LocalizedGroup = Properties.Resources.strGroupVoltageInput;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    // Five connection-type labels are registered, each keyed by a
                    // PAC3200VoltageConnectionTypeEnum member whose name starts with an underscore
                    // and the matching resource.
                    fp.AddValue(PAC3200VoltageConnectionTypeEnum._3P4W, Properties.Resources.strVoltageConnectionType3P4W);
                    fp.AddValue(PAC3200VoltageConnectionTypeEnum._3P3W, Properties.Resources.strVoltageConnectionType3P3W);
                    fp.AddValue(PAC3200VoltageConnectionTypeEnum._3P4WB, Properties.Resources.strVoltageConnectionType3P4WB);
                    fp.AddValue(PAC3200VoltageConnectionTypeEnum._3P3WB, Properties.Resources.strVoltageConnectionType3P3WB);
                    fp.AddValue(PAC3200VoltageConnectionTypeEnum._1P2W, Properties.Resources.strVoltageConnectionType1P2W);

                    param.FormatProvider = fp;
                }

                // The PT transformer parameter gets only the voltage input group and no value map.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamPTTransformer.ToString(),
                                                         Properties.Resources.strPTTransformer,
                                                         Properties.Resources.strPTTransformerDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupVoltageInput;
                }

                // The measured voltage parameter gets the voltage input group plus a
                // ProposedValues provider. Its keys are plain numbers rather than codes.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamMeasuredVoltage.ToString(),
                                                                  Properties.Resources.strMeasuredVoltage,
                                                                  Properties.Resources.strMeasuredVoltageDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupVoltageInput;

                    // Unlike the LocalizedStrings maps, each label here is built from one
                    // template, strVoltageValue, with the key's own number as the argument. For
                    // example, key 230UL gets String.Format(strVoltageValue, 230). String.Format
                    // formats the number with CurrentCulture, which this method leaves unchanged,
                    // so only the template text follows this.CultureInfo.
                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.ProposedValues);

                    // The UL suffix makes every key a ulong, the same key type as the numeric
                    // codes in the LocalizedStrings maps. There are eight proposed values, from
                    // 208 to 690.
                    fp.AddValue(208UL, String.Format(Properties.Resources.strVoltageValue, 208));
                    fp.AddValue(230UL, String.Format(Properties.Resources.strVoltageValue, 230));
                    fp.AddValue(240UL, String.Format(Properties.Resources.strVoltageValue, 240));
                    fp.AddValue(380UL, String.Format(Properties.Resources.strVoltageValue, 380));
                    fp.AddValue(400UL, String.Format(Properties.Resources.strVoltageValue, 400));
                    fp.AddValue(480UL, String.Format(Properties.Resources.strVoltageValue, 480));
                    fp.AddValue(600UL, String.Format(Properties.Resources.strVoltageValue, 600));
                    fp.AddValue(690UL, String.Format(Properties.Resources.strVoltageValue, 690));

                    param.FormatProvider = fp;
                }

                // The PT primary parameter gets the voltage input group and a proposed-value list
                // whose labels use the strKVoltageValue template instead of strVoltageValue.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamPTPrimary.ToString(),
                                                         Properties.Resources.strPTPrimary,
                                                         Properties.Resources.strPTPrimaryDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupVoltageInput;

                    // Each key is the template argument times 1000. For example, 1000UL gets
                    // argument 1 and 20000UL gets 20. The keys stay in the same unit as the other
                    // voltage parameters, while the labels show a scaled number.
                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.ProposedValues);

                    fp.AddValue(1000UL, String.Format(Properties.Resources.strKVoltageValue, 1));
                    fp.AddValue(6000UL, String.Format(Properties.Resources.strKVoltageValue, 6));
                    // This is the only non-integer argument: 6600 / 1000 = 6.6, passed as a
                    // double. It is formatted with CurrentCulture, so under a culture that uses a
                    // decimal comma the label shows "6,6" even when this.CultureInfo would use a
                    // point.
                    fp.AddValue(6600UL, String.Format(Properties.Resources.strKVoltageValue, 6.6));
                    fp.AddValue(10000UL, String.Format(Properties.Resources.strKVoltageValue, 10));
                    fp.AddValue(11000UL, String.Format(Properties.Resources.strKVoltageValue, 11));
                    fp.AddValue(20000UL, String.Format(Properties.Resources.strKVoltageValue, 20));
                    fp.AddValue(22000UL, String.Format(Properties.Resources.strKVoltageValue, 22));
                    fp.AddValue(35000UL, String.Format(Properties.Resources.strKVoltageValue, 35));
                    // 110000UL is the largest key in this list, and 110000 / 1000 gives the
                    // argument 110.
                    fp.AddValue(110000UL, String.Format(Properties.Resources.strKVoltageValue, 110));

                    param.FormatProvider = fp;
                }

                // The PT secondary parameter gets the voltage input group and three proposed
                // values. They use the same strVoltageValue template as measured voltage, with the
                // key repeated as the argument.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamPTSecondary.ToString(),
                                                         Properties.Resources.strPTSecondary,
                                                         Properties.Resources.strPTSecondaryDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupVoltageInput;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.ProposedValues);

                    // The three secondary values run 69, 100 and 110. Key and label argument are
                    // identical, as in the measured voltage list.
                    fp.AddValue(69UL, String.Format(Properties.Resources.strVoltageValue, 69));
                    fp.AddValue(100UL, String.Format(Properties.Resources.strVoltageValue, 100));
                    fp.AddValue(110UL, String.Format(Properties.Resources.strVoltageValue, 110));

                    param.FormatProvider = fp;
                }

                #endregion

                #region Current Input

                // The current input region uses the strGroupCurrentInput group for six of its
                // parameters. The last parameter in the region gets no group.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamMeasuredCurrent.ToString(),
                                                                  Properties.Resources.strMeasuredCurrent,
                                                                  Properties.Resources.strMeasuredCurrentDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupCurrentInput;

                    // Two proposed values, 1 and 5, are labelled through strCurrentValue. The CT
                    // secondary block registers the same pair on its own separate provider
                    // instance, so changing one list does not change the other.
                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.ProposedValues);

                    fp.AddValue(1UL, String.Format(Properties.Resources.strCurrentValue, 1));
                    fp.AddValue(5UL, String.Format(Properties.Resources.strCurrentValue, 5));

                    param.FormatProvider = fp;
                }

                // The CT transformer parameter gets only the current input group.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamCTTransformer.ToString(),
                                                         Properties.Resources.strCTTransformer,
                                                         Properties.Resources.strCTTransformerDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupCurrentInput;
                }

                // Unlike PT primary, CT primary gets a group but no proposed-value list.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamCTPrimary.ToString(),
                                                         Properties.Resources.strCTPrimary,
                                                         Properties.Resources.strCTPrimaryDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupCurrentInput;
                }

                // CT secondary gets the current input group and its own 1 and 5 proposed values.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamCTSecondary.ToString(),
                                                        Properties.Resources.strCTSecondary,
                                                        Properties.Resources.strCTSecondaryDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupCurrentInput;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.ProposedValues);

                    fp.AddValue(1UL, String.Format(Properties.Resources.strCurrentValue, 1));
                    fp.AddValue(5UL, String.Format(Properties.Resources.strCurrentValue, 5));

                    param.FormatProvider = fp;
                }

                // The polarity parameter gets only the current input group, with no value map.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamPolarity.ToString(),
                                         Properties.Resources.strPolarity,
                                         Properties.Resources.strPolarityDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupCurrentInput;
                }

                // This call sits in the current input region, but its result is discarded, so
                // ZPSuppress gets no group here.
                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamZPSuppress.ToString(),
                                                Properties.Resources.strZPSuppress,
                                                Properties.Resources.strZPSuppressDesc
                    );

                #endregion

                #region Power Demand

                // The three power demand parameters (period length and the two synchronization
                // options) get name and description only. None of them is given a group.
                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLPPeriodLength.ToString(),
                                                        Properties.Resources.strLPPeriodLength,
                                                        Properties.Resources.strLPPeriodLengthDesc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamSyncViaBus.ToString(),
                                            Properties.Resources.strSyncViaBus,
                                            Properties.Resources.strSyncViaBusDesc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamSyncViaDI.ToString(),
                                            Properties.Resources.strSyncViaDI,
                                            Properties.Resources.strSyncViaDIDesc
                    );

                #endregion

                #region Digital Input

                // The digital input region uses strGroupDigitalInput for all three of its
                // parameters. The action parameter maps codes 0 to 3 to labels: none, pulse
                // interface, switching and synchronization.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamDIAction.ToString(),
                                         Properties.Resources.strDIAction,
                                         Properties.Resources.strDIActionDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupDigitalInput;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strDigitalInputActionNone);
                    fp.AddValue(1UL, Properties.Resources.strDigitalInputActionPulseInterface);
                    fp.AddValue(2UL, Properties.Resources.strDigitalInputActionSwitching);
                    fp.AddValue(3UL, Properties.Resources.strDigitalInputActionSynchronization);

                    param.FormatProvider = fp;
                }

                // The input pulse type maps code 0 to a kWh label and 1 to a kvarh label.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamInPulseTypeIdx.ToString(),
                                         Properties.Resources.strInPulseTypeIdx,
                                         Properties.Resources.strInPulseTypeIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupDigitalInput;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strInputPulseTypeKWh);
                    fp.AddValue(1UL, Properties.Resources.strInputPulseTypeKvarh);

                    param.FormatProvider = fp;
                }

                // The input pulse ratio gets only the digital input group.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamInPulseRatio.ToString(),
                                                        Properties.Resources.strInPulseRatio,
                                                        Properties.Resources.strInPulseRatioDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupDigitalInput;
                }

                #endregion

                #region Digital Output

                // The digital output region puts all six of its parameters in
                // strGroupDigitalOutput. The group assignment parameter itself gets no value map.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamDoGroupAssign.ToString(),
                                                        Properties.Resources.strDoGroupAssign,
                                                        Properties.Resources.strDoGroupAssignDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupDigitalOutput;
                }

                // The output action codes run 0 to 5, one label each: none, device active,
                // switching output, rotation direction, limit value and pulse output.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamDOAction.ToString(),
                                         Properties.Resources.strDOAction,
                                         Properties.Resources.strDOActionDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupDigitalOutput;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strDigitalOutputActionNone);
                    fp.AddValue(1UL, Properties.Resources.strDigitalOutputActionDeviceActive);
                    fp.AddValue(2UL, Properties.Resources.strDigitalOutputActionSwitchingOutput);
                    fp.AddValue(3UL, Properties.Resources.strDigitalOutputActionDirectRotation);
                    fp.AddValue(4UL, Properties.Resources.strDigitalOutputActionLimitValue);
                    fp.AddValue(5UL, Properties.Resources.strDigitalOutputActionPulseOutput);

                    param.FormatProvider = fp;
                }

                // In this map, code 0 is the combined limit and codes 1 to 6 stand for Limit0 to
                // Limit5. The key is one more than the limit number, so key 3 gets
                // strOutputLimitValueLimit2. The counter source map further down uses a different
                // offset.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamOLimValIdx.ToString(),
                                         Properties.Resources.strOLimValIdx,
                                         Properties.Resources.strOLimValIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupDigitalOutput;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOutputLimitValueCombLimit);
                    fp.AddValue(1UL, Properties.Resources.strOutputLimitValueLimit0);
                    fp.AddValue(2UL, Properties.Resources.strOutputLimitValueLimit1);
                    fp.AddValue(3UL, Properties.Resources.strOutputLimitValueLimit2);
                    fp.AddValue(4UL, Properties.Resources.strOutputLimitValueLimit3);
                    fp.AddValue(5UL, Properties.Resources.strOutputLimitValueLimit4);
                    fp.AddValue(6UL, Properties.Resources.strOutputLimitValueLimit5);

                    param.FormatProvider = fp;
                }

                // The output pulse type has four codes: kWh import and export as 0 and 1, then
                // kvarh import and export as 2 and 3.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamOutPulseTypeIdx.ToString(),
                                         Properties.Resources.strOutPulseTypeIdx,
                                         Properties.Resources.strOutPulseTypeIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupDigitalOutput;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOutputPulseTypeKWhImport);
                    fp.AddValue(1UL, Properties.Resources.strOutputPulseTypeKWhExport);
                    fp.AddValue(2UL, Properties.Resources.strOutputPulseTypeKvarhImport);
                    fp.AddValue(3UL, Properties.Resources.strOutputPulseTypeKvarhExport);

                    param.FormatProvider = fp;
                }

                // Output pulse ratio and pulse length each get only the digital output group.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamOutPulseRatio.ToString(),
                                                        Properties.Resources.strOutPulseRatio,
                                                        Properties.Resources.strOutPulseRatioDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupDigitalOutput;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamOutPulseLen.ToString(),
                                                    Properties.Resources.strOutPulseLen,
                                                    Properties.Resources.strOutPulseLenDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupDigitalOutput;
                }

                #endregion

                // The active language and the parameters that follow up to the Limits region get
                // no group. Their blocks only attach value maps.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamActiveLang.ToString(),
                                                            Properties.Resources.strActiveLang,
                                                            Properties.Resources.strActiveLangDesc
                   );

                if (param != null)
                {
                    // The language keys run 0 to 5 and then 7 and 8. Nothing is registered for 6,
                    // so the map's keys do not form a contiguous range.
                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strActiveLanguageGerman);
                    fp.AddValue(1UL, Properties.Resources.strActiveLanguageEnglish);
                    fp.AddValue(2UL, Properties.Resources.strActiveLanguagePortugese);
                    fp.AddValue(3UL, Properties.Resources.strActiveLanguageTurkish);
                    fp.AddValue(4UL, Properties.Resources.strActiveLanguageSpanish);
                    fp.AddValue(5UL, Properties.Resources.strActiveLanguageItalian);
                    fp.AddValue(7UL, Properties.Resources.strActiveLanguageFrench);
                    fp.AddValue(8UL, Properties.Resources.strActiveLanguageChinese);

                    param.FormatProvider = fp;
                }

                // The phase identifier has two codes: 0 maps to the IEC label and 1 to the US
                // label.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamPhIdent.ToString(),
                                                          Properties.Resources.strPhIdent,
                                                          Properties.Resources.strPhIdentDesc
                    );

                if (param != null)
                {
                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strPhaseIdentifierIEC);
                    fp.AddValue(1UL, Properties.Resources.strPhaseIdentifierUS);

                    param.FormatProvider = fp;
                }

                // The counter source map has nine codes. Codes 0 and 1 are the digital input and
                // output, code 2 is the combined limit, and codes 3 to 8 are Limit0 to Limit5. The
                // limit keys are offset by 3 here, so key 5 gets strConfigCounterLimit2. The
                // output limit map above uses an offset of 1.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamCtrSource.ToString(),
                                                                 Properties.Resources.strCtrSource,
                                                                 Properties.Resources.strCtrSourceDesc
                    );

                if (param != null)
                {
                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strConfigCounterSourceDigitalInput);
                    fp.AddValue(1UL, Properties.Resources.strConfigCounterSourceDigitalOutput);
                    fp.AddValue(2UL, Properties.Resources.strConfigCounterCombLimit);
                    fp.AddValue(3UL, Properties.Resources.strConfigCounterLimit0);
                    fp.AddValue(4UL, Properties.Resources.strConfigCounterLimit1);
                    fp.AddValue(5UL, Properties.Resources.strConfigCounterLimit2);
                    fp.AddValue(6UL, Properties.Resources.strConfigCounterLimit3);
                    fp.AddValue(7UL, Properties.Resources.strConfigCounterLimit4);
                    fp.AddValue(8UL, Properties.Resources.strConfigCounterLimit5);

                    param.FormatProvider = fp;
                }

                // The five display parameters (refresh, contrast, normal and dimmed levels, dim
                // time) get name and description only, and their results are not kept.
                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamDispRefresh.ToString(),
                                                            Properties.Resources.strDispRefresh,
                                                            Properties.Resources.strDispRefreshDesc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamDispContrast.ToString(),
                                                            Properties.Resources.strDispContrast,
                                                            Properties.Resources.strDispContrastDesc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamDispNormal.ToString(),
                                                            Properties.Resources.strDispNormal,
                                                            Properties.Resources.strDispNormalDesc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamDispDimmed.ToString(),
                                                            Properties.Resources.strDispDimmed,
                                                            Properties.Resources.strDispDimmedDesc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamDispDimTime.ToString(),
                                                            Properties.Resources.strDispDimTime,
                                                            Properties.Resources.strDispDimTimeDesc
                    );

                #endregion

                #region Limits

                #region Limit 0

                // The Limits region repeats one six-parameter pattern for Limit0 to Limit5, each
                // with its own strGroupLimitN group. The operand parameter is the exception and
                // goes to the shared logic group. The on/off switch maps 0 to strOff and 1 to
                // strOn.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit0_OnOff.ToString(),
                                                                     Properties.Resources.strLimit_OnOff,
                                                                     Properties.Resources.strLimit_OnOffDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit0;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOff);
                    fp.AddValue(1UL, Properties.Resources.strOn);

                    param.FormatProvider = fp;
                }

                // Hysteresis, pickup delay, limit value and type use the same strLimit_* name and
                // description resources for all six limits. The group is the only localized text
                // that tells, say, Limit0's hysteresis from Limit3's.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit0_Hyst.ToString(),
                                                                    Properties.Resources.strLimit_Hyst,
                                                                    Properties.Resources.strLimit_HystDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit0;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit0_PickupDelay.ToString(),
                                                                    Properties.Resources.strLimit_PickupDelay,
                                                                    Properties.Resources.strLimit_PickupDelayDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit0;
                }

                // Unlike the other limit parameters, each operand parameter has its own name
                // resource, here strLimit0_OpIdx. All six go into strGroupLimitLogic instead of
                // their limit's group. The three codes are 0 for no operand, 1 for AND and 2 for
                // OR.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit0_OpIdx.ToString(),
                                                                Properties.Resources.strLimit0_OpIdx,
                                                                Properties.Resources.strLimit0_OpIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimitLogic;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOperandNo);
                    fp.AddValue(1UL, Properties.Resources.strOperandAnd);
                    fp.AddValue(2UL, Properties.Resources.strOperandOr);

                    param.FormatProvider = fp;
                }

                // This provider is built once, outside any null check, and is later attached to
                // all six DataListIdx parameters. It is created even if none of them comes back.
                // Every limit holds the same object reference, so a later AddValue on it would
                // show up for all six.
                PAC3200SParameterFormatProvider fpDataListIdx = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                // The measured-quantity keys run without gaps from 0 to 36, 37 entries in total.
                // Codes 0 to 5 are the three phase-to-neutral and three phase-to-phase voltages.
                fpDataListIdx.AddValue(0UL, Properties.Resources.strMPNameVoltL1);
                fpDataListIdx.AddValue(1UL, Properties.Resources.strMPNameVoltL2);
                fpDataListIdx.AddValue(2UL, Properties.Resources.strMPNameVoltL3);
                fpDataListIdx.AddValue(3UL, Properties.Resources.strMPNameVoltL1L2);
                fpDataListIdx.AddValue(4UL, Properties.Resources.strMPNameVoltL2L3);
                fpDataListIdx.AddValue(5UL, Properties.Resources.strMPNameVoltL3L1);

                // Codes 6 to 8 are the per-phase currents.
                fpDataListIdx.AddValue(6UL, Properties.Resources.strMPNameCurrentL1);
                fpDataListIdx.AddValue(7UL, Properties.Resources.strMPNameCurrentL2);
                fpDataListIdx.AddValue(8UL, Properties.Resources.strMPNameCurrentL3);

                // Codes 9 to 20 come in blocks of three per phase L1 to L3: apparent power, active
                // power, reactive power and power factor. The block start is 9 + 3 × block, so
                // reactive power L1 is 9 + 3 × 2 = 15.
                fpDataListIdx.AddValue(9UL, Properties.Resources.strMPNameApparentPowerL1);
                fpDataListIdx.AddValue(10UL, Properties.Resources.strMPNameApparentPowerL2);
                fpDataListIdx.AddValue(11UL, Properties.Resources.strMPNameApparentPowerL3);

                fpDataListIdx.AddValue(12UL, Properties.Resources.strMPNameActivePowerL1);
                fpDataListIdx.AddValue(13UL, Properties.Resources.strMPNameActivePowerL2);
                fpDataListIdx.AddValue(14UL, Properties.Resources.strMPNameActivePowerL3);

                fpDataListIdx.AddValue(15UL, Properties.Resources.strMPNameReactivePowerL1);
                fpDataListIdx.AddValue(16UL, Properties.Resources.strMPNameReactivePowerL2);
                fpDataListIdx.AddValue(17UL, Properties.Resources.strMPNameReactivePowerL3);

                fpDataListIdx.AddValue(18UL, Properties.Resources.strMPNamePowerFactorL1);
                fpDataListIdx.AddValue(19UL, Properties.Resources.strMPNamePowerFactorL2);
                fpDataListIdx.AddValue(20UL, Properties.Resources.strMPNamePowerFactorL3);

                // Codes 21 to 26 continue the three-per-phase layout, first for voltage THD-R and
                // then for current THD-R.
                fpDataListIdx.AddValue(21UL, Properties.Resources.strMPNameTHD_RVoltageL1);
                fpDataListIdx.AddValue(22UL, Properties.Resources.strMPNameTHD_RVoltageL2);
                fpDataListIdx.AddValue(23UL, Properties.Resources.strMPNameTHD_RVoltageL3);

                fpDataListIdx.AddValue(24UL, Properties.Resources.strMPNameTHD_RCurrentL1);
                fpDataListIdx.AddValue(25UL, Properties.Resources.strMPNameTHD_RCurrentL2);
                fpDataListIdx.AddValue(26UL, Properties.Resources.strMPNameTHD_RCurrentL3);

                // Codes 27 to 30 are single values rather than per-phase ones: frequency, the two
                // average voltages and average current.
                fpDataListIdx.AddValue(27UL, Properties.Resources.strMPNameFrequency);
                fpDataListIdx.AddValue(28UL, Properties.Resources.strMPNameAvgVoltagePH_N);
                fpDataListIdx.AddValue(29UL, Properties.Resources.strMPNameAvgVoltagePH_PH);
                fpDataListIdx.AddValue(30UL, Properties.Resources.strMPNameAvgCurrent);

                // Codes 31 to 34 are the collective apparent, active and reactive power and the
                // collective power factor.
                fpDataListIdx.AddValue(31UL, Properties.Resources.strMPNameCollApparentPower);
                fpDataListIdx.AddValue(32UL, Properties.Resources.strMPNameCollActivePower);
                fpDataListIdx.AddValue(33UL, Properties.Resources.strMPNameCollReactivePower);
                fpDataListIdx.AddValue(34UL, Properties.Resources.strMPNameCollPowerFactor);

                // The last two codes, 35 and 36, are the amplitude unbalance of voltage and of
                // current.
                fpDataListIdx.AddValue(35UL, Properties.Resources.strMPNameAmplUnbVoltage);
                fpDataListIdx.AddValue(36UL, Properties.Resources.strMPNameAmplUnbCurrent);

                // The Limit0 data list parameter takes the Limit0 group and, as its format
                // provider, the shared map built just above.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit0_DataListIdx.ToString(),
                                                                    Properties.Resources.strLimit_DataListIdx,
                                                                    Properties.Resources.strLimit_DataListIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit0;

                    // This assigns a reference, not a copy. Limit0 through Limit5 all end up
                    // pointing at fpDataListIdx.
                    param.FormatProvider = fpDataListIdx;
                }

                // The limit value parameter gets only its limit's group and no value map.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit0_Limit.ToString(),
                                                                    Properties.Resources.strLimit_Limit,
                                                                    Properties.Resources.strLimit_LimitDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit0;
                }

                // The limit type has two codes: 0 for greater than and 1 for less than.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit0_Type.ToString(),
                                                                    Properties.Resources.strLimit_Type,
                                                                    Properties.Resources.strLimit_TypeDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit0;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strGreaterThan);
                    fp.AddValue(1UL, Properties.Resources.strLessThan);

                    param.FormatProvider = fp;
                }

                #endregion

                #region Limit 1

                // Limit1 follows the Limit0 pattern with strGroupLimit1. The on/off, operand and
                // type providers are fresh instances with the same entries, and only the data list
                // provider is shared.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit1_OnOff.ToString(),
                                                                     Properties.Resources.strLimit_OnOff,
                                                                     Properties.Resources.strLimit_OnOffDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit1;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOff);
                    fp.AddValue(1UL, Properties.Resources.strOn);

                    param.FormatProvider = fp;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit1_Hyst.ToString(),
                                                                    Properties.Resources.strLimit_Hyst,
                                                                    Properties.Resources.strLimit_HystDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit1;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit1_PickupDelay.ToString(),
                                                                    Properties.Resources.strLimit_PickupDelay,
                                                                    Properties.Resources.strLimit_PickupDelayDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit1;
                }

                // The Limit1 operand uses its own strLimit1_OpIdx name resources but the common
                // strGroupLimitLogic group.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit1_OpIdx.ToString(),
                                                                Properties.Resources.strLimit1_OpIdx,
                                                                Properties.Resources.strLimit1_OpIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimitLogic;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOperandNo);
                    fp.AddValue(1UL, Properties.Resources.strOperandAnd);
                    fp.AddValue(2UL, Properties.Resources.strOperandOr);

                    param.FormatProvider = fp;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit1_DataListIdx.ToString(),
                                                            Properties.Resources.strLimit_DataListIdx,
                                                            Properties.Resources.strLimit_DataListIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit1;

                    // Limit1's data list gets the same fpDataListIdx instance as Limit0.
                    param.FormatProvider = fpDataListIdx;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit1_Limit.ToString(),
                                                                    Properties.Resources.strLimit_Limit,
                                                                    Properties.Resources.strLimit_LimitDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit1;
                }

                // The Limit1 type map repeats 0 for greater than and 1 for less than on a new
                // provider.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit1_Type.ToString(),
                                                                    Properties.Resources.strLimit_Type,
                                                                    Properties.Resources.strLimit_TypeDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit1;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strGreaterThan);
                    fp.AddValue(1UL, Properties.Resources.strLessThan);

                    param.FormatProvider = fp;
                }

                #endregion

                #region Limit 2

                // Limit2 repeats the pattern with strGroupLimit2.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit2_OnOff.ToString(),
                                                                     Properties.Resources.strLimit_OnOff,
                                                                     Properties.Resources.strLimit_OnOffDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit2;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOff);
                    fp.AddValue(1UL, Properties.Resources.strOn);

                    param.FormatProvider = fp;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit2_Hyst.ToString(),
                                                                    Properties.Resources.strLimit_Hyst,
                                                                    Properties.Resources.strLimit_HystDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit2;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit2_PickupDelay.ToString(),
                                                                    Properties.Resources.strLimit_PickupDelay,
                                                                    Properties.Resources.strLimit_PickupDelayDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit2;
                }

                // The Limit2 operand goes to the shared logic group, named by strLimit2_OpIdx.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit2_OpIdx.ToString(),
                                                                Properties.Resources.strLimit2_OpIdx,
                                                                Properties.Resources.strLimit2_OpIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimitLogic;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOperandNo);
                    fp.AddValue(1UL, Properties.Resources.strOperandAnd);
                    fp.AddValue(2UL, Properties.Resources.strOperandOr);

                    param.FormatProvider = fp;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit2_DataListIdx.ToString(),
                                                            Properties.Resources.strLimit_DataListIdx,
                                                            Properties.Resources.strLimit_DataListIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit2;

                    // This is the third parameter to receive the shared fpDataListIdx instance.
                    param.FormatProvider = fpDataListIdx;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit2_Limit.ToString(),
                                                                    Properties.Resources.strLimit_Limit,
                                                                    Properties.Resources.strLimit_LimitDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit2;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit2_Type.ToString(),
                                                                    Properties.Resources.strLimit_Type,
                                                                    Properties.Resources.strLimit_TypeDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit2;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strGreaterThan);
                    fp.AddValue(1UL, Properties.Resources.strLessThan);

                    param.FormatProvider = fp;
                }

                #endregion

                #region Limit 3

                // Limit3 repeats the pattern with strGroupLimit3.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit3_OnOff.ToString(),
                                                                     Properties.Resources.strLimit_OnOff,
                                                                     Properties.Resources.strLimit_OnOffDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit3;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOff);
                    fp.AddValue(1UL, Properties.Resources.strOn);

                    param.FormatProvider = fp;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit3_Hyst.ToString(),
                                                                    Properties.Resources.strLimit_Hyst,
                                                                    Properties.Resources.strLimit_HystDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit3;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit3_PickupDelay.ToString(),
                                                                    Properties.Resources.strLimit_PickupDelay,
                                                                    Properties.Resources.strLimit_PickupDelayDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit3;
                }

                // The Limit3 operand goes to the shared logic group, named by strLimit3_OpIdx.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit3_OpIdx.ToString(),
                                                                Properties.Resources.strLimit3_OpIdx,
                                                                Properties.Resources.strLimit3_OpIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimitLogic;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOperandNo);
                    fp.AddValue(1UL, Properties.Resources.strOperandAnd);
                    fp.AddValue(2UL, Properties.Resources.strOperandOr);

                    param.FormatProvider = fp;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit3_DataListIdx.ToString(),
                                                            Properties.Resources.strLimit_DataListIdx,
                                                            Properties.Resources.strLimit_DataListIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit3;

                    // The Limit3 data list reuses the shared map.
                    param.FormatProvider = fpDataListIdx;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit3_Limit.ToString(),
                                                                    Properties.Resources.strLimit_Limit,
                                                                    Properties.Resources.strLimit_LimitDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit3;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit3_Type.ToString(),
                                                                    Properties.Resources.strLimit_Type,
                                                                    Properties.Resources.strLimit_TypeDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit3;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strGreaterThan);
                    fp.AddValue(1UL, Properties.Resources.strLessThan);

                    param.FormatProvider = fp;
                }

                #endregion

                #region Limit 4

                // Limit4 repeats the pattern with strGroupLimit4.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit4_OnOff.ToString(),
                                                                    Properties.Resources.strLimit_OnOff,
                                                                    Properties.Resources.strLimit_OnOffDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit4;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOff);
                    fp.AddValue(1UL, Properties.Resources.strOn);

                    param.FormatProvider = fp;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit4_Hyst.ToString(),
                                                                    Properties.Resources.strLimit_Hyst,
                                                                    Properties.Resources.strLimit_HystDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit4;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit4_PickupDelay.ToString(),
                                                                    Properties.Resources.strLimit_PickupDelay,
                                                                    Properties.Resources.strLimit_PickupDelayDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit4;
                }

                // The Limit4 operand goes to the shared logic group, named by strLimit4_OpIdx.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit4_OpIdx.ToString(),
                                                                Properties.Resources.strLimit4_OpIdx,
                                                                Properties.Resources.strLimit4_OpIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimitLogic;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOperandNo);
                    fp.AddValue(1UL, Properties.Resources.strOperandAnd);
                    fp.AddValue(2UL, Properties.Resources.strOperandOr);

                    param.FormatProvider = fp;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit4_DataListIdx.ToString(),
                                                            Properties.Resources.strLimit_DataListIdx,
                                                            Properties.Resources.strLimit_DataListIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit4;

                    // The Limit4 data list reuses the shared map.
                    param.FormatProvider = fpDataListIdx;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit4_Limit.ToString(),
                                                                    Properties.Resources.strLimit_Limit,
                                                                    Properties.Resources.strLimit_LimitDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit4;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit4_Type.ToString(),
                                                                    Properties.Resources.strLimit_Type,
                                                                    Properties.Resources.strLimit_TypeDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit4;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strGreaterThan);
                    fp.AddValue(1UL, Properties.Resources.strLessThan);

                    param.FormatProvider = fp;
                }

                #endregion

                #region Limit 5

                // Limit5, the last of the six, repeats the pattern with strGroupLimit5.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit5_OnOff.ToString(),
                                                                     Properties.Resources.strLimit_OnOff,
                                                                     Properties.Resources.strLimit_OnOffDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit5;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOff);
                    fp.AddValue(1UL, Properties.Resources.strOn);

                    param.FormatProvider = fp;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit5_Hyst.ToString(),
                                                                    Properties.Resources.strLimit_Hyst,
                                                                    Properties.Resources.strLimit_HystDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit5;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit5_PickupDelay.ToString(),
                                                                    Properties.Resources.strLimit_PickupDelay,
                                                                    Properties.Resources.strLimit_PickupDelayDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit5;
                }

                // The Limit5 operand goes to the shared logic group, so that group ends up holding
                // all six operand parameters.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit5_OpIdx.ToString(),
                                                                Properties.Resources.strLimit5_OpIdx,
                                                                Properties.Resources.strLimit5_OpIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimitLogic;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOperandNo);
                    fp.AddValue(1UL, Properties.Resources.strOperandAnd);
                    fp.AddValue(2UL, Properties.Resources.strOperandOr);

                    param.FormatProvider = fp;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit5_DataListIdx.ToString(),
                                                            Properties.Resources.strLimit_DataListIdx,
                                                            Properties.Resources.strLimit_DataListIdxDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit5;

                    // This is the sixth and last parameter to share fpDataListIdx.
                    param.FormatProvider = fpDataListIdx;
                }

                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit5_Limit.ToString(),
                                                                    Properties.Resources.strLimit_Limit,
                                                                    Properties.Resources.strLimit_LimitDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit5;
                }

                // Limit5's type map is the sixth separate greater-than/less-than provider.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamLimit5_Type.ToString(),
                                                                    Properties.Resources.strLimit_Type,
                                                                    Properties.Resources.strLimit_TypeDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupLimit5;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strGreaterThan);
                    fp.AddValue(1UL, Properties.Resources.strLessThan);

                    param.FormatProvider = fp;
                }

                #endregion

                #endregion

                #region Ethernet

                // The MAC address, IP address, subnet and gateway parameters get name and
                // description only, with no group.
                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamMacAddress.ToString(),
                                            Properties.Resources.strMacAddress,
                                            Properties.Resources.strMacAddressDesc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamIpAddress.ToString(),
                                            Properties.Resources.strIpAddress,
                                            Properties.Resources.strIpAddressDesc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamSubnet.ToString(),
                                                                Properties.Resources.strSubnet,
                                                                Properties.Resources.strSubnetDesc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamGateway.ToString(),
                                                                Properties.Resources.strGateway,
                                                                Properties.Resources.strGatewayDesc
                    );

                // Like the connection type map, the protocol map is keyed by enum members, here
                // PAC3200ProtocolTypeEnum, rather than ulong codes.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamProtocol.ToString(),
                                                                 Properties.Resources.strProtocol,
                                                                 Properties.Resources.strProtocolDesc
                    );

                if (param != null)
                {
                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(PAC3200ProtocolTypeEnum.MODBUSTCP, Properties.Resources.strProtocolModbusTCP);
                    fp.AddValue(PAC3200ProtocolTypeEnum.SEABUS, Properties.Resources.strProtocolSEAbusTCP);

                    param.FormatProvider = fp;
                }

                #endregion

                #region Device Description

                // The twelve device description calls (dates, manufacturer, order and serial
                // numbers, revisions, identifiers, descriptor and signature) all discard their
                // results. These parameters get text only.
                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamManufDate.ToString(),
                                                        Properties.Resources.strManufDate,
                                                        Properties.Resources.strManufDateDesc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamManufacturer.ToString(),
                                                            Properties.Resources.strManufacturerID_PMD,
                                                            Properties.Resources.strManufacturerID_PMD_Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamOrderID_PMD.ToString(),
                                                            Properties.Resources.strOrderID_PMD,
                                                            Properties.Resources.strOrderID_PMD_Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamSerialNum_PMD.ToString(),
                                                            Properties.Resources.strSerialNum_PMD,
                                                            Properties.Resources.strSerialNum_PMD_Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamHardwareRevision_PMD.ToString(),
                                                            Properties.Resources.strHardwareRevision_PMD,
                                                            Properties.Resources.strHardwareRevision_PMD_Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamSoftwareRevision_PMD.ToString(),
                                                            Properties.Resources.strSoftwareRevision_PMD,
                                                            Properties.Resources.strSoftwareRevision_PMD_Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamBootloaderRevision.ToString(),
                                                            Properties.Resources.strBootloaderRevision,
                                                            Properties.Resources.strBootloaderRevisionDesc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamAKZ_PMD.ToString(),
                                                            Properties.Resources.strAKZ_PMD,
                                                            Properties.Resources.strAKZ_PMD_Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamOKZ_PMD.ToString(),
                                                            Properties.Resources.strOKZ_PMD,
                                                            Properties.Resources.strOKZ_PMD_Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamInstallDate_PMD.ToString(),
                                                            Properties.Resources.strInstallDate_PMD,
                                                            Properties.Resources.strInstallDate_PMD_Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamDescriptor_PMD.ToString(),
                                                            Properties.Resources.strDescriptor_PMD,
                                                            Properties.Resources.strDescriptor_PMD_Desc
                    );

                LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamSignature_PMD.ToString(),
                                                            Properties.Resources.strSignature_PMD,
                                                            Properties.Resources.strSignature_PMD_Desc
                    );

                #endregion

                #region Password

                // The password parameter takes strGroupPassword both as its display name and,
                // below, as its group label. Its description comes from strGroupPasswordDesc.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamPassword.ToString(),
                                                                      Properties.Resources.strGroupPassword, 
                                                                      Properties.Resources.strGroupPasswordDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupPassword;
                }

                // The password protection switch shares the password group and maps 0 to strOff
                // and 1 to strOn, as the limit switches do.
                param = LocalizePAC3200Parameter(PAC3200SParameterEnum.ParamPwProtOn.ToString(),
                                                                Properties.Resources.strPwProtOn,
                                                                Properties.Resources.strPwProtOnDesc
                    );

                if (param != null)
                {
                    param.LocalizedGroup = Properties.Resources.strGroupPassword;

                    PAC3200SParameterFormatProvider fp = new PAC3200SParameterFormatProvider(ParameterFormatType.LocalizedStrings);

                    fp.AddValue(0UL, Properties.Resources.strOff);
                    fp.AddValue(1UL, Properties.Resources.strOn);

                    param.FormatProvider = fp;
                }

                #endregion
            }
            finally
            {
               // The saved culture is restored on both normal exit and exception, so the thread
               // never keeps this.CultureInfo after the method returns.
               Thread.CurrentThread.CurrentUICulture = orgCulture;
            }

            // The event fires once per run, after the culture has been restored, so handlers run
            // under the caller's original UI culture. An exception inside the try skips it, and
            // listeners are not told about a partly applied update.
            this.FireChangedConfiguration(new ParameterProviderChangedEventArgs(false));

        }
        #endregion

    }
}
