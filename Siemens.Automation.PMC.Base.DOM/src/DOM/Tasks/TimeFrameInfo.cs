namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    using System;

    using Siemens.Automation.PMC.Base.DOM.Common.Entities;
    using Siemens.Automation.PMC.Base.DOM.Framework;
    using Siemens.Automation.PMC.Base.Datatypes.Enums;
    using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
    using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
    using Siemens.Automation.PMC.Base.Datatypes.Common;
    using Util;
    
    /// <summary>
    /// Contains information's about the time frame for the execution of the task stored in persistent data storage.
    /// </summary>
    [Serializable]
    public class TimeFrameInfo : ConfigurableElement
    {
        /// <summary>
        /// Name of the Resourcetext object 
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("TimeFrameInfo");

        /// <summary>
        /// <see cref="TimeFrameStart"/> for a complete description.
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private DateTime timeFrameStart;

        /// <summary>
        /// <see cref="TimeFrameEnd"/> for a complete description.
        /// </summary>
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        private DateTime timeFrameEnd;

        /// <summary>
        /// <see cref="StretchWhenIncomplete"/> for a complete description.
        /// </summary>
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        private bool stretchWhenIncomplete;

        /// <summary>
        /// The time frame for the execution of the task.
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private TimeFrameEnum timeFrame = TimeFrameEnum.Today;

        /// <summary>
        /// Creates an instance of the <see cref="TimeFrameInfo"/> object. 
        /// </summary>
        public TimeFrameInfo()
            : base(string.Empty, string.Empty)
            {
                // The default custom window begins one hour after the current UTC time with
                // seconds zeroed, for example 10:15:00 becomes 11:15:00.
                this.timeFrameStart = DateTimeHelpers.CreateUTCNowWith0Seconds().AddHours(1);
                // The default custom window spans exactly one day, so start 11:15 gives end 11:15
                // on the following day.
                this.timeFrameEnd = this.timeFrameStart.AddDays(1);
        }

        /// <summary>
        /// Improved copy constructor of the <see cref="ConfigurableElement"/> class.
        /// </summary>
        /// <param name="from">
        /// ConfigurableElement-class object from which the new time frame object will be initialized.
        /// </param>
        public TimeFrameInfo(TimeFrameInfo from)
            : base(from)
        {
            // Copies every field compared in PMCEquals, so a copy compares equal to its source as
            // long as the base class copy keeps its own fields.
            timeFrameStart = from.timeFrameStart;
            timeFrameEnd = from.timeFrameEnd;
            timeFrame = from.timeFrame;
            stretchWhenIncomplete = from.stretchWhenIncomplete;
        }

        /// <summary>
        /// Creating a deep copy of the instance of the <see cref="ConfigurableElement"/> class.
        /// </summary>
        /// <returns>A deep copy of this element.</returns>
        public override ConfigurableElement PMCClone()
        {
            // Returns a new object built by the copy constructor, so the clone shares no mutable
            // state held in this class's own fields.
            return new TimeFrameInfo(this);
        }

        /// <summary>
        /// Update by call of the copy constructor.
        /// </summary>
        /// <param name="updateFrom">
        /// ConfigurableElement-class object to update from.
        /// </param>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // Only another TimeFrameInfo is accepted; any other type, or null, throws before any
            // field is changed.
            TimeFrameInfo info = updateFrom as TimeFrameInfo;
            if (info == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            // No cloning needed since Datetime is a value type
            this.timeFrameStart = info.timeFrameStart;
            this.timeFrameEnd = info.timeFrameEnd;
            this.timeFrame = info.timeFrame;
            this.stretchWhenIncomplete = info.stretchWhenIncomplete;

            // The base update runs after the local fields are set, so this object is only partly
            // updated if the base call throws.
            base.UpdateFrom(updateFrom);
        }

        /// <summary>
        /// Returns the <see cref="ResourceText"/> typename of this element.
        /// </summary>
        public override ResourceText TypeName
        {
            get { return TimeFrameInfo.typeName; }
        }

        /// <summary>
        /// Gets or sets the start date and time for the execution of the task referenced by this time frame.
        /// </summary>
        public DateTime TimeFrameStart
        {
            get
            {
                return this.timeFrameStart;
            }

            set
            {
                // The old value is captured first so the change event can report both the old and
                // the new value.
                DateTime tfStart = this.timeFrameStart;

                this.timeFrameStart = value;
                // Setting the value marks the object as modified even when the new value equals
                // the old one.
                this.Modified = true;

                this.FirePropertyChangeEvent(EntityPropertyEnum.TimeFrameStart.ToString(), tfStart, timeFrameStart);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the time frame should be stretched when it is incomplete.
        /// </summary>
        public bool StretchWhenIncomplete
        {
            get
            {
                return this.stretchWhenIncomplete;
            }

            set
            {
                bool stretch = this.stretchWhenIncomplete;
                this.stretchWhenIncomplete = value;
                this.Modified = true;

                // This event uses a literal property name, while the other setters use names from
                // EntityPropertyEnum, so listeners must match this exact string.
                this.FirePropertyChangeEvent("TimeFrameInfo.StretchWhenIncomplete", stretch, this.stretchWhenIncomplete);
            }
        }

        /// <summary>
        /// Gets or sets the end date and time for the execution of the task referenced by this time frame.
        /// </summary>
        public DateTime TimeFrameEnd
        {
            get
            {
                return this.timeFrameEnd;
            }

            set
            {
                DateTime tfEnd = this.timeFrameEnd;

                this.timeFrameEnd = value;
                this.Modified = true;

                this.FirePropertyChangeEvent(EntityPropertyEnum.TimeFrameEnd.ToString(), tfEnd, this.timeFrameEnd);
            }
        }

        /// <summary>
        /// Gets or sets the time frame for the execution of the task referenced by this time frame. 
        /// </summary>
        public TimeFrameEnum TimeFrameEnum
        {
            get
            {
                return this.timeFrame;
            }

            set
            {
                TimeFrameEnum tf = this.timeFrame;

                this.timeFrame = value;
                this.Modified = true;

                this.FirePropertyChangeEvent(EntityPropertyEnum.TimeFrame.ToString(), tf, this.timeFrame);
            }
        }

        /// <summary>
        /// Method for comparing objects of this class and its sub-classes.
        /// </summary>
        /// <param name="obj">
        /// The object which will be compared with the current object
        /// </param>
        /// <returns>
        /// True indicates that both objects are equal, false the objects are NOT equal
        /// </returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            TimeFrameInfo config = obj as TimeFrameInfo;

            if (config == null)
            {
                return false;
            }

            if (ReferenceEquals(this, config))
            {
                return true;
            }

            // Start, end, window kind and stretch flag must all match before the base class
            // comparison is consulted.
            if (this.timeFrameStart != config.timeFrameStart)
            {
                return false;
            }

            if (this.timeFrameEnd != config.timeFrameEnd)
            {
                return false;
            }

            if (this.timeFrame != config.timeFrame)
            {
                return false;
            }

            if (this.stretchWhenIncomplete != config.stretchWhenIncomplete)
            {
                return false;
            }

            return base.PMCEquals(obj);
        }

        /// <summary>
        /// Calculates and returns the start and end time for a given trigger and time frame info object.
        /// </summary>
        /// <param name="trigger">The trigger time.</param>
        /// <param name="tfi">The time frame info to be used to calculate the boundaries.</param>
        /// <param name="start">The resulting start time.</param>
        /// <param name="end">The resulting end time.</param>
        /// <exception cref="PMCException">If an unknown <see cref="TimeFrameEnum"/> is given.</exception>
        public static void GetTimespan(DateTime trigger, TimeFrameInfo tfi, out DateTime start, out DateTime end)
        {
            // Each branch tests the value of TimeFrameEnum, so any value not listed falls through
            // to the exception.
            if (tfi.TimeFrameEnum == TimeFrameEnum.LastMonth)
            {
                start = DateTimeHelpers.CreateForStartOfMonth(trigger.AddMonths(-1));
                end = start.AddMonths(1);
                // Closed periods end one tick before the next period starts, for example last
                // month in March runs from 1 February 00:00 to the last tick of 28 or 29 February.
                end = end.AddTicks(-1);
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.LastWeek)
            {
                start = DateTimeHelpers.CreateForStartOfWeek(trigger.AddDays(-7));
                end = start.AddDays(7);
                end = end.AddTicks(-1);
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.LastYear)
            {
                start = DateTimeHelpers.CreateForStartOfYear(trigger.AddYears(-1));
                end = start.AddYears(1);
                end = end.AddTicks(-1);
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.ThisMonth)
            {
                start = DateTimeHelpers.CreateForStartOfMonth(trigger);
                // Periods that are still running end at the trigger time itself, not at the end of
                // the period.
                end = trigger;
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.ThisWeek)
            {
                start = DateTimeHelpers.CreateForStartOfWeek(trigger);
                end = trigger;
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.ThisYear)
            {
                start = DateTimeHelpers.CreateForStartOfYear(trigger);
                end = trigger;
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.Today)
            {
                // LAST_DAY covers the trigger's own day from midnight up to the trigger, not the
                // previous calendar day; YESTERDAY covers the previous day.
                start = DateTimeHelpers.CreateForStartOfDay(trigger);
                end = trigger;
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.UserDefined)
            {
                // CUSTOM ignores the trigger and returns the stored bounds unchanged, with no
                // check that start comes before end.
                start = tfi.TimeFrameStart;
                end = tfi.TimeFrameEnd;
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.Yesterday)
            {
                start = DateTimeHelpers.CreateForStartOfDay(trigger.AddDays(-1));
                end = start.AddDays(1);
                end = end.AddTicks(-1);
            }
            else
            {
                // Every new TimeFrameEnum value needs a branch here and in the overload below, or
                // it throws at run time.
                throw new PMCException("Unknown time frame enum!");
            }
        }

        /// <summary>
        /// Calculates and returns the time range for the given trigger and time frame info object.
        /// </summary>
        /// <param name="trigger">The trigger time.</param>
        /// <param name="tfi">The time frame info.</param>
        public static TimeRange GetTimespan(DateTime trigger, TimeFrameInfo tfi)
        {
            DateTime start;
            DateTime end;

            // This repeats the branches of the overload above, so both must be kept in step when a
            // period is changed or added.
            if (tfi.TimeFrameEnum == TimeFrameEnum.LastMonth)
            {
                start = DateTimeHelpers.CreateForStartOfMonth(trigger.AddMonths(-1));
                end = start.AddMonths(1);
                end = end.AddTicks(-1);
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.LastWeek)
            {
                start = DateTimeHelpers.CreateForStartOfWeek(trigger.AddDays(-7));
                end = start.AddDays(7);
                end = end.AddTicks(-1);
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.LastYear)
            {
                start = DateTimeHelpers.CreateForStartOfYear(trigger.AddYears(-1));
                end = start.AddYears(1);
                end = end.AddTicks(-1);
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.ThisMonth)
            {
                start = DateTimeHelpers.CreateForStartOfMonth(trigger);
                end = trigger;
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.ThisWeek)
            {
                start = DateTimeHelpers.CreateForStartOfWeek(trigger);
                end = trigger;
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.ThisYear)
            {
                start = DateTimeHelpers.CreateForStartOfYear(trigger);
                end = trigger;
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.Today)
            {
                start = DateTimeHelpers.CreateForStartOfDay(trigger);
                end = trigger;
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.UserDefined)
            {
                start = tfi.TimeFrameStart;
                end = tfi.TimeFrameEnd;
            }
            else if (tfi.TimeFrameEnum == TimeFrameEnum.Yesterday)
            {
                start = DateTimeHelpers.CreateForStartOfDay(trigger.AddDays(-1));
                end = start.AddDays(1);
                end = end.AddTicks(-1);
            }
            else
            {
                throw new PMCException("Unknown time frame enum!");
            }

            return new TimeRange(start, end);
        }
    }
}
