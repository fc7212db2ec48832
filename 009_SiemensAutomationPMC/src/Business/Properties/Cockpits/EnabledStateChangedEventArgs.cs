using System;

namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
	/// <summary>
	/// Data of EnableStatusChanged of a toolbar item enabled state provider.
	/// </summary>
	public class EnabledStateChangedEventArgs : EventArgs
	{
	}
}
