/*
 * Downloads security settings by delegating confirmation and execution to a
 * PacSecuritySettingsStrategy bound to this action. The strategy shows no progress bar. Execute
 * adds a write-protection gate, which blocks only when the General, Communication and Password
 * scopes all fail.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class DownloadSecuritySettings : PAC3220DeviceAction
    {
        private PacSecuritySettingsStrategy m_Strategy;

        public DownloadSecuritySettings(Device device, string text) 
            : base(device, text)
        {
            DisableProgressBar = true;
            // The strategy is created once per action and receives this action as its context.
            m_Strategy = new PacSecuritySettingsStrategy(this);
        }

        protected override bool Confirmation()
        {
            return m_Strategy.Confirmation();
        }

        public override void Execute()
        {
            if (!(CheckWriteProtection(WriteProtectionScopes.General)) &&
                !(CheckWriteProtection(WriteProtectionScopes.Communication)) && 
                !(CheckWriteProtection(WriteProtectionScopes.Password)))
            {
                this.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                return;
            }

            m_Strategy.Execute();
        }
    }
}
