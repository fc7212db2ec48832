/*
 * Event argument carrying the time of one timer tick, stored as given without checking its Kind.
 */
using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Events {

	public class EdiTimerEvent : EventArgs {
		DateTime eventUtcDateTime;

		public EdiTimerEvent(DateTime theEventUtcDateTime) {
			eventUtcDateTime = theEventUtcDateTime;
		}

		public DateTime EventUtcDateTime {
			get { return eventUtcDateTime; }
		}
	}
}
