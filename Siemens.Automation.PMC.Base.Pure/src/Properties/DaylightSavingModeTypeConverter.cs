namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Converter for the <see cref="DaylightSavingMode"/> class.
	/// </summary>
	public class DaylightSavingModeTypeConverter : DropDownListTypeConverter
	{
	}

	/// <summary>
	/// Editor for the <see cref="DaylightSavingMode"/> class.
	/// </summary>
	public class DaylightSavingModeTypeEditor : DropDownListTypeEditor
	{
	}
}
