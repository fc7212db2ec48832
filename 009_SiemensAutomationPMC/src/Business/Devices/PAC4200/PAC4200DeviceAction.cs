using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200
{
    /// <summary>
    /// Shared base for PAC4200 actions (also the standard action of a PAC4200): device identity,
    /// firmware and module checks of the two slots, password handling and the PAC4200 masters.
    /// </summary>
    public class PAC4200DeviceAction : PacDeviceAction
    {
        private const string DeviceTypeName = "PAC4200";

        /// <summary>
        /// The modules found in slot 1 and 2 by the last device validation.
        /// </summary>
        protected internal Dictionary<int, SlotInfo> SlotInfos { get; set; }

        public PAC4200DeviceAction(Device device, string text)
            : base(device, text)
        {
        }

        public PAC4200DeviceAction(string dummyText)
            : base(dummyText)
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

            var question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties, null);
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
                IMData im0Data = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("Slot" + slot + "_IM0Data"));
                ModuleTypeEnum moduleType = im0Data.Equals(IMData.NullData) ? ModuleTypeEnum.None : GetPluggedModule(im0Data);
                slotInfos.Add(slot, new SlotInfo(moduleType, im0Data));
            }
            return slotInfos;
        }

        /// <summary>
        /// Reads the modules in the slots again; slotNumber is the first slot whose module differs
        /// from the project, -1 when all match. False when the device could not be read.
        /// </summary>
        protected bool CheckProfinetSlotModulesValidation(out int slotNumber)
        {
            slotNumber = -1;
            Dictionary<int, SlotInfo> slotInfos = GetSlotOccupancy();
            if (Status.IsCritical)
            {
                return false;
            }
            foreach (KeyValuePair<int, SlotInfo> slotInfo in slotInfos)
            {
                var pluggedModule = Device.ParameterSetProperties.Get<IProperty>("Slot" + slotInfo.Key + "_PluggedModule");
                if (pluggedModule != null && pluggedModule.Value.ToInt() != (int)slotInfo.Value.ModuleType)
                {
                    slotNumber = slotInfo.Key;
                    break;
                }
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
        /// Writes old and new password with protection switched on.
        /// </summary>
        protected bool ChangePassword(ushort oldPassword, ushort newPassword)
        {
            return SendToDevice(new Address(PASSWORD_VALIDATION_ADDRESS), new ActionCommand(new ushort[] { 0, oldPassword, 0, newPassword, 0, 1 }));
        }

        /// <summary>
        /// Switches the protection on with the device's password; PasswordProtected is set only
        /// when the send succeeds.
        /// </summary>
        protected bool EnableAccessProtection()
        {
            return SetAccessProtection(1);
        }

        /// <summary>
        /// Switches the protection off with the device's password; PasswordProtected is cleared
        /// only when the send succeeds.
        /// </summary>
        protected bool DisableAccessProtection()
        {
            return SetAccessProtection(0);
        }

        private bool SetAccessProtection(ushort protection)
        {
            ushort password = string.IsNullOrEmpty(Device.Password) ? (ushort)0 : Convert.ToUInt16(Device.Password);
            if (SendToDevice(new Address(PASSWORD_VALIDATION_ADDRESS), new ActionCommand(new ushort[] { 0, password, 0, password, 0, protection })))
            {
                PasswordProtected = protection != 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Switches the protection on again after an update when it was on before; a failure is
        /// only logged.
        /// </summary>
        protected void ReEnableAccessProtectionWithLog(bool passwordProtectedBefore, string errorMsg)
        {
            if (passwordProtectedBefore)
            {
                //Sleep time to make sure the device has finished the previous command
                Thread.Sleep(1000);
                if (!EnableAccessProtection())
                {
                    errorMsg += PMC.Properties.Resource.ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGE;
                }
            }

            if (logger.IsErrorEnabled && !string.IsNullOrEmpty(errorMsg))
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
