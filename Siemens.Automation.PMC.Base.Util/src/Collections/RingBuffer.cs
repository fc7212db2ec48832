/*
 * Keeps the newest items in a fixed-size circular array, overwriting the oldest once full, and
 * hands them out oldest first. Every change happens under one private lock. Enqueue writes at head
 * and wakes readers, while Dequeue waits on that lock until an item arrives or its timeout ends.
 * Both indices wrap around at capacity, and removing the last item clears the buffer so the
 * indices restart at zero.
 */
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Base.Util.Collections
{
    public class RingBuffer<T> 
    {
        protected T[] storage;
        /// <summary>
        /// tail indexes the oldest item and head the next slot to write; count is how many slots
        /// hold items.
        /// </summary>
        protected int tail, head, count, capacity;
        private readonly object syncRoot = null;
        public RingBuffer(int theCapacity)
            : base()
        {
            syncRoot = new object();
            storage = new T[theCapacity];
            capacity = theCapacity;
            tail = head = count = 0;
        }

        public RingBuffer()
        {
            syncRoot = new object();
            capacity = 120;
            storage = new T[capacity];
            tail = head = count = 0;
        }

        public int Count 
        {
          get { return count;}
        }
       
        public void Clear()
        {
            lock (syncRoot)
            {
                head = 0;
                tail = 0;
                count = 0;
                // Clearing the array drops the buffer's references to items already taken out.
                Array.Clear(storage, 0, capacity);
            }
        }

        public void Enqueue(T obj)
        {
            lock (syncRoot)
            {
                storage[head] = obj;
                // Advances head by one with wrap-around: with capacity 120, head 119 becomes 0,
                // while head 5 becomes -114 and then 6 after the correction below.
                head += 1 - capacity;
                if (head < 0) head += capacity;
                count++;
                // When full, the write above replaced the oldest item, so count stays at capacity
                // and tail moves to the new oldest slot.
                if (count > capacity)
                {
                    count = capacity;
                    tail = head;
                }
                // Wakes every reader blocked in Dequeue so each rechecks count.
                Monitor.PulseAll(syncRoot);
            }
        }

        public T Dequeue(int timeout)
        {
            T temp = default(T);
            lock (syncRoot)
            {
                var start = Environment.TickCount;
                while (count == 0)
                {
                    // Waits at most timeout milliseconds in all for an Enqueue, again if another
                    // reader took the item first; Wait releases the lock while waiting.
                    var remaining = timeout < 0 ? timeout : Math.Max(0, timeout - unchecked(Environment.TickCount - start));
                    // A timeout of -1 is Monitor's infinite wait; Wait returns false when the time
                    // runs out.
                    if (!Monitor.Wait(syncRoot, remaining)) 
                        throw new TimeoutException();
                }
                temp = storage[tail];
                tail += 1 - capacity;
                if (tail < 0) tail += capacity;
                count--;
                // Once empty, Clear resets head and tail to zero, re-entering the lock, which
                // Monitor allows.
                if (count == 0) Clear();
                return temp;
            }
        }

        public T[] DequeueAll()
        {
            T[] temp = null;
            lock (syncRoot)
            {
                // Returns null, not an empty array, when nothing is queued.
                if (count == 0) 
                    return temp;
                temp = new T[count];
                for (int i = 0; i < temp.Length; i++)
                {
                    // The held lock guarantees count items exist, so Dequeue(0) never waits here.
                    temp[i] = Dequeue(0);
                }
                return temp;
            }
        }

        public T Peek()
        {
            lock (syncRoot)
            {
                T temp = default(T);
                // An empty buffer yields default(T), which cannot be told apart from a stored
                // default value.
                if (count >= 1)
                {
                    temp = storage[tail];
                    return temp;
                }
                return temp;
            }
        }

        public T[] PeekAll()
        {
            lock (syncRoot)
            {
                T[] temp = null;
                if (count == 0)
                    return temp;
                temp = new T[count];
                // Copies oldest to newest without moving tail, using the same wrap-around step as
                // Enqueue.
                int index = tail;
                for (int i = 0; i < temp.Length; i++)
                {
                    temp[i] = storage[index];
                    index += 1 - capacity;
                    if (index < 0) index += capacity;
                }
                return temp;
            }
        }

    }
}
