/*
 * Exception for a device module assignment. Besides the usual message, inner-exception and
 * serialization constructors, it has a constructor that takes a device ID and a device name.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
	[System.Serializable]
	public class DeviceModuleAssignmentException : PMCException
	{
		private int deviceID;
		private string deviceName;
		public DeviceModuleAssignmentException() : base() { }
		public DeviceModuleAssignmentException(string message) : base(message) { }
		/// <summary>
		/// Keeps the ID and name in private fields only and passes no message to the base
		/// constructor.
		/// </summary>
		public DeviceModuleAssignmentException(int deviceID, string deviceName)
		{
			this.deviceID = deviceID;
			this.deviceName = deviceName;
		}
		public DeviceModuleAssignmentException(string message,
			  System.Exception inner) : base(message, inner) { }
		public DeviceModuleAssignmentException(
		System.Runtime.Serialization.SerializationInfo serializationInfo,
									  System.Runtime.Serialization.StreamingContext context)
			: base(serializationInfo, context) { }
		/// <summary>
		/// Writes only what the base class writes, so deviceID and deviceName are not added to the
		/// serialized data.
		/// </summary>
		public override void GetObjectData(
		System.Runtime.Serialization.SerializationInfo serializationInfo,
									  System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(serializationInfo, context);
		}
	}
}
