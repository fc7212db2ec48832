using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.Utils.Logging.Logger {
	/// <summary>
	/// Collects entries per category and writes them to files when another process sets the
	/// "PowerConfigDumpSignal" event or Dump is called.
	/// </summary>
	public static class Logger {
		private static BlockingCollection<LogBuffer> s_LogBuffers;
		private static CancellationTokenSource s_CancellationTokenSource;
		private static object s_Lock;
		private static Task s_Task;
		private static bool s_writeToFile;
		private static BufferType s_writeOnlyBufferType;

		static Logger() {
			s_LogBuffers = new BlockingCollection<LogBuffer>();
			s_CancellationTokenSource = new CancellationTokenSource();
			s_Lock = new Object();
			s_writeToFile = false;
			s_writeOnlyBufferType = BufferType.None;
			s_Task = new Task(() => WriteToLogFile());
			s_Task.Start();
		}

		/// <summary>
		/// Waits for a connection on a named pipe and writes the common log folder to it.
		/// </summary>
		public static void WaitForDumpProcess() {
			try {
				// Serves one client per dump; the folder is sent as a single line.
				using (NamedPipeServerStream enginePipe = new NamedPipeServerStream("PowerConfigDumpDir", PipeDirection.Out)) {
					enginePipe.WaitForConnection();
					using (StreamWriter sw = new StreamWriter(enginePipe)) {
						sw.WriteLine(BufferType.CommonLogFolder);
					}
				}
			} catch (Exception) {
				Console.WriteLine("Error with streamwriter in logger Wait for Process");
			}
		}

		private static void WriteToLogFile() {
			// Named system event shared across processes; manual reset, so it stays set until
			// Reset below.
			EventWaitHandle dumpLogSignal = new EventWaitHandle(false, EventResetMode.ManualReset, "PowerConfigDumpSignal");
			Thread waitForProcess = null;
			while (true){
			if (s_writeToFile) {
				lock (s_Lock) {
					// Clears the dump request before each pass so one request triggers one dump.
					s_writeToFile = false;
					BufferType writeOnlyBufferType = s_writeOnlyBufferType;
					s_writeOnlyBufferType = BufferType.None;
					List<Task> tList = new List<Task>();
					// With None selected, all buffers dump; otherwise only the chosen category.
					foreach (LogBuffer logBuffer in s_LogBuffers.Where(x => BufferType.Equals(writeOnlyBufferType, BufferType.None) || BufferType.Equals(x.Type, writeOnlyBufferType))) {
						logBuffer.Dump();
						tList.Add(logBuffer.Task);
					}
					if (s_CancellationTokenSource.IsCancellationRequested) {
						Task.WaitAll(tList.ToArray());
						break;
					}
				}

			}else if(s_CancellationTokenSource.IsCancellationRequested) {
					// On shutdown without a pending dump, waits up to 20 seconds for
					// already-requested dumps.
					var i = 0;
					//wait 20 sek max. for finishing before force quitting loop
					while (i < 20 && s_LogBuffers.Any(x => x.DumpRequested && !x.Finished)) {
						i++;
						Thread.Sleep(1000);
					}
					break;
				}
				RemoveFinishedBuffers();
				MoveToCommonLogFile();


				//remove waiting thread if one was started
				if (waitForProcess != null) {
					// The pipe thread blocks until a client connects, so it is waited on for at
					// most 15 seconds.
					if (!waitForProcess.Join(15000)) {
						// A local client connection releases the pipe wait, which Abort cannot interrupt.
						try {
							using (NamedPipeClientStream releasePipe = new NamedPipeClientStream(".", "PowerConfigDumpDir", PipeDirection.In)) {
								releasePipe.Connect(0);
							}
						} catch (Exception) {
						}
						//Abort thread if waited for 15 sek.
						waitForProcess.Abort();
					}
					waitForProcess = null;
					//reset signal
					dumpLogSignal.Reset();
				}
				//wait for signal once per second 
                if (dumpLogSignal.WaitOne(1000)) {
					s_writeToFile = true;
					//start thread that waits for a pipe connection to hand over the folder the logfiles are written to
					waitForProcess = new Thread(WaitForDumpProcess);
					waitForProcess.Start();
				}
			}
		}
		
		/// <summary>
		/// Stops the worker, waits for its final pass, then merges any remaining ".done" files.
		/// </summary>
		public static void EndLogging() {
			s_CancellationTokenSource.Cancel();
			s_Task.Wait();
			MoveToCommonLogFile();
		}

		public static bool IsEmpty() {
			return s_LogBuffers.Count == 0;
		}

		public static bool IsAllFinished() {
			return (!s_LogBuffers.Any( x => !x.Finished));
		}

		private static void RemoveFinishedBuffers() {
			if (s_LogBuffers != null && s_LogBuffers.Count > 0) {
				lock (s_Lock) {
					int count = s_LogBuffers.Count;
					for (int i = 0; i < count; i++) {
						LogBuffer logBuffer;
						try {
							// Each buffer is taken once; unfinished ones are added back in order.
							if (s_LogBuffers.TryTake(out logBuffer) && !logBuffer.Finished) {
								s_LogBuffers.Add(logBuffer);
							}
						} catch (Exception e) {
							Logger.AddLogEntry(string.Format("{0} Exception occured." + e.Message, MethodInfo.GetCurrentMethod().DeclaringType), BufferType.InnerException, "");
							Logger.Dump(BufferType.InnerException);
						}
					}
				}
			}
		}

		private static void MoveToCommonLogFile(){
			if (Directory.Exists(BufferType.CommonLogFolder)) {
					foreach (var file in Directory.GetFiles(BufferType.CommonLogFolder).Where(x => Path.GetExtension(x) == ".done")) {
						try {
							// Stripping two extensions maps "X.log.12.done" back to "X.log", the
							// monthly file.
							String commonFileName = Path.Combine(BufferType.CommonLogFolder, Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(file)));
							using (var inputStream = File.OpenRead(file))
							using (Stream fileStream = new System.IO.FileStream(commonFileName, FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.None))
								inputStream.CopyTo(fileStream);
							File.Delete(file);
						} catch (Exception e) {
							Logger.AddLogEntry(string.Format("{1} Exception occured.({0})" + e.Message, file, MethodInfo.GetCurrentMethod().DeclaringType), BufferType.InnerException, "");
							Logger.Dump(BufferType.InnerException);
						}
					}
				}
		}
		/// <summary>
		/// Method to store in the log files the current log entries that are in memory.
		/// </summary>
		public static void Dump() {
			// Picked up by the worker within about one second.
			s_writeToFile = true;
		}
		/// <summary>
		/// Method to store in the log files the current log entries that are in memory for a specific bufferType.
		/// </summary>
		/// <param name="bufferType">Specific BufferType to be dump to the common file.</param>
		public static void Dump(BufferType bufferType) {
			// Only the latest category set before the worker's next pass is dumped.
			s_writeOnlyBufferType = bufferType;
			s_writeToFile = true;
		}

		/// <summary>
		/// Entries go to the newest buffer of the category not yet dumping; ignored once EndLogging
		/// has begun. The method name is prefixed with ": ", even when empty.
		/// </summary>
		public static void AddLogEntry(String logMessage, BufferType logBufferType, String method = "") {
			if (!s_CancellationTokenSource.IsCancellationRequested) {
				lock (s_Lock) {
					if (!s_LogBuffers.Any(x => BufferType.Equals(x.Type, logBufferType) && !x.DumpRequested)) {
						s_LogBuffers.Add(new LogBuffer(logBufferType));
					}

					var logBuffer =
						s_LogBuffers.FirstOrDefault(x => BufferType.Equals(x.Type, logBufferType) && !x.DumpRequested);
					if (logBuffer != null) {
						logMessage = method + ": " + logMessage;
						logBuffer.LogEntries.Enqueue(new LogEntry(DateTime.Now, logMessage));
					}
				}
			}
		}

		/// <summary>
		/// Reset method just to be able to reset the complete logger static component, for things such testing or future uses.
		/// </summary>
		public static void Reset() {
			// A running worker is kept and uses the new fields; a new one starts only if the old
			// one has ended.
			s_LogBuffers = new BlockingCollection<LogBuffer>();
			s_CancellationTokenSource = new CancellationTokenSource();
			s_Lock = new Object();
			s_writeToFile = false;
			s_writeOnlyBufferType = BufferType.None;
			if (s_Task == null || s_Task.Status == TaskStatus.Canceled || s_Task.Status == TaskStatus.Faulted || s_Task.Status == TaskStatus.RanToCompletion) {
				s_Task = new Task(() => WriteToLogFile());
				s_Task.Start();
			}
		}
	}
}
