using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

using Siemens.Automation.PMC.Base.DOM.Common.Commands;

using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.DOM.Runtime.Entities
{
    /// <summary>
    /// Implements a EDITimer to call all IEdiTimerEventSubscribers on a interval
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1404:CodeAnalysisSuppressionMustHaveJustification", Justification = "False alarm")]
    public class EdiTimer
    {
        #region Class members

        /// <summary>
        /// System.Threading Timer
        /// </summary>
        private System.Threading.Timer timer;

        /// <summary>
        /// Becomes null once the last subscriber is removed, so callers must check for null.
        /// </summary>
        public System.Threading.Timer Timer
        {
            get { return this.timer; }
        }

        /// <summary>
        /// EventHandler for the <see cref="EdiTimerEvent"/> with list of subscribers
        /// </summary>
        /// <remarks>List is isolated to avoid threat conditions</remarks>
        private EventHandler<EdiTimerEvent> timeSpanElapsed;

        /// <summary>
        /// Sync monitor object
        /// </summary>
        private readonly object syncObject = new object();
        #endregion

        #region Ctor/Dtor

        /// <summary>
        /// Initialize a new instance of <see cref="EdiTimer"/> with the setting of the given parameters.
        /// </summary>
        /// <param name="timerCycle">The timer cycle to check for updates(in milliseconds).</param>
        /// <remarks></remarks>
        public EdiTimer(int timerCycle)
        {
            this.Init(timerCycle);
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Initializes the timer with the given interval.
        /// </summary>
        /// <param name="timerCycle">The timer cycle(in milliseconds).</param>
        /// <remarks></remarks>
        protected void Init(int timerCycle)
        {
            // UTC keeps the alignment free of daylight-saving jumps.
            DateTime now = DateTime.UtcNow;

            // Only minute, second and millisecond are counted, so the value restarts each hour
            // (range 0 to 3,599,999), and alignment is to the hour, not just the minute.
            int miliSecondsSinceStartOfMinute = now.Minute * 60000 + now.Second * 1000 + now.Millisecond;


            // Delays the first tick to the next multiple of the cycle. Example: cycle 60000 ms at
            // 12:34:15.500 gives 2,055,500 ms into the hour, remainder 15,500, first tick after
            // 44,500 ms. A cycle of 0 divides by zero here.
            int firstTimerInterval = timerCycle - (miliSecondsSinceStartOfMinute % timerCycle);

            // After the first aligned tick the timer repeats every timerCycle milliseconds.
            this.timer = new System.Threading.Timer(new TimerCallback(this.TimerElapsed), null, firstTimerInterval, timerCycle);
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// Timer event.
        /// </summary>
        /// <param name="state"></param>
        private void TimerElapsed(object state)
        {
            // Runs on a thread-pool thread; holding the lock keeps the subscriber list stable
            // while handlers run, but a slow handler also blocks subscribe and unsubscribe.
            lock(this.syncObject)
            {
                if (this.timeSpanElapsed != null)
                {
                    // The timer state (null here) is passed as sender, not this timer.
                    this.timeSpanElapsed(state, new EdiTimerEvent(DateTime.UtcNow));
                }
            }
        }
        #endregion

        #region Events and Events Handler
        public event EventHandler<EdiTimerEvent> TimeSpanElapsed
        {
            add
            {
                lock(syncObject)
                {
                    this.timeSpanElapsed += value;
                }
            }
            remove
            {
                // The null check before locking means a remove with no subscribers does nothing.
                if (this.timeSpanElapsed != null)
                {
                    lock (this.syncObject)
                    {
                        this.timeSpanElapsed -= value;
                    }

                    //One should stop the timer
                    if(this.timeSpanElapsed == null)
                    {
                        // After the last handler leaves, the timer is disposed and never
                        // recreated, so later subscribers get no ticks from this instance.
                        this.timer.Dispose();
                        this.timer = null;
                    }
                }
            }
        }
        #endregion
    }
}
