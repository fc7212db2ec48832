/*
 * Defines the fixed kinds of log buffer, each with an id, a queue capacity and a name. It also
 * builds the monthly log file path for each kind inside one shared folder.
 */
using System;
using System.IO;
using Siemens.Automation.PMC.Utils.Logging.Log4NetExt;

namespace Siemens.Automation.PMC.Utils.Logging.Logger {
	public class BufferType {
		/// <summary>
		/// Size becomes the capacity of the queue in each LogBuffer of that kind.
		/// </summary>
		public static readonly BufferType None = new BufferType(0, 0, "Common");
		public static readonly BufferType InnerException = new BufferType(1, 100, "LoggerException");
		public static readonly BufferType General = new BufferType(2, 500, "General");
		public static readonly BufferType ModbusTCP = new BufferType(3, 500, "MobusTCP");
		public static readonly BufferType Command = new BufferType(4, 500, "Command");
		public static readonly BufferType ModbusRTU = new BufferType(5, 500, "MobusRTU");
		public static readonly BufferType Thread = new BufferType(6, 500, "Thread");


		private readonly byte m_Id;
		/// <summary>
		/// Size of buffer.
		/// </summary>
		private readonly int m_Size;
		private readonly string m_Name;
		/// <summary>
		/// The folder is chosen once, when the type initializes. It is the logs subfolder of the
		/// local user data path if that folder already exists, otherwise the temp path. It is never
		/// created here.
		/// </summary>
		private static readonly string s_CommonLogFolder = GetLogPath();
		private static readonly string s_DefaultLogFileName = "Siemens.Automation.PMC.PowerConfig.Log.log";

		public BufferType(byte id, int size, string name) {
			this.m_Id = id;
			this.m_Size = size;
			this.m_Name = name;
		}

		private static string GetLogPath() {
			string localUserAppDataPath = PowerManagement.GetLocalUserAppDataPath();

			string str = localUserAppDataPath + @"\logs";

			if (!Directory.Exists(str)) {
				return Path.GetTempPath();
			}
			return str;
		}

		public static string CommonLogFolder {
			get {
				return s_CommonLogFolder;
			}
		}

		public int Size {
			get {
				return this.m_Size;
			}
		}

		/// <summary>
		/// The path is the default name without ".log", then the buffer name, year, unpadded month
		/// and ".log". For General this gives "Siemens.Automation.PMC.PowerConfig.LogGeneral"
		/// followed by the year, the month and ".log".
		/// </summary>
		public static string GetLogFile(BufferType bufferType) {
			return
			  Path.Combine(
				s_CommonLogFolder,
				Path.GetFileNameWithoutExtension(s_DefaultLogFileName) + bufferType.m_Name + DateTime.Today.Year +
				DateTime.Today.Month + ".log");
		}
		
		/// <summary>
		/// Compares by value on all three fields, which is how Logger matches buffers to kinds.
		/// Neither argument may be null.
		/// </summary>
		public static bool Equals(BufferType b1, BufferType b2) {
			if ((b1.m_Id == b2.m_Id) && (b1.m_Name == b2.m_Name) && (b1.m_Size == b2.m_Size))
				return true;
			return false;
		}
	}
}
