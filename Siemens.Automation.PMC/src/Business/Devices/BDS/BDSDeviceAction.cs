using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.BDS.Action;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.BDS
{
    /// <summary>
    /// Shared base for the actions of a breaker data server (COM800, COM100), also its standard
    /// action: device type, update mode, variant and firmware, the module in slot 1 and the
    /// configuration differences.
    /// </summary>
    public class BDSDeviceAction : PacDeviceAction
    {
        protected IMData m_DeviceIm0Data = IMData.NullData;

        /// <summary>
        /// The module found in slot 1 by the last device validation.
        /// </summary>
        protected Dictionary<int, SlotInfo> m_SlotInfo;

        public IMData ImData
        {
            get { return m_DeviceIm0Data; }
        }

        public BDSDeviceAction(Device device, string actionText)
            : base(device, actionText)
        {
        }

        /// <summary>
        /// The checks run in order; the first one that fails stops the validation.
        /// </summary>
        public override bool DeviceValidation()
        {
            string deviceType;
            var result = GetDeviceType(out deviceType, out m_DeviceIm0Data);
            if (result != CallStateEnum.Finished)
            {
                // A device that does not answer may be in update mode; the call state is still
                // applied afterwards.
                if (IsUpdateMode())
                {
                    Status.SetError<DeviceIsInUpdateModeError>();
                }
                Status.SetFromCallStateEnum(result);
                return false;
            }

            if (!TypeId.FromType(Device.GetType()).GetDeviceTypes().Contains(deviceType))
            {
                Status.SetError<DeviceChangedError>();
                return false;
            }

            if (!RecoverFromUpdateMode())
            {
                Status.SetError<DeviceIsInUpdateModeError>();
                return false;
            }

            var question = new ProfinetModuleCapableDeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties, null);
            if (!CheckDeviceTypeParameters(question))
            {
                return false;
            }

            if (!VerifyAction(m_DeviceIm0Data.OrderID, m_DeviceIm0Data.SerialNumber))
            {
                Status.IsCancelled = true;
                return false;
            }

            m_SlotInfo = GetSlotOccupancy();
            if (Status.IsCritical)
            {
                return false;
            }
            if (!IsModuleConfigurationValid())
            {
                ((IBDSDeviceActionFeedbackComposer)FeedbackComposer).FillWrongModuleConfigText(m_DeviceIm0Data, m_SlotInfo);
                Status.SetError<WrongHardwareConfigurationError>();
                return false;
            }

            int newDeviceInterface = -1;
            if (!CheckModuleConfiguration(question, ref newDeviceInterface))
            {
                return false;
            }

            if (question.IsDifferent && !DeviceValidationDifferenceIsAllowed)
            {
                DoInMainThread(() => FeedbackHandler.Show(question.GetDifferentDenialText(), question.GetDifferences(),
                    PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK));
                Status.IsCancelled = true;
                return false;
            }

            bool askForConfigUpdate = true;
            DoInMainThread(() => askForConfigUpdate = AskForConfigUpdate(question, m_SlotInfo, m_DeviceIm0Data, newDeviceInterface));
            return askForConfigUpdate;
        }

        /// <summary>
        /// Slot 1 with the module it holds, read from the module's I&amp;M 0 data; an empty slot
        /// answers without an order number.
        /// </summary>
        protected internal override Dictionary<int, SlotInfo> GetSlotOccupancy()
        {
            IMData im0Data = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("BDS_ACC_IM0_DATA_MODULE_0"));
            ModuleTypeEnum moduleType = im0Data.IsNullObject || string.IsNullOrEmpty(im0Data.OrderID) || im0Data.OrderID.Trim().Length == 0
                ? ModuleTypeEnum.None
                : GetPluggedModule(im0Data);
            return new Dictionary<int, SlotInfo>
                       {
                           { 1, new SlotInfo(moduleType, im0Data) }
                       };
        }

        /// <summary>
        /// Only a module the BDS knows may be plugged; the module updaters ask for their own.
        /// </summary>
        protected virtual bool IsModuleConfigurationValid()
        {
            return m_SlotInfo[1].ModuleType != ModuleTypeEnum.Unknown;
        }

        /// <summary>
        /// The module in slot 1 is compared with the project; a PROFINET module may also change
        /// the interface the device is reached by.
        /// </summary>
        protected virtual bool CheckModuleConfiguration(ProfinetModuleCapableDeviceValidationQuestion question, ref int newDeviceInterface)
        {
            var pluggedModule = Device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule");
            if (pluggedModule != null)
            {
                CheckSlotConfiguration(question, pluggedModule, m_SlotInfo[1]);
            }
            if (m_SlotInfo[1].ModuleType == ModuleTypeEnum.ProfinetModule)
            {
                return CheckModuleDeviceEthernetInterface(question, "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig", out newDeviceInterface);
            }
            return true;
        }

        protected virtual bool CheckDeviceTypeParameters(DeviceValidationQuestion question)
        {
            return question.CheckVariant(this, m_DeviceIm0Data) && question.CheckFirmware(this, m_DeviceIm0Data, "Firmware");
        }

        protected override string GetProfinetModuleIPAddressPropertyName()
        {
            return "_SCRATCHPAD_PROFINET_IP_ADDRESS_IPV4_ADDR";
        }

        /// <summary>
        /// A device still in update mode cannot run the action.
        /// </summary>
        protected virtual bool RecoverFromUpdateMode()
        {
            return !IsUpdateMode();
        }

        /// <summary>
        /// A device in update mode answers only on the boot address 255.
        /// </summary>
        protected bool IsUpdateMode()
        {
            bool returnValue = false;
            RunActionWithTemporaryAddress(255, () =>
            {
                var updater = new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.COM800, this, new BDSGlobalState(), new BDSFirmwareUpdateState(), new BDSFwVersion(this));
                returnValue = updater.IsUpdateMode();
            });
            return returnValue;
        }

        /// <summary>
        /// True (stop the action) when the device is write-protected or its protection could not be
        /// read.
        /// </summary>
        protected bool CancelActionBecauseOfWriteProtection()
        {
            return !CheckWriteProtection();
        }
    }
}
