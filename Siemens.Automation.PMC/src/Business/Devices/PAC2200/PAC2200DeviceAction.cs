using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200
{
    /// <summary>
    /// Shared base for PAC2200 actions (also the standard action of a PAC2200): device identity and
    /// firmware checks, the extended password protection (display and Modbus separately) and the
    /// Modbus masters, as on the PAC3200T.
    /// </summary>
    public class PAC2200DeviceAction : PacDeviceAction, IIExtendedPasswordProtection
    {
        public string Password
        {
            get { return Device.Password; }
        }

        public PAC2200DeviceAction(Device device, string text)
            : base(device, text)
        {
            // connect new device / domain setup step
            CommunicationSetupSteps += 4;
        }

        /// <summary>
        /// Both the PAC2200 and the PAC2200CLP count as this device. Returns false to stop the
        /// action, setting IsCancelled where the user or a disallowed difference stops it.
        /// </summary>
        public override bool DeviceValidation()
        {
            string deviceType;
            IMData deviceIm0Data;
            var state = GetDeviceType(out deviceType, out deviceIm0Data);
            if (state != CallStateEnum.Finished)
            {
                Status.SetFromCallStateEnum(state);
                return false;
            }
            if (deviceType != "PAC2200" && deviceType != "PAC2200CLP")
            {
                Status.SetError<DeviceChangedError>();
                return false;
            }

            return PacDeviceValidation(deviceIm0Data, false);
        }

        /// <summary>
        /// The second word of the password protection register holds the protection bits: 1 display,
        /// 2 Modbus. A firmware update keeps the value in the property, where it reads the level; other
        /// actions leave the project's value, the wanted level that Download security settings sends.
        /// </summary>
        public override bool CheckPasswordRequirement()
        {
            return ReadPasswordRequirement(this is IFirmwareFilePath, ushort.MaxValue);
        }

        /// <summary>
        /// Only exactly four digits are accepted. The password penalty downcount of the device is
        /// waited for before the password is sent.
        /// </summary>
        public override PasswordValidationResult PasswordValidation(string enteredPassword, int count = 0, int sum = 0)
        {
            // The error is set in advance and cleared only on a successful write.
            Status.SetError<PasswordRejectedError>();

            int passwordValue;
            if (enteredPassword.IsNullOrEmpty() || enteredPassword.Length != 4 || !Int32.TryParse(enteredPassword, out passwordValue) || passwordValue < 0)
            {
                return PasswordValidationResult.Invalid;
            }

            switch (new PasswordPenaltyHandler(65289, this).WaitForPasswordDowncountReady(count, sum))
            {
                case PasswordPenaltyHandler.PasswordDowncountResult.Cancelled:
                    return PasswordValidationResult.Cancelled;
                case PasswordPenaltyHandler.PasswordDowncountResult.CommunicationError:
                    return PasswordValidationResult.CommunicationError;
            }

            var sendBuffer = new ushort[] { 0, Convert.ToUInt16(enteredPassword) };
            IModbusResponse response = (Master as IPAC4200CustomMaster).WriteMultipleRegistersWithPassword(PASSWORD_VALIDATION_ADDRESS, sendBuffer, sendBuffer[1]);
            if (response.CallState == CallStateEnum.Finished)
            {
                ((PAC4200ModbusRequestProcessor)ModbusRequestProcessor).CurrentPassword = sendBuffer[1];
                Status.Reset();
                return PasswordValidationResult.Valid;
            }
            if (response.CallState == CallStateEnum.ModbusException && response.ExceptionCode == ModbusExceptionEnum.DeviceIsWriteProtected)
            {
                Status.SetError<FirmwareWriteProtectionError>();
            }
            return PasswordValidationResult.Invalid;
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
