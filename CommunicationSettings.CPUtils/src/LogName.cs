namespace CommunicationSettings.CPUtils
{
	using System.Collections.Generic;

	public class LogName
	{
		private string m_Name;

		public string Name
		{
			get { return m_Name; }
		}

		public LogName(string name)
		{
			m_Name = name;
		}

		/// <summary>
		///   Gets the current LogDevice of the given LogName
		/// </summary>
		public string GetLogDevice(out int error)
		{
			return EpaApiManager.GetLogNameLogDevice(m_Name, out error);
		}

		/// <summary>
		/// Sets the LogDevice of the given LogName
		/// </summary>
		public void SetLogDevice(string logDevice, out int error)
		{
			EpaApiManager.SetLogNameLogDevice(m_Name, logDevice, out error);
		}

		/// <summary>
		/// Gets the type of CP that is assigned to this LogName
		/// </summary>
		public string GetCPType(out int error)
		{
			return EpaApiManager.GetLogNameValue(m_Name, "CP_TYPE", out error);
		}

		/// <summary>
		/// Gets whether the delete button should be enabled.
		/// </summary>
		public bool GetEnableDelete(out int error)
		{
			// Any read error counts as "not deletable", so a failed lookup never enables the
			// delete button; every other value, including empty, enables it.
			string enable = EpaApiManager.GetLogNameValue(m_Name, "enable_delete", out error);
			if (enable == "NO" || enable == "false" || error != (int)EpaApiErrCode.PGSP_OK)
			{
				return false;
			}
			else
			{
				return true;
			}

		}

		/// <summary>
		/// Wraps every name from EpaApiManager.GetLogNames, skipping null or empty entries, so each
		/// returned LogName has a non-empty Name.
		/// </summary>
		public static List<LogName> GetLogNames()
		{
			List<LogName> result = new List<LogName>();

			List<string> functionOutput = EpaApiManager.GetLogNames();

			foreach (string i in functionOutput)
			{
				if (!string.IsNullOrEmpty(i))
					result.Add(new LogName(i));
			}

			return result;
		}

		/// <summary>
		/// Rebuilds the full list on every call and compares with case-sensitive string equality;
		/// returns null when no name matches.
		/// </summary>
		public static LogName GetLogNameByName(string name)
		{
			List<LogName> logNames = new List<LogName>();
			logNames = GetLogNames();

			foreach (LogName ln in logNames)
			{
				if (ln.Name == name)
				{
					return ln;
				}
			}

			return null;
		}


	}
}
