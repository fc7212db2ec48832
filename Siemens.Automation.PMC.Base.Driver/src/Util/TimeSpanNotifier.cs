/*
 * Raises one process-wide static event every 10 seconds. The first subscriber creates a
 * System.Threading.Timer with zero due time, so the first tick comes right away. Removing the last
 * handler disposes the timer, and a later subscriber starts a fresh one. Each tick runs the
 * handlers on a thread-pool thread while holding syncObject, so ticks never overlap and a slow
 * handler delays subscribing and unsubscribing.
 */
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Base.Driver.Util
{
    public sealed class TimeSpanNotifier
    {
        private static readonly TimeSpanNotifier timeNotifier = new TimeSpanNotifier();
        private static Timer timer = null;
        private static EventHandler<EventArgs> timeSpanElapsed = null;
        private static readonly object syncObject = new object();

        static TimeSpanNotifier()
        {
        }

        private TimeSpanNotifier()
        {
        }

        public static event EventHandler<EventArgs> TimeSpanElapsed
        {
            add
            {
                // The timer is created and the handler attached under one lock, so a last
                // unsubscribe on another thread cannot dispose the timer in between.
                lock (syncObject)
                {
                    if (timer == null)
                    {
                        timer = new Timer(new TimerCallback(TimerElapsed), null, new TimeSpan(0), new TimeSpan(0, 0, 10));
                    }
                    timeSpanElapsed += value;
                }
            }
            remove
            {
                // Removing a handler when none is attached does nothing and leaves the timer
                // alone.
                if (timeSpanElapsed != null)
                {
                    lock (syncObject)
                    {
                        timeSpanElapsed -= value;
                        if (timeSpanElapsed == null)
                        {
                            timer.Dispose();
                            timer = null;
                        }
                    }
                }
            }
        }

        private static void TimerElapsed(object state)
        {
            lock (syncObject)
            {
                // Handlers receive the timer state, which is null, as sender.
                if (timeSpanElapsed != null)
                    timeSpanElapsed(state, new EventArgs());
            }
        }
    }
}
