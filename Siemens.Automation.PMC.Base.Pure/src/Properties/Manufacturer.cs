using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// The manufacturer of the device, by its I&amp;M manufacturer ID.
	/// </summary>
	[DataContract(Name = "Manufacturer")]
	public class Manufacturer : DropDownListUShort
	{
	}
}
