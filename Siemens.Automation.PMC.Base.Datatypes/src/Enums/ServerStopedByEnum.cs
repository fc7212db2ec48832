/*
 * What stopped the server, numbered from FormClosing at 0 to Start at 3.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum ServerStopedByEnum
	{
		FormClosing = 0,
		OnShutdown = 1,
		OnStop = 2,
		Start = 3
	}
}
