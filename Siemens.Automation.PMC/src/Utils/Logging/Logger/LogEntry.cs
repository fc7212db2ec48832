/*
 * Pairs a timestamp with a message. The setters are protected, so outside code can set both values
 * only through the constructor. LogBuffer sorts by LogDateTime when it writes entries.
 */
using System;

namespace Siemens.Automation.PMC.Utils.Logging.Logger {
	public class LogEntry {
		private DateTime m_DateTime;
		private string m_ErrorMessage;

		
		public DateTime LogDateTime {
			get {
				return this.m_DateTime;
			}
			protected set {
				this.m_DateTime = value;
			}
		}

		public string Message {
			get {
				return this.m_ErrorMessage;
			}
			protected set {
				this.m_ErrorMessage = value;
			}
		}

		public LogEntry(DateTime dateTime, string errorMsg) {
			this.m_DateTime = dateTime;
			this.m_ErrorMessage = errorMsg;
		}
	}
}
