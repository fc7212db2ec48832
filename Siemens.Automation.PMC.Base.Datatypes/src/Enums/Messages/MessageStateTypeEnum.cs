/*
 * The states a message can be in or report, with CameIn at zero as the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Messages
{
	public enum MessageStateTypeEnum
	{
		CameIn,
		WentOut,
		Acknowledged,
		Deleted,
		ON,
		OFF,
		Invalid,
		MsgGood,
		MsgBad,
		InMsgsOutAck,
		OutMsgsInAck
	}
}
