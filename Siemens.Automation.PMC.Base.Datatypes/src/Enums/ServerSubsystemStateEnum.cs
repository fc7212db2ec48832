/*
 * Server subsystem state; here Running is 0, while SubsystemStateEnum puts Stopped at 0.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum ServerSubsystemStateEnum
	{
		Running = 0,
		Stopped = 1
	}
}
