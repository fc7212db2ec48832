/*
 * Read-only message configuration: the active and suppressed flags, category, priority, localized
 * text, version, consumer and provider IDs, and a list of suppressed message IDs.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
	public interface IMessageConfig
	{
		bool Active { get; }
		MessageCategory MessageCategory { get; }
		int IDFromConsumer { get; }
		int IDFromProvider { get; }
		MessagePriorityEnum Priority { get; }
		LocalizedText Text { get; }
		int Version { get; }
		bool Suppressed { get; }
		IList<int> SupressedMessages{ get; }
	}
}
