using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
	/// <summary>
	/// Runtime switch state that combines the standard information of
	/// a runtime value with the switch state.
	/// </summary>
	[Serializable()]
	public class SwitchState : Siemens.Automation.PMC.Base.Datatypes.RuntimeData.RuntimeValue
	{
		// switch state 
		private SwitchStateEnum state;
		/// <summary>
		/// Read-only. The state can only be given in the constructor.
		/// </summary>
		public SwitchStateEnum State
		{
			get { return state; }
		}

		/// <summary>
		/// Constructor, initializes runtime value base class with the input arguments
		/// and sets the switch state.
		/// </summary>
		/// <param name="newSourceID">ID (mDeviceID for mmp, SwitchID for switch)</param>
		/// <param name="newTimestamp">timestamp</param>
		/// <param name="newQuality">quality</param>
		/// <param name="newSwitchState">switch state</param>
		public SwitchState(int newSourceID, DateTime newTimestamp, QualityEnum newQuality, SwitchStateEnum newSwitchState)
			: base(newSourceID, newTimestamp, newQuality)
		{
			state = newSwitchState;
		}

		/// <summary>Returns a string representation of the object.</summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()
		{
			// Fields appear as ID, State, Quality and Time. Time uses the current culture's
			// default DateTime format.
			return "ID=" + sourceID + " State=" + state + 
				" Quality=" + quality + " Time=" + timestamp;
		}
	}
}
