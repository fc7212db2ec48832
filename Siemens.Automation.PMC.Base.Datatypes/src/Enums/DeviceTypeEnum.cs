namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	/// <summary>
	/// Describes type of Measuring/Switching Device:
	/// Meter = Measuring Device only
	/// Switch = Measuring device with switching function
	/// </summary>
	public enum DeviceTypeEnum {
		/// <summary>
		/// Compound is the zero value, so an unset field reads as Compound.
		/// </summary>
		Compound, Meter, Switch
	};
}
