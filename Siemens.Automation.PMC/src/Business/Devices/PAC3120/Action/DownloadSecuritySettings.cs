/*
 * Downloads the security settings to the device. Both the confirmation and the transfer are handed
 * to a PacSecuritySettingsStrategy built around this action; only the firmware write-protection
 * check stays here.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class DownloadSecuritySettings : PAC3120DeviceAction
    {
        private PacSecuritySettingsStrategy m_Strategy;

        public DownloadSecuritySettings(Device device, string text) : base(device, text) 
        {
            DisableProgressBar = true;
            m_Strategy = new PacSecuritySettingsStrategy(this);
        }

        protected override bool Confirmation()
        {
           return m_Strategy.Confirmation();
        }

        public override void Execute()
        {
            // The error is raised only when the General, Communication and Password checks all
            // fail; any one of them passing lets the strategy run.
            if (!CheckWriteProtection(WriteProtectionScopes.General) && !CheckWriteProtection(WriteProtectionScopes.Communication) && !CheckWriteProtection(WriteProtectionScopes.Password))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }

            m_Strategy.Execute();
        }
    }
}
