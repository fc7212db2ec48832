namespace Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement
{
	/// <summary>
	/// Database: Do not change the ID-Values
	/// </summary>
public enum UserRightEnum : short
{
		/// <summary>
		/// Values are short and start at 1. 0 names no right, and these are not bit flags.
		/// </summary>
		Fieldmonitoring = 1,
		MessageAcknowledgement = 2,
		TeleSwitching = 3,
		EnterValuesManually = 4,
		CounterChange = 5,
		TriggerReportsManually = 6,
		DatabaseWizard = 7,
		UserManagement = 8,
		ProjectAccess = 9,
		ClientOnlineView = 10
	}
}
