using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200
{
    /// <summary>
    /// Shared base for PAC3200 actions (also the standard action of a PAC3200): device identity,
    /// firmware and module checks of the slot and password handling.
    /// </summary>
    public class PAC3200DeviceAction : PacDeviceAction
    {
        /// <summary>
        /// Commands of a module firmware update in slot 1.
        /// </summary>
        protected enum Command : ushort
        {
            StartModuleFirmwareUpdateTransferBlock = FW_UPDATE_SLOT1_COMMAND,
            ReadyPerformModuleFirmwareUpdateTransferBlock = FW_UPDATE_SLOT1_COMMAND_END
        }

        /// <summary>
        /// The module found in slot 1 by the last device validation.
        /// </summary>
        protected internal Dictionary<int, SlotInfo> SlotInfos { get; set; }

        public PAC3200DeviceAction(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// Returns false to stop the action, setting IsCancelled where the user or a disallowed
        /// difference stops it.
        /// </summary>
        public override bool DeviceValidation()
        {
            IMData deviceIm0Data;
            if (!CheckDeviceType("PAC3200", out deviceIm0Data))
            {
                return false;
            }

            var question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties);
            if (!CheckFirmwareAndVariant(question, deviceIm0Data))
            {
                return false;
            }
            if (!VerifyAction(deviceIm0Data.OrderID, deviceIm0Data.SerialNumber))
            {
                Status.IsCancelled = true;
                return false;
            }

            SlotInfos = GetSlotOccupancy();
            var pluggedModule = Device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule");
            if (pluggedModule != null)
            {
                CheckSlotConfiguration(question, pluggedModule, SlotInfos[1]);
            }

            if (question.IsDifferent && !DeviceValidationDifferenceIsAllowed)
            {
                DoInMainThread(() => FeedbackHandler.Show(question.GetDifferentDenialText(), question.GetDifferences(), PmcFeedbackBoxButton.OK,
                                                          PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK));
                Status.IsCancelled = true;
                return false;
            }

            bool askForConfigUpdate = true;
            DoInMainThread(() => askForConfigUpdate = AskForConfigUpdate(question, SlotInfos, deviceIm0Data));
            return askForConfigUpdate;
        }

        /// <summary>
        /// Slot 1 with the module it holds, read from the module's I&amp;M 0 data.
        /// </summary>
        protected internal override Dictionary<int, SlotInfo> GetSlotOccupancy()
        {
            IMData im0Data = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("Slot1_ModuleInfo"));
            ModuleTypeEnum moduleType = im0Data.Equals(IMData.NullData) ? ModuleTypeEnum.None : GetPluggedModule(im0Data);
            return new Dictionary<int, SlotInfo> { { 1, new SlotInfo(moduleType, im0Data) } };
        }

        /// <summary>
        /// Reads the module in the slot again; slotNumber is 1 when it differs from the project, -1
        /// when it matches. False when the device could not be read.
        /// </summary>
        protected bool CheckProfinetSlotModuleValidation(out int slotNumber)
        {
            slotNumber = -1;
            Dictionary<int, SlotInfo> slotInfos = GetSlotOccupancy();
            if (Status.IsCritical)
            {
                return false;
            }
            var pluggedModule = Device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule");
            if (pluggedModule != null && pluggedModule.Value.ToInt() != (int)slotInfos[1].ModuleType)
            {
                slotNumber = 1;
            }
            SlotInfos = slotInfos;
            return true;
        }

        /// <summary>
        /// The second word of the password protection register tells whether a password is set.
        /// </summary>
        public override bool CheckPasswordRequirement()
        {
            ushort[] data;
            if (!ReceiveFromDevice(Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection"), out data))
            {
                return false;
            }
            if (data.Length != 2)
            {
                Status.SetError<CorruptedDataReceivedError>();
                return false;
            }
            PasswordProtected = Convert.ToBoolean(data[1]);
            return true;
        }

        /// <summary>
        /// Only passwords that parse as a 16-bit unsigned number are accepted.
        /// </summary>
        public override PasswordValidationResult PasswordValidation(string enteredPassword, int count = 0, int sum = 0)
        {
            ushort password;
            if (!ushort.TryParse(enteredPassword, out password)
                || !SendToDevice(new Address(PASSWORD_VALIDATION_ADDRESS), new ActionCommand(new ushort[] { 0, password })))
            {
                Status.SetError<PasswordRejectedError>();
                return PasswordValidationResult.Invalid;
            }
            return PasswordValidationResult.Valid;
        }
    }
}
