/*
 * Toggles access protection on the device. An unprotected device is given the communication, user
 * level and advanced level passwords that the handler collected during confirmation; a protected
 * one has protection removed. The handler's post-execute step then runs in both cases.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.PasswordHandling;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    [UsedImplicitly]
    public class EnableDisable : ATC6500DeviceAction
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
            if (!PasswordProtected)
            {
                EnableAccessProtection(m_PasswordProtectionHandler.CommunicationPassword, m_PasswordProtectionHandler.UserLevelPassword, m_PasswordProtectionHandler.AdvancedLevelPassword);
            }
            else
            {
                DisableAccessProtection();
            }
            m_PasswordProtectionHandler.EnableDisablePostExecute();
            // Progress is set straight to 100 because the work has no intermediate steps.
            ProgressBarDialog.SetCurrentProgress(100.0);
        }
    }
}
