/*
 * Downloads security settings to a PAC3200T. Both confirmation and execution are handed to a PAC
 * security settings strategy built around this action, and the action's own progress bar is
 * disabled.
 */
using System;


namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action
{
	public class DownloadSecuritySettings : PAC3200TDeviceAction
	{
		private PacSecuritySettingsStrategy m_Strategy;

		public DownloadSecuritySettings(Device device, string text) : base (device, text)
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
			m_Strategy.Execute();

		}

	

	}
}
