/*
 * Event delegate for enabled-state changes, used by
 * IToolbarDisplayItemEnabledStateProvider.EnableStatusChanged.
 */
namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
	public delegate void EnabledStateChangedEventHandler(object sender, EnabledStateChangedEventArgs e);
}
