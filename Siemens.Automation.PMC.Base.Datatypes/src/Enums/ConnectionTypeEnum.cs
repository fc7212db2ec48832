#region Using Directives


#endregion

namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	/// <summary>
	/// Defines Connection Types
	/// </summary>
	 public enum ConnectionTypeEnum {
		 /// <summary>
		 /// connection type undefined
		 /// </summary>
		 undefined,

		 /// <summary>
		/// Connection to PLC via internal communication protocol SEAProtocol 
		 /// </summary>
		 plc,

		 /// <summary>
		/// Connection to profibus device
		 /// </summary>
		 profibus,

		 /// <summary>
		/// Connection to modbus device
		 /// </summary>
		 modbus,

		/// <summary>
		///  Connection via TCP...
		/// </summary>
		 tcp,
		 /// <summary>
		 /// udp is implicitly 5; new members go after it to keep existing numbers.
		 /// </summary>
		 udp
	 }
}
