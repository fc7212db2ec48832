/*
 * Switches the device's display and Modbus password protection, with or without user interaction.
 * In normal mode, Prepare reads the PasswordProtection registers, Confirmation goes through
 * PasswordProtectionHandler, and Execute builds the protection bits from the handler's flags. In
 * Silent mode, confirmation, the password check and the read are skipped, and the caller-supplied
 * SetProtection word is written. Both paths send the same six-word command as the password change,
 * with the current password in both password fields.
 */
using System;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    [UsedImplicitly]
    public class EnableDisable : PAC3220DeviceAction, IProtectionCommand
    {
        /// <summary>
        /// This action implements IProtectionCommand to be able to use CockpitEnableDisable with
        /// the PAC3220 cockpit. The PAC3220 provides settings for display, modbus and ethernet.
        /// The firmware supports only to enable or disable all settings at the same time. Different
        /// settings to ethernet and (display/modbus) are not allowed.
        /// </summary>
        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;
        /// <summary>
        /// When true, every user interaction and the protection read are bypassed.
        /// </summary>
        public bool Silent { get; set; }

        /// <summary>
        /// Protection word written as is in Silent mode; ignored otherwise.
        /// </summary>
        public UInt16 SetProtection { get; set; }

        public EnableDisable(Device device, string actionText) :
            base(device, actionText)
        {
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        protected override bool Confirmation()
        {
            return Silent || m_PasswordProtectionHandler.EnableDisableConfirmation();
        }

        public override bool CheckPasswordRequirement()
        {
            if (Silent)
            {
                return true;
            }
            return base.CheckPasswordRequirement();
        }

        public override bool Prepare()
        {
            if (!Silent)
            {
                // Reads the PasswordProtection property with the Modbus read-holding-registers
                // function.
                var response = FunctionCaller.Read<ushort[]>(
                    Master,
                    this.Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection"),
                    ModbusFunctionCodes.ReadHoldingRegisters3);
                Status.SetFromCallStateEnum(response.CallState);

                // Any call state other than Finished, which is already copied into Status, makes
                // Prepare fail.
                if (response.CallState != CallStateEnum.Finished)
                {
                    return false;
                }
                // The second returned word, if non-zero, marks the device as password protected.
                PasswordProtected = Convert.ToBoolean(response.Result[1]);
            }
            return true;
        }

        public override void Execute()
        {
            if (!Silent)
            {
                ChangeProtection();
            }
            else
            {
                // A null or empty device password is sent as 0.
                ushort usedPass = string.IsNullOrEmpty(this.Device.Password)
                                            ? (ushort)0
                                            : Convert.ToUInt16(this.Device.Password);

                // Command Code of Password
                SendToDevice(new Address(65295),
                    new ActionCommand(new ushort[] { 0, usedPass, 0, usedPass, 0, SetProtection }));
            }
            // Progress is completed in both modes, whatever the send result.
            ProgressBarDialog.SetCurrentProgress(100, string.Empty);
        }

        private void ChangeProtection()
        {
            // Bit 0 means display and bit 1 means Modbus; for example, Modbus protection only
            // gives 2.
            ushort iProtection = 0;
            if (m_PasswordProtectionHandler.DisplayProtected)
            {
                iProtection += 1;
            }
            if (m_PasswordProtectionHandler.ModbusProtected)
            {
                iProtection += 2;
            }

            // Unlike the Silent path, there is no empty-password fallback here; the password must
            // parse as a number from 0 to 65535.
            ushort usedPass = Convert.ToUInt16(this.Device.Password);

            // Command Code of Password
            var address = new Address(65295);

            // The current password appears as both the old and the new value, so only the
            // protection bits change.
            ActionCommand password = new ActionCommand(new ushort[]
                {
                    0,
                    usedPass,
                    0,
                    usedPass,
                    0,
                    iProtection
                });

            SendToDevice(address, password);
        }
    }
}
