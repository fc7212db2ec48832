/*
 * Device action that switches ATC6300 access protection on or off according to its current state,
 * with confirmation and passwords handled by a PasswordProtectionHandler.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.PasswordHandling;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    [UsedImplicitly]
    public class EnableDisable : ATC6300DeviceAction
    {
        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;

        public EnableDisable(Device device, string actionText)
            : base(device, actionText)
        {
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        protected override bool Confirmation()
        {
            return m_PasswordProtectionHandler.EnableDisableConfirmation();
        }

        public override void Execute()
        {
            // When protection is off it is enabled with the communication, user-level and
            // advanced-level passwords held by the handler; when protection is on it is disabled.
            if (!PasswordProtected)
            {
                EnableAccessProtection(m_PasswordProtectionHandler.CommunicationPassword,
                                        m_PasswordProtectionHandler.UserLevelPassword,
                                        m_PasswordProtectionHandler.AdvancedLevelPassword);
            }
            else
            {
                DisableAccessProtection();
            }

            m_PasswordProtectionHandler.EnableDisablePostExecute();
            // Progress is set to 100 percent after either path has finished.
            ProgressBarDialog.SetCurrentProgress(100, string.Empty);
        }
    }
}
