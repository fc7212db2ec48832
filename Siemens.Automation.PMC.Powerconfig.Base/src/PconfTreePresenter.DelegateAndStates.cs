/*
 * Declares a connection-state-changed delegate and two three-valued enums, one for configuration
 * comparison and one for communication state.
 */
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Client.Base;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	public delegate void PconfTreePresenter_ConnectionStateChangedEventDelegate(object sender, PConfConnectionStateChangedEventArgs e);

	public enum ConfigurationState
	{
		Equal,
		Uncertain,
		Different
	}
	public enum CommunicationState
	{
		Connected,
		Disconnected,
		NeverConnected
	}
}
