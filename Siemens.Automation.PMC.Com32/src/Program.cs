/*
 * Hosts the Step7 Com32 communication server as a WCF service on a named-pipe endpoint whose
 * address comes from a parent process ID passed as the first argument. Main sets up log4net from a
 * file named after the executable plus ".log4net", opens the host, then checks every five seconds
 * whether a process with that ID still exists. Once it is gone, the host is closed. A
 * CommunicationException is logged and the host is aborted instead.
 */
using Siemens.Automation.PMC.Protocols.Com32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;

namespace Siemens.Automation.PMC.Com32
{
    class Program
    {
        internal static void Main(string[] arguments)
        {
            // Configure logging
            log4net.Config.XmlConfigurator.Configure(new FileInfo(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath + ".log4net"));

            // Read parent process ID from incoming argument
            int pcfgProcessId = -1;
            if (arguments.Length >= 1)
            {
                // Convert.ToInt32 throws on non-numeric text, and that exception is not caught
                // here; with no argument the ID stays -1 and is still used for the URI.
                pcfgProcessId = Convert.ToInt32(arguments[0]);
            }

            // Log startup info
            s_Logger.InfoFormat("Com32 {0}: Started", pcfgProcessId);
            ServiceHost lcfgServiceHost = new ServiceHost(typeof(CommunicationMasterStep7Com32Server));
            try
            {
                // Prepare service for operation
                ServiceDebugBehavior lcfgServiceDebugBehavior = lcfgServiceHost.Description.Behaviors.Find<ServiceDebugBehavior>() ?? new ServiceDebugBehavior();
                lcfgServiceDebugBehavior.IncludeExceptionDetailInFaults = true;
                lcfgServiceHost.AddServiceEndpoint(typeof(ICommunicationMasterStep7Com32), new NetNamedPipeBinding(), Protocols.Com32.Com32.GetUri(pcfgProcessId));

                // Start communication service
                lcfgServiceHost.Open();

                try
                {
                    // Just keep on waiting and check if parent process is still up... 
                    s_Logger.InfoFormat("Com32 {0}: Up and running...", pcfgProcessId);
                    // The sleep comes before the first check, so shutdown follows the parent's
                    // exit by up to five seconds.
                    do
                    {
                        Thread.Sleep(5000);
                    }
                    while (Process.GetProcesses().FirstOrDefault(x => x.Id == pcfgProcessId) != null);

                    // ... and stop the service ASAP cause ICommunicationMasterStep7Com32.Shutdown() is not called anymore...
                    s_Logger.InfoFormat("Com32 {0}: Shutting down...", pcfgProcessId);
                }
                finally
                {
                    // Runs even if the wait loop throws, so the pipe endpoint is released.
                    lcfgServiceHost.Close();
                }
            }
            catch (CommunicationException e)
            {
                s_Logger.ErrorFormat("Com32 {0}: Exception occurred {1}", pcfgProcessId, e);
                // Abort is used because Close on a faulted WCF host throws.
                lcfgServiceHost.Abort();
            }
        }
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
