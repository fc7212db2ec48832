/*
 * Polls on a dedicated background thread at a fixed interval in seconds. Each loop runs one pass
 * over a snapshot of the jobs through CreateRequest and TryPerformRequest, then sleeps for the
 * interval minus the time the pass took. The thread keeps looping while the token is not
 * cancelled, the runtime runs and the stored enabled-thread id equals its own id. Stop clears that
 * id, DoOnCheckout cancels the token, and a failed request ends the thread. A culture set by
 * ChangeCulture is applied to the thread after each sleep.
 */
namespace Siemens.Automation.PMC.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using Business.Communication;
    using Business.Devices;

    public class TimeBasedPollingCycle : PollingCycle
    {
        private readonly int m_IntervalInSeconds;
        private readonly PollingCycles<int, TimeBasedPollingCycle> m_ContainingCollection;
        private readonly CancellationTokenSource m_CancellationTokenSource;
        /// <summary>
        /// Id of the thread allowed to poll; zero means stopped, which is exactly what Running
        /// reports.
        /// </summary>
        private int m_EnabledCycleThreadId;
        private Thread m_CycleThread;
        private CultureInfo m_Culture;

        public override bool Running => this.m_EnabledCycleThreadId != 0;

        public TimeBasedPollingCycle(int intervalInSeconds, PollingCycles<int, TimeBasedPollingCycle> containingCollection)
        {
            this.m_IntervalInSeconds = intervalInSeconds;
            this.m_ContainingCollection = containingCollection;
            this.m_CancellationTokenSource = new CancellationTokenSource();
        }

        public override void ChangeCulture(string culture)
        {

                // The culture is stored only while a thread exists, and the thread applies it
                // after its next sleep.
                if (this.m_CycleThread != null)
                {
                    this.m_Culture = new CultureInfo(culture);
                }
        }

        public override void Start()
        {
            // Calling Start again while a thread exists does nothing.
            if (this.m_CycleThread == null)
            {
                // The new thread copies the caller's current cultures, and IsBackground keeps it
                // from holding the process open at exit.
                this.m_CycleThread = new Thread(this.ThreadProc)
                {
                    Name = "PollingCycle:" + this.m_IntervalInSeconds,
                    CurrentCulture = System.Globalization.CultureInfo.CurrentCulture,
                    CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture,
                    IsBackground = true
                };
                // The id is set before the thread starts, so the thread's first check finds itself
                // enabled.
                this.m_EnabledCycleThreadId = this.m_CycleThread.ManagedThreadId;

                this.m_CycleThread.Start();
            }
        }

        public override void DoOnCheckout()
        {
            this.m_CancellationTokenSource.Cancel();
        }

        public override void Stop(bool abortCycleThread = false)
        {
            if (this.m_CycleThread != null)
            {
                using (Runtime.Instance.Lock())
                {
                    // Cleared under the same runtime lock that CreateRequest holds; the thread
                    // leaves at its next id check.
                    this.m_EnabledCycleThreadId = 0;
                }

                if (abortCycleThread)
                {
                    // Abort is skipped when Stop runs on the cycle thread itself, because that
                    // would abort the caller.
                    if (Thread.CurrentThread.ManagedThreadId != this.m_CycleThread.ManagedThreadId)
                    {
                        this.m_CycleThread.Abort();
                    }
                }

                // Clearing the reference lets a later Start create a new thread.
                this.m_CycleThread = null;

                List<IRuntimeInfo> list = this.m_PollingJobs.CopyChannels();
                if (list != null)
                {
                    SendOfflineValues(list);
                }
            }
        }

        private void ThreadProc()
        {
            try
            {
                while (!this.m_CancellationTokenSource.Token.IsCancellationRequested)
                {
                    DateTime timestampStart = System.DateTime.UtcNow;

                    // Worker thread, triggered by cyclic timer.
                    if (Runtime.Running && this.m_EnabledCycleThreadId == Thread.CurrentThread.ManagedThreadId)
                    {
                        // A snapshot lets jobs change on other threads during the pass.
                        foreach (var pollingJob in this.m_PollingJobs.ToArray())
                        {
                            if (this.m_CancellationTokenSource.Token.IsCancellationRequested)
                            { // < This Polling Cycle is about to be stopped
                                return;
                            }
                            IRequest request = CreateRequest(pollingJob);
                            if (!TryPerformRequest(pollingJob, request))
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        return;
                    }

                    // Sleeping the remainder makes passes start about one interval apart, unless a
                    // pass overruns the interval.
                    Thread.Sleep(CalcInterval(timestampStart));
  
                    if (this.m_Culture != null)
                    {
                        System.Threading.Thread.CurrentThread.CurrentCulture = this.m_Culture;
                        System.Threading.Thread.CurrentThread.CurrentUICulture = this.m_Culture;
                    }

                }

                
            }
            catch (ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// Returns the remaining sleep in milliseconds: with a 5 s interval, a 1200 ms pass gives
        /// 5000 - 1200 = 3800, while a 6000 ms pass or a negative elapsed time gives 0.
        /// </summary>
        private int CalcInterval(DateTime timestampStart)
        {
            TimeSpan wayTime = DateTime.UtcNow - timestampStart;
            double wayTimeInMs = wayTime.TotalMilliseconds;
            int intervalInMs = this.m_IntervalInSeconds * 1000;
            // An elapsed time outside the int range returns the full interval instead of being
            // cast.
            if (wayTimeInMs > Int32.MaxValue || wayTimeInMs < Int32.MinValue)
            { // < Way was to long
                return intervalInMs;
            }
            if (intervalInMs > wayTimeInMs && wayTimeInMs >= 0)
            {
                intervalInMs = intervalInMs - (int)wayTimeInMs;
            }
            else
            {
                intervalInMs = 0;
            }

            return intervalInMs;
        }
    }
}
