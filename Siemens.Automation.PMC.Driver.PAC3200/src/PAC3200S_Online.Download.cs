/*
 * Copies a device's configured parameters into the register image held by ddi, runs a transfer
 * through the Download overload, and waits for the device to acknowledge the write. Values come
 * from deviceConfig.ParameterProvider and are staged with Setd on ddi.Regs entries indexed by
 * PAC3200S_DDI. After the main write succeeds, the same write-and-wait pattern is repeated for a
 * Profibus or RS485 module found in slot 1. Ethernet settings come last and are written only when
 * the register values differ from the configured ones. Each failed wait returns false and skips
 * every later step.
 */
using System;
using System.Threading;
using System.Net;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    public partial class PAC3200S_Online : OnlineDevice 
    {
        /// <summary>
        /// Returns false without staging anything when ddi is null or the configuration menu is
        /// active. Otherwise it returns false only when a feedback wait fails or times out, with
        /// the reason stored in deviceAction; every other path reaches the final return true.
        /// </summary>
        public bool Download(DeviceAction deviceAction)
        {
            if (ddi == null)
            {
                return false;
            }

            // ConfigMenuIsActive receives deviceAction, so any feedback it records is left in
            // place for the caller.
            if (ConfigMenuIsActive(deviceAction))
            {
                return false;
            }

            // Every GetParameter(...).Value below is unboxed with a direct cast, so each value
            // must be boxed as exactly the cast type (UInt64, Single, bool, the named enum or
            // IPAddress). Any other boxed type throws InvalidCastException partway through
            // staging.
            IDeviceParameterProvider parms = deviceConfig.ParameterProvider;

            // The status word register is flagged with GetRequest before polling, so it is
            // requested before any settings are staged. Its value is copied into the control word
            // near the end.
            ddi.Regs[(int)PAC3200S_DDI.StatusWordRegister].GetRequest = true;
            ddi.Poll();

            // The value is unboxed as the enum first and then converted to UInt64, so the stored
            // value must be the enum and not a raw number.
            ddi.Regs[(int)PAC3200S_DDI.VoltageConnectionTypeRegister].Setd((UInt64)(PAC3200VoltageConnectionTypeEnum)parms.GetParameter(PAC3200SParameterEnum.ParamVoltageConnectionType.ToString()).Value);
            // Booleans are encoded as 1 for true and 0 for false. The same encoding is used for
            // the CT transformer and polarity flags.
            ddi.Regs[(int)PAC3200S_DDI.PTTransformerRegister].Setd(((bool)parms.GetParameter(PAC3200SParameterEnum.ParamPTTransformer.ToString()).Value) ? 1 : 0);
           
            IDeviceParameter parmPT;
            parms.TryGetParameter(PAC3200SParameterEnum.ParamPTTransformer.ToString(), out parmPT);
            if (parmPT == null || (bool)parmPT.Value == true)               // parameter not present or true => use transformer specifc values
            {
                // With a PT transformer in use, primary and secondary get separate configured
                // values. For example, 400 and 100 are written to the two registers as they are.
                ddi.Regs[(int)PAC3200S_DDI.PTPrimaryRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamPTPrimary.ToString()).Value);
                ddi.Regs[(int)PAC3200S_DDI.PTSecondaryRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamPTSecondary.ToString()).Value);
            }
            else // use system specific values
            {
                // Without a transformer, the measured voltage is written to both primary and
                // secondary, so the configured ratio is 1:1.
                ddi.Regs[(int)PAC3200S_DDI.PTPrimaryRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamMeasuredVoltage.ToString()).Value);
                ddi.Regs[(int)PAC3200S_DDI.PTSecondaryRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamMeasuredVoltage.ToString()).Value);
            }

            // The CT handling mirrors the PT block above. One flag register is written, then
            // either the separate primary and secondary values or ParamMeasuredCurrent in both
            // registers.
            ddi.Regs[(int)PAC3200S_DDI.CTTransformerRegister].Setd(((bool)parms.GetParameter(PAC3200SParameterEnum.ParamCTTransformer.ToString()).Value) ? 1 : 0);
           
            IDeviceParameter parmCT;
            parms.TryGetParameter(PAC3200SParameterEnum.ParamCTTransformer.ToString(), out parmCT);
            if (parmCT == null || (bool)parmCT.Value == true)               // parameter not present or true => use transformer specific values
            {
                ddi.Regs[(int)PAC3200S_DDI.CTPrimaryRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamCTPrimary.ToString()).Value);
                ddi.Regs[(int)PAC3200S_DDI.CTSecondaryRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamCTSecondary.ToString()).Value);
            }
            else // use system specific values
            {
                // As on the voltage side, the same measured-current value goes into both
                // registers, giving a 1:1 ratio.
                ddi.Regs[(int)PAC3200S_DDI.CTPrimaryRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamMeasuredCurrent.ToString()).Value);
                ddi.Regs[(int)PAC3200S_DDI.CTSecondaryRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamMeasuredCurrent.ToString()).Value);
            }

            ddi.Regs[(int)PAC3200S_DDI.PolarityRegister].Setd(((bool)parms.GetParameter(PAC3200SParameterEnum.ParamPolarity.ToString()).Value) ? 1 : 0);


            // Zero-point suppression is a Single, as are every limit hysteresis and limit value
            // below. All other numeric settings are UInt64.
            ddi.Regs[(int)PAC3200S_DDI.ZPSuppressRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamZPSuppress.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.LPPeriodLengthRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLPPeriodLength.ToString()).Value);
            // Sync via bus takes precedence. If both sync flags are true, the register gets 1 and
            // ParamSyncViaDI is not read. Value 2 is used only when bus sync is false and DI sync
            // is true. Otherwise the register gets 0.
            if ((bool)parms.GetParameter(PAC3200SParameterEnum.ParamSyncViaBus.ToString()).Value == true)
            {
                ddi.Regs[(int)PAC3200S_DDI.SyncTypeRegister].Setd(1);       // via bus
            }
            else if ((bool)parms.GetParameter(PAC3200SParameterEnum.ParamSyncViaDI.ToString()).Value == true)
            {
                ddi.Regs[(int)PAC3200S_DDI.SyncTypeRegister].Setd(2);       // via DI
            }
            else
            {
                ddi.Regs[(int)PAC3200S_DDI.SyncTypeRegister].Setd(0);       // none
            }
            // These settings are copied one to one with no checks. Parameters whose names end in
            // Idx are written as the index values they hold.
            ddi.Regs[(int)PAC3200S_DDI.DIActionRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamDIAction.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.InPulseTypeRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamInPulseTypeIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.InPulseRatioRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamInPulseRatio.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.DOGroupAssignRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamDoGroupAssign.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.DOActionRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamDOAction.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.OLimValRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamOLimValIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.OutPulseTypeRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamOutPulseTypeIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.OutPulseRatioRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamOutPulseRatio.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.OutPulseLenRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamOutPulseLen.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.ActiveLangRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamActiveLang.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.PhIdentRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamPhIdent.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.CtrSourceRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamCtrSource.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.DispRefreshRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamDispRefresh.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.DispContrastRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamDispContrast.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.DispNormalRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamDispNormal.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.DispDimmedRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamDispDimmed.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.DispDimmingTimeRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamDispDimTime.ToString()).Value);

            // Limits 0 through 5 each use the same seven registers in the same order: on/off,
            // hysteresis, pickup delay, optimization, value source, limit and type. A new limit
            // block must keep this per-field type mapping.
            ddi.Regs[(int)PAC3200S_DDI.Limit0SwitchOnOffRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit0_OnOff.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit0HyteresisRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamLimit0_Hyst.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit0PickupDelayRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit0_PickupDelay.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit0OptimizationRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit0_OpIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit0ValueSourceRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit0_DataListIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit0LimitRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamLimit0_Limit.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit0TypeRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit0_Type.ToString()).Value);

            ddi.Regs[(int)PAC3200S_DDI.Limit1SwitchOnOffRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit1_OnOff.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit1HyteresisRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamLimit1_Hyst.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit1PickupDelayRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit1_PickupDelay.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit1OptimizationRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit1_OpIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit1ValueSourceRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit1_DataListIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit1LimitRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamLimit1_Limit.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit1TypeRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit1_Type.ToString()).Value);

            ddi.Regs[(int)PAC3200S_DDI.Limit2SwitchOnOffRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit2_OnOff.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit2HyteresisRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamLimit2_Hyst.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit2PickupDelayRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit2_PickupDelay.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit2OptimizationRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit2_OpIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit2ValueSourceRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit2_DataListIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit2LimitRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamLimit2_Limit.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit2TypeRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit2_Type.ToString()).Value);
            
            ddi.Regs[(int)PAC3200S_DDI.Limit3SwitchOnOffRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit3_OnOff.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit3HyteresisRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamLimit3_Hyst.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit3PickupDelayRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit3_PickupDelay.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit3OptimizationRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit3_OpIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit3ValueSourceRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit3_DataListIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit3LimitRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamLimit3_Limit.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit3TypeRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit3_Type.ToString()).Value);

            ddi.Regs[(int)PAC3200S_DDI.Limit4SwitchOnOffRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit4_OnOff.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit4HyteresisRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamLimit4_Hyst.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit4PickupDelayRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit4_PickupDelay.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit4OptimizationRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit4_OpIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit4ValueSourceRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit4_DataListIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit4LimitRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamLimit4_Limit.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit4TypeRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit4_Type.ToString()).Value);

            ddi.Regs[(int)PAC3200S_DDI.Limit5SwitchOnOffRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit5_OnOff.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit5HyteresisRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamLimit5_Hyst.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit5PickupDelayRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit5_PickupDelay.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit5OptimizationRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit5_OpIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit5ValueSourceRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit5_DataListIdx.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit5LimitRegister].Setd((Single)parms.GetParameter(PAC3200SParameterEnum.ParamLimit5_Limit.ToString()).Value);
            ddi.Regs[(int)PAC3200S_DDI.Limit5TypeRegister].Setd((UInt64)parms.GetParameter(PAC3200SParameterEnum.ParamLimit5_Type.ToString()).Value);

			// Every staged register above is handed to the overload together with the section
			// flags shown. This method passes true for config_1, config_5_na, applytime_na_1 and
			// password_na_1, and false for all the others.
			Download(true /*config_1*/, false /*config_2*/, false /*config_3*/, false /*config_4*/, true /*config_5_na*/, 
                     true /*applytime_na_1*/, false /*applytime_na_2*/, false /*applytime_na_3*/, 
                     true /*password_na_1*/, false /*password_na_2*/, false /*password_na_3*/,false /*device_icon*/, false /*res_1*/);
            
            // Blocks for up to about ten seconds. On a false result, FeedbackInfoFail on
            // deviceAction already holds the reason and the method returns at once, so module and
            // Ethernet settings are not written.
            bool awaitfeedback = DownloadAwaitFeedback(deviceAction);

            if (!awaitfeedback)
            {
                return awaitfeedback;
            }

            // The module type decides which extra download, if any, runs. Any value other than
            // Profibus or RS485 skips both blocks.
            Siemens.Automation.PMC.Base.Datatypes.Enums.Slot1ModuleType intModuleType = Slot1ModulePresent();

            // The two checks test the same single value, so at most one module block runs. Each
            // block stages its module settings and then waits on its own feedback method.
            if (intModuleType == Slot1ModuleType.Profibus)        // module is present and supported
            {
                DownloadProfibusModule();

                awaitfeedback = DownloadProfibusAwaitFeedback(deviceAction);
                if (!awaitfeedback)
                {
                    return awaitfeedback;
                }

            }
            // As with Profibus, a failed RS485 wait returns false before the control word and
            // Ethernet steps.
            if (intModuleType == Slot1ModuleType.RS485)        // module is present and supported
            {
                DownloadRS485Module();

                awaitfeedback = DownloadRS485AwaitFeedback(deviceAction);
                if (!awaitfeedback)
                {
                    return awaitfeedback;
                }
            }


            // The status word value is copied into the control word, and then another poll runs.
            // This happens only after the main write and any module write have been confirmed.
            ddi.Regs[(int)PAC3200S_DDI.ControlWordRegister].Setd(ddi.Regs[(int)PAC3200S_DDI.StatusWordRegister].dValue());
            ddi.Poll();

            #region ethernet settings
            // The current register values are compared with the configured values. IP address,
            // subnet and gateway are built from uintValue and compared with IPAddress.Equals. The
            // protocol is compared through uintValueSwap against the enum converted to UInt32. A
            // mismatch in any one of the four rewrites all four.
            if (!new IPAddress(ddi.Regs[(int)PAC3200S_DDI.IPAddrRegister].uintValue()).Equals((IPAddress)parms.GetParameter(PAC3200SParameterEnum.ParamIpAddress.ToString()).Value) ||
                !new IPAddress(ddi.Regs[(int)PAC3200S_DDI.IPSubnetRegister].uintValue()).Equals((IPAddress)parms.GetParameter(PAC3200SParameterEnum.ParamSubnet.ToString()).Value) ||
                !new IPAddress(ddi.Regs[(int)PAC3200S_DDI.IPGatewayRegister].uintValue()).Equals((IPAddress)parms.GetParameter(PAC3200SParameterEnum.ParamGateway.ToString()).Value) ||
                ddi.Regs[(int)PAC3200S_DDI.ProtocolRegister].uintValueSwap() != (UInt32)(UInt64)(PAC3200ProtocolTypeEnum)parms.GetParameter(PAC3200SParameterEnum.ParamProtocol.ToString()).Value)
            {
                // Addresses are converted with IPAddressToDouble before Setd. The protocol is
                // written as the enum's UInt64 value, the same conversion used in the comparison.
                ddi.Regs[(int)PAC3200S_DDI.IPAddrRegister].Setd(IPAddressToDouble((IPAddress)parms.GetParameter(PAC3200SParameterEnum.ParamIpAddress.ToString()).Value));
                ddi.Regs[(int)PAC3200S_DDI.IPSubnetRegister].Setd(IPAddressToDouble((IPAddress)parms.GetParameter(PAC3200SParameterEnum.ParamSubnet.ToString()).Value));
                ddi.Regs[(int)PAC3200S_DDI.IPGatewayRegister].Setd(IPAddressToDouble((IPAddress)parms.GetParameter(PAC3200SParameterEnum.ParamGateway.ToString()).Value));
                ddi.Regs[(int)PAC3200S_DDI.ProtocolRegister].Setd((UInt64)(PAC3200ProtocolTypeEnum)parms.GetParameter(PAC3200SParameterEnum.ParamProtocol.ToString()).Value);

                // This poll runs only when the Ethernet settings differ. When they already match,
                // nothing is written here and the method still returns true.
                ddi.Poll();

                // the module's password is not indicatet in the settings dialog box, so it is not read back into PG.
                // The user might get confused by the dialog's OK button greyed out after a successful write and wondering why.
                // Therefore we reset the password in the PG just to make things clear.
                ddi.Regs[(int)PAC3200S_DDI.PasswordRegister].Setd(0);
            }
            #endregion ethernet settings
            // Reaching this point means the main write and any module write were confirmed. The
            // Ethernet write is not followed by a feedback wait.
            return true;
        }

        /// <summary>
        /// Polls the download state until the device reports a result or the deadline passes. It
        /// returns true on success and false on failure or timeout, and writes the reason to the
        /// FeedbackInfoFail parameter of deviceAction.
        /// </summary>
        private bool DownloadAwaitFeedback(DeviceAction deviceAction)
        {
            // The deadline is fixed once, before the loop. With the 100 ms sleep, this allows at
            // most about 100 checks, fewer if each check takes time.
            DateTime stop = DateTime.Now.AddMilliseconds(10000);    // timeout is 10 seconds
            while (DateTime.Now < stop)
            {
                // The sleep comes before each check, so even an immediate result is seen only
                // after the first 100 ms.
                Thread.Sleep(100);
                // While DownloadNotSetYet is true the loop keeps waiting. Once it turns false,
                // DownloadFailure alone decides between success and failure.
                if (!DownloadNotSetYet())
                {
                    if (DownloadFailure())
                    {
                        // The parameter is indexed by name, so deviceAction must provide a
                        // FeedbackInfoFail entry on both the failure and timeout paths.
                        deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strWriteFailed;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            // This is reached only when the download state never left the not-yet-set condition
            // within the ten seconds.
            deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strActionTimedout;
            return false;
        }
    }
}
