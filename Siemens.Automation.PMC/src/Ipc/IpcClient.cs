/*
 * Connects over a local named pipe to an IpcServer and exposes its ITpfHandler as a proxy. The
 * channel is built lazily on first use of Handler, with every binding timeout set from the
 * constructor value. Dispose aborts the factory and clears the proxy, so a later Handler access
 * builds a fresh channel.
 */
using System;
using System.ServiceModel;

namespace Siemens.Automation.PMC.Ipc
{
    public class IpcClient : IDisposable
    {
        private readonly string m_Address;
        private readonly int m_TimoutInMs;
        private ITpfHandler m_TpfHandler;
        private ChannelFactory<ITpfHandler> m_ChannelFactory;

        public ITpfHandler Handler
        {
            get
            {
                if (m_TpfHandler == null)
                {
                    TimeSpan timeout = TimeSpan.FromMilliseconds(m_TimoutInMs);
                    m_ChannelFactory = new ChannelFactory<ITpfHandler>(
                        new NetNamedPipeBinding
                        {
                            CloseTimeout = timeout,
                            OpenTimeout = timeout,
                            ReceiveTimeout = timeout,
                            SendTimeout = timeout
                        }
                        ,
                        new EndpointAddress("net.pipe://localhost/" + m_Address));
                    // The proxy is cached, so every later Handler call reuses this one channel
                    // until Dispose.
                    m_TpfHandler = m_ChannelFactory.CreateChannel();
                }
                return m_TpfHandler;
            }
        }

        public IpcClient() : this(IpcServer.GetDefaultAddress())
        {
        }

        public IpcClient(string address, int timoutInMs = 60000)
        {
			m_Address = address;
            m_TimoutInMs = timoutInMs;
        }

        /// <summary>
        /// Any handler call would do; this one is used as a probe because it has no side effects on
        /// the server.
        /// </summary>
        public bool Ping()
        {
            try
            {
                Handler.GetProjectPath();
                return true;
            }
            catch (EndpointNotFoundException)
            {
                // Only a missing endpoint gives false; timeouts and other communication errors
                // still propagate to the caller.
                return false;
            }
        }

        public void Dispose()
        {
            if (m_ChannelFactory != null)
            {
                // Abort is used rather than Close, so disposing never waits on the pipe or throws
                // for a faulted channel.
                m_ChannelFactory.Abort();
                m_ChannelFactory = null;
                m_TpfHandler = null;
            }
        }
    }
}
