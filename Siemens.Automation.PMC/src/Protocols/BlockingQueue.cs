namespace Siemens.Automation.PMC.Protocols
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Queue class with support for multi-threading.
    /// </summary>
    public class BlockingQueue<T>
    {
        private readonly Queue<T> myQueue = new Queue<T>();
        private readonly object syncRoot;
        private bool open;

        public BlockingQueue()
        {
            syncRoot = new object();
            open = true;
        }

        /// <summary>
        /// Opens a queue so that data can be added/received by clients.
        /// </summary>
        public void Open()
        {
            // Reopening does not wake any waiters, because only Enqueue and Close pulse the
            // monitor.
            lock (this.syncRoot)
            {
                open = true;
            }
        }

        /// <summary>
        /// Closes a queue so that data cannot be added/received by clients.
        /// </summary>
        public void Close()
        {
            lock (this.syncRoot)
            {
                open = false;
                // Wakes every blocked Dequeue and DequeueAll so they return default or null
                // instead of waiting for their timeout.
                Monitor.PulseAll(this.syncRoot);
            }
        }

        /// <summary>
        /// Deletes all the entities from the queue.
        /// </summary>
        public void Clear()
        {
            lock (this.syncRoot)
            {
                // Waiters are not pulsed, and they keep waiting until the next Enqueue.
                this.myQueue.Clear();
            }
        }

        /// <summary>
        /// Adds an object to the end of the Queue.
        /// </summary>
        /// <param name="obj">The object to be added.</param>
        public void Enqueue(T obj)
        {
            lock (syncRoot)
            {
                myQueue.Enqueue(obj);
                // PulseAll rather than Pulse, because both Dequeue and DequeueAll waiters may be
                // blocked on the same monitor.
                Monitor.PulseAll(syncRoot);
            }
        }

        /// <summary>
        /// Removes an object from the queue. If the queue is empty, this method
        /// will wait until an element is added.
        /// </summary>
        /// <returns>The removed entity.</returns>
        public T Dequeue()
        {
            bool timeoutOccured;
            return Dequeue(-1, out timeoutOccured);
        }

        /// <summary>
        /// Removes an object from the queue. If the queue is empty, this method
        /// will wait until an element is added or the timeout is reached.
        /// </summary>
        /// <param name="timeout"></param>
        /// <param name="timeoutOccured"></param>
        /// <returns>The removed entity.</returns>
        public T Dequeue(TimeSpan timeout, out bool timeoutOccured)
        {
            // Timeouts are clamped to the range from 0 to int.MaxValue milliseconds, and
            // InfiniteTimeSpan becomes -1, which is what Monitor.Wait expects.
            var milliseconds = timeout == Timeout.InfiniteTimeSpan
                ? Timeout.Infinite
                : (int)Math.Max(0, Math.Min(timeout.TotalMilliseconds, int.MaxValue));
            return Dequeue(milliseconds, out timeoutOccured);
        }

        /// <summary>
        /// Removes an object from the queue. If the queue is empty, this method
        /// will wait until an element is added or the timeout is reached.
        /// </summary>
        /// <param name="timeout"></param>
        /// <param name="timeoutOccured"></param>
        /// <returns>The removed entity.</returns>
        public T Dequeue(int timeout, out bool timeoutOccured)
        {
            lock (syncRoot)
            {
                // The wait is repeated while the queue stays open and empty. If another consumer
                // takes the item first, this call waits again for the rest of the timeout.
                var start = Environment.TickCount;
                while (open && myQueue.Count == 0)
                {
                    var remaining = timeout < 0
                        ? timeout
                        : Math.Max(0, timeout - unchecked(Environment.TickCount - start));
                    if (!Monitor.Wait(syncRoot, remaining))
                    {
                        timeoutOccured = true;
                        // For value types, default(T) cannot be told apart from a real item, so
                        // callers must check timeoutOccured and Closed.
                        return default(T);
                    }
                }
                timeoutOccured = false;

                if (open && myQueue.Count > 0)
                {
                    return myQueue.Dequeue();
                }
                else
                {
                    // This branch is reached when the queue is closed. Items left in a closed
                    // queue are not handed out.
                    return default(T);
                }
            }
        }

        /// <summary>
        /// Returns all elements from the queue and deletes them. If the queue
        /// is empty, this method will wait until one element is added.
        /// </summary>
        /// <returns>An array containing all emelents of the queue.</returns>
        public T[] DequeueAll()
        {
            bool timeoutOccured;
            return DequeueAll(-1, out timeoutOccured);
        }

        /// <summary>
        /// Returns all elements from the queue and deletes them. If the queue
        /// is empty, this method will wait until one element is added.
        /// </summary>
        /// <param name="timeout"></param>
        /// <param name="timeoutOccured"></param>
        /// <returns>An array containing all emelents of the queue.</returns>
        public T[] DequeueAll(int timeout, out bool timeoutOccured)
        {
            // Waits only once, unlike Dequeue. When the queue is open it returns an
            // empty array if another consumer took the items first, and null if it timed out or
            // the queue is closed.
            lock (syncRoot)
            {
                if (open && myQueue.Count == 0)
                {
                    if (!Monitor.Wait(syncRoot, timeout))
                    {
                        timeoutOccured = true;
                        return null;
                    }
                }
                timeoutOccured = false;

                if (open)
                {
                    // ToArray and Clear run under the same lock, so no item added in between can
                    // be lost.
                    T[] allItems = myQueue.ToArray();
                    myQueue.Clear();
                    return allItems;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets a boolean value indicating whether the queue has been closed or not.
        /// </summary>
        public bool Closed => !open;

        /// <summary>
        /// Gets the number of entities in the Queue.
        /// </summary>
        public int Count
        {
            get
            {
                lock (syncRoot)
                {
                    return myQueue.Count;
                }
            }
        }
    }
}
