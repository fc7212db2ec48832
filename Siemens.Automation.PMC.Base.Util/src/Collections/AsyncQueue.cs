/*
 * Runs a callback on queued items one at a time on a dedicated worker thread, while other threads
 * add items through Enqueue. Start creates the worker and a monitor thread. Before each dequeue
 * the worker sets the monitor timeout to infinite. For items implementing IItemWithTimeLimit it
 * sets the item's limit instead. If the monitor's wait then elapses with no new pulse, it aborts
 * the worker with the timeout reason, and the worker resets the abort and goes on to the next
 * item. Stop enqueues a default(T) marker and joins the worker, aborting it with the stop reason
 * if the join times out, then aborts the monitor.
 */
using System;
using System.Threading;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.Base.Util.Collections
{
    public class AsyncQueue<T>
    {
        /// <summary>
        /// The logger is keyed by the declaring type, so all instances of any T share it.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public delegate void ProcessItem(T item);
        /// <summary>
        /// The two reason objects carry no data; the worker's catch compares ExceptionState against
        /// them by reference to tell a timeout abort from a stop abort.
        /// </summary>
        private static readonly ThreadAbortReason ABORT_REASON_STOP = new ThreadAbortReason();
        private static readonly ThreadAbortReason ABORT_REASON_TIMEOUT = new ThreadAbortReason();

        private ProcessItem call;
        private object sync = new object();
        private BlockingQueue<T> q = new BlockingQueue<T>();
        /// <summary>
        /// Both threads are null until Start and are set back to null by Stop; Start and Stop test
        /// execThread under sync to decide whether the queue is running.
        /// </summary>
        private Thread execThread = null;
        private Thread monitorThread = null;
        /// <summary>
        /// A negative constructor value becomes unlimited; 0 makes every Enqueue drop its item,
        /// since Count &gt;= 0 always holds.
        /// </summary>
        private int maxNumberOfItems = int.MaxValue;
        private string name = "New AsyncQueue";
        private System.Threading.ThreadPriority priority = System.Threading.ThreadPriority.Normal;
        /// <summary>
        /// Uses -1 as Monitor.Wait's infinite timeout; written under monitorSync and read by the
        /// monitor thread each time it re-enters its wait.
        /// </summary>
        private int monitorTimeout = -1;
        private object monitorSync = new object();
        /// <summary>
        /// Number of stop markers still in the queue, and whether a Stop is waiting for its marker.
        /// </summary>
        private int queuedStopMarkers = 0;
        /// <summary>
        /// Volatile because the worker reads it without taking sync while Stop writes it under
        /// sync.
        /// </summary>
        private volatile bool stopping = false;

        public AsyncQueue(ProcessItem callback, string inName, System.Threading.ThreadPriority prio, int inMaxNumberOfTasks)
        {
            if (null != inName) name = inName;
            call = callback;
            priority = prio;

            maxNumberOfItems = inMaxNumberOfTasks;
            // For example, -1 is stored as int.MaxValue.
            if (0 > maxNumberOfItems) maxNumberOfItems = int.MaxValue;
        }

        /// <summary>
        /// Calling Start again while running does nothing, because execThread is already set.
        /// </summary>
        public void Start()
        {
            lock (sync)
            {
                if (null != execThread)
                    return;

                execThread = new Thread(QueueWorkerMethod);
                execThread.Name = "(" + execThread.ManagedThreadId + ") " + name;
                execThread.Priority = this.priority;
                execThread.Start();

                monitorThread = new Thread(MonitorWorkerMethod);
                monitorThread.Name = "(" + monitorThread.ManagedThreadId + ") " + name + " monitor";
                monitorThread.Priority = this.priority;
                monitorThread.Start();
            }
        }

        public void Stop(int msToWait)
        {
            lock (sync)
            {
                if (null == execThread)
                    return;

                logger.Info("Stopping thread for: " + execThread.Name + "...");
                stopping = true;
                // The counter is raised before the marker is queued, so the worker never sees the
                // marker with a count of zero for this Stop.
                Interlocked.Increment(ref queuedStopMarkers);
                q.Enqueue(default(T));

                bool killed = execThread.Join(msToWait);
                if (!killed)
                {
                    logger.Info("Thread " + execThread.Name + " Closing went wrong. Forcing Abort...");
                    execThread.Abort(ABORT_REASON_STOP);
                    logger.Info("Thread " + execThread.Name + " Aborted.");
                    // Gives the aborted worker 5000 ms to unwind its catch block and end.
                    killed = execThread.Join(0x1388);
                    if (!killed)
                    {
                        logger.Error("Thread did not finish 5000 ms after abort! Setting it to null, but this is bad.");
                    }
                }
                else
                {
                    logger.Info("Stopping thread for: " + execThread.Name + " was successful.");
                }

                logger.Info("Stopping monitor: " + monitorThread.Name + "... Setting timeout to infinite.");
                // The pulse wakes the monitor and makes it wait again with no timeout, so it
                // cannot fire a timeout abort at the worker while it is being shut down.
                SetMonitorTimeout(-1);
                logger.Info("Aborting monitor...");
                monitorThread.Abort();
                logger.Info("Waiting for monitor to end.");
                killed = monitorThread.Join(0x1388);
                if (!killed)
                {
                    logger.Error("Joining the monitor: " + monitorThread.Name + " failed. Setting it to null, but this is bad.");
                }
                else
                {
                    logger.Info("Joining the monitor: " + monitorThread.Name + " successful.");
                }

                // Resetting the state lets Start create fresh threads later.
                stopping = false;
                execThread = null;
                monitorThread = null;
            }
        }

        private void MonitorWorkerMethod()
        {
            while (true)
            {
                lock (monitorSync)
                {
                    // Returns false only when the timeout elapses with no pulse. Every
                    // SetMonitorTimeout call pulses, so each item restarts the clock. For example,
                    // an item with a 2000 ms limit makes this Wait(2000); if call(t) is still
                    // running 2000 ms later, the worker is aborted.
                    bool gotPulse = Monitor.Wait(monitorSync, this.monitorTimeout);
                    if (!gotPulse)
                    {
                        // Switched back to infinite before the abort so the monitor does not fire
                        // again before the worker sets a new timeout.
                        this.monitorTimeout = -1;
                        this.execThread.Abort(ABORT_REASON_TIMEOUT);
                    }
                }
            }
        }

        private void SetMonitorTimeout(int ms)
        {
            lock (monitorSync)
            {
                this.monitorTimeout = ms;
                Monitor.PulseAll(monitorSync);
            }
        }

        private void QueueWorkerMethod()
        {
            while (true)
            {
                try
                {
                    // The timeout is cleared before Dequeue, so time spent waiting for the next
                    // item never counts against a limit.
                    SetMonitorTimeout(-1);
                    T t = q.Dequeue();

                    // Enqueue rejects null, so only Stop's marker can arrive here as null.
                    if (null == t)
                    {
                        // A marker left behind by an earlier forced stop is skipped.
                        if (0 < Interlocked.Decrement(ref queuedStopMarkers) || !stopping)
                            continue;
                        logger.Info("QueueWorkerMethod: Got null in thread. Ending gracefully.");
                        break;
                    }

                    if (t is IItemWithTimeLimit)
                    {
                        int msToWait = ((IItemWithTimeLimit)t).TimeLimitInMS;
                        SetMonitorTimeout(msToWait);
                    }

                    call(t);
                }
                catch (ThreadAbortException tae)
                {
                    ThreadAbortReason reason = tae.ExceptionState as ThreadAbortReason;

                    if (reason == ABORT_REASON_TIMEOUT)
                    {
                        logger.Warn(name + ": Got abort because a callback took too long. Continuing with next item.");
                        // ResetAbort cancels the pending abort; without it the
                        // ThreadAbortException would be raised again at the end of the catch block
                        // and the worker would end.
                        Thread.ResetAbort();
                        continue;
                    }
                    if (reason == ABORT_REASON_STOP)
                    {
                        logger.Info(name + ": Got abort because someone called Stop(). Will end thread.");
                        break;
                    }
                    logger.Error("Got thread abort for unknown reason: " + tae.Message + " State: " + tae.ExceptionState + ". Continuing with next item.");
                }
                catch (Exception e)
                {
                    // Any other exception from the callback is logged and the loop goes on, so one
                    // bad item does not stop the queue.
                    logger.Error(name + ": Got exception from callback: " + e.Message + ". Continuing with next item.");
                    logger.Debug(e);
                    continue;
                }
            }
        }

        public void Enqueue(T t)
        {
            lock (sync)
            {
                // Null is reserved for Stop's end marker, so a caller's null is refused with an
                // exception.
                if (null == t)
                {
                    logger.Error(name + ": Someone tried to put a null in my queue, which I don't like. FIXME.");
                    throw new ArgumentNullException("No nulls allowed in enqueue of " + name);
                }

                // A full queue drops the item with only a warning and no exception. With a maximum
                // of 3 and Count 3, the fourth item is lost.
                if (q.Count >= maxNumberOfItems)
                {
                    logger.Warn(name + ": Maximum number of items reached for this queue. Losing this item: " + t + "");
                    return;
                }

                q.Enqueue(t);
            }
        }

        public int Count
        {
            get
            {
                // Includes any stop markers still waiting in q.
                return q.Count;
            }
        }

        public void Clear()
        {
            // Not done under the sync lock, so it can run concurrently with Enqueue. Stop markers
            // go with the items.
            q.Clear();
            Interlocked.Exchange(ref queuedStopMarkers, 0);
        }

        /// <summary>
        /// An empty marker class; only the identity of its two static instances matters.
        /// </summary>
        private class ThreadAbortReason
        {
        }
    }
}
