/*
 * Provides shared periodic timers that tick at whole multiples of a cycle, counted from the start
 * of the current UTC hour, so every subscriber to one cycle length is notified at the same aligned
 * instants. CreateTimerMS keeps one instance per cycle length in a static list. Start schedules a
 * System.Threading.Timer to first fire at the next aligned instant and stores that instant in
 * eventTime. Each tick raises TimerEvent with eventTime, then calls Start again while active,
 * which only advances eventTime; Stop ends that chain.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using System.Threading;

namespace Siemens.Automation.PMC.Base.DOM.Runtime
{
  /// <summary>
  /// singularised timer to raster timeouts
  /// </summary>
  public class RasterTimer
  {
    /// <summary>
    /// Class logger.
    /// </summary>
    private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// for current values
    /// </summary>
    public static readonly int TIMER_FOR_CURRENT_VALUES = 500;
    /// <summary>
    /// for medium values
    /// </summary>
    public static readonly int TIMER_FOR_MEDIAN_VALUES = 10000;

    /// <summary>
    /// handler for raster timer events
    /// </summary>
    public delegate void RasterTimerEventHandler(object sender, RasterTimerEventArgs args);

    /// <summary>
    /// Measurement type passed with every event; fixed by the first creator of this cycle length.
    /// </summary>
    private MeasurementTypeEnum measurementType;
    /// <summary>
    /// Cycle length in milliseconds, used both as the timer period and as the alignment step.
    /// </summary>
    private int timerCycle;
    /// <summary>
    /// static container
    /// </summary>
    private static SortedList<int, RasterTimer> usedTimers = new SortedList<int, RasterTimer>();

    private Timer timer;
    /// <summary>
    /// Timestamp delivered with the next event; recomputed by every Start call.
    /// </summary>
    private DateTime eventTime = DateTime.UtcNow;
    /// <summary>
    /// True between the first Start and Stop; decides whether Start creates a timer or only
    /// advances eventTime.
    /// </summary>
    private bool active = false;

    private RasterTimer()
    {
    }

    /// <summary>
    /// constructing a new timer
    /// </summary>
    /// <param name="defaultTimerCycle">default raster period in minutes</param>
    /// <param name="mte">folder identifier</param>
    public static RasterTimer CreateTimer(int defaultTimerCycle, MeasurementTypeEnum mte)
    {
      // Converts minutes to milliseconds, e.g. 15 becomes 900000.
      return CreateTimerMS(defaultTimerCycle * 60000, mte);
    }

    /// <summary>
    /// constructing a new timer
    /// </summary>
    /// <param name="defaultTimerCycle">default raster period in milli seconds</param>
    /// <param name="mte">folder identifier</param>
    public static RasterTimer CreateTimerMS(int defaultTimerCycle, MeasurementTypeEnum mte)
    {
      RasterTimer result = null;
      lock (usedTimers)
      {
        // An existing instance is returned for a known cycle length even if mte differs, so
        // callers share its events and measurement type.
        if (usedTimers.ContainsKey(defaultTimerCycle))
        {
          result = usedTimers[defaultTimerCycle];
        }
        else
        {
          result = new RasterTimer(defaultTimerCycle, mte);
          usedTimers.Add(defaultTimerCycle, result);
        }
      }
      return result;
    }

    /// <summary>
    /// start timer with default raster
    /// </summary>
    public void Start()
    {
      // Declared outside the lock so the debug message below can report the computed delay.
      int timerCycleMin;
      int timerCycleSec;
      int timerCycleMsec;
      if (!active)
      {
        lock (this)
        {
          int timerCycle;
          int delay;

          delay = 0;
          DateTime now = DateTime.UtcNow;
          int year = now.Year;
          int month = now.Month;
          int day = now.Day;
          int hour = now.Hour;
          int min = now.Minute;
          // delay is the milliseconds elapsed since the start of the current hour.
          delay = min * 60000;
          int sec = now.Second;
          delay = delay + sec * 1000;
          int msec = now.Millisecond;
          delay = delay + msec;
          // Time left until the next multiple of the cycle. For a 900000 ms cycle at 10:07:30.250,
          // delay is 450250 and the result is 449750 ms, or 7 min 29 s 750 ms.
          timerCycle = this.timerCycle - (delay % this.timerCycle);
          timerCycleMin = (timerCycle % 3600000) / 60000;
          timerCycleSec = (timerCycle % 60000) / 1000;
          timerCycleMsec = (timerCycle % 1000);
          // Adds the delay to the current time field by field with carries. In the example,
          // 250+750 ms carries 1 s, 30+29+1 s carries 1 min, and 7+7+1 gives minute 15 with no
          // hour carry, so eventTime is 10:15:00.000.
          int cycleTimeMsec = (msec + timerCycleMsec) % (1000);
          int cycleTimeSecRest = (msec + timerCycleMsec) / (1000);
          int cycleTimeSec = (sec + timerCycleSec + cycleTimeSecRest) % 60;
          int cycleTimeSecRest2 = (sec + timerCycleSec + cycleTimeSecRest) / 60;
          int cycleTimeMinSec = (min + timerCycleMin + cycleTimeSecRest2) % 60;
          int cycleTimeMinRest = (min + timerCycleMin + cycleTimeSecRest2) / 60;

          // Checked again inside the lock so concurrent Start calls create only one timer.
          if (!active)
          {
            active = true;
            // First fires after the computed delay, then repeats every full cycle.
            this.timer = new Timer(new TimerCallback(OnTimerCallback), null, timerCycle, this.timerCycle);
          }
          // Only a carry of at most one hour can be added below; a larger carry raises
          // PMCException.
          if (cycleTimeMinRest > 1)
          {
            throw new PMCException("RasterTimer.Start(): overflow must not be greater than 1.");
          }
          eventTime = new DateTime(year, month, day, hour, cycleTimeMinSec, cycleTimeSec, cycleTimeMsec, DateTimeKind.Utc);
          if (cycleTimeMinRest == 1)
          {
            eventTime = eventTime.AddHours(1);
          }
          // Adds whole hours for cycles of an hour or more; in the 15 minute example this adds 0.
          eventTime = eventTime.AddHours(timerCycle / 3600000);
        }
        if (logger.IsDebugEnabled)
        {
          logger.Debug(
            "Start: Start timer with delay time: "
              + timerCycleMin
              + "min "
              + timerCycleSec
              + "s "
              + timerCycleMsec
              + "ms");
        }
      }
      else
      {
        // Already running: the timer keeps its schedule and only eventTime is moved to the next
        // aligned instant.
        lock (this)
        {
          DateTime now = DateTime.UtcNow;
          int delay = 0;
          int year = now.Year;
          int month = now.Month;
          int day = now.Day;
          int hour = now.Hour;
          int min = now.Minute;
          delay = min * 60000;
          int sec = now.Second;
          delay = delay + sec * 1000;
          int msec = now.Millisecond;
          delay = delay + msec;
          int timerCycle = this.timerCycle - (delay % this.timerCycle);
          timerCycleMin = (timerCycle % 3600000) / 60000;
          timerCycleSec = (timerCycle % 60000) / 1000;
          timerCycleMsec = (timerCycle % 1000);
          int cycleTimeMsec = (msec + timerCycleMsec) % (1000);
          int cycleTimeSecRest = (msec + timerCycleMsec) / (1000);
          int cycleTimeSec = (sec + timerCycleSec + cycleTimeSecRest) % 60;
          int cycleTimeSecRest2 = (sec + timerCycleSec + cycleTimeSecRest) / 60;
          int cycleTimeMinSec = (min + timerCycleMin + cycleTimeSecRest2) % 60;
          int cycleTimeMinRest = (min + timerCycleMin + cycleTimeSecRest2) / 60;
          if (cycleTimeMinRest > 1)
          {
            throw new PMCException("RasterTimer.Start(): overflow must not be greater than 1.");
          }
          eventTime = new DateTime(year, month, day, hour, cycleTimeMinSec, cycleTimeSec, cycleTimeMsec, DateTimeKind.Utc);
          if (cycleTimeMinRest == 1)
          {
            eventTime = eventTime.AddHours(1);
          }
          eventTime = eventTime.AddHours(timerCycle / 3600000);
        }
      }
    }

    /// <summary>
    /// stop timer
    /// </summary>
    public void Stop()
    {
      lock (this)
      {
        if (timer != null)
        {
          // Disposing ends the periodic callbacks; a later Start creates a new timer because
          // active is cleared.
          timer.Dispose();
        }

        active = false;
      }
      if (logger.IsDebugEnabled)
      {
        logger.Debug("Stopped");
      }
    }

    private RasterTimer(int defaultTimerCycle,MeasurementTypeEnum mte)
    {
      this.measurementType = mte;
      this.timerCycle = defaultTimerCycle;
    }

    /// <summary>
    /// observer event handler
    /// </summary>
    public event RasterTimerEventHandler TimerEvent;

    /// <summary>
    /// raise event
    /// </summary>
    private void OnTimerEvent(DateTime time, MeasurementTypeEnum type)
    {
      if (TimerEvent != null)
      {
        TimerEvent(this,
          new RasterTimerEventArgs(time, type));
      }
    }
    /// <summary>
    /// internal handle of timer events
    /// </summary>
    private void OnTimerCallback(Object obj)
    {
      // Raises the event with the instant computed beforehand, before eventTime is advanced.
      OnTimerEvent(eventTime, measurementType);
      lock (this)
      {
        // Start's own lock on this succeeds here because the monitor is reentrant; after Stop,
        // active is false and eventTime is left unchanged.
        if (active)
        {
          Start();
        }
      }
    }

    /// <summary>
    /// create a string of information
    /// </summary>
    public override string ToString()
    {
      // Reads the delegate once so the null check and the handler count use the same value.
      RasterTimerEventHandler handlers = TimerEvent;
      return "cycle time: " 
        + timerCycle 
        + "ms; registered observers: "
        + (handlers == null ? 0 : handlers.GetInvocationList().Length)
        + " next event at: "
        + eventTime;
    }
  }
}
