/*
 * Whether a task is triggered by time or by an event.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks
{
	public enum TriggerTypeEnum
	{
		Time,
		Event
	}
}
