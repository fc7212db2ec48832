namespace Siemens.Automation.PMC.Base.Util.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    public class BlockingQueue<T>
    {
        private bool open;
        private readonly Queue<T> myQueue = new Queue<T>();
        private readonly object syncRoot = null;

        public BlockingQueue()
        {
            this.syncRoot = new object();
            this.open = true;
        }

        ~BlockingQueue()
        {
            this.Close();
            this.myQueue.Clear();
        }

        public void Open()
        {
            lock (this.syncRoot)
            {
                this.open = true;
            }
        }

        public void Close()
        {
            lock (this.syncRoot)
            {
                this.open = false;
                // Here's a subtlety you might have missed!
                // If we close the queue then we need to make sure that
                // all the threads waiting on the queue wake up; they are all
                // holding a lock, inside Dequeue, that is waiting, so we
                // need to pulse them just in case they are blocked waiting for
                // items to be added.
                Monitor.PulseAll(this.syncRoot);
            }
        }

        public void Clear()
        {
            lock (this.syncRoot)
            {
                this.myQueue.Clear();
            }
        }

        public void Enqueue(T obj)
        {
            lock (this.syncRoot)
            {
                this.myQueue.Enqueue(obj);
                Monitor.PulseAll(this.syncRoot);
            }
        }

        public T Dequeue()
        {
            return this.Dequeue(-1);
        }

        public T Dequeue(TimeSpan timeout)
        {
            return this.Dequeue((int)timeout.TotalMilliseconds);
        }

        public T Dequeue(int timeout)
        {
            lock (this.syncRoot)
            {
                // The thread that tries to dequeue an item when the queue
                // is both open and empty will wait until there is an item
                // to dequeue, again for the rest of the timeout if another
                // thread took the item first.
                var start = Environment.TickCount;
                while (this.open && (this.myQueue.Count == 0))
                {
                    var remaining = timeout < 0 ? timeout : Math.Max(0, timeout - unchecked(Environment.TickCount - start));
                    if (!Monitor.Wait(this.syncRoot, remaining)) throw new TimeoutException();
                }
                // If we make it here, then either the queue is now closed, or there are
                // items available.
                if (!this.open) throw new InvalidOperationException("Queue closed.");
                // If we make it here, then the queue was open, and there are items.
                return this.myQueue.Dequeue();
            }
        }

        public T[] DequeueAll()
        {
            return this.DequeueAll(-1);
        }

        public T[] DequeueAll(int timeout)
        {
            var localResults = default(T[]);

            lock (this.syncRoot)
            {
                // The thread that tries to dequeue an item when the queue
                // is both open and empty will wait until there is an item
                // to dequeue.
                if (this.open && (this.myQueue.Count == 0))
                {
                    if (!Monitor.Wait(this.syncRoot, timeout)) throw new TimeoutException();
                }

                // If we make it here, then either the queue is now closed, or there are
                // items available.
                if (!this.open) throw new InvalidOperationException("Queue closed.");

                localResults = this.myQueue.ToArray();
                this.myQueue.Clear();
            }

            return localResults;
        }

        public T[] WaitAndDequeueAll(int timeToWait)
        {
            lock (this.syncRoot)
            {
                if (!this.open)
                    throw new InvalidOperationException("Queue closed.");
            }

            Thread.Sleep(timeToWait);

            var localResults = default(T[]);

            lock (this.syncRoot)
            {
                if (!this.open)
                    throw new InvalidOperationException("Queue closed.");

                localResults = this.myQueue.ToArray();
                this.myQueue.Clear();
            }

            return localResults;
        }

        public T[] WaitAndForceDequeueAllByClosedQueue(int timeToWait)
        {
            Thread.Sleep(timeToWait);

            var localResults = default(T[]);

            lock (this.syncRoot)
            {
                if (!this.open && this.myQueue.Count == 0)
                    throw new InvalidOperationException("Queue closed and empty.");

                localResults = this.myQueue.ToArray();
                this.myQueue.Clear();
            }

            return localResults;
        }

        public bool Closed
        {
            get
            {
                return !this.open;
            }
        }

        public int Count
        {
            get
            {
                lock (this.syncRoot)
                {
                    return this.myQueue.Count;
                }
            }
        }
    }
}
