#region Using Directives


#endregion

namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	///<summary>
	/// Defines Types of entities that can be based on device model
	/// </summary>
	public enum DeviceEntityTypeEnum {
		/// <summary>
		/// entity type undefined
		/// </summary>
		Undefined,

		/// <summary>
		/// plc entity type
		/// </summary>
		Plc,

		/// <summary>
		/// measuring point template / model object
		/// </summary>
		MeasuringPoint,

		/// <summary>
		/// switch template / model object
		/// </summary>
		Switch,
		
		/// <summary>
		/// instance of measuring point template
		/// </summary>
		MeasuringPointInstance,

		/// <summary>
		/// instnace of switching device template
		/// </summary>
		SwitchInstance,

		/// <summary>
		/// measuring device type
		/// </summary>
		MeasuringDevice,

		/// <summary>
		/// device module (e.g. SD2 module)
		/// </summary>
		DeviceModule,

		/// <summary>
		/// a master project object
		/// </summary>
		RuntimeProject,
		IDisMeasuringPointDevice,
		SensierEmeter,
		PACDevice,
		PACModule,
		PAC3200,
	};
}
