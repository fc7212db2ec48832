using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Events {
	/// <summary>
	/// Event argument for switch state changed events.
	/// </summary>
	[Serializable]
	public class SwitchStateChangedEventArgs : EventArgs {
		/// <summary>
		/// Both states are fixed at construction and held as passed; null is not rejected.
		/// </summary>
		private SwitchState oldSwitchState;
		private SwitchState newSwitchState;

		/// <summary>
		/// Constructs a new SwitchStateChangedEventArgs for the 
		/// SwitchStateChangedEvents.
		/// </summary>
		/// <param name="oldSwitchState">The Old SwitchState of the switch.</param>
		/// <param name="newSwitchState">The new SwitchState of the switch.</param>
		public SwitchStateChangedEventArgs(SwitchState oldSwitchState, SwitchState newSwitchState) {
			this.oldSwitchState = oldSwitchState;
			this.newSwitchState = newSwitchState;
		}

		/// <summary>
		/// Returns the old SwitchState.
		/// </summary>
		public SwitchState OldSwitchState {
			get {
				return this.oldSwitchState;
			}
		}

		/// <summary>
		/// Returns the new SwitchState.
		/// </summary>
		public SwitchState NewSwitchState {
			get {
				return this.newSwitchState;
			}
		}
	}
}
