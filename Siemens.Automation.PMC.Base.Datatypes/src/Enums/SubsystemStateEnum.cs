/*
 * Subsystem states with Stopped at 0, so Running is 1 here but 0 in ServerSubsystemStateEnum.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum SubsystemStateEnum
	{
		Stopped = 0,
		Running = 1,
		Downloading = 2,
	}
}
