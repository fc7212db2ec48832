namespace Siemens.Automation.PMC.Runtime
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Collection with a unique type of key of a pair with a <see cref="PollingCycle"/>
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TPollingCycle"></typeparam>
    public class PollingCycles<TKey, TPollingCycle> : IEnumerable<TPollingCycle>
        where TPollingCycle : IPollingCycle
    {
        /// <summary>
        /// The table
        /// </summary>
        private readonly ConcurrentDictionary<TKey, TPollingCycle> m_PollingCycles = new ConcurrentDictionary<TKey, TPollingCycle>();

        /// <summary>
        /// Changes the culture.
        /// </summary>
        /// <param name="culture">If not null and if a polling cycle is currently active, the current polling cycle will be informed about a change of <see cref="CultureInfo"/>.</param>
        public void ChangeCulture(string culture)
        {
            foreach (var value in this.m_PollingCycles.Values)
            {
                value.ChangeCulture(culture);
            }
        }

        /// <summary>
        /// Tries to get the <see cref="PollingCycle"/> with the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="pollingCycle">The polling cycle found under the key.</param>
        /// <returns><c>true</c> if a polling cycle exists under the key; otherwise <c>false</c></returns>
        public bool TryGetValue(TKey key, out TPollingCycle pollingCycle)
        {
            return this.m_PollingCycles.TryGetValue(key, out pollingCycle);
        }

        /// <summary>
        /// Creates or gets a dedicated polling cycle
        /// </summary>
        /// <param name="key">The key</param>
        /// <returns>The polling cycle under the given key</returns>
        public TPollingCycle GetOrCreate(TKey key)
        {
            TPollingCycle pollingCycle;
            if (!this.m_PollingCycles.TryGetValue(key, out pollingCycle))
            {
                // The cycle type needs a public constructor taking (TKey, this collection), or
                // CreateInstance throws.
                var createdCycle = (TPollingCycle)Activator.CreateInstance(typeof(TPollingCycle), key, this);
                // Two threads may both miss the key; only the stored cycle is used and started,
                // and every caller gets that same instance.
                pollingCycle = this.m_PollingCycles.GetOrAdd(key, createdCycle);

                // A cycle created while the runtime is stopped is not started here; it waits for a
                // later Start.
                if (ReferenceEquals(pollingCycle, createdCycle) && Runtime.Running)
                {
                    pollingCycle.Start();
                }
            }

            return pollingCycle;
        }

        /// <summary>
        /// Removes all polling cycles that do not have any jobs left
        /// </summary>
        public void RemoveEmpties()
        {
            // ToList takes a snapshot so removal does not run over the live enumeration.
            foreach (var kp in this.m_PollingCycles.Where(kvp => kvp.Value.PollingJobs.Count == 0).ToList())
            {
                TPollingCycle pollingCycle;
                m_PollingCycles.TryRemove(kp.Key, out pollingCycle);

                // Checkout runs after removal; for event cycles it removes by key again, which
                // then finds nothing.
                kp.Value.DoOnCheckout();
            }
        }

        /// <summary>
        /// Removes the channel from all polling cycles and removes the cycles left empty.
        /// </summary>
        public void RemoveChannelFromAllCycles(IRuntimeInfo channel)
        {
            foreach (var kp in this.m_PollingCycles)
            {
                kp.Value.RemoveChannel(channel);
            }

            RemoveEmpties();
        }

        /// <summary>
        /// Removes a polling cycle by the given key
        /// </summary>
        /// <param name="key">The key</param>
        public void RemoveByKey(TKey key)
        {
            // The ContainsKey check is not needed for correctness; TryRemove alone handles a
            // missing key.
            if (this.m_PollingCycles.ContainsKey(key))
            {
                TPollingCycle pollingCycleToRemove;
                m_PollingCycles.TryRemove(key, out pollingCycleToRemove);
            }
        }


        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<TPollingCycle> GetEnumerator()
        {
            return this.m_PollingCycles.Values.GetEnumerator();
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
