/*
 * Toggles access protection on the device. Once the display password check passes and the handler
 * confirms, Execute enables protection with the handler's three passwords if it is off, or
 * disables it if it is on.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.PasswordHandling;

namespace Siemens.Automation.PMC.Business.Devices.PAC1600.Action
{
    [UsedImplicitly]
    public class EnableDisable : PAC1600DeviceAction
    {
        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;

        public EnableDisable(Device device, string actionText) : base(device, actionText)
        {
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        protected override bool Confirmation()
        {
            if (!CheckDisplayPassword())
            {
                Status.IsCancelled = true;
                return false;
            }
            // The handler's answer decides whether the action goes on. A failed display password
            // check cancels before the handler is asked.
            return m_PasswordProtectionHandler.EnableDisableConfirmation();
        }

        public override void Execute()
        {
            if (!PasswordProtected)
            {
                EnableAccessProtection(m_PasswordProtectionHandler.GeneralPassword, m_PasswordProtectionHandler.UserLevelPassword, m_PasswordProtectionHandler.AdvancedLevelPassword);
            }
            else
            {
                DisableAccessProtection();
            }
            // Runs after either branch, and then the progress bar is set to full.
            m_PasswordProtectionHandler.EnableDisablePostExecute();
            ProgressBarDialog.SetCurrentProgress(100, string.Empty);
        }
    }
}
