/*
 * Lists register value kinds; Unknown is explicitly zero, so default(RegTypeEnum) is Unknown.
 */
namespace Siemens.Automation.PMC.Driver.SEA.Common
{
	public enum RegTypeEnum
	{
		Unknown = 0,
		RegArray,
		RegBool,
		RegBoolActive,
		RegBoolOnOff,
		RegDateTime,
		RegDouble,
		RegInt,
		RegLong,
		RegString,
		RegNotAvailable
	}
}
