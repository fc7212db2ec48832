using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// The interface the PC reaches the device through ("Ethernet", "---", ...).
	/// </summary>
	[DataContract(Name = "PCInterface")]
	public class PCInterface : DropDownList
	{
	}
}
