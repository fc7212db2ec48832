namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	/// <summary>
	/// Defines if the command belongs to one of the following rights management groups
	/// </summary>
	public enum DeviceCommandUserRightsEnum {
		/// <summary>
		/// Undefined is the zero value and therefore the default.
		/// </summary>
		Undefined,
		StartStopMessages,
		PlcOtherCommands,
		SwitchOnOff,
		SwitchOtherCommands,
		MeasuringPointLimitMonitoring,
		MeasuringPointOtherCommands
	};
}
