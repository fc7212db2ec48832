namespace Siemens.Automation.PMC.Comm
{
	/// <summary>
	/// Protocol tags of the transfers handed to Port.MonitorSend.
	/// </summary>
	public class MonitorSupport
	{
		public enum CommProtocol : byte
		{
			ION
		}
	}
}
