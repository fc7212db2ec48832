/*
 * Runs Ethernet device searches that work without an IP address, with one controller per local
 * host address. Each controller sends discover, query, identify, configure and reboot requests
 * through a polling cycle. It turns the cycle's data, timeout and error events into Discovered,
 * Finished and Configured events, which it posts to a captured synchronization context. The static
 * entry points fetch or create the controller through a shared reference counter, add one
 * reference per started operation and enqueue a request whose deadline comes from the cycle's
 * clock. Discovery runs a broadcast and then one query per device, and configuration runs query,
 * configure and then reboot. Releasing the last reference closes the polling cycle and drops the
 * controller.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    /// <summary>
    /// Controllers are reached only through the static methods. These share one lock, the counter's
    /// SynchRoot, which guards the change dictionary, the discover list and the instance list.
    /// </summary>
    internal class IpLessSearchController
    {
        /// <summary>
        /// Null until OpenPollingCycle runs and again after Close. EnqueRequest tolerates null, but
        /// the static entry points other than Configure read its Clock directly.
        /// </summary>
        protected IPollingCycle m_PollingCycle;

        /// <summary>
        /// Captured at construction, which happens on the thread of the first Get for this address;
        /// every event is posted here.
        /// </summary>
        private readonly SynchronizationContext m_Context;

        protected readonly IPAddress m_HostIpAddress;

        /// <summary>
        /// Static, so every controller shares it. Each DiscoverNetwork call sets it to half its
        /// timeout, so 4000 ms gives 2000 ms. It is the deadline for queries, configure and reboot
        /// requests, and it stays 0 until the first DiscoverNetwork call.
        /// </summary>
        protected static long m_TimeoutMillisecsGeneral;

        public IPollingCycle PollingCycle {
            get {
                return m_PollingCycle;
            }
        }

        public IPAddress HostIpAddress {
            get {
                return m_HostIpAddress;
            }
        }

        public event EventHandler<EthernetDiscoveredEventArgs> Discovered;

        public event EventHandler<EventArgs> Finished;

        public event EventHandler<ConfigureEventArgs> Configured;

        /// <summary>
        /// Holds every live controller by host address and supplies the lock used throughout this
        /// class.
        /// </summary>
        protected static readonly IpLessSearchControllerReferenceCounter s_ControllerManager = new IpLessSearchControllerReferenceCounter();

        protected static PollingCycleFactory s_PollingCycleFactory = new PollingCycleFactory();

        /// <summary>
        /// Pending address changes, keyed by the old MAC string. Configure adds entries, a later
        /// Configure for the same MAC replaces the entry, and a successful configure response
        /// removes it.
        /// </summary>
        protected readonly Dictionary<string, IpLessDevice.ChangeAddressData> m_IpLessChangeAddressDataDictionary = new Dictionary<string, IpLessDevice.ChangeAddressData>();

        /// <summary>
        /// Discover responses gathered until the discover request times out; they are then turned
        /// into queries and cleared.
        /// </summary>
        private readonly List<IpLessDiscoverResponse> m_IpLessDiscoverResponseList = new List<IpLessDiscoverResponse>();

        protected IpLessSearchController(IPAddress hostIpAddress)
        {
            m_Context = SynchronizationContext.Current;
            m_HostIpAddress = hostIpAddress;
        }

        /// <summary>
        /// Cancels Discover-pathway requests, drops the collected discover responses and raises
        /// Finished, which releases one reference when a Finished handler is attached. Unlike the
        /// other entry points, it adds no reference.
        /// </summary>
        internal static void CancelDiscoverNetwork(IPAddress localAddress, EventHandler<EthernetDiscoveredEventArgs> onDiscoveredEventHandler, EventHandler<EventArgs> onFinishedEventHandler, EventHandler<ConfigureEventArgs> onConfiguredEventHandler)
        {
            IpLessSearchController ipLessSearchController = s_ControllerManager.Get(localAddress, onDiscoveredEventHandler, onFinishedEventHandler, onConfiguredEventHandler);
            ipLessSearchController.m_PollingCycle.Cancel(RequestPathway.Discover);
            lock (s_ControllerManager.SynchRoot) {
                ipLessSearchController.m_IpLessDiscoverResponseList.Clear();
            }
            ipLessSearchController.FireFinishedThreadSafe();
        }

        /// <summary>
        /// For each change, records it under its old MAC, adds one reference and enqueues a
        /// Configure-pathway query to that MAC; the query response in OnDataReceived then leads to
        /// the configure request. Nothing is sent when the controller has no polling cycle, and the
        /// deadline is the general timeout set by the last DiscoverNetwork.
        /// </summary>
        internal static void Configure(IPAddress localAddress, IEnumerable<IpLessDevice.ChangeAddressData> ipLessDeviceChangeAddressData, EventHandler<EthernetDiscoveredEventArgs> onDiscoveredEventHandler, EventHandler<EventArgs> onFinishedEventHandler, EventHandler<ConfigureEventArgs> onConfiguredEventHandler, PollingCycleFactory pollingCycleFactory)
        {
            lock (s_ControllerManager.SynchRoot) {
                IpLessSearchController ipLessSearchController = s_ControllerManager.Get(localAddress, onDiscoveredEventHandler, onFinishedEventHandler, onConfiguredEventHandler);
                if (ipLessSearchController.m_PollingCycle == null) {
                    return;
                }
                foreach (IpLessDevice.ChangeAddressData ipLessDeviceChangeAddressDatum in ipLessDeviceChangeAddressData) {
                    ipLessSearchController.m_IpLessChangeAddressDataDictionary[ipLessDeviceChangeAddressDatum.OldMacAddressString] = ipLessDeviceChangeAddressDatum;
                    s_ControllerManager.IncrementCount(localAddress);
                    ipLessSearchController.EnqueRequest(RequestFactory.Create(new IpLessQueryRequest(ipLessDeviceChangeAddressDatum.OldAddress.MacAddress), ipLessSearchController.m_PollingCycle.Clock.GetFutureTimeStamp(m_TimeoutMillisecsGeneral), RequestPathway.Configure));
                }
            }
        }

        /// <summary>
        /// The broadcast request waits the full timeout so responses can accumulate, while the
        /// later queries get half of it. For example, 3000 ms gives a 3000 ms discover deadline and
        /// 1500 ms per query. The shared general timeout is set before the lock is taken.
        /// </summary>
        public static void DiscoverNetwork(IPAddress localAddress, TimeSpan discoverTimeout, EventHandler<EthernetDiscoveredEventArgs> onDiscoveredEventHandler, EventHandler<EventArgs> onFinishedEventHandler, EventHandler<ConfigureEventArgs> onConfiguredEventHandler)
        {
            long totalMilliseconds = (long)discoverTimeout.TotalMilliseconds;
            m_TimeoutMillisecsGeneral = totalMilliseconds / 2L;
            lock (s_ControllerManager.SynchRoot) {
                IpLessSearchController ipLessSearchController = s_ControllerManager.Get(localAddress, onDiscoveredEventHandler, onFinishedEventHandler, onConfiguredEventHandler);
                s_ControllerManager.IncrementCount(localAddress);
                ipLessSearchController.EnqueRequest(RequestFactory.Create(new IpLessDiscoverRequest(), ipLessSearchController.m_PollingCycle.Clock.GetFutureTimeStamp(totalMilliseconds), RequestPathway.Discover));
            }
        }

        /// <summary>
        /// Sends an identify request to one MAC on the Discover pathway; the identify response or
        /// its timeout releases the reference taken here.
        /// </summary>
        public static void PingDevice(IPAddress localAddress, byte[] macAddress, EventHandler<EthernetDiscoveredEventArgs> onDiscoveredEventHandler, EventHandler<EventArgs> onFinishedEventHandler, EventHandler<ConfigureEventArgs> onConfiguredEventHandler, int timeoutInMillisecs = 100)
        {
            lock (s_ControllerManager.SynchRoot) {
                IpLessSearchController ipLessSearchController = s_ControllerManager.Get(localAddress, onDiscoveredEventHandler, onFinishedEventHandler, onConfiguredEventHandler);
                s_ControllerManager.IncrementCount(localAddress);
                ipLessSearchController.EnqueRequest(RequestFactory.Create(new IpLessIdentifyRequest(macAddress), ipLessSearchController.m_PollingCycle.Clock.GetFutureTimeStamp(timeoutInMillisecs), RequestPathway.Discover));
            }
        }

        /// <summary>
        /// Enqueues a query and returns at once. The result receives the controller, the MAC and
        /// the counter's DecrementCount, and the device data arrives later through Discovered.
        /// </summary>
        public static IpLessResult QueryDevice(IPAddress localAddress, byte[] macAddress, EventHandler<EthernetDiscoveredEventArgs> onDiscoveredEventHandler, EventHandler<EventArgs> onFinishedEventHandler, EventHandler<ConfigureEventArgs> onConfiguredEventHandler, int timeoutInMillisecs = 100)
        {
            lock (s_ControllerManager.SynchRoot) {
                IpLessSearchController ipLessSearchController = s_ControllerManager.Get(localAddress, onDiscoveredEventHandler, onFinishedEventHandler, onConfiguredEventHandler);
                s_ControllerManager.IncrementCount(localAddress);
                ipLessSearchController.EnqueRequest(RequestFactory.Create(new IpLessQueryRequest(macAddress), ipLessSearchController.m_PollingCycle.Clock.GetFutureTimeStamp(timeoutInMillisecs), RequestPathway.Discover));
                return new IpLessResult(ipLessSearchController, macAddress, s_ControllerManager.DecrementCount);
            }
        }

        /// <summary>
        /// Requests are dropped silently once the polling cycle has been closed.
        /// </summary>
        protected void EnqueRequest(Request request)
        {
            m_PollingCycle?.EnqueRequest(request);
        }

        protected void Close()
        {
            ClosePollingCycle();
        }

        /// <summary>
        /// Runs on the polling cycle's thread. Events are posted to the captured context; the
        /// dictionary and list are changed here under the controller manager's lock.
        /// </summary>
        private void OnDataReceived(object sender, DataRecievedEventArgs e)
        {
            Request arg = e.Request;
            IpLessMessage response = e.Response;
            // A null response ends handling here, and no reference is released.
            if (response == null) {
                return;
            }
            IpLessConfigureResponse ipLessConfigureResponse = response as IpLessConfigureResponse;
            if (ipLessConfigureResponse != null) {
                // On success the pending change is reported and removed, and a reboot request
                // follows. The reference stays held until the cycle raises RebootRequestReceived.
                // The dictionary indexer needs an entry for the responding MAC.
                if (ipLessConfigureResponse.AddressChangeWasSuccessful) {
                    lock (s_ControllerManager.SynchRoot) {
                        FireConfiguredThreadSafe(new ConfigureEventArgs(m_IpLessChangeAddressDataDictionary[ipLessConfigureResponse.MacAddressString], ipLessConfigureResponse.AddressChangeWasSuccessful, -1));
                        m_IpLessChangeAddressDataDictionary.Remove(response.MacAddressString);
                    }
                    m_PollingCycle.EnqueRequest(RequestFactory.Create(new IpLessRebootRequest(response.MacAddress), m_PollingCycle.Clock.GetFutureTimeStamp(m_TimeoutMillisecsGeneral), RequestPathway.Configure));
                    return;
                }
                // On failure the event carries no change data, only the device's error code. The
                // reference is released at once and the dictionary entry is kept.
                FireConfiguredThreadSafe(new ConfigureEventArgs(null, ipLessConfigureResponse.AddressChangeWasSuccessful, ipLessConfigureResponse.ErrorCode));
                s_ControllerManager.DecrementCount(m_HostIpAddress);
                return;
            }
            IpLessDiscoverResponse ipLessDiscoverResponse = response as IpLessDiscoverResponse;
            // Discover responses are reported at once and also saved, so OnTimeOut can query each
            // device later.
            if (ipLessDiscoverResponse != null) {
                lock (s_ControllerManager.SynchRoot) {
                    m_IpLessDiscoverResponseList.Add(ipLessDiscoverResponse);
                }
                FireDiscoveredThreadSafe(ipLessDiscoverResponse);
                return;
            }
            IpLessQueryResponse ipLessQueryResponse = response as IpLessQueryResponse;
            if (ipLessQueryResponse != null) {
                FireDiscoveredThreadSafe(ipLessQueryResponse);
                // A Configure-pathway query means the device answered during Configure, so the
                // stored change for its MAC becomes a configure request in the layout its opcode
                // version needs.
                if (arg.RequestPathway.HasFlag(RequestPathway.Configure)) {
                    lock (s_ControllerManager.SynchRoot) {
                        IpLessMessage request = CreateIpLessConfigRequest(ipLessQueryResponse, m_IpLessChangeAddressDataDictionary[response.MacAddressString]);
                        m_PollingCycle.EnqueRequest(RequestFactory.Create(request, m_PollingCycle.Clock.GetFutureTimeStamp(m_TimeoutMillisecsGeneral), RequestPathway.Configure));
                    }
                }
                // The answer to the last outstanding Discover-pathway request ends the search;
                // Finished then releases one reference.
                if (arg.RequestPathway.HasFlag(RequestPathway.Discover) && !m_PollingCycle.Pending(RequestPathway.Discover)) {
                    FireFinishedThreadSafe();
                }
            }
            // Identify responses release their reference whether or not PingResponseWasSuccessful
            // is set.
            if (response is IpLessIdentifyResponse) {
                s_ControllerManager.DecrementCount(m_HostIpAddress);
            }
        }

        /// <summary>
        /// Ends a configuration: the reference taken by Configure is released only when the cycle
        /// reports the reboot request.
        /// </summary>
        private void OnRebootRequested(object sender, EventArgs e)
        {
            s_ControllerManager.DecrementCount(m_HostIpAddress);
        }

        private void OnTimeOut(object sender, TimeOutEventArgs e)
        {
            foreach (Request request in e.RequestList) {
                // The broadcast deadline ends the collection phase, and each device that answered
                // gets a query with the general timeout.
                if (request.IpLessMessage.IsDiscoverRequest()) {
                    lock (s_ControllerManager.SynchRoot) {
                        // No devices answered, so the search ends right away and no queries are sent.
                        // The loop then moves on to any later requests in this list.
                        if (!m_IpLessDiscoverResponseList.Any()) {
                            FireFinishedThreadSafe();
                            continue;
                        }
                        foreach (IpLessDiscoverResponse ipLessDiscoverResponse in m_IpLessDiscoverResponseList) {
                            m_PollingCycle.EnqueRequest(RequestFactory.Create(new IpLessQueryRequest(ipLessDiscoverResponse.MacAddress), m_PollingCycle.Clock.GetFutureTimeStamp(m_TimeoutMillisecsGeneral), RequestPathway.Discover));
                        }
                        m_IpLessDiscoverResponseList.Clear();
                    }
                }
                // A Discover-pathway query that got no answer still counts toward finishing once
                // no Discover requests remain. Configure-pathway queries that time out release
                // nothing here.
                if (request.IpLessMessage.IsQueryRequest() && request.RequestPathway == RequestPathway.Discover && !m_PollingCycle.Pending(RequestPathway.Discover)) {
                    FireFinishedThreadSafe();
                }
                if (request.IpLessMessage.IsIdentifyRequest() || request.IpLessMessage.IsConfigureRequest()) {
                    if (request.IpLessMessage.IsIdentifyRequest()) {
                        s_ControllerManager.DecrementCount(m_HostIpAddress);
                    }
                    if (request.IpLessMessage.IsConfigureRequest()) {
                        // A RetryNumber of 0 becomes 5, and later timeouts count down to 4, 3 and
                        // 2. At 1 the request is given up and its reference is released. A request
                        // starting at 0 is therefore re-enqueued four times, five sends in all.
                        var retryNumber = request.RetryNumber == 0 ? 5 : request.RetryNumber - 1;
                        if (retryNumber > 1) {
                            request.RetryNumber = retryNumber;
                            EnqueRequest(request);
                        } else {
                            s_ControllerManager.DecrementCount(m_HostIpAddress);
                        }
                    }
                }
            }
        }

        private void OnPollingCycleError(object sender, EventArgs e)
        {
            // The error is traced on the captured context, then Finished is raised, which releases
            // one reference.
            m_Context.Post(x => {
                FeedbackHandler.Trace(() => string.Format("{0}: {1}", Resource.SearchForAccessibleDevices_IpLess_CommunicationError, string.Format(Resource.SearchForAccessibleDevices_IpLess_CommunicationErrorCannotOpenUdp_CAT_MESSAGE, 17009)), null, () => TraceMessageType.Error);
            }, null);
            FireFinishedThreadSafe();
        }

        private IpLessMessage CreateIpLessConfigRequest(IpLessQueryResponse queryResponse, IpLessDevice.ChangeAddressData changeAddressData)
        {
            // Version 3 devices get the fixed 24-byte layout, and every other version gets the
            // layout built from the query response.
            if (queryResponse.OpCodeVersion == 3) {
                return new IpLessConfigureRequestV3(queryResponse, changeAddressData);
            }
            return new IpLessConfigureRequest(queryResponse, changeAddressData);
        }

        /// <summary>
        /// Posts only if a handler is attached at posting time; FireDiscovered checks again when
        /// the post runs.
        /// </summary>
        protected virtual void FireDiscoveredThreadSafe(IIpLessDeviceInfo deviceInfo)
        {
            if (Discovered != null) {
                m_Context.Post(x => {
                    FireDiscovered(deviceInfo);
                }, null);
            }
        }

        protected void FireDiscovered(IIpLessDeviceInfo deviceInfo)
        {
            if (Discovered != null) {
                Discovered(this, new EthernetDiscoveredEventArgs(deviceInfo));
            }
        }

        protected void FireConfiguredThreadSafe(ConfigureEventArgs e)
        {
            if (Configured != null) {
                m_Context.Post(x => {
                    Configured?.Invoke(this, e);
                }, null);
            }
        }

        /// <summary>
        /// Finished is posted only while a handler is attached, so with none attached the reference
        /// this would release stays held.
        /// </summary>
        protected virtual void FireFinishedThreadSafe()
        {
            if (Finished != null) {
                m_Context.Post(x => {
                    FireFinished();
                }, null);
            }
        }

        /// <summary>
        /// Releases one reference before notifying. If that was the last one, the controller is
        /// closed before its handlers run.
        /// </summary>
        protected void FireFinished()
        {
            if (Finished != null) {
                s_ControllerManager.DecrementCount(m_HostIpAddress);
                Finished(this, new EventArgs());
            }
        }

        /// <summary>
        /// Unsubscribes after closing so later cycle events no longer reach this controller. The
        /// field is left null, so EnqueRequest drops further requests.
        /// </summary>
        private void ClosePollingCycle()
        {
            if (m_PollingCycle != null) {
                m_PollingCycle.Close();
                m_PollingCycle.DataReceived -= OnDataReceived;
                m_PollingCycle.TimeOut -= OnTimeOut;
                m_PollingCycle.Error -= OnPollingCycleError;
                m_PollingCycle.RebootRequestReceived -= OnRebootRequested;
            }
            m_PollingCycle = null;
        }

        /// <summary>
        /// Keeps a cycle already open for the same host and replaces one bound to another address.
        /// The last factory argument is the timeout in milliseconds divided by 100 with integer
        /// division, so 4000 ms passes 40.
        /// </summary>
        protected void OpenPollingCycle(IPAddress hostIpAddress, TimeSpan discoverTimeout)
        {
            if (m_PollingCycle != null && !m_PollingCycle.HostIpAddress.Equals(hostIpAddress)) {
                ClosePollingCycle();
            }
            if (m_PollingCycle == null) {
                m_PollingCycle = s_PollingCycleFactory.Create(new UdpClientAdapterFactory(), hostIpAddress, (int)discoverTimeout.TotalMilliseconds / 100);
                m_PollingCycle.DataReceived += OnDataReceived;
                m_PollingCycle.TimeOut += OnTimeOut;
                m_PollingCycle.Error += OnPollingCycleError;
                m_PollingCycle.RebootRequestReceived += OnRebootRequested;
            }
        }

        /// <summary>
        /// Default factory, used by the counter unless ControllerFactory is replaced.
        /// </summary>
        public class IpLessSearchControllerFactory : IIpLessSearchControllerFactory
        {
            public IpLessSearchController Create(IPAddress hostIpAddress)
            {
                return new IpLessSearchController(hostIpAddress);
            }
        }

        /// <summary>
        /// All state is static, so every counter instance shares one lock, one factory and one
        /// instance list.
        /// </summary>
        protected class IpLessSearchControllerReferenceCounter
        {
            protected static readonly object SSynchRoot = new object();

            private static IIpLessSearchControllerFactory s_ControllerFactory = new IpLessSearchControllerFactory();

            protected static readonly List<InstanceItem> s_Instances = new List<InstanceItem>(4);

            public object SynchRoot {
                get {
                    return SSynchRoot;
                }
            }

            public IIpLessSearchControllerFactory ControllerFactory {
                get {
                    return s_ControllerFactory;
                }
                set {
                    s_ControllerFactory = value;
                }
            }

            /// <summary>
            /// Does nothing when no controller exists for the address, so Get must come first. The
            /// lock is reentrant, so calling this inside an outer lock on SynchRoot works.
            /// </summary>
            public void IncrementCount(IPAddress ipAddress)
            {
                lock (SSynchRoot) {
                    InstanceItem instanceItem = s_Instances.FirstOrDefault(x => x.Controller.m_HostIpAddress.Equals(ipAddress));
                    if (instanceItem != null) {
                        instanceItem.ReferenceCount++;
                    }
                }
            }

            /// <summary>
            /// When the count falls to zero or below, the controller's polling cycle is closed and
            /// the entry removed; the next Get for that address builds a new controller.
            /// </summary>
            public void DecrementCount(IPAddress ipAddress)
            {
                lock (SSynchRoot) {
                    InstanceItem instanceItem = s_Instances.FirstOrDefault(x => x.Controller.m_HostIpAddress.Equals(ipAddress));
                    if (instanceItem != null) {
                        instanceItem.ReferenceCount--;
                        if (!instanceItem.IsActive) {
                            instanceItem.Controller.Close();
                            s_Instances.Remove(instanceItem);
                        }
                    }
                }
            }

            /// <summary>
            /// Handlers are attached only when a new controller is created, so for an existing
            /// address the handlers passed in are ignored. A new entry starts at count 0, so the
            /// caller must call IncrementCount to keep it alive. The cycle always opens with a 4000
            /// ms timeout.
            /// </summary>
            public virtual IpLessSearchController Get(IPAddress ipAddress, EventHandler<EthernetDiscoveredEventArgs> onDiscoveredEventHandler, EventHandler<EventArgs> onFinishedEventHandler, EventHandler<ConfigureEventArgs> onConfiguredEventHandler)
            {
                lock (SSynchRoot) {
                    InstanceItem instanceItem = s_Instances.FirstOrDefault(x => x.Controller.m_HostIpAddress.Equals(ipAddress));
                    if (instanceItem == null) {
                        IpLessSearchController controller = s_ControllerManager.ControllerFactory.Create(ipAddress);
                        controller.OpenPollingCycle(ipAddress, new TimeSpan(0, 0, 0, 0, 4000));
                        instanceItem = new InstanceItem(controller);
                        s_Instances.Add(instanceItem);
                        if (onDiscoveredEventHandler != null) {
                            instanceItem.Controller.Discovered += onDiscoveredEventHandler;
                        }
                        if (onFinishedEventHandler != null) {
                            instanceItem.Controller.Finished += onFinishedEventHandler;
                        }
                        if (onConfiguredEventHandler != null) {
                            instanceItem.Controller.Configured += onConfiguredEventHandler;
                        }
                    }
                    return instanceItem.Controller;
                }
            }

            /// <summary>
            /// Pairs a controller with the number of operations still using it.
            /// </summary>
            protected class InstanceItem
            {
                public int ReferenceCount { get; set; }

                public IpLessSearchController Controller { get; private set; }

                public bool IsActive {
                    get {
                        return ReferenceCount > 0;
                    }
                }

                public InstanceItem(IpLessSearchController controller)
                {
                    Controller = controller;
                }

                public InstanceItem()
                {
                }
            }
        }

        public interface IIpLessSearchControllerFactory
        {
            IpLessSearchController Create(IPAddress hostIpAddress);
        }
    }
}
