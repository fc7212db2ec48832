/*
 * Kinds of measuring point a link can refer to, with MeasuringPoint at zero as the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum MeasuringPointLinkTypeEnum
	{
		MeasuringPoint, 
		ManualMeasurinPoint,
		VirtualMeasurinPoint,
		FormularMeasurinPoint
	}
}
