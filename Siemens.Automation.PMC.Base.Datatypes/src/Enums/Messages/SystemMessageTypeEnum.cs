/*
 * Kinds of system message: download outcomes, archive and license alarms, EDIServer start-up and
 * shut-down, task execution results, and turning message suppression on or off.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Messages
{
	public enum SystemMessageTypeEnum
	{
		DownloadStarted,
		DownloadFinished,
		DownloadFailed,
		ArchiveWarning,
		ArchiveAlarm,
		LicensePointsAlarm,
		EDIServerStartUp,
		EDIServerShutDown,
		AlmAlarm,
		LicenseClientAlarm,
		LicensePowercostAlarm,
		TaskExecutionSuccessful,
		TaskExecutionFailed,
		MessageSuppressionOn,
		MessageSuppressionOff
	}
}
