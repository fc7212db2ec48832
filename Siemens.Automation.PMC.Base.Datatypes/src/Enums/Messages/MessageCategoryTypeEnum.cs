using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Messages
{
	public enum MessageCategoryTypeEnum
	{
		/// <summary>
		/// None is 0 and Custom is 1. Only Warning and Alarm are documented as needing
		/// acknowledgement.
		/// </summary>
		None,
		Custom,
		/// <summary>
		/// CameIn - no Acknowledge - WentOut
		/// Task: Status change of measuring point/switching device
		/// </summary>
		Info,
		/// <summary>
		/// Task: State change of Action
		/// </summary>
		Command,
		/// <summary>
		/// CameIn - Acknowledge - WentOut
		/// with Entryflag.CameInAcknowledgementRequired
		/// Task: Limit warning
		/// </summary>
		Warning,
		/// <summary>
		/// CameIn - Acknowledge - WentOut
		/// with Entryflag.CameInAcknowledgementRequired
		/// Task: Limit alarm
		/// </summary>
		Alarm,
		LimitSystem,
		Event,
		Error,
		ShipMessageCategory,
		LOGGING,
		Group,
		RAISEANDREDUCEONLY,
		ExternalModuleTraceMessage
	}
}
