/*
 * Hosts one ITpfHandler instance as a named-pipe service at an address built from the assembly
 * version and a process id. The ServiceHost is created lazily on first access to its property, so
 * setting CloseTimeout before Run configures the same host that Run then opens. Run opens the host
 * on a background task and returns at once. WaitRunning must only be called after Run, because it
 * blocks on the task that Run stores. Dispose closes the host, logs and ignores any error, and
 * drops the reference.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.ServiceModel;
using System.Threading.Tasks;

using log4net;

namespace Siemens.Automation.PMC.Ipc
{
    public class IpcServer : IDisposable
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ITpfHandler m_Handler;
        private ServiceHost m_ServiceHost;
        private Task m_TaskRun;
        public string Address { get; private set; }

        public int CloseTimeout
        {
            // The value is in seconds: setting 5 gives a close timeout of five seconds.
            set { ServiceHost.CloseTimeout = new TimeSpan(0, 0, value); }
        }

        private ServiceHost ServiceHost
        {
            get { return m_ServiceHost ?? (m_ServiceHost = new ServiceHost(m_Handler)); }
            set { m_ServiceHost = value; }
        }

        public IpcServer(ITpfHandler handler) : this(GetDefaultAddress(), handler)
        {
        }

        public IpcServer(string address, ITpfHandler handler)
        {
            m_Handler = handler;
            Address = address;
            s_Logger.InfoFormat("IpcServer address: {0}", Address);
        }


        public static string GetDefaultAddress()
        {
            return GetDefaultAddress(Process.GetCurrentProcess().Id);
        }

		public static string GetDefaultAddress(int processId)
        {
			AssemblyInformationalVersionAttribute v = (AssemblyInformationalVersionAttribute)
				Assembly.GetExecutingAssembly()
					.GetCustomAttribute(typeof(AssemblyInformationalVersionAttribute));

            // The address joins a fixed prefix, the informational version and the process id with
            // slashes. IpcServerFinder derives a peer's address from its process id in the same
            // way.
            return "powerconfig/" + v.InformationalVersion + "/" + processId;
        }

        public void Run(int timeoutInMs = 60000)
        {
            TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutInMs);

            NetNamedPipeBinding binding = new NetNamedPipeBinding
            {
                OpenTimeout = timeout,
                ReceiveTimeout = timeout,
                SendTimeout = timeout
            };

            // The endpoint is added and the host opened inside the task, so any failure surfaces
            // only when the task is waited on.
            m_TaskRun = new TaskFactory().StartNew(() =>
            {
                ServiceHost.AddServiceEndpoint(
                 typeof(ITpfHandler),
                  binding,
                  new Uri("net.pipe://localhost/" + Address)
                              );
                ServiceHost.Open();
            });
        }

        public void WaitRunning(int timoutInMs = 60000)
        {
            // If opening failed, Wait throws an AggregateException. If the timeout elapses first,
            // Wait returns false, which is ignored here.
            m_TaskRun.Wait(timoutInMs);
        }

        public void Dispose()
        {
            if (ServiceHost != null)
            {
                try
                {
                    ServiceHost.Close();
                }

                catch (Exception ex)
                {
                    s_Logger.ErrorFormat("Caught exception on closing IpcServer - ignoring: {0}", ex);
                }
            }
            ServiceHost = null;
        }
    }
}
