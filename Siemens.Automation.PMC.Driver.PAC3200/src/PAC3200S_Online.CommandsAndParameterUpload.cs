using System;
using System.Net;
using System.Text;
using System.Threading;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// The device commands and checks the other parts call: password, resets, configuration menu,
    /// connection and the upload of the configuration registers into the parameters.
    /// </summary>
    public partial class PAC3200S_Online
    {
        /// <summary>
        /// Password protection is on when the device reports it in register 266.
        /// </summary>
        private bool PasswordProtOn()
        {
            return ddi != null && ddi.Regs[266].ValueValid() && ddi.Regs[266].dValue() != 0;
        }

        /// <summary>
        /// The password is written to the test register 327; the device refuses a wrong one.
        /// </summary>
        private bool CheckPassword(string password)
        {
            ushort value;
            if (ddi == null || !ushort.TryParse(password, out value))
                return false;
            ddi.Regs[327].Setd(value);
            return AwaitWrite(ddi.Regs[327]) == WriteStatuses.Write_Success;
        }

        private bool ResetMaximums(DeviceAction deviceAction)
        {
            return Command(deviceAction, 319);
        }

        private bool ResetMinimums(DeviceAction deviceAction)
        {
            return Command(deviceAction, 320);
        }

        private bool ResetCounters(DeviceAction deviceAction)
        {
            return Command(deviceAction, 321);
        }

        /// <summary>
        /// Resets the device, keeping its IP settings.
        /// </summary>
        private bool ResetDevice(DeviceAction deviceAction)
        {
            return Command(deviceAction, 318);
        }

        private bool ResetDeviceToFactoryDefaults(DeviceAction deviceAction)
        {
            return Command(deviceAction, 317);
        }

        private bool Command(DeviceAction deviceAction, int register)
        {
            if (ddi == null || ConfigMenuIsActive(deviceAction))
                return false;
            ddi.Regs[register].Setd(1);
            return CommandAwaitFeedback(deviceAction, ddi.Regs[register]);
        }

        /// <summary>
        /// Waits up to 10 seconds for the device's answer to a written register; a refusal or no
        /// answer is put in FeedbackInfoFail.
        /// </summary>
        private bool CommandAwaitFeedback(DeviceAction deviceAction, Register register)
        {
            WriteStatuses status = AwaitWrite(register);
            if (status == WriteStatuses.Write_Success)
                return true;
            deviceAction.Parameters["FeedbackInfoFail"].Value = status == WriteStatuses.Write_NotSetYet ? Resources.strActionTimedout : Resources.strCommandFailed;
            return false;
        }

        private WriteStatuses AwaitWrite(Register register)
        {
            DateTime stop = DateTime.Now.AddMilliseconds(10000);
            while (DateTime.Now < stop && register.WriteStatus == WriteStatuses.Write_NotSetYet)
            {
                Thread.Sleep(100);
            }
            return register.WriteStatus;
        }

        /// <summary>
        /// The local configuration menu of the device (register 163) blocks writing.
        /// </summary>
        private bool ConfigMenuIsActive(DeviceAction deviceAction)
        {
            if (ddi == null || !ddi.Regs[163].ValueValid() || ddi.Regs[163].dValue() == 0)
                return false;
            if (deviceAction != null)
                deviceAction.Parameters["FeedbackInfoFail"].Value = Resources.strBit1LocalMenuActive;
            return true;
        }

        /// <summary>
        /// Polling goes on after a pause.
        /// </summary>
        private void Resume()
        {
            if (ddi != null)
                ddi.P.Resume();
        }

        private void CheckConnectionType()
        {
            CheckConnectionType(false);
        }

        // the driver's runtime whose DDI the online device talks through; OnShutdown deletes it with its message provider
        private SEA.Datatypes.SEADeviceRuntime runtime;

        /// <summary>
        /// The port follows the address and port of the configuration's connection.
        /// </summary>
        private void CheckConnectionType(bool connect)
        {
            SEAConnection connection = deviceConfig.Connection as SEAConnection;
            if (ddi == null && connect)
            {
                // the online device talks through the DDI of the driver's runtime
                runtime = (SEA.Datatypes.SEADeviceRuntime)new PAC3200DeviceDriver().GetNewDeviceRuntimeFromModel(deviceConfig);
                ddi = runtime.D;
                ddi.P.BufferEmpty += StateChangedInDDI;
            }
            if (ddi == null || connection == null || connection.Type != ConnectionTypeEnum.tcp || string.IsNullOrEmpty(connection.IPServer))
                return;
            ddi.P.SetPortConfig(IPAddress.Parse(connection.IPServer), connection.Port, connect);
        }

        /// <summary>
        /// Puts the configuration registers read from the device into the parameters.
        /// </summary>
        private void UploadFromDeviceParameters(IDeviceParameterProvider paramProvider, DeviceAction deviceAction)
        {
            if (ddi == null)
                return;
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamVoltageConnectionType, ddi.Regs[(int)PAC3200S_DDI.VoltageConnectionTypeRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamPTTransformer, ddi.Regs[(int)PAC3200S_DDI.PTTransformerRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamPTPrimary, ddi.Regs[(int)PAC3200S_DDI.PTPrimaryRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamPTSecondary, ddi.Regs[(int)PAC3200S_DDI.PTSecondaryRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamCTTransformer, ddi.Regs[(int)PAC3200S_DDI.CTTransformerRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamCTPrimary, ddi.Regs[(int)PAC3200S_DDI.CTPrimaryRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamCTSecondary, ddi.Regs[(int)PAC3200S_DDI.CTSecondaryRegister]);
            // without a transformer the Download writes the measured voltage and current into primary and secondary both
            if (!(bool)paramProvider.GetParameter(PAC3200SParameterEnum.ParamPTTransformer.ToString()).Value)
                UploadParameter(paramProvider, PAC3200SParameterEnum.ParamMeasuredVoltage, ddi.Regs[(int)PAC3200S_DDI.PTSecondaryRegister]);
            if (!(bool)paramProvider.GetParameter(PAC3200SParameterEnum.ParamCTTransformer.ToString()).Value)
                UploadParameter(paramProvider, PAC3200SParameterEnum.ParamMeasuredCurrent, ddi.Regs[(int)PAC3200S_DDI.CTSecondaryRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamPolarity, ddi.Regs[(int)PAC3200S_DDI.PolarityRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamZPSuppress, ddi.Regs[(int)PAC3200S_DDI.ZPSuppressRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLPPeriodLength, ddi.Regs[(int)PAC3200S_DDI.LPPeriodLengthRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamDIAction, ddi.Regs[(int)PAC3200S_DDI.DIActionRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamInPulseTypeIdx, ddi.Regs[(int)PAC3200S_DDI.InPulseTypeRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamInPulseRatio, ddi.Regs[(int)PAC3200S_DDI.InPulseRatioRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamDoGroupAssign, ddi.Regs[(int)PAC3200S_DDI.DOGroupAssignRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamDOAction, ddi.Regs[(int)PAC3200S_DDI.DOActionRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamOLimValIdx, ddi.Regs[(int)PAC3200S_DDI.OLimValRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamOutPulseTypeIdx, ddi.Regs[(int)PAC3200S_DDI.OutPulseTypeRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamOutPulseRatio, ddi.Regs[(int)PAC3200S_DDI.OutPulseRatioRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamOutPulseLen, ddi.Regs[(int)PAC3200S_DDI.OutPulseLenRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamActiveLang, ddi.Regs[(int)PAC3200S_DDI.ActiveLangRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamPhIdent, ddi.Regs[(int)PAC3200S_DDI.PhIdentRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamCtrSource, ddi.Regs[(int)PAC3200S_DDI.CtrSourceRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamDispRefresh, ddi.Regs[(int)PAC3200S_DDI.DispRefreshRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamDispContrast, ddi.Regs[(int)PAC3200S_DDI.DispContrastRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamDispNormal, ddi.Regs[(int)PAC3200S_DDI.DispNormalRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamDispDimmed, ddi.Regs[(int)PAC3200S_DDI.DispDimmedRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamDispDimTime, ddi.Regs[(int)PAC3200S_DDI.DispDimmingTimeRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit0_OnOff, ddi.Regs[(int)PAC3200S_DDI.Limit0SwitchOnOffRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit0_Hyst, ddi.Regs[(int)PAC3200S_DDI.Limit0HyteresisRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit0_PickupDelay, ddi.Regs[(int)PAC3200S_DDI.Limit0PickupDelayRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit0_OpIdx, ddi.Regs[(int)PAC3200S_DDI.Limit0OptimizationRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit0_DataListIdx, ddi.Regs[(int)PAC3200S_DDI.Limit0ValueSourceRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit0_Limit, ddi.Regs[(int)PAC3200S_DDI.Limit0LimitRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit0_Type, ddi.Regs[(int)PAC3200S_DDI.Limit0TypeRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit1_OnOff, ddi.Regs[(int)PAC3200S_DDI.Limit1SwitchOnOffRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit1_Hyst, ddi.Regs[(int)PAC3200S_DDI.Limit1HyteresisRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit1_PickupDelay, ddi.Regs[(int)PAC3200S_DDI.Limit1PickupDelayRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit1_OpIdx, ddi.Regs[(int)PAC3200S_DDI.Limit1OptimizationRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit1_DataListIdx, ddi.Regs[(int)PAC3200S_DDI.Limit1ValueSourceRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit1_Limit, ddi.Regs[(int)PAC3200S_DDI.Limit1LimitRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit1_Type, ddi.Regs[(int)PAC3200S_DDI.Limit1TypeRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit2_OnOff, ddi.Regs[(int)PAC3200S_DDI.Limit2SwitchOnOffRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit2_Hyst, ddi.Regs[(int)PAC3200S_DDI.Limit2HyteresisRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit2_PickupDelay, ddi.Regs[(int)PAC3200S_DDI.Limit2PickupDelayRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit2_OpIdx, ddi.Regs[(int)PAC3200S_DDI.Limit2OptimizationRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit2_DataListIdx, ddi.Regs[(int)PAC3200S_DDI.Limit2ValueSourceRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit2_Limit, ddi.Regs[(int)PAC3200S_DDI.Limit2LimitRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit2_Type, ddi.Regs[(int)PAC3200S_DDI.Limit2TypeRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit3_OnOff, ddi.Regs[(int)PAC3200S_DDI.Limit3SwitchOnOffRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit3_Hyst, ddi.Regs[(int)PAC3200S_DDI.Limit3HyteresisRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit3_PickupDelay, ddi.Regs[(int)PAC3200S_DDI.Limit3PickupDelayRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit3_OpIdx, ddi.Regs[(int)PAC3200S_DDI.Limit3OptimizationRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit3_DataListIdx, ddi.Regs[(int)PAC3200S_DDI.Limit3ValueSourceRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit3_Limit, ddi.Regs[(int)PAC3200S_DDI.Limit3LimitRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit3_Type, ddi.Regs[(int)PAC3200S_DDI.Limit3TypeRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit4_OnOff, ddi.Regs[(int)PAC3200S_DDI.Limit4SwitchOnOffRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit4_Hyst, ddi.Regs[(int)PAC3200S_DDI.Limit4HyteresisRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit4_PickupDelay, ddi.Regs[(int)PAC3200S_DDI.Limit4PickupDelayRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit4_OpIdx, ddi.Regs[(int)PAC3200S_DDI.Limit4OptimizationRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit4_DataListIdx, ddi.Regs[(int)PAC3200S_DDI.Limit4ValueSourceRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit4_Limit, ddi.Regs[(int)PAC3200S_DDI.Limit4LimitRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit4_Type, ddi.Regs[(int)PAC3200S_DDI.Limit4TypeRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit5_OnOff, ddi.Regs[(int)PAC3200S_DDI.Limit5SwitchOnOffRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit5_Hyst, ddi.Regs[(int)PAC3200S_DDI.Limit5HyteresisRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit5_PickupDelay, ddi.Regs[(int)PAC3200S_DDI.Limit5PickupDelayRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit5_OpIdx, ddi.Regs[(int)PAC3200S_DDI.Limit5OptimizationRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit5_DataListIdx, ddi.Regs[(int)PAC3200S_DDI.Limit5ValueSourceRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit5_Limit, ddi.Regs[(int)PAC3200S_DDI.Limit5LimitRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamLimit5_Type, ddi.Regs[(int)PAC3200S_DDI.Limit5TypeRegister]);
            UploadParameter(paramProvider, PAC3200SParameterEnum.ParamProtocol, ddi.Regs[(int)PAC3200S_DDI.ProtocolRegister]);
            if (ddi.Regs[(int)PAC3200S_DDI.IPAddrRegister].ValueValid())
            {
                paramProvider.GetParameter(PAC3200SParameterEnum.ParamIpAddress.ToString()).Value = new IPAddress(ddi.Regs[(int)PAC3200S_DDI.IPAddrRegister].uintValue());
                paramProvider.GetParameter(PAC3200SParameterEnum.ParamSubnet.ToString()).Value = new IPAddress(ddi.Regs[(int)PAC3200S_DDI.IPSubnetRegister].uintValue());
                paramProvider.GetParameter(PAC3200SParameterEnum.ParamGateway.ToString()).Value = new IPAddress(ddi.Regs[(int)PAC3200S_DDI.IPGatewayRegister].uintValue());
            }
            // the values are set without an event each, as the module uploads do: one event refreshes the panels
            // (an event each would reach the project, whose tree waits on the window thread, once a parameter); loaded
            // as the configuration is, the values take its form (a text's key, as an edit's round trip gives them) and
            // are checked; the uploaded voltage transformer flag is its previous one, so the check seeds no ratio
            paramProvider.GetParameter(PAC3200SParameterEnum.ParamPTTransformerPrev.ToString()).Value = paramProvider.GetParameter(PAC3200SParameterEnum.ParamPTTransformer.ToString()).Value;
            PAC3200SDeviceParameterProvider provider = paramProvider as PAC3200SDeviceParameterProvider;
            if (provider != null)
                provider.FromDevConfigData(provider.ToDevConfigData());
        }

        /// <summary>
        /// A register read from the device becomes the value of the parameter, in the parameter's
        /// type; a register not read leaves the parameter as it is.
        /// </summary>
        private void UploadParameter(IDeviceParameterProvider paramProvider, PAC3200SParameterEnum name, Register register)
        {
            IDeviceParameter parameter;
            if (!register.ValueValid() || !paramProvider.TryGetParameter(name.ToString(), out parameter))
                return;
            double value = register.dValue();
            Type type = parameter.PropertyType;
            object converted;
            if (type == typeof(bool))
                converted = value != 0;
            else if (type.IsEnum)
                converted = Enum.ToObject(type, (ulong)value);
            else
                converted = Convert.ChangeType(value, type);
            parameter.Value = converted;
        }

        private static double IPAddressToDouble(IPAddress address)
        {
            return BitConverter.ToUInt32(address.GetAddressBytes(), 0);
        }

        /// <summary>
        /// The text in ASCII, cut or filled with zeros to the given length.
        /// </summary>
        private static byte[] StringToByteArray(string text, int length)
        {
            byte[] bytes = new byte[length];
            Encoding.ASCII.GetBytes(text, 0, Math.Min(text.Length, length), bytes, 0);
            return bytes;
        }
    }
}
