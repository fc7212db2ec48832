/*
 * Callback that receives log messages and progress values from database configuration operations.
 */
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	public interface IDatabaseConfigAccessListener
	{
		void OnNewLogMessage(LogMessage newMessage);
		void OnNewProgress(double progress);
	}
}
