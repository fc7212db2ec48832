using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Converter for the <see cref="LanguagePackage"/> class.
	/// </summary>
	public class LanguagePackageTypeConverter : DropDownListTypeConverter
	{
	}

	/// <summary>
	/// Editor for the <see cref="LanguagePackage"/> class.
	/// </summary>
	public class LanguagePackageTypeEditor : DropDownListTypeEditor
	{
	}
}
