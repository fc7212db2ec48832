/*
 * Offline or online cockpit; Offline is the default value.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
	public enum CockpitTypes
	{
		Offline,
		Online,
	}
}
