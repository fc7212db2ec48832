using System;

namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
	/// <summary>
	/// Data of EnableStatusChanged of a toolbar item enabled state provider: whether the item is
	/// enabled now.
	/// </summary>
	public class EnabledStateChangedEventArgs : EventArgs
	{
		public EnabledStateChangedEventArgs(bool enabled)
		{
			Enabled = enabled;
		}

		public bool Enabled { get; private set; }
	}
}
