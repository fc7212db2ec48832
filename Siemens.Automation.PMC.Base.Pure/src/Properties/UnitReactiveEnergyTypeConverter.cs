namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Converter for the <see cref="UnitReactiveEnergy"/> class.
	/// </summary>
	public class UnitReactiveEnergyTypeConverter : DropDownListByteTypeConverter
	{
	}

	/// <summary>
	/// Editor for the <see cref="UnitReactiveEnergy"/> class.
	/// </summary>
	public class UnitReactiveEnergyTypeEditor : DropDownListByteTypeEditor
	{
	}
}
