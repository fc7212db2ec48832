/*
 * Identifies a process by id and name and lists the processes running on a named machine.
 */
using System.ServiceModel;

namespace Siemens.Automation.PMC.Ipc
{
    public interface IProcess
    {
        int Id { get; }
        string ProcessName { get; }

        IProcess[] GetProcesses(string machineName);
    }
}
