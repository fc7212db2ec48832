namespace Siemens.Automation.PMC.Base.Runtime.Tasks {
	using Siemens.Automation.PMC.Base.DOM.Runtime.Util;
using Siemens.Automation.PMC.Base.DOM.Tasks;
    using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
using System;
	using System.Collections;
	using System.Collections.Generic;
    using System.Runtime.Versioning;
	using System.Text;

	/// <summary>
	/// A single trigger of a task: what fired it, when, and for event triggers the message that
	/// fired it. Instances are ordered by due time, then by task ID.
	/// </summary>
	public class DueTask  : IComparable	{
		public enum Cause { Time = 0, Event = 1, Manual = 2 }

		private Task					myTask			= null;
		private DateTime				myTimeHasCome	= DateTime.MinValue;
		private EventTriggerInfo.MessageTrigger
										messageCause	= null;

		/// <summary>Creates a manual made due task.</summary>
		public static DueTask CreateManualDueTask( Task task, DateTime triggerTime ) {
			return new DueTask( task, triggerTime, Cause.Manual, null );
		}

		/// <summary>Creates a time made due task.</summary>
		public static DueTask CreateTimedDueTask( Task task, DateTime triggerTime ) {
			return new DueTask( task, triggerTime, Cause.Time, null );
		}

		/// <summary>Creates a event made due task.</summary>
		public static DueTask CreateEventDueTask( Task task, DateTime triggerTime, EventTriggerInfo.MessageTrigger inTrigger ) {
			return new DueTask( task, triggerTime, Cause.Event, inTrigger );
		}

		private Cause cause = Cause.Manual;

		/// <summary>Creates a new, possibly due, task.</summary>
		/// <param name="task">The task this item stands for.</param>
		/// <param name="triggerTime">The time this task is to be triggered.</param>
		private DueTask( Task task, DateTime triggerTime, Cause inCause, EventTriggerInfo.MessageTrigger inMessageCause ) {
			myTask				= task;
			myTimeHasCome		= triggerTime;
			cause				= inCause;
			messageCause		= inMessageCause;
		}

		/// <summary>Gets the time this task is due to be triggered.</summary>
		public DateTime DueTime {
			get {
				return myTimeHasCome;
			}
		}

		/// <summary>Gets the Task this item stands for.</summary>
		public Task MyTask {
			get {
				return myTask;
			}
		}

		public EventTriggerInfo.MessageTrigger MessageCause {
			get {
				return this.messageCause;
			}
		}

		/// <summary>Gets the cause of this trigger.</summary>
		public Cause TheCause {
			get {
				return this.cause;
			}
		}

		/// <summary>Determines, wether a task is due between to points in time.</summary>
		/// <param name="task">The task to examine.</param>
		/// <param name="t1">The start of the time period.</param>
		/// <param name="t2">The end of the time period.</param>
		/// <returns>Wether a task is due between to points in time.</returns>
		public static bool IsTaskDue( Task task, DateTime t1, DateTime t2 ) {
			// The period is inclusive at both ends. An empty period, where t1 equals t2, is
			// allowed.
			if( t1 > t2 ) throw new ArgumentException( "t1 cannot be after t2." );

			if( task.Activate == false ) return false;
			if( task.TriggerType != TriggerTypeEnum.Time ) return false;
			// The task is rejected early if its execution window does not overlap the period [t1,
			// t2].
			if( task.TimeTrigger.FirstExecutionDate > t2 ) return false;
			if( task.TimeTrigger.LastExecutionDate < t1 ) return false;

			DateTime lastExecutionDate = task.TimeTrigger.LastExecutionDate;
			// The search is capped at t2 so that only points in time inside the period are found.
			if( lastExecutionDate > t2 ) lastExecutionDate = t2;

			IList<DateTime> executionTimes = PeriodicalHelpers.FindAllPointsInTime(
				task.TimeTrigger.FirstExecutionDate, t1, lastExecutionDate, task.TimeTrigger.PeriodType );
			
			if( executionTimes.Count == 0 ) return false;

			return true;
		}

		/// <summary>Creates a collection of due tasks between to points in time.</summary>
		/// <param name="task">The task to examine.</param>
		/// <param name="t1">The start of the time period.</param>
		/// <param name="t2">The end of the time period.</param>
		/// <returns>The collection with the task triggers.</returns>
		public static ICollection<DueTask> CreateDueTasks( Task task, DateTime t1, DateTime t2 ) {
			// Unlike IsTaskDue, this applies no check for Activate, trigger type or order of t1
			// and t2. Callers are expected to have filtered the task with IsTaskDue first.
			DateTime lastExecutionDate = task.TimeTrigger.LastExecutionDate;
			if( lastExecutionDate > t2 ) lastExecutionDate = t2;

			IList<DateTime> executionTimes = PeriodicalHelpers.FindAllPointsInTime(
				task.TimeTrigger.FirstExecutionDate, t1, lastExecutionDate, task.TimeTrigger.PeriodType );

			ICollection<DueTask> all = new List<DueTask>( executionTimes.Count );
			foreach( DateTime time in executionTimes ) all.Add( DueTask.CreateTimedDueTask( task, time ) );

		    return all;
		}

		/// <summary>Liefert eine Zeichenfolgendarstellung des aktuellen Objekts.</summary>
		/// <returns>
		/// Eine <see cref="T:System.String" />, die das aktuelle <see cref="T:System.Object" /> darstellt.
		/// </returns>
		public override string ToString() {
			StringBuilder result = new StringBuilder();
			result.Append( "Due at: " );
			result.Append( myTimeHasCome );
			result.Append( " Task ID: " );
			result.Append( this.myTask.ID );
			result.Append( " Name: " );
			result.Append( this.myTask.Name );
			return result.ToString();
		}

		#region IComparable Members

        /// <summary>
        /// When two tasks fall due at the same time, the task ID decides the order. Two triggers of
        /// the same task at the same time compare as equal.
        /// </summary>
        public int CompareTo( object obj ) {
            DueTask other = obj as DueTask;
            
            if ( other == null ) throw new System.ArgumentException("The object is not a DueTask");

            int result = myTimeHasCome.CompareTo( other.myTimeHasCome );
            if ( result != 0 ) return result;

            return myTask.ID.CompareTo( other.myTask.ID );
        }
		#endregion
	}
}
