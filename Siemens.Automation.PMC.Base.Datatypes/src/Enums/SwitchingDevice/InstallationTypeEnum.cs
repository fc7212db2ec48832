/*
 * How a switching device is installed: Unknown at 0, then fixed, withdrawable or pluggable.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.SwitchingDevice
{
	public enum InstallationTypeEnum
	{
		Unknown = 0,
		Fixed   = 1,
		Withdrawable   = 2,
		Pluggable = 3,
	}
}
