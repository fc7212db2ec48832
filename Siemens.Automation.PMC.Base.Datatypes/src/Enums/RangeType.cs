/*
 * Range kinds: Simple at 0, which is the default, or Interval at 1.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum RangeType
	{
		Simple    = 0,
		Interval  = 1        
	}

}
