/*
 * Bit values marking which first and last execution dates and times are set, and whether tasks or
 * blocks are disabled.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks
{
	public enum ValidityFlags : uint
	{
		Default                = 0x0001,

		// DATE
		HasFirstExecutionDate   = 0x0002,
		HasLastExecutionDate    = 0x0004,
		
		// TIME
		HasFirstExecutionTime  = 0x0010,
		HasLastExecutionTime   = 0x0020,

		// are tasks/blocks inactive
		Disabled				= 0x0040
	}

}
