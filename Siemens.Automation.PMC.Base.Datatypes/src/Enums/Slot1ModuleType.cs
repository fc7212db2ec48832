/*
 * The ushort-backed kind of module in slot 1, with NotPresent at 0 and Unknown at 3.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum Slot1ModuleType : ushort
	{
		NotPresent = 0,
		Profibus = 1,
		RS485 = 2,
		Unknown = 3
	}
}
