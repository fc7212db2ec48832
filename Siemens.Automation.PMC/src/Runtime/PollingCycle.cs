/*
 * Base for the polling cycles. It holds per-device polling jobs, a list of channels whose
 * communication state is ignored, and the synchronization context captured at construction.
 * Derived cycles call CreateRequest and then TryPerformRequest for each job: a request is built
 * under the runtime lock only when the job's channel reports Connected, and processing connects,
 * runs and disconnects that channel. Channel updates such as offline values are posted to the
 * captured context instead of running on the polling thread. One lazily created implementation
 * object is shared by all cycles and can be replaced through Impl.
 */
namespace Siemens.Automation.PMC.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Business;
    using Business.Communication;
    using Business.Devices;

    public abstract class PollingCycle : IPollingCycle
    {
        protected static IPollingCycleImpl s_PollingCycleImpl;
        protected readonly PollingJobs m_PollingJobs = new PollingJobs();
        protected readonly SynchronizationContext m_Context;

        public IList<IRuntimeInfo> DontCareCommunicationStateList { get; protected set; }
        public PollingJobs PollingJobs => this.m_PollingJobs;
        public SynchronizationContext Context => this.m_Context;
        public abstract bool Running { get; }
        public abstract void ChangeCulture(string culture);
        public abstract void Stop(bool abortCycleThread = false);
        public abstract void Start();
        public abstract void DoOnCheckout();

        internal static IPollingCycleImpl Impl
        {
            get
            {
                // The first read without a prior set creates and stores the default
                // implementation, and later reads return the stored one.
                return s_PollingCycleImpl ?? (s_PollingCycleImpl = new PollingCycleImplDefault());
            }

            set { s_PollingCycleImpl = value; }
        }

        public PollingCycle()
        {
            // SendOfflineValues and the default implementation post through this context, so a
            // cycle should be built on a thread that has one.
            this.m_Context = SynchronizationContext.Current;
            DontCareCommunicationStateList = new List<IRuntimeInfo>();
        }

        /// <summary>
        /// This method sends an offline event to all specified channels in channelList
        /// </summary>
        /// <param name="channelList"></param>
        protected void SendOfflineValues(IEnumerable<IRuntimeInfo> channelList)
        {
            foreach (var item in channelList)
            {
                // Copying the loop variable gives each posted callback its own channel.
                var channelTmp = item;
                this.m_Context.Post(() =>
                {
                    // Keeps the last value and timestamp but marks them Offline; a channel never
                    // read gets value 0 and DateTime.MinValue.
                    ChannelValueEventArgs newValue = (channelTmp.LastValueEventArgs != null)
                                            ? new ChannelValueEventArgs(channelTmp.LastValueEventArgs.Value, channelTmp.LastValueEventArgs.Timestamp, channelTmp, DataTransfer.Offline)
                                            : new ChannelValueEventArgs(0, DateTime.MinValue, channelTmp, DataTransfer.Offline);
                    channelTmp.UpdateData(newValue);
                });
            }
        }

        protected bool TryPerformRequest(PollingJob pollingJob, IRequest request)
        {
            // A job without a connected channel, or a null request from CreateRequest, counts as
            // success, so the pass moves on to the next job.
            if (pollingJob.ConnectedCommunicationChannel != null && request != null)
            {
                try
                {
                    pollingJob.ConnectToCommunicationChannel();
                    if (!pollingJob.ConnectedCommunicationChannel.Process(request))
                    {
                        // False tells the calling cycle to end its current pass.
                        return false;
                    }
                }
                finally
                {
                    // Disconnect runs even when Process throws; the exception still propagates to
                    // the cycle.
                    pollingJob.DisconnectFromCommunicationChannel();
                }
            }

            return true;
        }

        protected IRequest CreateRequest(PollingJob pollingJob)
        {
            using (Runtime.Instance.Lock())
            {
                // State is queried with the channel's default action name, and any state other
                // than Connected yields a null request.
                if (pollingJob.ConnectedCommunicationChannel != null && pollingJob.ConnectedCommunicationChannel.State(pollingJob.ConnectedCommunicationChannel.DefaultActionName) == CommunicationState.Connected)
                {
                    // get the channels to read
                    List<IRuntimeInfo> pollingChannels = pollingJob.GetChannels().ToList();
                    return pollingJob.ConnectedCommunicationChannel.CreateRequest("MeasuringValues", this, pollingChannels);
                }
            }

            return null;
        }

        public void AddChannel(IRuntimeInfo channel, bool dontCareOfCommunicationState)
        {
            if (channel.Device != null)
            {
                // Channels without a device are ignored; channels of one device share one job,
                // which is created on first add.
                this.m_PollingJobs.GetOrCreate(channel.Device).AddChannel(channel);
                // The Contains check keeps the list free of duplicates.
                if (dontCareOfCommunicationState && !DontCareCommunicationStateList.Contains(channel))
                {
                    DontCareCommunicationStateList.Add(channel);
                }
            }
        }

        public void RemoveChannel(IRuntimeInfo channel)
        {
            if (channel.Device != null)
            {
                PollingJob pollingJob;   
                // A job that loses its last channel is dropped, so PollingJobs.Count reaches zero
                // once every device's job is gone.
                if (PollingJobs.TryGetJob(channel.Device, out pollingJob))
                {
                    // The method RemoveChannel return "true" if there is no channel in the job any more. Then the job will be removed.
                    if (pollingJob.RemoveChannel(channel))
                    {
                        PollingJobs.Remove(channel.Device);
                    }
                }

                if (PollingJobs.Count == 0)
                {
                    if (DontCareCommunicationStateList.Contains(channel))
                    {
                        DontCareCommunicationStateList.Remove(channel);
                    }
                }
            }
        }
    }
}
