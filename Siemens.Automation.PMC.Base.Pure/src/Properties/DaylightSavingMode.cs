using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Device property that represents the daylight saving mode.
	/// </summary>
	[DataContract(Name = "DaylightSavingMode")]
	public class DaylightSavingMode : DropDownList
	{
	}
}
