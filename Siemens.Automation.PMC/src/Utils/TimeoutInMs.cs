using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// A time window started at construction, with the pause to take between retries inside it.
    /// </summary>
    public struct TimeoutInMs
    {
        private readonly int m_Timeout;
        private readonly int m_SleepInterval;
        private readonly long m_StartTicks;

        public TimeoutInMs(int timeout, int sleepInterval = 100)
        {
            m_Timeout = timeout;
            m_SleepInterval = sleepInterval;
            m_StartTicks = Stopwatch.GetTimestamp();
        }

        private long ElapsedMs
        {
            get { return (Stopwatch.GetTimestamp() - m_StartTicks) * 1000 / Stopwatch.Frequency; }
        }

        public bool IsElapsed
        {
            get { return ElapsedMs >= m_Timeout; }
        }

        public TimeoutInMs Sleep()
        {
            Thread.Sleep(m_SleepInterval);
            return this;
        }

        /// <summary>
        /// Pauses while letting the message queue of the calling thread run.
        /// </summary>
        public TimeoutInMs SleepWithMessageQueue()
        {
            var until = Stopwatch.GetTimestamp() + (long)m_SleepInterval * Stopwatch.Frequency / 1000;
            do
            {
                Application.DoEvents();
                Thread.Sleep(Math.Min(10, m_SleepInterval));
            } while (Stopwatch.GetTimestamp() < until);
            return this;
        }

        public override string ToString()
        {
            return ElapsedMs + " of " + m_Timeout + " ms";
        }
    }
}
