/*
 * Drives polling from events rather than a timer. Each YieldForPolling event from the publisher
 * runs one pass over the inherited polling jobs on a thread-pool task, building a request per job
 * and processing it on the job's connected channel. A YieldForCheckOut event, or a pass over an
 * empty job set while the cycle belongs to a collection, unsubscribes both handlers and removes
 * the cycle from that collection under its publisher key. Stop only posts offline values, because
 * there is no dedicated thread here to halt.
 */
namespace Siemens.Automation.PMC.Runtime
{
    using System;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Linq;
    using Business;
    using Business.Communication;
    using Business.Devices;

    public class EventBasedPollingCycle : PollingCycle
    {
        private readonly IEventBasedPollingEventPublisher m_EventPublisher;
        private readonly PollingCycles<IEventBasedPollingEventPublisher, EventBasedPollingCycle> m_ContainingCollection;

        /// <summary>
        /// Reports running only while the global runtime runs and a publisher exists; the
        /// constructor subscribes to the publisher, so one must be given anyway.
        /// </summary>
        public override bool Running => Runtime.Running && this.m_EventPublisher != null;

        /// <summary>
        /// The publisher is this cycle's key in the containing collection, and the parameter order
        /// matches what PollingCycles.GetOrCreate passes to Activator.CreateInstance.
        /// </summary>
        public EventBasedPollingCycle(IEventBasedPollingEventPublisher eventPublisher, PollingCycles<IEventBasedPollingEventPublisher, EventBasedPollingCycle> containingCollection = null)
        {
            this.m_EventPublisher = eventPublisher;
            this.m_EventPublisher.YieldForPolling += this.PollEventHandler;
            this.m_EventPublisher.YieldForCheckOut += this.CheckOutEventHandler;
            this.m_ContainingCollection = containingCollection;
        }

        private void CheckOutEventHandler(object sender, EventArgs e)
        {
            DoOnCheckout();
        }

        private void PollEventHandler(object sender, EventArgs e)
        {
            PollingAsync();
        }

        public override void ChangeCulture(string culture)
        {
        }

        public override void Start()
        {
            PollingAsync();
        }

        public override void Stop(bool abortCycleThread = false)
        {
            List<IRuntimeInfo> list = this.m_PollingJobs.CopyChannels();
            if (list != null)
            {
                SendOfflineValues(list);
            }
        }

        public override void DoOnCheckout()
        {
            // Unsubscribing first keeps further events from starting passes on a cycle being
            // discarded; removal is skipped when the cycle was built without a collection.
            this.m_EventPublisher.YieldForPolling -= this.PollEventHandler;
            this.m_EventPublisher.YieldForCheckOut -= this.CheckOutEventHandler;

            this.m_ContainingCollection?.RemoveByKey(this.m_EventPublisher);
        }

        private async void PollingAsync()
        {
            // Running Polling on the thread pool keeps device requests from blocking the
            // publisher's event call.
            await Task.Run(() => Polling());
        }

        private void Polling()
        {
            // A snapshot lets other threads add or remove jobs while this pass runs.
            PollingJob[] pollingJobArray = this.m_PollingJobs.ToArray();

            // Worker thread, triggered by events.
            foreach (var pollingJob in pollingJobArray)
            {
                if (!Runtime.Running)
                {
                    continue;
                }

                IRequest request = CreateRequest(pollingJob);
                if (!TryPerformRequest(pollingJob, request))
                {
                    // A failed Process ends the whole pass, so later jobs wait for the next event
                    // and the empty-job checkout below is not reached.
                    return;
                }
            }

            // obviously no channels are polled anymore therefore we can remove this non polling cycle
            if (pollingJobArray.Length == 0 && this.m_ContainingCollection != null)
            {
                DoOnCheckout();
            }

            return;
        }
    }
}
