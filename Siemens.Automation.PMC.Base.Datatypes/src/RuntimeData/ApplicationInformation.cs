/*
 * Records, when it is constructed, the current process's executable path, machine name and process
 * ID. The values are exposed read-only, and ToString joins them into one line with each value
 * quoted.
 */
using System;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
	[Serializable()]
	public class ApplicationInformation
	{
		private string executablePath;
		private string hostName;
		private int processID;
		
		public ApplicationInformation()
		{
			// Joins the base directory and the domain's friendly name with no separator, e.g.
			// "C:\App\" and "Tool.exe" give "C:\App\Tool.exe".
			executablePath = AppDomain.CurrentDomain.BaseDirectory + AppDomain.CurrentDomain.FriendlyName;
			hostName = System.Environment.MachineName;
			processID = System.Diagnostics.Process.GetCurrentProcess().Id;
		}
		
		public override string ToString()
		{
			System.Text.StringBuilder toRet = new System.Text.StringBuilder();
			toRet.Append("Host: '");
			toRet.Append(hostName);
			toRet.Append("' Executable: '");
			toRet.Append(executablePath);
			toRet.Append("' ProcessID: '");
			toRet.Append(processID);
			toRet.Append("'");
			return toRet.ToString();
		}
		public string ExecutablePath
		{
			get
			{
				return this.executablePath;
			}
		}
		public string HostName
		{
			get
			{
				return this.hostName;
			}
		}
		public int ProcessID
		{
			get
			{
				return this.processID;
			}
		}
	}
}
