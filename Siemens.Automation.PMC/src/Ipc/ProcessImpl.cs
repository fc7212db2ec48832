/*
 * Puts System.Diagnostics.Process behind IProcess. Process lookup is thereby abstracted:
 * IpcServerFinder receives it through its constructor, so another implementation can supply the
 * process list.
 */
using System.Diagnostics;
using System.Linq;

namespace Siemens.Automation.PMC.Ipc
{
	internal class ProcessImpl : IProcess
	{
		private readonly Process m_Process;

		public ProcessImpl()
		{
		}
        
		private ProcessImpl(Process process)
		{
			m_Process = process;
		}

		public int Id
		{
			get { return m_Process.Id; }
		}

		public string ProcessName
		{
			get { return m_Process.ProcessName; }
		}

		public IProcess[] GetProcesses(string machineName)
		{
			return Process.GetProcesses(machineName).Select(x => new ProcessImpl(x)).ToArray();
		}
	}
}
