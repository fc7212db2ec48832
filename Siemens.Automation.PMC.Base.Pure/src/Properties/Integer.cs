using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// A parameter holding an int.
	/// </summary>
	[DataContract(Name = "Integer")]
	public class Integer : Property
	{
	}
}
