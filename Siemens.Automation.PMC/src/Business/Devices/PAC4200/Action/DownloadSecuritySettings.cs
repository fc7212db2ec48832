/*
 * Hands both the confirmation step and the execution of a PAC4200 security-settings download to a
 * PacSecuritySettingsStrategy built around this action, with the progress bar turned off.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
  public class DownloadSecuritySettings : PAC4200DeviceAction
  {
    private PacSecuritySettingsStrategy m_Strategy;

    public DownloadSecuritySettings(Device device, string text)
      : base(device, text) {
      DisableProgressBar = true;
      m_Strategy = new PacSecuritySettingsStrategy(this);
    }

    protected override bool Confirmation() {
      return m_Strategy.Confirmation();
    }

    public override void Execute() {
      m_Strategy.Execute();
    }

  }
}
