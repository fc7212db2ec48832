using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
	/// <summary>
	/// Runtime state of an entity: the standard information of a runtime value with the state.
	/// </summary>
	[Serializable()]
	public class RuntimeState : Siemens.Automation.PMC.Base.Datatypes.RuntimeData.RuntimeValue
	{
		private RuntimeStateEnum state;

		public RuntimeState(int newSourceID, DateTime newTimestamp, QualityEnum newQuality, RuntimeStateEnum newState)
			: base(newSourceID, newTimestamp, newQuality)
		{
			state = newState;
		}

		/// <summary>Returns a string representation of the object.</summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()
		{
			return "ID=" + sourceID + " State=" + state +
				" Quality=" + quality + " Time=" + timestamp;
		}
	}
}
