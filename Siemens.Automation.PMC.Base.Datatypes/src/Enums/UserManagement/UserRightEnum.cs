/*
 * short-backed user right IDs numbered 1 to 21, each one distinct, with no zero member, so
 * default(UserRightEnum) matches no named right.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement
{
	/// <summary>
	/// Database: Do not change the ID-Values
	/// </summary>
public enum UserRightEnum : short
{
		Fieldmonitoring = 1,
		MessageAcknowledgement = 2,
		TeleSwitching = 3,
		EnterValuesManually = 4,
		CounterChange = 5,
		TriggerReportsManually = 6,
		DatabaseWizard = 7,
		UserManagement = 8,
		ProjectAccess = 9,
		ClientOnlineView = 10,
		WriteAccess = 11,
		UserRole_PowerOperator = 12,
		DownloadToEdi = 13,
		CHANGE_USER = 14,
		User_SETPG = 15,
		User_MOD = 16,
		User_UMOD = 17,
		User_RDMOD = 18,
		DisableUserManagement = 19,
		ConfigureArchive = 20,
		/// <summary>
		/// This is the highest ID, so a new right would take the next free value, 22.
		/// </summary>
		ADMINISTRATOR_ADMIN_SECTION = 21
	}
}
