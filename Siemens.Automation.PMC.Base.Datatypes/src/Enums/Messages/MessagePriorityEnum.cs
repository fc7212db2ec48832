/*
 * Message priorities from High = 1 to Low = 3, so a lower number means a higher priority, plus
 * DEFAULT = 0.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Messages
{
	public enum MessagePriorityEnum
	{
		High = 1,
		Medium = 2,
		Low = 3,
		DEFAULT = 0
	}
}
