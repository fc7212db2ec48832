using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220
{
    /// <summary>
    /// Shared base for PAC3220 actions (also the standard action of a PAC3220): device identity,
    /// firmware and module checks of the two slots, password and protection handling and the
    /// Modbus masters (the PAC3220 speaks the PAC4200 password protocol).
    /// </summary>
    public class PAC3220DeviceAction : PacDeviceAction
    {
        private const string DeviceTypeName = "PAC3220";

        /// <summary>
        /// The modules found in slot 1 and 2 by the last device validation.
        /// </summary>
        protected internal Dictionary<int, SlotInfo> SlotInfos { get; set; }

        /// <summary>
        /// Display protection as read from the device by the last password requirement check (bit 0).
        /// </summary>
        protected bool DisplayProtected { get; set; }

        /// <summary>
        /// Modbus protection as read from the device by the last password requirement check (bit 1).
        /// </summary>
        protected bool ModbusProtected { get; set; }

        public PAC3220DeviceAction(Device device, string text)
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
            if (!CheckDeviceType(DeviceTypeName, out deviceIm0Data))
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
            foreach (KeyValuePair<int, SlotInfo> slotInfo in SlotInfos)
            {
                var pluggedModule = Device.ParameterSetProperties.Get<IProperty>("Slot" + slotInfo.Key + "_PluggedModule");
                if (pluggedModule != null)
                {
                    CheckSlotConfiguration(question, pluggedModule, slotInfo.Value);
                }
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
        /// Slot 1 and 2 with the module each one holds, read from the modules' I&amp;M 0 data.
        /// </summary>
        protected internal override Dictionary<int, SlotInfo> GetSlotOccupancy()
        {
            var slotInfos = new Dictionary<int, SlotInfo>();
            for (int slot = 1; slot <= 2; slot++)
            {
                IMData im0Data = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("Slot" + slot + "_ModuleInfo"));
                ModuleTypeEnum moduleType = im0Data.Equals(IMData.NullData) ? ModuleTypeEnum.None : GetPluggedModule(im0Data);
                slotInfos.Add(slot, new SlotInfo(moduleType, im0Data));
            }
            return slotInfos;
        }

        /// <summary>
        /// The second word of the password protection register holds the protection bits: 1 display,
        /// 2 Modbus. The value is kept in the property, where the firmware update reads the level.
        /// </summary>
        public override bool CheckPasswordRequirement()
        {
            var passwordProtection = Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection");
            ushort[] data;
            if (!ReceiveFromDevice(passwordProtection, out data))
            {
                return false;
            }
            if (data.Length != 2)
            {
                Status.SetError<CorruptedDataReceivedError>();
                return false;
            }
            passwordProtection.TransportValue = data;
            PasswordProtected = data[1] != 0;
            DisplayProtected = (data[1] & 1) != 0;
            ModbusProtected = (data[1] & 2) != 0;
            return true;
        }

        /// <summary>
        /// Only passwords that parse as a 16-bit unsigned number are accepted. An accepted
        /// password is kept for the write requests that need it.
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
            var requestProcessor = ModbusRequestProcessor as PAC4200ModbusRequestProcessor;
            if (requestProcessor != null)
            {
                requestProcessor.CurrentPassword = password;
            }
            return PasswordValidationResult.Valid;
        }

        /// <summary>
        /// The hardware write protection bit guards every scope. Null when it could not be read.
        /// </summary>
        protected override bool? IsDeviceWriteProtected(WriteProtectionScopes writeProtectionBit)
        {
            var writeProtection = Device.ParameterSetProperties.Get<ICompoundElement>("HarwareWriteProtection");
            ushort[] data;
            if (!ReceiveFromDevice(writeProtection.Compound, out data))
            {
                return null;
            }
            return writeProtection.GetBitCrumbValue(TransportValueConverter.TransportValueToInt32(data)) > 0;
        }

        /// <summary>
        /// Writes old password, new password and the current protection bits in one command.
        /// </summary>
        protected bool ChangePassword(ushort oldPassword, ushort newPassword)
        {
            ushort protection = (ushort)((DisplayProtected ? 1 : 0) + (ModbusProtected ? 2 : 0));
            return SendToDevice(new Address(PASSWORD_VALIDATION_ADDRESS), new ActionCommand(new ushort[] { 0, oldPassword, 0, newPassword, 0, protection }));
        }

        /// <summary>
        /// Sends protection level 0 with the password; PasswordProtected is cleared only when the
        /// send succeeds.
        /// </summary>
        protected bool DisableAccessProtection()
        {
            ushort password = string.IsNullOrEmpty(Device.Password) ? (ushort)0 : Convert.ToUInt16(Device.Password);
            if (SendToDevice(new Address(PASSWORD_VALIDATION_ADDRESS), new ActionCommand(new ushort[] { 0, password, 0, password, 0, 0 })))
            {
                PasswordProtected = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Restores the protection level saved before an update; a failure is only logged.
        /// </summary>
        protected void ReEnableAccessProtectionWithLog(bool passwordProtectedBefore, ushort passwordProtectionLevel, string errorMsg = "")
        {
            if (passwordProtectedBefore)
            {
                //Sleep time to make sure the device has finished the previous command
                Thread.Sleep(1000);
                ushort password = string.IsNullOrEmpty(Device.Password) ? (ushort)0 : Convert.ToUInt16(Device.Password);
                if (SendToDevice(new Address(PASSWORD_VALIDATION_ADDRESS), new ActionCommand(new ushort[] { 0, password, 0, password, 0, passwordProtectionLevel })))
                {
                    PasswordProtected = true;
                }
                else
                {
                    errorMsg += PMC.Properties.Resource.ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGE;
                }
            }

            if (logger.IsErrorEnabled && errorMsg.IsNotNullOrEmpty())
            {
                logger.Error(new StringBuilder(errorMsg));
            }
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            return new PAC4200ModbusTcpMaster(modbusAddress, transport);
        }

        protected override ICommunicationMaster CreateSerialMaster(byte modbusAddress, IModbusTransport transport)
        {
            return new PAC4200ModbusSerialMaster(modbusAddress, transport);
        }

        protected override ModbusRequestProcessor CreateModbusRequestProcessor(ICommunicationMaster master)
        {
            return new PAC4200ModbusRequestProcessor(master);
        }
    }
}
