using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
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
        public PAC4200DeviceAction(Device device, string text)
            : base(device, text)
        {
        }

        public PAC4200DeviceAction(string dummyText)
            : base(dummyText)
        {
        }

        public override bool DeviceValidation()
        {
            return PacDeviceValidation("PAC4200", true);
        }

        /// <summary>
        /// Slot 1 and 2 with the module each one holds.
        /// </summary>
        protected internal override Dictionary<int, SlotInfo> GetSlotOccupancy()
        {
            return GetSlotOccupancy(2, "ModuleInfo");
        }

        /// <summary>
        /// The second word of the password protection register tells whether a password is set.
        /// </summary>
        public override bool CheckPasswordRequirement()
        {
            return ReadPasswordRequirement(false, ushort.MaxValue);
        }

        public override PasswordValidationResult PasswordValidation(string enteredPassword, int count = 0, int sum = 0)
        {
            return SendPassword(enteredPassword);
        }

        /// <summary>
        /// Writes old and new password with protection switched on.
        /// </summary>
        protected bool ChangePassword(ushort oldPassword, ushort newPassword)
        {
            return SendPasswordCommand(oldPassword, newPassword, 1);
        }

        /// <summary>
        /// Switches the protection on with the device's password.
        /// </summary>
        protected bool EnableAccessProtection()
        {
            return SetAccessProtection(1);
        }

        /// <summary>
        /// Switches the protection off with the device's password.
        /// </summary>
        protected bool DisableAccessProtection()
        {
            return SetAccessProtection(0);
        }

        /// <summary>
        /// Switches the protection on again after an update when it was on before; a failure is
        /// only logged.
        /// </summary>
        protected void ReEnableAccessProtectionWithLog(bool passwordProtectedBefore, string errorMsg)
        {
            ReEnableAccessProtectionWithLog(passwordProtectedBefore, 1, errorMsg);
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
