using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC3120.Modbus;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120
{
    /// <summary>
    /// Shared base for PAC3120 actions (also the standard action of a PAC3120): device identity and
    /// firmware checks, password and write protection handling and the PAC3120 Modbus masters.
    /// </summary>
    public class PAC3120DeviceAction : PacDeviceAction
    {
        public PAC3120DeviceAction(Device device, string text)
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
            if (!CheckDeviceType("PAC3120", out deviceIm0Data))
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

            if (question.IsDifferent && !DeviceValidationDifferenceIsAllowed)
            {
                DoInMainThread(() => FeedbackHandler.Show(question.GetDifferentDenialText(), question.GetDifferences(), PmcFeedbackBoxButton.OK,
                                                          PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK));
                Status.IsCancelled = true;
                return false;
            }

            bool askForConfigUpdate = true;
            DoInMainThread(() => askForConfigUpdate = AskForConfigUpdate(question, null, deviceIm0Data));
            return askForConfigUpdate;
        }

        /// <summary>
        /// The second word of the password protection register holds the protection bits. The
        /// value is kept in the property, where the firmware update reads the level.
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
        /// Writes old and new password with the protection level the device has now.
        /// </summary>
        protected bool ChangePassword(ushort oldPassword, ushort newPassword)
        {
            var level = (ushort)TransportValueConverter.TransportValueToInt32(Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection").TransportValue);
            return SendToDevice(new Address(PASSWORD_VALIDATION_ADDRESS), new ActionCommand(new ushort[] { 0, oldPassword, 0, newPassword, 0, level }));
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            return new Pac3120ModbusTcpMaster(modbusAddress, transport);
        }

        protected override ICommunicationMaster CreateSerialMaster(byte modbusAddress, IModbusTransport transport)
        {
            return new Pac3120ModbusSerialMaster(modbusAddress, transport);
        }

        protected override ModbusRequestProcessor CreateModbusRequestProcessor(ICommunicationMaster master)
        {
            return new PAC4200ModbusRequestProcessor(master);
        }
    }
}
