using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Observer interface 
	/// </summary>
	public interface IDownloadListener
	{
		/// <summary>
		/// new log event
		/// </summary>
		/// <param name="newMessage">a log message</param>
		void OnNewLogMessage(LogMessage newMessage);
		/// <summary>
		/// new progress event
		/// </summary>
		/// <param name="progress">progress percentage in range of [0..1]</param>
		void OnNewProgress(double progress);
	}
}
