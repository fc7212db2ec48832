/*
 * Task output targets: file, print, pdf or csv, with file as the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks
{
	public enum OutputTypeEnum
	{
		file,
		print,
		pdf,
		csv
	}
}
