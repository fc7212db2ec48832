/*
 * Callback that receives log messages and progress values from user management database
 * operations.
 */
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	public interface IDatabaseUserAccessListener
	{
		void OnNewLogMessage(LogMessage newMessage);
		void OnNewProgress(double progress);
	}
}
