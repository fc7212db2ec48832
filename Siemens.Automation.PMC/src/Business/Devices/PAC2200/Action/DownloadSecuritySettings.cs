/*
 * Hands confirmation and execution to a PacSecuritySettingsStrategy built on this action, with the
 * standard progress bar switched off.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
	public class DownloadSecuritySettings : PAC2200DeviceAction
	{
		private PacSecuritySettingsStrategy m_Strategy;

		public DownloadSecuritySettings(Device device, string text)
			: base(device, text)
		{
			this.DisableProgressBar = true;
			this.m_Strategy = new PacSecuritySettingsStrategy(this);
		}

		protected override bool Confirmation()
		{
			return this.m_Strategy.Confirmation();
		}

		public override void Execute()
		{
			this.m_Strategy.Execute();
		}
	}
}
