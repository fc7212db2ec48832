using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// A group containing properties.
	/// </summary>
	[DataContract(Name = "PropertyGroup")]
    public class PropertyGroup : Property
    {
	}
}
