/*
 * Runs a background loop that sends queued device-search requests through a UDP adapter, matches
 * incoming replies to the requests waiting for them, and reports results through events. Callers
 * add requests with EnqueRequest. Each pass of PollingCycleCore sends at most one queued request,
 * recording it in the RequestTable if a reply is expected, then waits for one datagram and looks
 * up the request it answers. After each receive the shared Clock advances, and requests whose
 * deadline has passed are removed from the table and raised in TimeOut. Close discards pending
 * requests and stops the loop.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;

    using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages;

    public class PollingCycle : IPollingCycle
    {
        /// <summary>
        /// Operation code for queries; while a request with this code is still in the table, a
        /// queued query is held back, so queries go out one at a time.
        /// </summary>
        private const byte QueryOpCode = 53;

        /// <summary>
        /// Sending a message with this operation code raises RebootRequestReceived.
        /// </summary>
        private const byte RebootOpCode = 68;

        /// <summary>
        /// Advanced from the time index returned by each receive; its CurrentTimeStamp is what
        /// request deadlines are compared against.
        /// </summary>
        private readonly Clock m_Clock = new Clock();

        /// <summary>
        /// Requests waiting to be sent, in order; Cancel for a single pathway replaces this queue
        /// with a filtered copy.
        /// </summary>
        protected Queue<Request> m_RequestQueue;

        /// <summary>
        /// Sent requests still awaiting a reply, keyed by MAC address and operation code.
        /// </summary>
        protected RequestTable m_RequestTable;

        /// <summary>
        /// Created on the background task in Run, so it stays null until that task has started.
        /// </summary>
        protected IUdpClientAdapter m_UdpClientAdapter;

        /// <summary>
        /// Ends the first loop in Run, and once cancelled makes EnqueRequest ignore new requests.
        /// </summary>
        protected readonly CancellationTokenSource m_TokenSource;

        private readonly IUdpClientAdapterFactory m_UdpClientAdapterFactory;

        private readonly IPAddress m_HostIpAddress;

        /// <summary>
        /// Guards the queue and the send step against concurrent use by callers and the polling
        /// task.
        /// </summary>
        private readonly object m_Lock = new object();

        /// <summary>
        /// Passed unchanged to the adapter factory when the socket is created.
        /// </summary>
        private readonly int m_Timeout;

        public event EventHandler<DataRecievedEventArgs> DataReceived;

        public event EventHandler<TimeOutEventArgs> TimeOut;

        public event EventHandler<EventArgs> Error;

        public event EventHandler<EventArgs> RebootRequestReceived;

        /// <summary>
        /// Polling starts at once: Run is the last step, after the queue and table exist, because
        /// the background task uses them immediately.
        /// </summary>
        public PollingCycle(IUdpClientAdapterFactory udpClientAdapterFactory, IPAddress hostIpAddress, int timeout)
        {
            m_Timeout = timeout;
            m_HostIpAddress = hostIpAddress;
            m_UdpClientAdapterFactory = udpClientAdapterFactory;
            m_TokenSource = new CancellationTokenSource();
            m_RequestQueue = new Queue<Request>();
            m_RequestTable = new RequestTable();
            this.Run();
        }

        public Clock Clock
        {
            get
            {
                return m_Clock;
            }
        }

        public IPAddress HostIpAddress
        {
            get
            {
                if (this.m_UdpClientAdapter == null)
                {
                    return new IPAddress(new byte[4]);
                }

                return this.m_UdpClientAdapter.HostIpAddress;
            }
        }

        /// <summary>
        /// Put Request in the queue ready for Polling Cycle to process.
        /// </summary>
        /// <param name="entry">Request object.</param>
        public void EnqueRequest(Request entry)
        {
            lock (m_Lock)
            {
                // After Close, new requests are dropped without notice.
                if (!m_TokenSource.IsCancellationRequested)
                {
                    this.m_RequestQueue.Enqueue(entry);
                }
            }
        }

        /// <summary>
        /// True if a tracked or queued request has a pathway that includes every flag of
        /// requestPathway.
        /// </summary>
        public bool Pending(RequestPathway requestPathway)
        {
            lock (m_Lock)
            {
                return m_RequestTable.Contains(requestPathway) || m_RequestQueue.Any(x => x.RequestPathway.HasFlag(requestPathway));
            }
        }

        /// <summary>
        /// Cancels the Requests of the given pathway.
        /// </summary>
        public void Cancel(RequestPathway requestPathway)
        {
            lock (m_Lock)
            {
                // Cancelling both pathways empties the queue outright.
                if (requestPathway == (RequestPathway.Configure | RequestPathway.Discover))
                {
                    this.m_RequestQueue.Clear();
                }
                else
                {
                    // Example: cancelling Discover leaves Configure as remainingPathway, so only
                    // queued requests carrying the Configure flag are kept, including those that
                    // carry both flags.
                    var remainingPathway = (RequestPathway.Configure | RequestPathway.Discover) ^ requestPathway;
                     this.m_RequestQueue = new Queue<Request>(this.m_RequestQueue.Where(x => x.RequestPathway.HasFlag(remainingPathway)));
                }

                // Requests already sent are cancelled in the table as well.
                this.m_RequestTable.Cancel(requestPathway);
            }
        }

        /// <summary>
        /// To finish socket communications and exit the Run loop.
        /// </summary>
        public void Close()
        {
            // Pending requests are discarded before the token is cancelled; once cancelled,
            // EnqueRequest accepts nothing more.
            this.Cancel(RequestPathway.Configure | RequestPathway.Discover);
            this.m_TokenSource.Cancel();
        }

        /// <summary>
        /// Polls the network.
        /// </summary>
        protected internal virtual void Run()
        {
            // The adapter is created inside the task, so creation, polling and disposal run on the
            // task's thread; a SocketException from any of them raises Error instead of escaping.
            var task = new Task(
                () =>
                    {
                        try
                        {
                           var udpClient = this.m_UdpClientAdapter = m_UdpClientAdapterFactory.Create(this.m_HostIpAddress, this.m_Timeout);

                            try
                            {
                                while (!m_TokenSource.IsCancellationRequested)
                                {
                                    this.PollingCycleCore();
                                }
                                // After cancellation, requests still in the queue are sent before
                                // the adapter is disposed.
                                while (this.m_RequestQueue.Any())
                                {
                                    this.PollingCycleCore();
                                }
                            }
                            finally
                            {
                                if (udpClient != null)
                                {
                                    udpClient.Dispose();
                                }
                            }
                        }
                        catch (System.Net.Sockets.SocketException)
                        {
                            this.FireError();
                        }
                    });
            task.Start();
        }

        protected internal void PollingCycleCore()
        {
            // Only one instance of Query (Query should be send one (re)try at a time)
            int indexTime;
            byte[] receiveBytes;

            lock (this.m_Lock)
            {
                if (m_RequestQueue.Any())
                {
                    // A query at the head of the queue stays there, and so blocks everything
                    // behind it, while a query is outstanding in the table; other requests are
                    // sent normally.
                    if (!(m_RequestQueue.Peek().IpLessMessage.IsQueryRequest() && m_RequestTable.Contains(QueryOpCode)))
                    {
                        var request = this.m_RequestQueue.Dequeue();
                        // Only requests that expect a reply are tracked; Add merges a request into
                        // an existing entry with the same MAC and operation code.
                        if (request.IsResponseNeeded)
                        {
                            this.m_RequestTable.Add(request);
                        }

                        // RetryNumber starts at 0 and is not changed here, so the 100 ms pause
                        // applies only once something else has set it above 1.
                        if (request.RetryNumber > 1)
                        {
                            Thread.Sleep(100);
                        }

                        // Uses the adapter created by Run's task, so this method requires that
                        // task to have started.
                        this.m_UdpClientAdapter.Send(request.IpLessMessage.GetBinary());
                        if (request.IpLessMessage.OpCode == RebootOpCode)
                        {
                            this.FireRebootRequestProcessed();
                        }
                    }
                }
            }

            // Waits for a datagram; indexTime feeds the clock whether or not data arrived.
            receiveBytes = this.m_UdpClientAdapter.ReceiveAndWait(out indexTime);
            this.Clock.Update(indexTime);
            if (receiveBytes != null)
            {
                // Bytes the factory cannot turn into a message, and replies with no matching
                // request, are ignored.
                var ipLessMessage = IpLessMessageResponseFactory.Create(receiveBytes);
                if (ipLessMessage != null)
                {
                    var request = this.m_RequestTable.Get(ipLessMessage);
                    if (request != null)
                    {
                        this.FireDataReceived(request, ipLessMessage);
                    }
                }
            }

            // Runs on every pass, so expiry is checked even when nothing was received; subscribers
            // get an empty list when nothing expired.
            this.FireTimeOut(this.m_RequestTable.Refresh(m_Clock.CurrentTimeStamp));
        }

        /// <summary>
        /// Called while m_Lock is held; the handler runs on the same thread, so it can still call
        /// EnqueRequest or Cancel, which re-enter the lock.
        /// </summary>
        protected void FireRebootRequestProcessed()
        {
            if (this.RebootRequestReceived != null)
            {
                this.RebootRequestReceived(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Raised on the polling thread, outside m_Lock.
        /// </summary>
        protected void FireDataReceived(Request request, IpLessMessage response)
        {
            if (this.DataReceived != null)
            {
                DataReceived(this, new DataRecievedEventArgs(request, response));
            }
        }

        protected void FireTimeOut(IEnumerable<Request> requests)
        {
            if (this.TimeOut != null)
            {
                this.TimeOut(this, new TimeOutEventArgs(requests));
            }
        }

        protected void FireError()
        {
            if (this.Error != null)
            {
                this.Error(this, new EventArgs());
            }
        }

        protected internal void DisposeUdp()
        {
            m_UdpClientAdapter.Dispose();
        }
    }

    /// <summary>
    /// Carries the requests that Refresh removed as overdue in one polling pass.
    /// </summary>
    public class TimeOutEventArgs : EventArgs
    {
        public TimeOutEventArgs(IEnumerable<Request> requestList)
        {
            this.RequestList = requestList;
        }

        public IEnumerable<Request> RequestList { get; private set; }
    }
}
