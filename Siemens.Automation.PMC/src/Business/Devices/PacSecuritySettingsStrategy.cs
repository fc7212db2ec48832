/*
 * Writes a PAC device's security settings from its parameter set to the physical device within one
 * DeviceAction: communication password protection, subnet firewall, hardware write protection and
 * the TCP or RS485 connection settings. Confirmation must run before Execute. It reads the live
 * state from the device through shadow properties and fills the private flags that Execute uses to
 * choose the order of its commands. The device type decides which settings apply: PAC3120 skips
 * the firewall and connection settings, and PAC3220 and PAC3120 never read write protection. When
 * protection changes on other models, a waiting dialog polls the device status until the change
 * shows up or the user cancels, and cancelling restores the earlier protection.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC3120;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Business.Devices.PAC3220;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using System;
using System.Text;
using System.Windows.Forms;

using Resource = Siemens.Automation.PMC.Properties.Resource;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Business.Devices.PAC2200;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class PacSecuritySettingsStrategy
    {
        #region Properties

        /// <summary>
        /// Every device read, write and status change in this class goes through this action and
        /// its Device.
        /// </summary>
        public PacSecuritySettingsStrategy(DeviceAction deviceAction)
        {
            DeviceAction = deviceAction;
        }

        /// <summary>
        /// The numeric values matter: desired states are cast directly from stored property
        /// integers, and SetHardwareWriteProtection sends WriteProtectionCommand as its ushort
        /// value, so TurnOff must stay 0 and TurnIn 1.
        /// </summary>
        private enum ProtectionCommandType
        {
            TurnOff = 0,
            TurnIn = 1
        };

        private DeviceAction DeviceAction { get; set; }

        /// <summary>
        /// The three ...Command properties hold the target state taken from the parameter set,
        /// while the ...IsEnabledOnDevice properties hold the state read from the device.
        /// </summary>
        private ProtectionCommandType WriteProtectionCommand { get; set; }

        private ProtectionCommandType CommunicationPwdProtectionCommand { get; set; }

        private ProtectionCommandType SubnetProtectionCommand { get; set; }

        /// <summary>
        /// These device flags are only set by CheckProtectionsOnDevice and stay false for settings
        /// that the device type never reads.
        /// </summary>
        private bool WriteProtectionIsEnabledOnDevice { get; set; }

        private bool CommunicationPwdProtectionIsEnabledOnDevice { get; set; }

        private bool SubnetProtectionIsEnabledOnDevice { get; set; }

        /// <summary>
        /// This is true only when the runtime is running and the DHCP or port setting differs from
        /// the device; Confirmation then refuses to continue.
        /// </summary>
        private bool ChangeOfTcpSettingsIsDisabled { get; set; }

        private bool TcpSettingsChanged { get; set; }

        /// <summary>
        /// This is true when the target differs from the device. For example, if protection is
        /// enabled on the device and the command is TurnOff, it is true; if both say on, it is
        /// false.
        /// </summary>
        private bool CommunicationPwdProtectionToChange
        {
            get
            {
                return (CommunicationPwdProtectionIsEnabledOnDevice && CommunicationPwdProtectionCommand == ProtectionCommandType.TurnOff)
                    || (!CommunicationPwdProtectionIsEnabledOnDevice && CommunicationPwdProtectionCommand == ProtectionCommandType.TurnIn);
            }
        }

        private bool WriteProtectionToChange
        {
            get
            {
                return (WriteProtectionIsEnabledOnDevice && WriteProtectionCommand == ProtectionCommandType.TurnOff)
                    || (!WriteProtectionIsEnabledOnDevice && WriteProtectionCommand == ProtectionCommandType.TurnIn);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns false and marks the action cancelled on every refusal path. The TCP check comes
        /// first so that no protection values are read when the change is blocked anyway.
        /// </summary>
        public bool Confirmation()
        {
            // PAC3120 skips the TCP comparison, so for it both TCP flags stay false and the block
            // below cannot trigger.
            if (!(DeviceAction.Device is PAC3120Device))
            {
                CheckTcpSettingsChange();
            }

            if (ChangeOfTcpSettingsIsDisabled)
            {
                FeedbackHandler.Show(Resource.ErrorMsgNoOtherCommunicationAllowedModTcp_CAT_MESSAGE, string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);
                DeviceAction.Status.IsCancelled = true;
                return false;
            }
            CheckProtectionsOnDevice();

            // Active write protection on a PAC4200 makes the device reject writes, so the whole
            // action stops before anything is sent.
            if (DeviceAction.Device is PAC4200Device && WriteProtectionIsEnabledOnDevice)
            {
                FeedbackHandler.Show(Resource.ErrorMsgFirmwareWriteProtectionEnabled + Environment.NewLine + Resource.ErrorMsgWriteRejected_CAT_MESSAGE, string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);
                DeviceAction.Status.IsCancelled = true;
                return false;
            }

            // Only switching the firewall from off to on asks OK/Cancel; this path returns the
            // dialog result and bypasses the standard confirmation.
            if (SubnetProtectionCommand == ProtectionCommandType.TurnIn && !SubnetProtectionIsEnabledOnDevice)
            {
                bool cancel = FeedbackHandler.Show(Resource.SubnetFirewallWarningDialog_CAT_MESSAGE, string.Empty, PmcFeedbackBoxButton.OKCancel, PmcFeedbackBoxIcon.Warning) == DialogResult.Cancel;

                if (cancel) { DeviceAction.Status.IsCancelled = true; }

                return !cancel;
            }

            return DeviceAction.StandardConfirmation();
        }

        public void Execute()
        {
            // Asking to enable write protection while it is already on sets an error and sends
            // nothing.
            if (WriteProtectionIsEnabledOnDevice && WriteProtectionCommand == ProtectionCommandType.TurnIn)
            {
                DeviceAction.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                return;
            }

            // When write protection is on and has to go off, it is removed first, before the
            // password, firewall and connection writes that it would otherwise block.
            if (WriteProtectionHasToBeTurnedOffAtFirst())
            {
                if (WriteProtectionToChange && !SetHardwareWriteProtection()) { return; }
                if (!SetPasswordProtection()) { return; }
                // After the protection changes, the user's confirmation on the device is awaited
                // before the network writes follow.
                if ((CommunicationPwdProtectionToChange || WriteProtectionToChange) && !WaitForUserInteraction()) { return; }
                if (!(DeviceAction.Device is PAC3120Device))
                {
                    if (!SetSubnetFirewall()) { return; }
                    // The result of the connection change is not checked because it is the last
                    // step on this path.
                    SetTcpSetting();
                }
            }
            else
            {
                // On this path the network settings go first and the protections last. For
                // example, when write protection is being turned on, the firewall and TCP writes
                // are still accepted.
                if (!(DeviceAction.Device is PAC3120Device))
                {
                    if (!SetSubnetFirewall()) { return; }
                    if (!SetTcpSetting()) { return; }
                }

                if (WriteProtectionToChange && !SetHardwareWriteProtection()) { return; }
                if (!SetPasswordProtection()) { return; }
                // Here the dialog result is not needed because nothing follows it.
                if (CommunicationPwdProtectionToChange || WriteProtectionToChange) { WaitForUserInteraction(); return; }
            }
        }

        /// <summary>
        /// Each block reads the live value into a shadow copy of a property, so the parameter set's
        /// own value stays the target. The device value becomes an ...IsEnabledOnDevice flag, and
        /// the stored value becomes the matching command.
        /// </summary>
        private void CheckProtectionsOnDevice()
        {
            #region communication password protection

            IDeviceProperty property = (IDeviceProperty)DeviceAction.Device.ParameterSetProperties.Get("PasswordProtection").GetShadow();
            ushort[] transportValue;
            DeviceAction.ReceiveFromDevice(property, out transportValue);

            property.TransportValue = transportValue;
            // Both the device value and the stored value pass through ProtectionValue with the
            // device, so the password level is judged the same way on both sides.
            CommunicationPwdProtectionIsEnabledOnDevice = ProtectionValue.IsCommunicationProtectionEnabled(DeviceAction.Device, property.Value.ToInt());

            int passwordProtection = DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection").TransportValue.TransportValueToInt32();
            CommunicationPwdProtectionCommand = ProtectionValue.IsCommunicationProtectionEnabled(DeviceAction.Device, passwordProtection) ? ProtectionCommandType.TurnIn : ProtectionCommandType.TurnOff;

            #endregion communication password protection

            #region subnet firewall setting

            if (!(DeviceAction.Device is PAC3120Device))
            {
                property = (IDeviceProperty)DeviceAction.Device.ParameterSetProperties.Get("SubnetFirewallProtection").GetShadow();
                DeviceAction.ReceiveFromDevice(property, out transportValue);

                property.TransportValue = transportValue;
                // The firewall counts as on only when the device reports exactly 1.
                SubnetProtectionIsEnabledOnDevice = property.Value.ToInt() == 1;
                // The stored integer is cast to the enum without a check, so it relies on the
                // parameter set holding 0 or 1.
                SubnetProtectionCommand = (ProtectionCommandType)DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("SubnetFirewallProtection").TransportValue.TransportValueToInt32();
            }

            #endregion subnet firewall setting

            #region hardware write protection

            if (DeviceAction.Device is PAC4200Device)
            {
                // A PAC4200 reports write protection as a bit in the global status word instead of
                // a property.
                ICompoundElement gds7 = DeviceAction.Device.ParameterSetChannels.Get<ICompoundElement>("Global_Device_Status/GDS_Bit6_");
                DeviceAction.ReceiveFromDevice(gds7.Compound, out transportValue);

                WriteProtectionIsEnabledOnDevice = (gds7.GetBitCrumbValue(TransportValueConverter.TransportValueToUInt32(transportValue)) == 1);
                // The target copies the device state, so for a PAC4200 WriteProtectionToChange is
                // always false and write protection is never switched.
                WriteProtectionCommand = WriteProtectionIsEnabledOnDevice ? ProtectionCommandType.TurnIn : ProtectionCommandType.TurnOff;
            }
            else if (!(DeviceAction.Device is PAC3220Device || DeviceAction.Device is PAC3120Device))
            {
                // The property name is used as spelled in the parameter set. The stored integer
                // becomes the target, and any nonzero device value counts as enabled.
                WriteProtectionCommand = (ProtectionCommandType)DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("HarwareWriteProtection").TransportValue.TransportValueToInt32();

                property = (IDeviceProperty)DeviceAction.Device.ParameterSetProperties.Get("HarwareWriteProtection").GetShadow();
                DeviceAction.ReceiveFromDevice(property, out transportValue);

                property.TransportValue = transportValue;
                WriteProtectionIsEnabledOnDevice = property.Value.ToInt() > 0;
            }

            #endregion hardware write protection
        }

        /// <summary>
        /// Compares the stored DHCP and Port values with the device's live values. For example, if
        /// the stored port is 10 and the device reports 11, socketChanged is true.
        /// </summary>
        private void CheckTcpSettingsChange()
        {
            IDeviceProperty property = (IDeviceProperty)DeviceAction.Device.ParameterSetProperties.Get("DHCP").GetShadow();
            ushort[] transportValue;
            DeviceAction.ReceiveFromDevice(property, out transportValue);

            property.TransportValue = transportValue;
            bool dhcpChanged = (DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("DHCP").TransportValue.TransportValueToInt32() != property.Value.ToInt());

            property = (IDeviceProperty)DeviceAction.Device.ParameterSetProperties.Get("Port").GetShadow();
            DeviceAction.ReceiveFromDevice(property, out transportValue);

            property.TransportValue = transportValue;
            bool socketChanged = (DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("Port").TransportValue.TransportValueToInt32() != property.Value.ToInt());

            TcpSettingsChanged = dhcpChanged || socketChanged;
            // The change is only disabled while the runtime is running; otherwise
            // TcpSettingsChanged just tells SetTcpSetting to act.
            ChangeOfTcpSettingsIsDisabled = Runtime.Runtime.Running && TcpSettingsChanged;
        }

        private bool WriteProtectionHasToBeTurnedOffAtFirst()
        {
            return WriteProtectionIsEnabledOnDevice && (WriteProtectionCommand == ProtectionCommandType.TurnOff);
        }

        /// <summary>
        /// Returns true without doing anything when neither DHCP nor the port changed. Otherwise it
        /// closes the link, runs ChangeConnection with a property set built from the handle's
        /// values, then restarts communication. The result is CmdDeviceActionSucceed after the last
        /// device command.
        /// </summary>
        private bool SetTcpSetting()
        {
            if (!TcpSettingsChanged) { return true; }

            #region change connection

            DeviceAction.CloseCommunication();

            PropertyGridProperties communicationProperties = new PropertyGridProperties("TcpIpSettings");
            // A PAC2200 connected over RS485 gets baud rate, bit format and Modbus address instead
            // of IP, DHCP and port. Each property is created from the handle's current value and
            // then given the parameter set's value through SetValue.
            if (DeviceAction.Device is PAC2200Device && DeviceAction.Device.Handle.Communication.IsRs485)
            {
                PropertyGridProperty __RS485_BaudRate = new PropertyGridProperty("__RS485_BaudRate", DeviceAction.Device.Handle.Communication.Rs485.BaudRate, null, -1, null, 0f, 0f);
                __RS485_BaudRate.SetValue(DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("RS485_BaudRate").Value.ToDisplayString());
                communicationProperties.Add(__RS485_BaudRate);

                PropertyGridProperty __RS485_BitSettings = new PropertyGridProperty("__RS485_BitSettings", DeviceAction.Device.Handle.Communication.Rs485.Format, null, -1, null, 0f, 0f);
                __RS485_BitSettings.SetValue(DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("RS485_BitSettings").Value.ToDisplayString());
                communicationProperties.Add(__RS485_BitSettings);

                PropertyGridProperty __RS485_Address = new PropertyGridProperty("__RS485_Address", DeviceAction.Device.Handle.Communication.ModbusAddress, null, -1, null, 0f, 0f);
                __RS485_Address.SetValue(DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("RS485_Address").Value.ToDisplayString());
                communicationProperties.Add(__RS485_Address);
            }
            else
            {
                string ipAddress = DeviceAction.Device.Handle.Communication.Tcp.HostAddress.ToDisplayString();
                communicationProperties.Add(new PropertyGridProperty("__IPAddress", ipAddress, null, -1, null, 0f, 0f));

                PropertyGridProperty __DHCP = new PropertyGridProperty("__DHCP", DeviceAction.Device.Handle.Communication.Tcp.Dhcp, null, -1, null, 0f, 0f);
                __DHCP.SetValue(DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("DHCP").Value.ToDisplayString());
                communicationProperties.Add(__DHCP);

                PropertyGridProperty __Port = new PropertyGridProperty("__Port", DeviceAction.Device.Handle.Communication.Tcp.Port, null, -1, null, 0f, 0f);
                __Port.SetValue(DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("Port").Value.ToDisplayString());
                communicationProperties.Add(__Port);

                // The parameter set's IPAddress is overwritten with the address the handle is
                // using now.
                DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("IPAddress").SetValue(ipAddress);
            }
            // The closure hands the prepared properties to the command, and its confirmation is
            // off because Confirmation already covered the action.
            DeviceAction.Device.CmdDeviceAction((Business.Properties.Command)DeviceAction.Device.GetParameterSet().DictionaryCommands["ChangeConnection"], command =>
            {
                command.DisableConfirmation = true;
                ((IChangeConnectionWithCommand)command).ConnectionProperties = () => { return communicationProperties; };
            });
            DeviceAction.CloseCommunication();

            #endregion change connection
            // Communication restarts silently after the reconnect, without a progress bar or
            // another confirmation.
            DeviceAction.DisableProgressBar = true;
            DeviceAction.DisableConfirmation = true;
            DeviceAction.StartCommunication();

            return DeviceAction.Device.CmdDeviceActionSucceed;
        }

        private bool SetPasswordProtection()
        {
            // The stored level is sent even when it equals the device level, because every path
            // that gets this far calls this method.
            ushort protectionLevel = (ushort)DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection").TransportValue.TransportValueToInt32();

            DeviceAction.Device.CmdDeviceAction((Business.Properties.Command)DeviceAction.Device.GetParameterSet().DictionaryCommands["EnableDisable"], x =>
            {
                x.DisableProgressBar = true;
                x.CheckPassword = true;
                x.PasswordProtected = true;

                // The command is assumed to implement IProtectionCommand; the cast throws
                // InvalidCastException otherwise.
                IProtectionCommand protectionCommand = (IProtectionCommand)x;
                protectionCommand.Silent = true;
                protectionCommand.SetProtection = protectionLevel;
            });
            return DeviceAction.Device.CmdDeviceActionSucceed;
        }

        private bool SetHardwareWriteProtection()
        {
            DeviceAction.Device.CmdDeviceAction((Business.Properties.Command)DeviceAction.Device.GetParameterSet().DictionaryCommands["SetWriteProtection"], x =>
            {
                x.DisableProgressBar = true;

                IProtectionCommand protectionCommand = (IProtectionCommand)x;
                protectionCommand.Silent = true;
                // The enum is sent as its raw value: 0 for TurnOff and 1 for TurnIn.
                protectionCommand.SetProtection = (ushort)WriteProtectionCommand;
            });
            return DeviceAction.Device.CmdDeviceActionSucceed;
        }

        private bool SetSubnetFirewall()
        {
            // The stored firewall value is sent as is, whether or not it differs from the device.
            ushort protection = (ushort)DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("SubnetFirewallProtection").TransportValue.TransportValueToInt32();

            DeviceAction.Device.CmdDeviceAction((Business.Properties.Command)DeviceAction.Device.GetParameterSet().DictionaryCommands["SubnetFirewall"], x =>
            {
                IProtectionCommand protectionCommand = (IProtectionCommand)x;
                protectionCommand.Silent = true;
                protectionCommand.SetProtection = protection;
            });

            return DeviceAction.Device.CmdDeviceActionSucceed;
        }

        /// <summary>
        /// For PAC4200, PAC3220 and PAC3120 this returns true at once without a dialog. For other
        /// models it builds success and failure texts for the target states and shows a waiting
        /// dialog. The dialog polls CheckProtection until a deadline 15 minutes ahead.
        /// </summary>
        private bool WaitForUserInteraction()
        {
            if (DeviceAction.Device is PAC4200Device || DeviceAction.Device is PAC3220Device || DeviceAction.Device is PAC3120Device)
            {
                return true;
            }

            StringBuilder success = new StringBuilder();
            StringBuilder failed = new StringBuilder();

            success.AppendLine((CommunicationPwdProtectionCommand == ProtectionCommandType.TurnIn) ? Resource.PasswordProtectionModbusSuccessfullyActivated : Resource.PasswordProtectionModbusSuccessfullyDeactivated);
            failed.AppendLine((CommunicationPwdProtectionCommand == ProtectionCommandType.TurnIn) ? Resource.PasswordProtectionModbusFailedActivated : Resource.PasswordProtectionModbusFailedDeactivated);
          
            success.AppendLine((WriteProtectionCommand == ProtectionCommandType.TurnIn) ? Resource.PasswordProtectionHardwareSuccessfullyActivated : Resource.PasswordProtectionHardwareSuccessfullyDeactivated);
            failed.AppendLine((WriteProtectionCommand == ProtectionCommandType.TurnIn) ? Resource.PasswordProtectionHardwareFailedActivated : Resource.PasswordProtectionHardwareFailedDeactivated);

            DialogResult result = DialogResult.OK;
            // The dialog is created and shown on the main thread, and its result is passed out
            // through the captured variable.
            DeviceAction.DoInMainThread(() =>
            {
                WaitingDialog waitingDialog = new WaitingDialog(TypeId.FromType(DeviceAction.Device.GetType()), CheckProtection, DateTime.Now + new TimeSpan(0, 15, 0));
                waitingDialog.Init(DeviceAction.Text, Resource.PasswordProtectionDefaultMain_CAT_MESSAGE, success.ToString(), failed.ToString());
                waitingDialog.InitImage(DeviceAction.Device.ParameterSet.Name);
                result = waitingDialog.ShowDialog();
            });
            // On Cancel the previous protection state is written back to the device, and false
            // stops the rest of Execute.
            if (result == DialogResult.Cancel)
                CancelChangeProtection();
            return !(result == DialogResult.Cancel);
        }

        /// <summary>
        /// Returns Failed on any read problem, Running while the local status bit is 1, and
        /// otherwise compares both protection bits with the targets. For example, a TurnIn write
        /// target with bit 1 and a TurnOff password target with bit 0 gives Finished; any mismatch
        /// gives Failed.
        /// </summary>
        private WaitingDialogResult CheckProtection()
        {
            ICompoundElement running = DeviceAction.Device.ParameterSetChannels.Get<ICompoundElement>("Local_Device_Status/LDS_Bit7_");
            ICompoundElement gds6 = DeviceAction.Device.ParameterSetChannels.Get<ICompoundElement>("Global_Device_Status/GDS_Bit6_");
            ICompoundElement gds7 = DeviceAction.Device.ParameterSetChannels.Get<ICompoundElement>("Global_Device_Status/GDS_Bit7_");
            ushort[] transportValue = null;

            DeviceAction.ReceiveFromDevice(running.Compound, out transportValue);
            // A problematic status or a missing value ends this poll as Failed, without reading
            // the protection bits.
            if (DeviceAction.Status.IsProblematic || transportValue == null) { return WaitingDialogResult.Failed; }

            uint compundValue = TransportValueConverter.TransportValueToUInt32(transportValue);
            if (running.GetBitCrumbValue(compundValue) == 1) { return WaitingDialogResult.Running; }

            // The protection bits are in the global status word, read on its own.
            DeviceAction.ReceiveFromDevice(gds6.Compound, out transportValue);
            if (DeviceAction.Status.IsProblematic || transportValue == null) { return WaitingDialogResult.Failed; }
            compundValue = TransportValueConverter.TransportValueToUInt32(transportValue);

            bool hardware_protection = (gds6.GetBitCrumbValue(compundValue) == 1);
            bool communication_protection = (gds7.GetBitCrumbValue(compundValue) == 1);
            if (WriteProtectionCommand == ProtectionCommandType.TurnIn && hardware_protection || WriteProtectionCommand == ProtectionCommandType.TurnOff && !hardware_protection)
                if (CommunicationPwdProtectionCommand == ProtectionCommandType.TurnIn && communication_protection || CommunicationPwdProtectionCommand == ProtectionCommandType.TurnOff && !communication_protection)
                    return WaitingDialogResult.Finished;
            return WaitingDialogResult.Failed;
        }

        private void CancelChangeProtection()
        {
            // This is the write-protection state read before the change, 1 or 0, which the first
            // command sends back to the device.
            int hardware_protection = WriteProtectionIsEnabledOnDevice ? 1 : 0;

            // If restoring write protection fails, the password protection is left untouched.
            if (!DeviceAction.SendToDevice(new Address(0xFF0B), new ActionCommand(0, (ushort)hardware_protection)))
                return;

            IDeviceProperty property = (IDeviceProperty)DeviceAction.Device.ParameterSetProperties.Get("PasswordProtection").GetShadow();
            ushort[] transportValue;
            DeviceAction.ReceiveFromDevice(property, out transportValue);

            property.TransportValue = transportValue;
            // An empty or null password sends 0; Convert.ToUInt16 throws FormatException for
            // non-numeric text and OverflowException above 65535.
            ushort communication_password = (string.IsNullOrEmpty(DeviceAction.Device.Password) ? (ushort)0 : Convert.ToUInt16(DeviceAction.Device.Password));

            // The device's current password-protection value, just read into the shadow property,
            // is sent together with the password.
            DeviceAction.SendToDevice(new Address(0xFF0F), new ActionCommand(0, communication_password, 0, communication_password, 0, property.Value.ToUShort()));
        }

        #endregion Methods
    }
}
