namespace Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions
{
	/// <summary>
	/// NOTE: The DeviceActionState influences the DeviceTree Node Image for DeviceActions
	/// </summary>
	public enum DeviceActionStateEnum
	{
		/// <summary>
		/// Init is 0. Inserting a state shifts later values and the node images they select.
		/// </summary>
		Init,
		Preparing,
		Prepared,
		Executing,
		Finished,
		Declined,
		Aborted,
	}
}
