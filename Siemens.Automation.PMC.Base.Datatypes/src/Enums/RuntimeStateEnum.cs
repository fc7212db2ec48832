/*
 * Runtime status codes numbered 0 to 5, with OK at zero as the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum RuntimeStateEnum
	{
		OK = 0,
		Alarm = 1,
		Offline = 2,
		Conflict = 3,
		NO_COMMUNICATION = 4,
		INITIALIZING = 5
	}
}
