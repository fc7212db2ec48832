/*
 * Thread-safe queue that keeps only the newest items up to its limit: each Enqueue adds first,
 * then drops the oldest items until the count is within the limit. With limit 3, enqueuing 1, 2,
 * 3, 4 leaves 2, 3, 4. A limit of 0 or less empties it after every add.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Utils
{
    public class FixedSizedConcurrentQueue<T> : IEnumerable<T>
    {
        private readonly int m_Limit;
        private readonly ConcurrentQueue<T> m_Queue = new ConcurrentQueue<T>();
        private readonly object lockObj = new object();

        public FixedSizedConcurrentQueue(int limit)
        {
            m_Limit = limit;
        }

        public void Enqueue(T obj)
        {
            m_Queue.Enqueue(obj);
            // The lock serializes trimming among writers, while the add itself happens outside the
            // lock.
            lock (lockObj)
            {
                T overflow;
                while (m_Queue.Count > m_Limit && m_Queue.TryDequeue(result: out overflow)) ;
            }
        }
        
        public IEnumerator<T> GetEnumerator()
        {
            // ConcurrentQueue enumerates a moment-in-time snapshot, so it is safe to iterate while
            // other threads enqueue.
            return m_Queue.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
