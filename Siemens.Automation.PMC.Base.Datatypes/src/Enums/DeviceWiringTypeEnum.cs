#region Using Directives


#endregion

namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	/// <summary>
	/// Wiring types of EDI PMC 3000 Master Device
	/// FRS 2.2.4.1
	/// Wye = n-phase system
	/// Delta = single phase system
	/// </summary>
	public enum DeviceWiringTypeEnum {
		/// <summary>
		/// device connected in wye (n-phase mode)
		/// </summary>
		Wye,
		/// <summary>
		/// device connected in delta (single phase mode)
		/// </summary>
		Delta,
		TwoWire,
	};
}
