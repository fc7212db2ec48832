using System;
using System.Collections.Generic;
using System.Timers;

namespace Siemens.Automation.PMC.Base.DOM.Runtime.Entities
{
	public sealed class VirtualMPManager
	{
		public delegate void NotifyHandler(Object defaultTimerCycle);

		public event NotifyHandler TriggerCalculation;

		private static volatile VirtualMPManager instance;
		private static object syncRoot = new object();
		Dictionary<Double, Timer> usedTimers = new Dictionary<double, Timer>();
		private bool initDefaultTimer = true;
		/// <summary>
		/// selects, to init a default timer cycle
		/// </summary>
		public bool InitDefaultTimer
		{
			get { return initDefaultTimer; }
			set
			{
				initDefaultTimer = value;
				if (initDefaultTimer)
				{
					CreateTimer(500);
				}
				else if (usedTimers.ContainsKey(500))
				{
					usedTimers[500].Stop();
					usedTimers.Remove(500);
				}
			}
		}


		/// <summary>
		/// Singleton VirtualMPManager
		/// </summary>
		private VirtualMPManager()
		{
			// The constructor runs before any caller can set InitDefaultTimer, so this check
			// always sees true; setting InitDefaultTimer to false later removes the 500 ms timer.
			if (initDefaultTimer)
			{
				// create the default timer cycle
				Double cycle = 500; // ms
				Timer defaultTimer = new Timer(cycle);
				defaultTimer.Elapsed += this.TimerElapsed;
				// Timers are keyed by interval, so one timer serves all consumers of a given
				// cycle.
				usedTimers.Add(cycle, defaultTimer);
			}
		}

		/// <summary>
		/// Returns the VirtualMPManager instance
		/// </summary>
		public static VirtualMPManager Instance
		{
			get
			{
				if (instance == null)
				{
					// Double-checked locking; the volatile field keeps the second check reliable
					// across threads.
					lock (syncRoot)
					{
						if (instance == null) 
						{
							instance = new VirtualMPManager();
						}
					}
				}

				return instance;
			}
		}

		#region VMP Calculation methods

		/// <summary>
		/// Starts all timer threads
		/// </summary>
		public void StartTimers()
		{
			foreach (Timer timer in usedTimers.Values)
			{
				timer.Start();
			}
		}

		/// <summary>
		/// Stops all timer threads
		/// </summary>
		public void StopTimers()
		{
			foreach (Timer timer in usedTimers.Values)
			{
				timer.Stop();
			}
		}

		/// <summary>
		/// Creates a timer (if it doesn't already exists)
		/// </summary>
		/// <param name="defaultTimerCycle"></param>
		public void CreateTimer(double defaultTimerCycle)
		{
			// Only one timer per interval is created; a timer added after StartTimers stays
			// stopped until StartTimers is called again.
			if (!usedTimers.ContainsKey(defaultTimerCycle))
			{
				Timer timer = new Timer(defaultTimerCycle);
				timer.Elapsed += this.TimerElapsed;
				usedTimers.Add(defaultTimerCycle, timer);
			}

		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Calls all registered VMP to calculate them self
		/// </summary>
		private void TimerElapsed(object sender, Object args)
		{
			// Timer.Interval is passed on so each handler can tell which cycle fired, for example
			// 500.
			Timer timer = (Timer) sender;

			// Raised on a thread-pool thread from System.Timers.Timer, not the UI thread.
			if (TriggerCalculation != null)
				TriggerCalculation(timer.Interval);
		}

		#endregion

	}
}
