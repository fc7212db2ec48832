using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    /// <summary>
    /// This Action enables or disables access protection of the device
    /// </summary>
    [UsedImplicitly]
    public class EnableDisable : PAC4200DeviceAction, IProtectionCommand
    {
        /// <summary>
        /// Silent mode if true, not confirmation dialogs displayed, only 
        /// password request is displayed 
        /// Silent mode if false, confirmation dialogs displayed, 
        /// also password request is displayed
        /// </summary>
        public bool Silent { get; set; }

        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;

        /// <summary>
        /// Set protection variable if device is in silent mode
        /// </summary>
        public ushort SetProtection { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="device">The related device of the action</param>
        /// <param name="actionText">The short description of the Action</param>
        public EnableDisable(Device device, string actionText) : base(device, actionText)
        {
            // The handler is built once per action and used for both the confirmation and the
            // post-execute step.
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        /// <summary>
        /// Asks for confirmation unless the action runs in silent mode
        /// </summary>
        /// <returns>if confirmed returns true</returns>
        protected override bool Confirmation()
        {
            return (Silent || m_PasswordProtectionHandler.EnableDisableConfirmation());
        }

        /// <summary>
        /// In silent mode no password check is required
        /// </summary>
        /// <returns></returns>
        public override bool CheckPasswordRequirement()
        {
            if (Silent) return true;
            return base.CheckPasswordRequirement();
        }

        /// <summary>
        /// If device is in silent mode it disables/enables password protecion without confirmation
        /// </summary>
        public override void Execute()
        {
            if (Silent)
            {
                // An empty or null password is sent as 0; a non-numeric value or one above 65535
                // makes Convert.ToUInt16 throw.
                ushort pass = string.IsNullOrEmpty(Device.Password) ? (ushort)0 : Convert.ToUInt16(Device.Password);

                const ushort setPasswordOid = 65295;

                // The password word is sent twice, each after a zero word, and SetProtection goes
                // last as the requested protection state.
                SendToDevice(new Address(setPasswordOid),
                    new ActionCommand(new[] { (ushort)0, pass, (ushort)0, pass, (ushort)0, SetProtection }));
            }
            else
            {
                // Outside silent mode the action toggles: the current PasswordProtected state
                // picks the opposite operation.
                if (!PasswordProtected) // Access protection is disabled
                {
                    EnableAccessProtection();
                }
                else // Access protection is enabled
                {
                    DisableAccessProtection();
                }

                // Runs after either branch so the handler can follow up on the changed protection
                // state.
                m_PasswordProtectionHandler.EnableDisablePostExecute();
            }

            // Reached in both modes, so the progress dialog always ends at 100.
            ProgressBarDialog.SetCurrentProgress(100, string.Empty);
        }

    }
}
