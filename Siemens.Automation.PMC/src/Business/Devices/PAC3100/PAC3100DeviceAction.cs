/*
 * Base for PAC3100 device actions. It validates the connected device before an action runs,
 * detects whether the device answers as if it were in bootloader mode, handles the numeric
 * password login, and supplies PAC3100-specific Modbus masters. DeviceValidation sets
 * RunsInBootloaderMode, and CheckBootloaderMode and CheckPasswordRequirement later read that flag,
 * so both see false unless validation ran first. Firmware file selection stores the chosen path in
 * FilePath for LoadFirmwareFile, which subclasses override.
 */
using System;

using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3100
{
    public class PAC3100DeviceAction : PacDeviceAction, IFirmwareFileProvider, IFirmwareFilePath
    {
        protected const ushort UPDATE_INFO_ADDRESS = 62502;
        protected const ushort BL_FUNCTION_TEST_READING_ADDRESS = 65010;
        protected const ushort COMMAND_ADDRESS = 65311;
        protected const ushort REBOOT_COMMAND_VALUE = 4711;
        /// <summary>
        /// Set only in DeviceValidation, when the device delivers no IM0 data and a read of the
        /// L1-N voltage register does not finish.
        /// </summary>
        protected Boolean RunsInBootloaderMode;

        public PAC3100DeviceAction(Device device, string text) : base(device,text)
        {
        }
        public string FilePath { get;set; }
        /// <summary>
        /// Restricts the file dialog to *.bin. On cancel, FilePath keeps its previous value and the
        /// method returns false.
        /// </summary>
        public Boolean SelectUpdateFile(string filterType, string selectedPath)
        {

            string path= string.Empty;
            var result = SelectUpdateFile(filterType, selectedPath, out path,"bin", " (*.bin) | *.bin");
            if (result == false)
            {
                return false;
            }
            FilePath = path;
            return true;
            
        }
        /// <summary>
        /// FilePath is overwritten even with the empty default. The base LoadFirmwareFile accepts
        /// any path by returning true.
        /// </summary>
        public Boolean FileCheck(string path = "")
        {
            FilePath = path;
            return LoadFirmwareFile();
        }
        public PacDeviceAction Action { set { } }
        protected virtual Boolean LoadFirmwareFile(){
            return true;
        }

        public override bool DeviceValidation() 
        {
            IMData im;
            // A device-type mismatch ends validation at once. im is then used below for the order
            // and serial number check.
            if (!CheckDeviceType("PAC3100", out im))
                return false;
            IMData IM0data = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
            // Without IM0 data the device is probed with a measurement read. If that read does not
            // finish, the device counts as running in bootloader mode, yet validation still
            // returns true.
            if (IM0data.Equals(IMData.NullData) == true)
            {
                IModbusResponseWithData<UInt16[]> r = Master.ReadHoldingRegisters(Device.ParameterSetChannels.Get<IAddress>("V_LN/Inst/Value/L1N"));
                RunsInBootloaderMode = r.CallState != CallStateEnum.Finished;
            }
            else
            {
                DeviceValidationQuestion question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties, null);
                if (!CheckFirmwareAndVariant(question, IM0data)) { return false; }
                // A false from VerifyAction is treated as a user cancel, not as an error.
                if (!VerifyAction(im.OrderID, im.SerialNumber))
                {
                    Status.IsCancelled = true;
                    return false;
                }
                // Firmware or variant differences block the action only when the action disallows
                // them. The warning is shown on the UI thread.
                if (question.IsDifferent && DeviceValidationDifferenceIsAllowed == false)
                {
                    DoInMainThread(() =>
                    FeedbackHandler.Show(question.GetDifferentDenialText(), question.GetDifferences(),
                                PmcFeedbackBoxButton.OK,
                                PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK)
                    );

                    Status.IsCancelled = true;
                    return false;
                }
                // Defaults to true and is overwritten inside the main-thread callback. A declined
                // config update ends validation with false without setting IsCancelled.
                bool askForConfigUpdate = true;
                DoInMainThread(() =>
                {
                    askForConfigUpdate = AskForConfigUpdate(question, null, IM0data, -1);
                });
                if (askForConfigUpdate == false)
                    return false;
            }
            return true;
        }

        protected override bool CheckBootloaderMode()
        {
            // Fails only when bootloader mode was detected and the subclass has not allowed it.
            // The base IsAllowedForBootloaderMode returns false.
            if (RunsInBootloaderMode && IsAllowedForBootloaderMode() == false)
            {
                Status.SetError<BootloaderModePac3100Error>();
                return false;
            }
            return true;
        }

        public override bool IsInternalNetwork()
        {
            // Ethernet devices, and non-Ethernet devices without a gateway (GatewayParentId equals
            // a default ObjectId), return true. A device behind a gateway defers to the gateway
            // device's own standard action.
            if (this.Device.GetCommunicationType() != ComInterfaceEnum.Ethernet)
            {
                if (Device.Handle.GatewayParentId != new ObjectId())
                {
                    return Device.Handle.GetGatewayParent().GetBody<Device>().GetStandardDeviceAction().IsInternalNetwork();
                }
            }
            return true;
        }

        public override PasswordValidationResult PasswordValidation(string password, int count = 0, int sum = 0)
        {
            ushort pw;
            // The password must parse as a ushort (0..65535). For example, "1234" passes, while
            // "70000" or "abc" fail with PasswordRejectedError.
            if (!ushort.TryParse(password, out pw))
            {
                Status.SetError<PasswordRejectedError>();
                return PasswordValidationResult.Invalid;
            }
            // Writes the two-word command {0, password} starting at address 65295. If the write
            // fails, it is reported as a rejected password.
            if (!SendToDevice(new Address(65295), new ActionCommand(new ushort[] { 0, Convert.ToUInt16(password) })))
            {
                Status.SetError<PasswordRejectedError>();
                return PasswordValidationResult.Invalid;
            }
            else
                return PasswordValidationResult.Valid;

        }

        public override Boolean CheckPasswordRequirement()
        {
            // In bootloader mode the protection register is not read, and PasswordProtected keeps
            // its current value.
            if (RunsInBootloaderMode == true)
            {
                return true;
            }
            else
            {
                var commandResult = Master.ReadHoldingRegisters(Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection"));
                // An unfinished read returns false without setting an error here.
                if (commandResult.CallState != CallStateEnum.Finished)
                    return false;
                // Exactly two words are expected, and any nonzero second word means protected. For
                // example, {0,1} gives true and {0,0} gives false.
                if (commandResult.Result.Length != 2)
                {
                    Status.SetError<CorruptedDataReceivedError>();
                    return false;
                }
                else
                {
                    PasswordProtected = Convert.ToBoolean(commandResult.Result[1]);
                    return true;
                }
            }
        }
        /// <summary>
        /// Serial and TCP connections each get their PAC3100-specific Modbus master.
        /// </summary>
        protected override ICommunicationMaster CreateSerialMaster(byte modbusAddress, Protocols.Modbus.IModbusTransport transport)
        {
            return new Business.Devices.PAC3100.Modbus.Pac3100ModbusSerialMaster(modbusAddress, transport);
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, Protocols.Modbus.IModbusTransport transport)
        {
            return new Business.Devices.PAC3100.Modbus.Pac3100ModbusTcpMaster(modbusAddress, transport);
        }

        /// <summary>
        /// Subclasses that may run in bootloader mode override this to return true.
        /// </summary>
        protected virtual Boolean IsAllowedForBootloaderMode()
        {
            return false;
        }
    } 
}
