using Siemens.Automation.PMC.Business.Devices.PAC3120.Modbus;
using Siemens.Automation.PMC.Business.Devices.PAC2200;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120
{
    /// <summary>
    /// Shared base for PAC3120 actions (also the standard action of a PAC3120): device identity and
    /// firmware checks, password and write protection handling and the PAC3120 Modbus masters. A
    /// PAC2200 action, so that access protection offers what the password protects (display, Modbus).
    /// </summary>
    public class PAC3120DeviceAction : PAC2200DeviceAction
    {
        public PAC3120DeviceAction(Device device, string text)
            : base(device, text)
        {
        }

        public override bool DeviceValidation()
        {
            return PacDeviceValidation("PAC3120", false);
        }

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
        /// Writes old and new password with the protection bits the device has now.
        /// </summary>
        protected bool ChangePassword(ushort oldPassword, ushort newPassword)
        {
            return SendPasswordCommand(oldPassword, newPassword, (ushort)((DisplayProtected ? 1 : 0) + (ModbusProtected ? 2 : 0)));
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
