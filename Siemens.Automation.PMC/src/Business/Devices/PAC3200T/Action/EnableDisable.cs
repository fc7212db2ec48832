using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action {
    /// <summary>
    /// Created by the action framework rather than referenced directly. In silent mode it writes
    /// the requested protection mode straight to the device; otherwise it toggles protection and
    /// waits for the user to confirm at the device.
    /// </summary>
    [UsedImplicitly]
    public class EnableDisable : PAC3200TDeviceAction, IProtectionCommand {
        #region Fields (1) 

        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        ///               Konstruktor; behandelt die Dialogausführung für die Aktion.
        ///              
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public EnableDisable(Device device, string actionText)
            : base(device, actionText) {
                // The handler is given this action so it can drive the confirmation and
                // post-execute steps of the same action.
                m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
            }

        #endregion Constructors 

        #region Properties (2) 

        /// <summary>
        ///               Gets or sets a value indicating whether the action dialogs should be suppressed.
        ///              
        /// </summary>
        /// <value>
        /// 	<c>true</c> if silent; otherwise, <c>false</c>.</value>
        public bool Silent { get; set; }

        /// <summary>
        ///               Gets or sets the protection mode.
        ///              
        /// </summary>
        /// <value>
        ///               The protection mode.
        ///              
        /// </value>
        public ushort SetProtection { get; set; }

        #endregion Properties 

        #region Methods (7) 

        // Protected Methods (2) 

        /// <summary>
        ///               Handles the confirmation for the action.
        ///              
        /// </summary>
        /// <returns>
        ///               False if the user cancelled the action.
        ///              
        /// </returns>
        protected override bool Confirmation() {
            // Silent runs skip the confirmation dialog entirely, so a caller that sets Silent must
            // already have the user's consent.
            return Silent || m_PasswordProtectionHandler.EnableDisableConfirmation();
        }

        // Public Methods (5) 

        /// <summary>
        /// 	<para>
        /// 			Checks the password requirements for the action. If <c>true</c> is returned the action is disabled in the device context menu
        /// 			if no password configured.</para>
        /// 	<para>
        /// 			Overridable, default is <c>false</c> so password configuration is enforced.</para>
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if password configuration required; otherwise, <c>false</c>.
        /// </returns>
        public override bool CheckPasswordRequirement() {
            // A silent caller is allowed to proceed here; the base rule only applies to
            // interactive use.
            if (Silent) {
                return true;
            }
            return base.CheckPasswordRequirement();
        }

        /// <summary>
        ///               Läuft alles vor der Ausführung der Aktion durch.
        ///              
        /// </summary>
        /// <returns>
        ///               false if anything on the execution must be boken
        ///              
        /// </returns>
        public override bool Prepare() {
            // Silent runs do not read the current state, so PasswordProtected keeps whatever value
            // it had before.
            if (!Silent) {
                IModbusResponseWithData<ushort[]> response =
                    Master.ReadHoldingRegisters(Device.ParameterSetProperties.
                                                       Get<IDeviceProperty>("PasswordProtection"));
                Status.SetFromCallStateEnum(response.CallState);
                if (response.CallState != CallStateEnum.Finished) {
                    return false;
                }
                // Only the second register of the read decides the state; any nonzero value counts
                // as protected.
                PasswordProtected = Convert.ToBoolean(response.Result[1]);
            }
            return true;
        }

        /// <summary>
        ///               Executes the action.
        ///              
        /// </summary>
        public override void Execute() {
            // Interactive order matters: send the change, wait for the device to confirm, and roll
            // back if the user cancels.
            if (!Silent) {
                if (!ChangeProtection()) {
                    return;
                }
                // Returns only after the dialog closes, on OK or Cancel.
                DialogResult r = WaitForUserInteraction();

                if (r == DialogResult.Cancel) {
                    // Cancel sends the reverse command so the device ends up in the state it had
                    // before.
                    if (!CancelChangeProtection()) {
                        return;
                    }
                } else {
                    m_PasswordProtectionHandler.EnableDisablePostExecute();
                }
            } else {
                // An empty password is sent as 0. A non-numeric password, or one above 65535,
                // throws here.
                ushort pw = String.IsNullOrEmpty(Device.Password) ? (ushort)0 : Convert.ToUInt16(Device.Password);
                // The command carries the password twice, followed by the requested mode in the
                // last word.
                SendToDevice(new Address(0xFF0F), new ActionCommand(new ushort[] { 0, pw, 0, pw, 0, SetProtection }));
            }
            // Reached after a confirmed change or in silent mode, but not when a send fails.
            ProgressBarDialog.SetCurrentProgress(100, String.Empty);
        }

        // Private Methods (5) 

        private DialogResult WaitForUserInteraction() {
            // Stays OK if the dialog never returns a value.
            DialogResult result = DialogResult.OK;
            DoInMainThread(() => {
                                    // The dialog polls CheckProtection until it finishes or fails,
                                    // and gives up 15 minutes after it opens.
                                    var dialog = new WaitingDialog(TypeId.PAC3200T, CheckProtection,
                                                                                           DateTime.Now +
                                                                                           new TimeSpan(0, 15, 0));

                                    // The texts are chosen from the state read before the change,
                                    // so an unprotected device gets the "activated" messages.
                                    dialog.Init(Text, Resource.PasswordProtectionDefaultMain_CAT_MESSAGE,
                                                                      !PasswordProtected
                                                                          ? Resource.
                                                                                PasswordProtectionModbusSuccessfullyActivated
                                                                          : Resource.
                                                                                PasswordProtectionModbusSuccessfullyDeactivated,
                                                                      !PasswordProtected
                                                                          ? Resource.
                                                                                PasswordProtectionModbusFailedActivated
                                                                          : Resource.
                                                                                PasswordProtectionModbusFailedDeactivated);

                                    result = dialog.ShowDialog();
                                 });
            return result;
        }

        /// <summary>
        /// Restores the state read in Prepare: mode 0 if the device was unprotected, mode 2 if it
        /// was protected.
        /// </summary>
        private bool CancelChangeProtection() {
            ushort[] command;
            ushort address;

            if (!PasswordProtected) {
                ushort password = Convert.ToUInt16(Device.Password);
                address = 0xFF0F;
                command = new ushort[] { 0, password, 0, password, 0, 0 };
            } else {
                ushort password = Convert.ToUInt16(Device.Password);
                address = 0xFF0F;
                command = new ushort[] { 0, password, 0, password, 0, 2 };
            }

            return SendToDevice(new Address(address), new ActionCommand(command));
        }

        /// <summary>
        /// An unprotected device is only asked to start activation, without a password, and the
        /// user confirms at the device. A protected device is sent the password with mode 0.
        /// </summary>
        private bool ChangeProtection() {
            ushort[] command;
            ushort address;

            if (!PasswordProtected) {
                address = 0xFF13;
                command = new ushort[] { 0, 2 };
            } else {
                ushort password = Convert.ToUInt16(Device.Password);
                address = 0xFF0F;
                command = new ushort[] { 0, password, 0, password, 0, 0 };
            }

            return SendToDevice(new Address(address), new ActionCommand(command));
        }

        /// <summary>
        /// Check, if password protection was successfully activated or deactivated
        /// </summary>
        /// <returns>true, if check was finished</returns>
        private WaitingDialogResult CheckProtection() {
            // Poll callback for the waiting dialog. Finished is reported only when this status bit
            // reads 0.
            ICompoundElement password = Device.ParameterSetChannels.
                Get<ICompoundElement>("Local_Device_Status/LDS_Bit7_");
            ushort[] result = null;
            ReceiveFromDevice(password.Compound, out result);
            // A failed read or a missing result ends the wait as Failed, not Running.
            if (Status.IsProblematic || result == null) {
                return WaitingDialogResult.Failed;
            }
            uint answer = TransportValueConverter.TransportValueToUInt32(result);
            if (password.GetBitCrumbValue(answer) == 0) {
                return WaitingDialogResult.Finished;
            } 
            return WaitingDialogResult.Running;
        }

        #endregion Methods 
    }
}
