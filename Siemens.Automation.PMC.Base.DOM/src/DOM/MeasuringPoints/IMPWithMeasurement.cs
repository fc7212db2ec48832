/*
 * Extends IMPHmi with editable hysteresis type and value, limit check type and limit set, and
 * redeclares UseRingBuffer with a setter.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
	public interface IMPWithMeasurement : IMPHmi
	{
		HysteresisTypeEnum HysteresisType { get; set; }
		double HysteresisValue { get; set; }
		LimitSet LimitSet { get; }
		bool UseRingBuffer { get; set; }
		LimitCheckAgainst ValueType { get; set; }
	}
}
