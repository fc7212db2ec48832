using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// The firmware revision of the device.
	/// </summary>
	[DataContract(Name = "FirmwareRevision")]
	public class FirmwareRevision : RevisionNumber
	{
	}
}
