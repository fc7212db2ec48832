namespace Siemens.Automation.PMC.Runtime
{
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using Business.Communication;
    using Business.Devices;

    /// <summary>
    /// A container for polling jobs
    /// </summary>
    public class PollingJobs : IEnumerable<PollingJob>
    {
        /// <summary>
        /// The table
        /// </summary>
        private readonly ConcurrentDictionary<Device, PollingJob> m_PollingJobs = new ConcurrentDictionary<Device, PollingJob>();

        /// <summary>
        /// Gets the number of polling jobs.
        /// </summary>
        public int Count => this.m_PollingJobs.Count;

        /// <summary>
        /// Gets the connected <see cref="ICommunicationChannel"/> or <c>null</c> if currently not connected
        /// </summary>
        /// <value>
        /// The  <see cref="ICommunicationChannel"/>; otherwise <c>null</c>
        /// </value>
        public ICommunicationChannel ConnectedCommunicationChannel
        {
            get
            {
                // Keys are copied first; the first device reporting Connected gives the channel,
                // and the dictionary has no fixed order.
                Device device = this.m_PollingJobs.Keys.ToArray().FirstOrDefault(x => x.CommunicationChannel.State() == CommunicationState.Connected);
                return device?.CommunicationChannel;
            }
        }

        /// <summary>
        /// Gets the polling job at the specified <see cref="Device"/>.
        /// </summary>
        /// <value>
        /// The polling job.
        /// </value>
        /// <param name="device">The <see cref="Device"/>.</param>
        /// <returns></returns>
        public PollingJob GetOrCreate(Device device)
        {
            // Under contention the factory may run more than once, but only one job is stored and
            // returned.
            return this.m_PollingJobs.GetOrAdd(device, x => new PollingJob(device));
        }

        /// <summary>
        /// Copies all channels of all polling job.
        /// </summary>
        /// <returns></returns>
        public List<IRuntimeInfo> CopyChannels()
        {
            // The result is never null; with no jobs the list is empty.
            List<IRuntimeInfo> list = new List<IRuntimeInfo>();
            foreach (var item in this)
            {
                list.AddRange(item.GetChannels());
            }

            return list;
        }

        /// <summary>
        /// Tries to get polling job at the specified <see cref="Device"/>.
        /// </summary>
        /// <value>
        /// The polling job.
        /// </value>
        /// <param name="device">The <see cref="Device"/>.</param>
        /// <returns></returns>
        public bool TryGetJob(Device device, out PollingJob pollingJob)
        {
            return m_PollingJobs.TryGetValue(device, out pollingJob);
        }

        /// <summary>
        /// Removes the polling job of the specified <see cref="Device"/>.
        /// </summary>
        /// <param name="device">The <see cref="Device"/>.</param>
        public void Remove(Device device)
        {
            PollingJob pollingJob;
            this.m_PollingJobs.TryRemove(device, out pollingJob);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<PollingJob> GetEnumerator()
        {
            return this.m_PollingJobs.Values.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
