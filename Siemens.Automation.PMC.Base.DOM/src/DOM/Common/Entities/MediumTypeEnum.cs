/*
 * Kinds of medium; None, value 0, is the default.
 */
namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
	public enum MediumTypeEnum
	{
		None        = 0,
		Electricity = 1,
		Gas         = 2,
		Water       = 3,
		Heat        = 4,
		Solid       = 5,
	}
}
