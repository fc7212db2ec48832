/*
 * Kinds of measured value numbered 0 to 6; the first two share their values with
 * LimitCheckAgainst.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum MeasurementTypeEnum
	{
		Current = 0,
		MedianRuntime = 1,
		MedianRaster = 2,
		MedianDay = 3,
		MEAN = 4,
		Instant = 5,
		Processed5_Sec = 6
	}
}
