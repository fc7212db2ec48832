namespace Siemens.Automation.PMC.Business.Properties
{
	/// <summary>
	/// Tells whether a cockpit value is refreshed cyclically.
	/// </summary>
	public interface ICockpitValueInfo
	{
		bool IsUpdatedCyclic { get; }
	}
}
