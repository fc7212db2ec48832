namespace Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection {
	/// <summary>
	/// Defines the kinds of connection used to reach a device.
	/// </summary>
	public enum SEAConnectionTypeEnum {
		/// <summary>
		/// connection type undefined
		/// </summary>
		Undefined = 0,

		/// <summary>
		/// serial connection
		/// </summary>
		Serial = 1,

		/// <summary>
		/// direct IP connection
		/// </summary>
		DirectIP = 2,

		/// <summary>
		/// IP connection via gateway
		/// </summary>
		IPGateway = 3
	}
}
