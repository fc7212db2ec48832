/*
 * Finds other running instances of the application and hands a Tpf to the one that already has the
 * same project open. The candidate processes are found by name. Each one is reached through an
 * IpcClient at the address IpcServer would use for that process id. An instance with no project
 * qualifies only when the Tpf names no project either. Among the matches, a writable instance is
 * preferred. The chosen instance is brought to the foreground. It is then either told to inform
 * its user (when busy) or given the Tpf to parse.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Siemens.Automation.PMC.Ipc
{
    public class IpcServerFinder
    {
        private readonly IProcess m_Process;

        public IpcServerFinder() : this(new ProcessImpl())
        {
        }

        public IpcServerFinder(IProcess process)
        {
            m_Process = process;
        }

        public bool ActivateRunningInstance(Tpf tpf, int timoutInMs = 60000)
        {
            List<IpcClient> clients = new List<IpcClient>();
            foreach (string address in GetServerAddresses())
            {
                var client = new IpcClient(address, timoutInMs);
                if (client.Ping())
                {
                    string projectPath = client.Handler.GetProjectPath();
                    // An instance with no project open is only reused for a Tpf that also names no
                    // project, so an empty window is not filled with another project.
                    if (string.IsNullOrEmpty(projectPath))
                    {
                        if (string.IsNullOrEmpty(tpf.ProjectPath))
                        {
                            clients.Add(client);
                        }
                    }
                    else
                    {
                        try
                        {
                            // If a path is too long to normalise, the raw string is kept and
                            // compared as it is.
                            projectPath = Path.GetFullPath(projectPath);
                        }
                        catch (PathTooLongException)
                        {

                        }

                        string tpfProjectPath = tpf.GetProjectPath();
                        try
                        {
                            tpfProjectPath = Path.GetFullPath(tpf.GetProjectPath());
                        }
                        catch (PathTooLongException)
                        {

                        }

                        // Paths match when they are equal ignoring case. A server path of exactly
                        // 260 characters also matches when it occurs anywhere inside the Tpf's
                        // path.
                        if (string.Equals(projectPath, tpfProjectPath, System.StringComparison.OrdinalIgnoreCase)
                            || (projectPath.Length == 260 && tpfProjectPath.Contains(projectPath)))
                        {
                            clients.Add(client);
                        }
                    }
                }
                // A copy that does not match is let go at once, so its pipe does not stay open.
                if (!clients.Contains(client))
                    client.Dispose();
            }

            if (clients.Any())
            {
                // A match that is not read-only wins; if all are read-only, the first match found
                // is used.
                IpcClient client = clients.FirstOrDefault(x => !x.Handler.IsReadOnly()) ?? clients.First();

                client.Handler.SetToForegound();
                if (client.Handler.IsBusy())
                {
                    client.Handler.InformUser();
                }
                else
                {
                    client.Handler.ParseTpf(tpf);
                }
                return true;
            }
            return false;
        }

        public IEnumerable<string> GetServerAddresses()
        {
            // The local machine is searched, and the current process is excluded so an instance
            // never activates itself. The address embeds this assembly's version, so it only
            // reaches servers that built their address with the same version.
            return m_Process
                .GetProcesses(".")
                .Where(x => x.ProcessName.StartsWith("Siemens.Automation.PMC.PowerConfig"))
                .Where(x => x.Id != System.Diagnostics.Process.GetCurrentProcess().Id)
                .Select(x => IpcServer.GetDefaultAddress(x.Id));
        }
    }
}
