/*
 * Notification kinds: None, All, or a single measurement, switching-cycle or message kind.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum NotificationTypeEnum
	{
		None,
		All,
		MeasurementCurrent,
		MeasurementMedianRuntime,
		MeasurementMedianRaster,
		MeasurementMedianDay,
		SwitchingCycle,
		Message,
	}
}
