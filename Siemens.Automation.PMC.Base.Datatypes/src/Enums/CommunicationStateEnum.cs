namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	/// <summary>
	/// Defines the communication state of Edi communication devices.
	/// </summary>
	public enum CommunicationStateEnum {
		/// <summary>
		/// connection status uninitialized
		/// </summary>
		Undefined,
		
		/// <summary>
		/// connectd with device
		/// </summary>
		Connected,
		
		/// <summary>
		/// device connection is down but could be established again
		/// </summary>
		Disconnected,
		
		/// <summary>
		/// device connection is down and can not be established again
		/// </summary>
		Broken
	};
}
