/*
 * Interfaces for a read-only double value and for a variant that adds its DateTime timestamp.
 */
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
	public interface IValue
	{
		double Value { get; }
		
	}


	public interface IValueWithDate : IValue
    {
		DateTime Timestamp { get; }
    }
}
