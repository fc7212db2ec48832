/*
 * Server commands for reset, for viewing or editing users and the database configuration, and for
 * download.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum ServerCommandsEnum
	{
		Reset,
		ShowUser,
		EditUsers,
		ShowDatabaseConfig,
		EditDatabaseConfig,
		Download
	}
}
