using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices
{
	/// <summary>
	///   One connection to a device.
	/// </summary>
	/// <remarks>
	///   Additional properties that have to be available for communication should be added via the <see cref = "Tag" />-Property
	///   in order not to override the XML-data structure.
	/// </remarks>
	public class DeviceConnector : IRequestable
	{
		#region IRequestable Members

		/// <summary>
		/// The connector holds no value of its own; it forwards the transport value to and from
		/// this property.
		/// </summary>
		public IDeviceProperty DeviceProperty { get; set; }

		public object Tag { get; set; }

		public IRequestInfoProvider RequestInfoProvider { get; set; }

		public ushort[] TransportValue
		{
			// Both accessors go straight through to DeviceProperty, so that property must be set
			// before TransportValue is read or written.
			get { return DeviceProperty.TransportValue; }
			set { DeviceProperty.TransportValue = value; }
		}

		#endregion
	}
}
