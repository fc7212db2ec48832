/*
 * Keeps one shared EdiTimer per cycle value and lets callers attach and detach elapsed handlers on
 * it. Registering creates the timer for a cycle on first use; unregistering detaches the handler
 * and removes the entry if the timer's Timer property then reads null.
 */
using log4net;
using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;
using System;
using System.Collections.Generic;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.DOM.Runtime
{
    public class EdiTimerManager
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Keyed by cycle value; also serves as the lock for both register and unregister.
        /// </summary>
        private SortedList<int, EdiTimer> availableTimers = new SortedList<int, EdiTimer>();
        private static EdiTimerManager _instance = new EdiTimerManager();

        private EdiTimerManager()
        {

        }

        public static EdiTimerManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EdiTimerManager();
                }
                return _instance;
            }
        }

        public void RegisterToTimer(int timerCycle, EventHandler<EdiTimerEvent> eventHandler)
        {
            EdiTimer requested = null;
            // Lookup and add must be atomic, or two callers with the same new cycle could both
            // miss and the second Add would throw on the duplicate key.
            lock (availableTimers)
            {
                if (!availableTimers.ContainsKey(timerCycle))
                {
                    requested = new EdiTimer(timerCycle);
                    availableTimers.Add(timerCycle, requested);
                }
                else
                {
                    requested = availableTimers[timerCycle];
                }
                // Every handler for a cycle shares this one timer.
                requested.TimeSpanElapsed += eventHandler;
            }
        }

        public void UnRegisterFromTimer(int timerCycle, EventHandler<EdiTimerEvent> eventHandler)
        {
            lock (availableTimers)
            {
                // An unknown cycle is ignored.
                if (availableTimers.ContainsKey(timerCycle))
                {
                    var timer = availableTimers[timerCycle];
                    timer.TimeSpanElapsed -= eventHandler;
                    if (timer.Timer == null)
                    {
                        availableTimers.Remove(timerCycle);
                    }
                }
            }
        }
    }
}
