using System;
using System.Drawing;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.Drivers
{
	/// <summary>
	/// Describes one device or module a device driver supports. Two infos are equal when
	/// driver and info GUID match, so an info read back from a project finds its driver.
	/// </summary>
	[Serializable()]
	public class DriverInfo
	{
		private string orderNumber;
		private Guid driverGuid;
		private Guid driverInfoGuid;
		private string name;
		private string description;
		private string deviceManufacturer;
		private string driverManufacturer;
		private Version version;
		private Image image;
		private DeviceEntityTypeEnum deviceType;

		public DriverInfo(Guid driverGuid, Guid driverInfoGuid, string name, string description,
			string deviceManufacturer, string driverManufacturer, Version version, Image image, DeviceEntityTypeEnum deviceType)
			: this(null, driverGuid, driverInfoGuid, name, description, deviceManufacturer, driverManufacturer, version, image, deviceType)
		{
		}

		public DriverInfo(string orderNumber, Guid driverGuid, Guid driverInfoGuid, string name, string description,
			string deviceManufacturer, string driverManufacturer, Version version, Image image, DeviceEntityTypeEnum deviceType)
		{
			this.orderNumber = orderNumber;
			this.driverGuid = driverGuid;
			this.driverInfoGuid = driverInfoGuid;
			this.name = name;
			this.description = description;
			this.deviceManufacturer = deviceManufacturer;
			this.driverManufacturer = driverManufacturer;
			this.version = version;
			this.image = image;
			this.deviceType = deviceType;
		}

		public DriverInfo(DriverInfo from)
			: this(from.orderNumber, from.driverGuid, from.driverInfoGuid, from.name, from.description,
				from.deviceManufacturer, from.driverManufacturer, from.version, from.image, from.deviceType)
		{
		}

		public Guid DriverGuid
		{
			get { return driverGuid; }
		}

		public Guid DriverInfoGuid
		{
			get { return driverInfoGuid; }
		}

		public string Name
		{
			get { return name; }
		}

		public string Description
		{
			get { return description; }
		}

		public string DeviceManufacturer
		{
			get { return deviceManufacturer; }
		}

		public string DriverManufacturer
		{
			get { return driverManufacturer; }
		}

		public Version Version
		{
			get { return version; }
		}

		public DeviceEntityTypeEnum DeviceType
		{
			get { return deviceType; }
		}

		public override bool Equals(object obj)
		{
			DriverInfo other = obj as DriverInfo;
			if (other == null)
				return false;
			return driverGuid == other.driverGuid && driverInfoGuid == other.driverInfoGuid;
		}

		public override int GetHashCode()
		{
			return driverGuid.GetHashCode() ^ driverInfoGuid.GetHashCode();
		}

		public override string ToString()
		{
			return "Name=" + name + " DriverGuid=" + driverGuid + " DriverInfoGuid=" + driverInfoGuid + " Version=" + version;
		}
	}
}
