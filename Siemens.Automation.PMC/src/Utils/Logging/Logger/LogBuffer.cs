/*
 * Holds entries of one buffer kind in a bounded queue. A task started in the constructor polls
 * once per second until Dump is called. It then writes all entries, oldest first, to an ".inwork"
 * file, renames that file to ".done" and ends, which sets Finished. Logger merges ".done" files
 * into the monthly file and drops finished buffers. AddLogEntry skips buffers with DumpRequested
 * set, so new entries go to a fresh buffer.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Utils.Logging;

namespace Siemens.Automation.PMC.Utils.Logging.Logger {
	public class LogBuffer {
		private CancellationTokenSource m_CancellationTokenSource = new CancellationTokenSource();
		private BufferType m_Type;
		private FixedSizedConcurrentQueue<LogEntry> m_LogQueue;
		private String m_LogFile;
		private Task m_Task;
		private bool m_Finished;
		private bool m_DumpToFile;

		/// <summary>
		/// BufferType does not override ToString, so this yields the BufferType type name, which
		/// becomes the header line of each dump.
		/// </summary>
		public string Name {
			get {
				return this.m_Type.ToString();
			}
		}

		public BufferType Type {
			get {
				return this.m_Type;
			}
		}

		public FixedSizedConcurrentQueue<LogEntry> LogEntries {
			get {
				return this.m_LogQueue;
			}
		}

		public Task Task {
			get {
				return this.m_Task;
			}
		}

		public Boolean Finished {
			get {
				return this.m_Finished;
			}
		}

		public CancellationToken CancellationToken {
			get {
				return this.m_CancellationTokenSource.Token;
			}
		}

		public Boolean DumpRequested {
			get {
				return this.m_DumpToFile;
			}

		}

		public LogBuffer(BufferType type) {
			m_Finished = false;
			m_DumpToFile = false;
			this.m_Type = type;
			this.m_LogQueue = new FixedSizedConcurrentQueue<LogEntry>(type.Size);
			this.m_LogFile = BufferType.GetLogFile(type);
			m_Task = new Task(() => DumpToLogFile());
			m_Task.Start();
			// The continuation runs however the task ends, so Finished becomes true once the
			// single dump pass is over.
			m_Task.ContinueWith((x) => m_Finished = true);
		}

		public void Dump() {
			m_DumpToFile = true;
		}

		private void DumpToLogFile() {
			while (true) {
				if (m_DumpToFile) {
					// The id of the thread running the task is part of the name, so buffers dumped
					// on different threads at the same time get separate files.
					String fileName = this.m_LogFile + "." + Thread.CurrentThread.ManagedThreadId + ".inwork";
					using (StreamWriter streamWriter = File.AppendText(fileName)) {
						// append to log message
						streamWriter.WriteLine(Name);
						foreach (var logEntry in this.m_LogQueue.OrderBy(x => x.LogDateTime)) {
							streamWriter.WriteLine(logEntry.LogDateTime + " - " + logEntry.Message);
						}

						streamWriter.Close();
					}
					if (File.Exists(fileName)) {
						try {
							// For example, "X.log.7.inwork" becomes "X.log.7.done". Logger strips
							// two extensions from that name and appends it to "X.log".
							File.Move(fileName, Path.ChangeExtension(fileName, ".done"));
						} catch (Exception e) {
							Logger.AddLogEntry(string.Format("{2} Renaming file {0} to {1} failed. " + e.Message, fileName, Path.ChangeExtension(fileName, ".done"), MethodInfo.GetCurrentMethod().DeclaringType), BufferType.InnerException, "");
							// The error is logged and dumped through the InnerException buffer,
							// except when that buffer is this one.
							if (!BufferType.Equals(m_Type, BufferType.InnerException)) {
								Logger.Dump(BufferType.InnerException);
							}
						}
					}
					// Exactly one dump per buffer; ending the loop ends the task.
					break;
				} else {
					Thread.Sleep(1000);
				}
			}
		}
	}
}
