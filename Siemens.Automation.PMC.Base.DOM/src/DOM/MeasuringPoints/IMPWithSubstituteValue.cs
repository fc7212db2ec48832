/*
 * Measuring point substitute value settings: the substitute type and a fixed double value.
 */
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
	public interface IMPWithSubstituteValue
	{
		SubstituteValueTypeEnum SubstituteValueType { get; set; }
		double SubstituteValueFixed { get; set; }
	}
}
