using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.DOMPure.Framework;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Device property that represents the unit of the reactive energy.
	/// </summary>
	[DataContract(Name="UnitReactiveEnergy")]
	public class UnitReactiveEnergy : DropDownListByte
	{
		
	}
}
