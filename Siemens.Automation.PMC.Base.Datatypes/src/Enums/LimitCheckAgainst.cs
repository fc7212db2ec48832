/*
 * The measurement a limit is checked against; its values 0 and 1 match Current and MedianRuntime
 * in MeasurementTypeEnum.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum LimitCheckAgainst
	{
		Current = 0,
		MedianRuntime = 1
	}
}
