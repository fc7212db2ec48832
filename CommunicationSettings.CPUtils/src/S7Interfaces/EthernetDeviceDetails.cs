namespace CommunicationSettings.CPUtils.S7Interfaces
{
	public class EthernetDeviceDetails
	{
		public string Name { get; set; }

		public string InstanceId { get; set; }
	}
}
