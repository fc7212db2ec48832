namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks
{
	/// <summary>
	/// neue Executer müssen auch im ServerExecuterController und im ClientExecuterController registriert 
	/// werden
	/// </summary>
	public enum ExecuterTypeEnum
	{
		/// <summary>
		/// Explicit values 0 to 2. Append new executers to keep the existing numbers.
		/// </summary>
		Report = 0,
		DataExport = 1,
		SetSwitchState = 2
	}
}
