/*
 * The direction an ID generator steps in; Increment, at zero, is the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum IDGeneratorDirection
	{
		Increment,
		Decrement
	}
}
