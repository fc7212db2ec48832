using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.PAC2200;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220
{
    /// <summary>
    /// Shared base for PAC3220 actions (also the standard action of a PAC3220): device identity,
    /// firmware and module checks of the two slots, password and protection handling and the
    /// Modbus masters (the PAC3220 speaks the PAC4200 password protocol). A PAC2200 action, so that
    /// access protection offers what the password protects (display, Modbus).
    /// </summary>
    public class PAC3220DeviceAction : PAC2200DeviceAction
    {
        public PAC3220DeviceAction(Device device, string text)
            : base(device, text)
        {
        }

        public override bool DeviceValidation()
        {
            return PacDeviceValidation("PAC3220", true);
        }

        /// <summary>
        /// Slot 1 and 2 with the module each one holds.
        /// </summary>
        protected internal override Dictionary<int, SlotInfo> GetSlotOccupancy()
        {
            return GetSlotOccupancy(2, "ModuleInfo");
        }

        /// <summary>
        /// The second word of the password protection register holds the protection bits: 1 display,
        /// 2 Modbus.
        /// </summary>
        public override bool CheckPasswordRequirement()
        {
            return ReadPasswordRequirement(this is IFirmwareFilePath, ushort.MaxValue);
        }

        public override PasswordValidationResult PasswordValidation(string enteredPassword, int count = 0, int sum = 0)
        {
            return SendPassword(enteredPassword);
        }

        protected override bool? IsDeviceWriteProtected(WriteProtectionScopes writeProtectionBit)
        {
            return IsHardwareWriteProtected();
        }

        /// <summary>
        /// Writes old password, new password and the current protection bits in one command.
        /// </summary>
        protected bool ChangePassword(ushort oldPassword, ushort newPassword)
        {
            return SendPasswordCommand(oldPassword, newPassword, (ushort)((DisplayProtected ? 1 : 0) + (ModbusProtected ? 2 : 0)));
        }

        /// <summary>
        /// Sends protection level 0 with the password; PasswordProtected is cleared only when the
        /// send succeeds.
        /// </summary>
        protected bool DisableAccessProtection()
        {
            return SetAccessProtection(0);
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
