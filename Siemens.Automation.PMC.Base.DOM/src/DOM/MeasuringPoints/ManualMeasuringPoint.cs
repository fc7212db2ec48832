/*
 * Models a manually read counter measuring point whose configuration holds two reading-cycle
 * limits, alarm and warning, each owning a Message, plus two MessageTasks whose time triggers are
 * scheduled back from the reading-cycle start. Setting ReadingCycleStart, or a limit's value or
 * unit, recomputes both tasks' first execution dates as the start minus that limit's span in
 * hours; setting ReadingCyclePeriod copies the converted period into both triggers. Change events
 * travel from each Message to its ReadingCycleLimit and on to the measuring point, marking each
 * level modified, and toggling a message's Active flag adds or removes the matching task in the
 * project. The constructors and OnLoad each re-subscribe these handlers and register the limits
 * and messages for broken-rule checks, while the static constructor fills the validation rules
 * once for all instances. Adding the point to a project or removing it also adds or removes both
 * tasks and both messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using log4net;

using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Tasks.Misc;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

using Siemens.Automation.PMC.Base.DOM.Framework;

using Siemens.Automation.PMC.Base.Datatypes.Events;

using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

using Siemens.Automation.PMC.Base.Datatypes.Drivers;


using Siemens.Automation.PMC.Base.DOM.Runtime.Util;

using Siemens.Automation.PMC.Base.Datatypes.Exceptions;


namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
    /// <summary>
    /// Counter-type measuring point (IsCounter is always true) combining scaling, counter range,
    /// installation data and the reading-cycle schedule with its two limits and two message tasks.
    /// </summary>
    [Serializable]
    public class ManualMeasuringPoint : MeasuringPointBase, Siemens.Automation.PMC.Base.Interfaces.IMeasuringPointConfig, IProjectElement, IMPHmi, Siemens.Automation.PMC.Base.Interfaces.IMessageConfigProvider
    {
        /// <summary>
        /// Converted by PeriodicalHelpers into the period type of both message tasks' time triggers
        /// whenever ReadingCyclePeriod is set.
        /// </summary>
        public enum ReadingCyclePeriodEnum
        {
            Hourly,
            Daily,
            Weekly,
            Monthly,
            Annually
        }
        
        /// <summary>
        /// One threshold counted back from the owner's reading-cycle start, stored as a value in a
        /// time unit and turned into hours by TotalHours; it owns the Message raised for it and
        /// keeps a reference to the owning point so its setters can reschedule the owner's tasks.
        /// </summary>
        [Serializable]
        public class ReadingCycleLimit : ConfigurableElement
        {
            /// <summary>
            /// The numeric value is also the raw message's IDFromProvider: None is 0, Warning 1 and
            /// Alarm 2.
            /// </summary>
            public enum ReadingCycleTypeEnum
            {
                None = 0,
                Warning,
                Alarm
            }
            /// <summary>
            /// Each value is the number of hours in one unit, so TotalHours can multiply by it
            /// directly; Week is 7 × 24 = 168.
            /// </summary>
            public enum TimeUnit
            {
                Hour = 1, 
                Day = 24,
                Week = 168
            }
            /// <summary>
            /// Shared by every limit instance and returned by TypeName.
            /// </summary>
            [CloneBehaviour(CloneBehaviourEnum.None)]
            private static ResourceText typeName = new ResourceText("ReadinCycleLimitTypeName");

            /// <summary>
            /// Two shared raw message templates, one per severity; the first constructor picks
            /// between them by limit type.
            /// </summary>
            [CloneBehaviour(CloneBehaviourEnum.None)]
            private static ReadingCycleRawMessage readingCycleRawMessage_Warning = new ReadingCycleRawMessage("ReadingCycleWarning", "Readingcycle warning level", MessageCategoryTypeEnum.Warning, ReadingCycleTypeEnum.Warning);
            [CloneBehaviour(CloneBehaviourEnum.None)]
            private static ReadingCycleRawMessage readingCycleRawMessage_Alarm = new ReadingCycleRawMessage("ReadingCycleAlarm", "Readingcycle alarm level", MessageCategoryTypeEnum.Error, ReadingCycleTypeEnum.Alarm);

            /// <summary>
            /// Raw message definition that reports its limit type as the provider ID, letting each
            /// template be told apart by ID.
            /// </summary>
            [Serializable]
            public class ReadingCycleRawMessage : RawMessage
            {
                private ReadingCycleTypeEnum type;
                public ReadingCycleRawMessage(string name, string description, 
                    MessageCategoryTypeEnum categoryType, ReadingCycleTypeEnum limitType)
                    : base(name, description, categoryType)
                {
                    type = limitType;
                    // Only when the base constructor left text null is a resource key built from
                    // the type name, for example "ReadingCycleRawMessage_Alarm" for the alarm
                    // template.
                    if (text == null)
                    {
                        text = new ResourceText("ReadingCycleRawMessage_" + Enum.GetName(typeof (ReadingCycleTypeEnum), limitType));
                    }
                }

                /// <summary>
                /// Returns the limit type as an integer, so the warning template yields 1 and the
                /// alarm template 2.
                /// </summary>
                public override int IDFromProvider
                {
                    get
                    {
                        return (int)type;
                    }
                }
            }
#region Persistence
            /// <summary>
            /// How many timeUnits before the owner's reading-cycle start the matching message task
            /// fires.
            /// </summary>
            [CloneBehaviour(CloneBehaviourEnum.Deep)]
            [ShouldFireProperyChanged()]
            [MakesTheObjectDirty()]
            private double limitValue;
            /// <summary>
            /// Owning point; the setters reschedule its tasks and
            /// MappingReadingCycleLimitToMessageTask compares against its two limits.
            /// </summary>
            [CloneBehaviour(CloneBehaviourEnum.Shallow)]
            private ManualMeasuringPoint manualMeasuringPoint;
            [CloneBehaviour(CloneBehaviourEnum.Deep)]
            private ReadingCycleTypeEnum type;
            [CloneBehaviour(CloneBehaviourEnum.Deep)]
            [ShouldFireProperyChanged()]
            [MakesTheObjectDirty()]
            private Message message;
            /// <summary>
            /// Defaults to Hour, so a limit value is read as hours unless a unit is given.
            /// </summary>
            [CloneBehaviour(CloneBehaviourEnum.Deep)]
            [MakesTheObjectDirty]
            [ShouldFireProperyChanged]
            private TimeUnit timeUnit = TimeUnit.Hour; 
#endregion
            /// <summary>
            /// Creates a limit for a new point with an empty element name, builds its Message
            /// against the owner, subscribes to that message's changes and registers it for
            /// broken-rule checks.
            /// </summary>
            public ReadingCycleLimit(ManualMeasuringPoint mmp, double limitValue, TimeUnit timeUnit, ReadingCycleTypeEnum type)
                : base("")
            {
                this.timeUnit = timeUnit;
                this.limitValue = limitValue;
                this.manualMeasuringPoint = mmp;
                this.type = type;

                // Only Warning selects the warning template; Alarm, and also None, get the alarm
                // template.
                message = new Message(manualMeasuringPoint, type == ReadingCycleTypeEnum.Warning ? readingCycleRawMessage_Warning : readingCycleRawMessage_Alarm);
                message.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMessagePropertyChanged);
                BrokenRules.AddMemberBrokenRules(message);
            }
            /// <summary>
            /// Copy used by PMCClone; the copy keeps the same owning point and gets a new Message
            /// built from the source message.
            /// </summary>
            public ReadingCycleLimit(ReadingCycleLimit from)
                : base(from)
            {
                this.timeUnit = from.timeUnit;
                this.limitValue = from.limitValue;
                this.manualMeasuringPoint = from.manualMeasuringPoint;
                this.type = from.type;

                message = new Message(from.message);
                message.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMessagePropertyChanged);
                BrokenRules.AddMemberBrokenRules(message);
            }

            /// <summary>
            /// Copy used when the owning point itself is being copied: both the limit and its new
            /// Message are bound to the new point mmp, so the copied point does not raise messages
            /// for the original.
            /// </summary>
            public ReadingCycleLimit(ManualMeasuringPoint mmp, ReadingCycleLimit from)
                : base(from)
            {
                this.timeUnit = from.timeUnit;
                this.limitValue = from.limitValue;
                this.manualMeasuringPoint = mmp;
                this.type = from.type;

                message = new Message(from.message, from.message.RawMessageConfig, mmp);
                message.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMessagePropertyChanged);
                BrokenRules.AddMemberBrokenRules(message);
            }

            public override ConfigurableElement PMCClone()
            {
                return new ReadingCycleLimit(this);
            }
            /// <summary>
            /// Updating an existing limit in place is not supported; callers always get
            /// NotSupportedException.
            /// </summary>
            public override void UpdateFrom(ConfigurableElement updateFrom)
            {
                throw new NotSupportedException();
            }

            public override ResourceText TypeName
            {
                get
                {
                    return typeName;
                }
            }

            /// <summary>
            /// Unit of limitValue; changing it changes TotalHours and therefore both task
            /// schedules.
            /// </summary>
            public TimeUnit LimitTimeUnit
            {
                get { return timeUnit; }
                // Both tasks are recomputed whichever limit is changed, because the owner's fields
                // are read directly; the owner's tasks must already exist when this runs. Example:
                // start 20:00, alarm 8 Hour gives a first execution at 12:00; switching the alarm
                // to Day makes it 8 × 24 = 192 hours earlier.
                set
                {
                    TimeUnit oldValue = timeUnit;

                    timeUnit = value;
                    Modified = true;

                    DateTime oldTime = manualMeasuringPoint.alarmMessageTask.TimeTrigger.FirstExecutionDate;
                    // First execution lies TotalHours before the reading-cycle start, using the
                    // outer class's private field from the nested class.
                    manualMeasuringPoint.alarmMessageTask.TimeTrigger.FirstExecutionDate = manualMeasuringPoint.readingCycleStart.AddHours(-manualMeasuringPoint.AlarmLimit.TotalHours);

                    manualMeasuringPoint.warningMessageTask.TimeTrigger.FirstExecutionDate = manualMeasuringPoint.readingCycleStart.AddHours(-manualMeasuringPoint.WarningLimit.TotalHours);

                    FirePropertyChangeEvent("LimitTimeUnit", oldValue, value);
                }
            }

            /// <summary>
            /// Number of units before the cycle start; setting it reschedules both tasks the same
            /// way LimitTimeUnit does.
            /// </summary>
            public double LimitValue
            {
                get { return limitValue; }
                // Example: start 20:00, warning changed from 16 to 10 Hour moves the warning
                // task's first execution from 04:00 to 10:00.
                set
                {
                    double oldValue = limitValue;

                    limitValue = value;
                    Modified = true;

                    DateTime oldTime = manualMeasuringPoint.alarmMessageTask.TimeTrigger.FirstExecutionDate;
                    manualMeasuringPoint.alarmMessageTask.TimeTrigger.FirstExecutionDate = manualMeasuringPoint.readingCycleStart.AddHours(-manualMeasuringPoint.AlarmLimit.TotalHours);

                    manualMeasuringPoint.warningMessageTask.TimeTrigger.FirstExecutionDate = manualMeasuringPoint.readingCycleStart.AddHours(-manualMeasuringPoint.WarningLimit.TotalHours);

                    FirePropertyChangeEvent("LimitValue", oldValue, value);
                }
            }
            
            /// <summary>
            /// Span in hours, value times hours per unit: 2 Day gives 48, 1.5 Week gives 252.
            /// </summary>
            public double TotalHours
            {
                get
                {
                    return limitValue * (int) timeUnit;
                }
            }


            /// <summary>
            /// Reflects the owned Message; its changes drive the task add and remove in
            /// OnMessagePropertyChanged.
            /// </summary>
            public bool Active
            {
                get
                {
                    return message.Active;
                }
            }

            /// <summary>
            /// Finds the owner's task for a message ID by checking the alarm limit's message first,
            /// then the warning limit's; returns null when the ID matches neither, and the alarm
            /// task wins if both IDs are equal.
            /// </summary>
            public MessageTask MappingReadingCycleLimitToMessageTask(int cycleLimitMessageID)
            {
                if (cycleLimitMessageID == manualMeasuringPoint.AlarmLimit.message.ID)
                {
                    return manualMeasuringPoint.alarmMessageTask;
                }
                else if (cycleLimitMessageID == manualMeasuringPoint.WarningLimit.message.ID)
                {
                    return manualMeasuringPoint.warningMessageTask;
                }
                return null;
            }

            public Message Message
            {
                get
                {
                    return this.message;
                }
            }

            /// <summary>
            /// Limits always report themselves as archived.
            /// </summary>
            public bool Archived
            {
                get
                {
                    return true;
                }
            }


            /// <summary>
            /// Passes the project reference on to the owned message so both share the same project.
            /// </summary>
            internal override void UpdateProjectRef(ProjectBase prj)
            {
                base.UpdateProjectRef(prj);
                message.UpdateProjectRef(prj);
            }

            /// <summary>
            /// After loading, repeats the subscription and broken-rule registration the
            /// constructors do, so a loaded limit forwards message changes like a new one.
            /// </summary>
            public override void OnLoad(ProjectBase prj)
            {
                base.OnLoad(prj);
                message.OnLoad(prj);
                message.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMessagePropertyChanged);
                BrokenRules.AddMemberBrokenRules(message);
            }

            /// <summary>
            /// Marks the limit modified for any message change; for an Active change it adds the
            /// matching task to the project when the message is activated and removes it when
            /// deactivated.
            /// </summary>
            void OnMessagePropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                Modified = true;
                if (e.propertyName == EntityPropertyEnum.Active.ToString())
                {
                    MessageTask mappingMessageTask = MappingReadingCycleLimitToMessageTask(message.ID);
                    // An Active change is expected to carry ObjectListChangedEventArgs with a bool
                    // NewValue; the casts throw for any other argument type.
                    if ((bool)((ObjectListChangedEventArgs)e).NewValue)
                    {
                        // The ContainsKey checks keep repeated activations from adding a task
                        // twice and keep deactivation from removing one that is absent, for
                        // example after OnAddedInProjectBase already added it.
                        if (mappingMessageTask != null
                            && !Project.TaskList.ContainsKey(mappingMessageTask.ID))
                        {
                            Project.AddEntity(mappingMessageTask);
                        }
                    }
                    else
                    {
                        if (mappingMessageTask != null
                            && Project.TaskList.ContainsKey(mappingMessageTask.ID))
                        {
                            Project.RemoveEntity(mappingMessageTask);
                        }
                    }
                }
                // Passes the message event on, which reaches the owner's OnLimitPropertyChanged.
                FirePropertyChangeEvent(sender, e);
            }

            /// <summary>
            /// Equal when unit, value, type and message match and the base comparison agrees; the
            /// owning point is not compared.
            /// </summary>
            public override bool PMCEquals(ConfigurableElement obj)
            {
                ReadingCycleLimit casted = obj as ReadingCycleLimit;
                if (casted == null)
                    return false;
                if (object.ReferenceEquals(this, casted))
                    return true;

                if (timeUnit != casted.timeUnit)
                    return false;
                if (limitValue != casted.limitValue)
                    return false;
                if (type != casted.type)
                    return false;

                if (!message.PMCEquals(casted.message))
                    return false;

                return base.PMCEquals(obj);
            }
        }

        
#region Persistence
	    
	    
	    /// <summary>
	    /// Shared by every instance and returned by TypeName.
	    /// </summary>
	    [CloneBehaviour(CloneBehaviourEnum.None)]
	    private static ResourceText typeName =  new ResourceText("ManualMeasuringPointTypeName");


        /// <summary>
        /// Lower end of the display scale, default 0; the rules require ScaleMaxValue to stay
        /// strictly above it.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private double scaleMinValue;
        /// <summary>
        /// Upper end of the display scale, default 100, which satisfies the max-above-min rule with
        /// the default minimum.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private double scaleMaxValue = 100.0;
        /// <summary>
        /// Multiplier with default 1.0; it cannot be changed once the point is downloaded.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private double factor = 1.0;
        /// <summary>
        /// Counter value at which the counter wraps; the rules require it to exceed both
        /// counterStart and installationTimeValue, so with all three at their default 0 those two
        /// rules stay broken until it is raised.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private double counterOverflowAt;
        /// <summary>
        /// Counter reading at the start; a rule requires it to be no greater than
        /// installationTimeValue.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private double counterStart;
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private double installationTimeValue;
        /// <summary>
        /// Set to the creation time in UTC unless assigned; the copy constructor carries it over.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private DateTime installationTimestamp = DateTime.UtcNow;
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private String locationInformation;
        /// <summary>
        /// Reference time from which both task schedules are counted back; defaults to the creation
        /// time in UTC.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private DateTime readingCycleStart = DateTime.UtcNow;


        /// <summary>
        /// Validation rules shared by all instances, filled once by the static constructor and
        /// appended by AddTypeRules.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [NonSerialized]
        private static RulesList typeRulesList = new RulesList();
#endregion

        /// <summary>
        /// Defaults to Annually; the setter copies each new value into both task triggers.
        /// </summary>
        [MakesTheObjectDirty()]
        [ShouldFireProperyChanged()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private ReadingCyclePeriodEnum readingCyclePeriod = ReadingCyclePeriodEnum.Annually;
		/// <summary>
		/// Alarm threshold; the rules require its span in hours to be shorter than the warning
		/// span, so the alarm fires closer to the cycle start.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private ReadingCycleLimit alarmLimit;
        /// <summary>
        /// Warning threshold, counted further back from the cycle start than the alarm.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private ReadingCycleLimit warningLimit;
		/// <summary>
		/// Task raising the alarm message; it is scheduled from the alarm limit and added to or
		/// removed from the project with the point and with the message's Active flag.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private MessageTask alarmMessageTask;
		/// <summary>
		/// Task raising the warning message, scheduled from the warning limit in the same way.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private MessageTask warningMessageTask;

		/// <summary>
		/// Lazily built map of message ID to the two limit messages, returned by
		/// ConfiguredMessages; it is not copied on clone.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
        private IDictionary<int, IMessageConfig> configuredMessages;

		/// <summary>
		/// Flag set by the copy constructor and by the installation value and timestamp setters;
		/// callers read and reset it through ModifedCCBehavior.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty()]
        private bool modifedCCBehavior = false;


        /// <summary>
        /// Fills the shared rule list once, before any instance is created.
        /// </summary>
        static ManualMeasuringPoint()
        {
            CreateRules();
        }
        
        /// <summary>
        /// New points start with an 8-hour alarm and a 16-hour warning, which satisfies the rule
        /// that the warning span be longer; each limit is subscribed and registered before the
        /// tasks are created for it.
        /// </summary>
        public ManualMeasuringPoint(String name, String description)
            : base(name, description)
        {
            alarmLimit = new ReadingCycleLimit(this, 8, ReadingCycleLimit.TimeUnit.Hour, ReadingCycleLimit.ReadingCycleTypeEnum.Alarm);
            alarmLimit.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnLimitPropertyChanged);
            BrokenRules.AddMemberBrokenRules(alarmLimit);
            warningLimit = new ReadingCycleLimit(this, 16, ReadingCycleLimit.TimeUnit.Hour, ReadingCycleLimit.ReadingCycleTypeEnum.Warning);
            warningLimit.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnLimitPropertyChanged);
            BrokenRules.AddMemberBrokenRules(warningLimit);

            // Both tasks are owned by this point; UpdateProjectRef later sets each task's
            // MessageID to its limit's message ID.
            alarmMessageTask = new MessageTask(alarmLimit.ID, this, "MMP Alarm Message Task", "");
            warningMessageTask = new MessageTask(warningLimit.ID, this, "MMP Warning Message Task", "");
        }

        /// <summary>
        /// Deep copy that copies the scalar settings, rebinds both limits and their messages to
        /// this new point, and builds new tasks pointing at the new messages' IDs.
        /// </summary>
        public ManualMeasuringPoint(ManualMeasuringPoint from)
            : base(from)
        {
            scaleMinValue = from.scaleMinValue;
            scaleMaxValue = from.scaleMaxValue;
            factor = from.factor;
            counterOverflowAt = from.counterOverflowAt;
            counterStart = from.counterStart;
            installationTimeValue = from.installationTimeValue;
            installationTimestamp = from.installationTimestamp;
            locationInformation = from.locationInformation;

            readingCycleStart = from.readingCycleStart;
            readingCyclePeriod = from.readingCyclePeriod;


            // The limits must be copied before the tasks, because the task copies take their
            // limits' message IDs.
            alarmLimit = new ReadingCycleLimit(this, from.alarmLimit);
            alarmLimit.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnLimitPropertyChanged);
            BrokenRules.AddMemberBrokenRules(alarmLimit);
            warningLimit = new ReadingCycleLimit(this, from.warningLimit);
            warningLimit.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnLimitPropertyChanged);
            BrokenRules.AddMemberBrokenRules(warningLimit);

            alarmMessageTask = new MessageTask(from.alarmMessageTask, this, alarmLimit.Message.ID);
            warningMessageTask = new MessageTask(from.warningMessageTask, this, warningLimit.Message.ID);

            // A copied point always starts flagged.
            modifedCCBehavior = true;
        }

        /// <summary>
        /// Returns a full copy built by the copy constructor.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            return new ManualMeasuringPoint(this);
        }

        /// <summary>
        /// Updating an existing point in place is not supported; callers always get
        /// NotSupportedException.
        /// </summary>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Plain flag access; setting it raises no change event.
        /// </summary>
        public bool ModifedCCBehavior
        {
            get { return modifedCCBehavior;}
            set { modifedCCBehavior = value;}
        }


        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        /// <summary>
        /// Changes are refused once the point is downloaded, and the exception is thrown before the
        /// value is touched; CounterOverflowAt, CounterStart and InstallationTimeValue follow the
        /// same pattern.
        /// </summary>
        public double Factor
        {
            get
            {
                return factor;
            }
            set
            {
                if (Downloaded)
                {
                    throw new ObjectDownloadedAndPropertyCannotBeChangedException(EntityPropertyEnum.Factor.ToString(), Name);
                }
                double oldValue = factor;
                factor = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.Factor.ToString(), oldValue, value);
            }
        }
        
        /// <summary>
        /// Wrap value of the counter, checked by three of the type rules.
        /// </summary>
        public double CounterOverflowAt
        {
            get
            {
                return counterOverflowAt;
            }
            set
            {
                if (Downloaded)
                {
                    throw new ObjectDownloadedAndPropertyCannotBeChangedException(EntityPropertyEnum.CounterOverflowAt.ToString(), Name);
                }
                double oldValue = counterOverflowAt;
                counterOverflowAt = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.CounterOverflowAt.ToString(), oldValue, value);
            }
        }
        
        /// <summary>
        /// Start reading of the counter; the rules require it to stay at or below
        /// InstallationTimeValue and below CounterOverflowAt.
        /// </summary>
        public double CounterStart
        {
            get
            {
                return counterStart;
            }
            set
            {
                if (Downloaded)
                {
                    throw new ObjectDownloadedAndPropertyCannotBeChangedException(EntityPropertyEnum.CounterStart.ToString(), Name);
                }
                double oldValue = counterStart;
                counterStart = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.CounterStart.ToString(), oldValue, value);
            }
        }
        
        /// <summary>
        /// Counter reading at installation; besides the download check, setting it also raises
        /// modifedCCBehavior after the change event.
        /// </summary>
        public double InstallationTimeValue
        {
            get
            {
                return installationTimeValue;
            }
            set
            {
                if (Downloaded)
                {
                    throw new ObjectDownloadedAndPropertyCannotBeChangedException(EntityPropertyEnum.InstallationTimeValue.ToString(), Name);
                }
                double oldValue = installationTimeValue;
                installationTimeValue = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.InstallationTimeValue.ToString(), oldValue, value);

                modifedCCBehavior = true;
            }
        }
        
        /// <summary>
        /// Unlike the counter values, this can still be changed after download; it also raises
        /// modifedCCBehavior.
        /// </summary>
        public DateTime InstallationTimestamp
        {
            get
            {
                return installationTimestamp;
            }
            set
            {
                DateTime oldValue = installationTimestamp;
                installationTimestamp = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.InstallationTimestamp.ToString(), oldValue, value);

                modifedCCBehavior = true;
            }
        }
        
        /// <summary>
        /// Free text with no download check or validation rule.
        /// </summary>
        public String LocationInformation
        {
            get
            {
                return locationInformation;
            }
            set
            {
                String oldValue = locationInformation;
                locationInformation = value; 
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.LocationInformation.ToString(), oldValue, value);
            }
        }
        
        /// <summary>
        /// Setting the start reschedules both tasks. Example with the default limits: start 20:00
        /// gives the alarm task 12:00 (8 hours earlier) and the warning task 04:00 (16 hours
        /// earlier).
        /// </summary>
        public DateTime ReadingCycleStart
        {
            get
            {
                return readingCycleStart;
            }
            set
            {
                DateTime oldValue = readingCycleStart;
                readingCycleStart = value;
                this.Modified = true;

                alarmMessageTask.TimeTrigger.FirstExecutionDate = readingCycleStart.AddHours(-AlarmLimit.TotalHours);
                warningMessageTask.TimeTrigger.FirstExecutionDate = readingCycleStart.AddHours(-WarningLimit.TotalHours);

                this.FirePropertyChangeEvent(EntityPropertyEnum.ReadingCycleStart.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Setting the period converts it with PeriodicalHelpers and writes the same period type
        /// into both task triggers, so they always repeat together.
        /// </summary>
        public ReadingCyclePeriodEnum ReadingCyclePeriod
        {
            get
            {
                return readingCyclePeriod;
            }
            set
            {
                ReadingCyclePeriodEnum oldValue = readingCyclePeriod;
                readingCyclePeriod = value;
                this.Modified = true;
                
                alarmMessageTask.TimeTrigger.PeriodType = PeriodicalHelpers.ConvertReadingCyclePeriodEnumToPeriodTypeEnum(readingCyclePeriod);
                warningMessageTask.TimeTrigger.PeriodType = PeriodicalHelpers.ConvertReadingCyclePeriodEnumToPeriodTypeEnum(readingCyclePeriod);

                this.FirePropertyChangeEvent(EntityPropertyEnum.ReadingCyclePeriod.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Exposed without a setter, so the limit objects are replaced only by the constructors;
        /// their values are changed through the limit's own setters.
        /// </summary>
        public ReadingCycleLimit AlarmLimit
        {
            get
            {
                return alarmLimit;
            }
        }

        public ReadingCycleLimit WarningLimit
        {
            get
            {
                return warningLimit;
            }
        }

        /// <summary>
        /// A manual point always reports itself as a counter.
        /// </summary>
        public override bool IsCounter
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Equal when every persisted scalar and both limits match and the base comparison agrees;
        /// the tasks, modifedCCBehavior and the cached configuredMessages are not compared.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            ManualMeasuringPoint casted = obj as ManualMeasuringPoint;
            if (casted == null)
                return false;
            if (object.ReferenceEquals(this, casted))
                return true;
            if (scaleMinValue != casted.scaleMinValue)
                return false;
            if (scaleMaxValue != casted.scaleMaxValue)
                return false;
            if (factor != casted.factor)
                return false;
            if (counterOverflowAt != casted.counterOverflowAt)
                return false;
            if (counterStart != casted.counterStart)
                return false;
            if (installationTimeValue != casted.installationTimeValue)
                return false;
            if (installationTimestamp != casted.installationTimestamp)
                return false;
            if (locationInformation != casted.locationInformation)
                return false;
            if (readingCycleStart != casted.readingCycleStart)
                return false;
            if (readingCyclePeriod != casted.readingCyclePeriod)
                return false;
            if (!alarmLimit.PMCEquals(casted.alarmLimit))
                return false;
            if (!warningLimit.PMCEquals(casted.warningLimit))
                return false;

            return base.PMCEquals(obj);
        }
        
        /// <summary>
        /// Updates the limits first and then points each task at its limit's message ID.
        /// </summary>
        internal override void UpdateProjectRef(ProjectBase prj)
        {
            base.UpdateProjectRef(prj);
            alarmLimit.UpdateProjectRef(prj);
            warningLimit.UpdateProjectRef(prj);
            alarmMessageTask.MessageID = alarmLimit.Message.ID;
            warningMessageTask.MessageID = warningLimit.Message.ID;
        }

        /// <summary>
        /// After loading, each limit is loaded, re-subscribed and registered for broken-rule checks
        /// in the same order as in the constructors.
        /// </summary>
        public override void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);
            alarmLimit.OnLoad(prj);
            alarmLimit.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnLimitPropertyChanged);
            BrokenRules.AddMemberBrokenRules(alarmLimit);
            warningLimit.OnLoad(prj);
            warningLimit.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnLimitPropertyChanged);
            BrokenRules.AddMemberBrokenRules(warningLimit);
        }

        /// <summary>
        /// Builds a new read-only dictionary on every call, keyed by message ID; Dictionary.Add
        /// throws ArgumentException if both messages share one ID.
        /// </summary>
        public override ReadOnlyDictionary<int, Message> Messages
        {
            get
            {
                Dictionary<int, Message> dic = new Dictionary<int, Message>();
                dic.Add(alarmLimit.Message.ID, alarmLimit.Message);
                dic.Add(warningLimit.Message.ID, warningLimit.Message);
                return ReadOnlyDictionary<int, Message>.ReadOnly(dic);
            }
        }

        /// <summary>
        /// Lower scale bound; its change event is named MinValue rather than after the property,
        /// and ScaleMaxValue likewise fires MaxValue.
        /// </summary>
        public double ScaleMinValue
        {
            get
            {
                return scaleMinValue;
            }
            set
            {
                double oldValue = scaleMinValue;
                scaleMinValue = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.MinValue.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Upper scale bound, with no download check; validity is left to the max-above-min rule.
        /// </summary>
        public double ScaleMaxValue
        {
            get
            {
                return scaleMaxValue;
            }
            set
            {
                double oldValue = scaleMaxValue;
                scaleMaxValue = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.MaxValue.ToString(), oldValue, value);
            }
        }      


        /// <summary>
        /// Type rules are the base rules plus this type's shared list.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        /// <summary>
        /// Registers five rules, three of them reported under the CounterOverflowAt property; each
        /// delegate expects a ManualMeasuringPoint, and any other entity makes the as-cast null and
        /// the check throw.
        /// </summary>
        private static void CreateRules()
        {
            typeRulesList.Add(new DelegateRule("ScaleMaxValue", "ManualMeasuringPointRuleScaleMaxValueMustBeGreaterThanScaleMinValue", CheckScaleMaxValueGreaterScaleMinValue));
            typeRulesList.Add(new DelegateRule("CounterOverflowAt", "ManualMeasuringPointRuleCheckCounterOwerflowGreaterCounterStart", CheckCounterOwerflowGreaterCounterStart));
            typeRulesList.Add(new DelegateRule("AlarmLimit", "ManualMeasuringPointRuleAlarmLimitMustBeGreaterWarningLimit", CheckAlarmLimitGreaterWarningLimit));
            typeRulesList.Add(new DelegateRule("CounterOverflowAt", "ManualMeasuringPointRuleCheckCounterOwerflowGreaterInstallationTimeValue", CheckCounterOwerflowGreaterInstallationTimeValue));
            typeRulesList.Add(new DelegateRule("CounterOverflowAt", "ManualMeasuringPointRuleCheckInstallationTimeValueGreaterOrEqualCounterStart", CheckCounterStartGreaterOrEqualInstallationTimeValue));
        }

        /// <summary>
        /// Passes only when the maximum is strictly greater; equal bounds fail. The defaults, 100
        /// against 0, pass.
        /// </summary>
        private static Boolean CheckScaleMaxValueGreaterScaleMinValue(object entity)
        {
            ManualMeasuringPoint aMMP = entity as ManualMeasuringPoint;
            if (aMMP.ScaleMaxValue > aMMP.scaleMinValue)
                return true;
            return false;
        }

        /// <summary>
        /// Passes only when the overflow value is strictly above the installation reading; 1000
        /// against 1000 fails.
        /// </summary>
        private static Boolean CheckCounterOwerflowGreaterInstallationTimeValue(object entity)
        {
            ManualMeasuringPoint aMMP = entity as ManualMeasuringPoint;
            if (aMMP.CounterOverflowAt > aMMP.InstallationTimeValue)
                return true;
            return false;
        }
        /// <summary>
        /// Passes only when the overflow value is strictly above the start reading.
        /// </summary>
        private static Boolean CheckCounterOwerflowGreaterCounterStart(object entity)
        {
            ManualMeasuringPoint aMMP = entity as ManualMeasuringPoint;
            if (aMMP.counterOverflowAt > aMMP.counterStart)
                return true;
            return false;
        }
        /// <summary>
        /// Passes when the start reading does not exceed the installation reading: start 100 with
        /// installation 150 passes, start 200 fails.
        /// </summary>
        private static Boolean CheckCounterStartGreaterOrEqualInstallationTimeValue(object entity)
        {
            ManualMeasuringPoint aMMP = entity as ManualMeasuringPoint;
            if (aMMP.counterStart <= aMMP.installationTimeValue)
                return true;
            return false;
        }

        /// <summary>
        /// Compares spans in hours, so units may differ: a 1 Day warning (24 hours) against a 20
        /// Hour alarm passes, while the reverse fails; the defaults, 16 against 8, pass.
        /// </summary>
        private static Boolean CheckAlarmLimitGreaterWarningLimit(object entity)
        {
            ManualMeasuringPoint aMMP = entity as ManualMeasuringPoint;
            if (aMMP.warningLimit.TotalHours > aMMP.alarmLimit.TotalHours)
                return true;
            return false;
        }

        /// <summary>
        /// Receives both limits' changes, including those passed on from their messages, marks the
        /// point modified and passes the event on to its own listeners.
        /// </summary>
        private void OnLimitPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Modified = true;
            FirePropertyChangeEvent(sender, e);
        }

        #region IDataAddress Membership

        #region IConfigurationContainer Membership

        #region IConfigurationContainer Membership

        #region IConfigurationContainer Membership

        #region IConfigurationContainer Membership

        #region IMPHmi Members

        /// <summary>
        /// Manual points always report themselves as archived.
        /// </summary>
        public bool Archived
        {
            get { return true; }
        }

        #endregion

        #endregion

        #endregion

        #region IDataAddress Membership

        #region IConfigurationContainer Membership
        public string Configuration
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #region IDataAddress Membership
        public DriverInfo OwnerInfo
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        #endregion

        #region IDataAddress Membership

        public int IDFromConsumer
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public int IDFromProvider
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion

        #region IMPHmi Members

        /// <summary>
        /// The point serves as its own message configuration provider, so consumers reach
        /// ConfiguredMessages through it.
        /// </summary>
        public Siemens.Automation.PMC.Base.Interfaces.IMessageConfigProvider MessageProvider
        {
            get
            {
                return this;
            }

        }

        #endregion

        #endregion

        #endregion

        #endregion

        #region IConfigurationContainer Membership
        #region IMPHmi Members

        public AcquisitionPriorityEnum AcquisitionPriority
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public double SubstituteValueFixed
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// The getter always reports Default.
        /// </summary>
        public SubstituteValueTypeEnum SubstituteValueType
        {
            get
            {
                return SubstituteValueTypeEnum.Default;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion
        #region IMPHmi Members

        public Device Device
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion
        #endregion


        #region IConfigurationContainer Membership

        public void ConfigurationPropertyChanged(object propertyOldValue, object propertyNewValue)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #endregion

        #endregion
        #region IDataAddress Membership

        public BusinessObject GetBusinessObject()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
        #region IMPHmi Members

        /// <summary>
        /// The getter always reports false, so no ring buffer is used for this point.
        /// </summary>
        public bool UseRingBuffer
        {
            get
            {
                return false;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion
        #region IMPHmi Members

        public LimitSet LimitSet
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public HysteresisTypeEnum HysteresisType
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        public double HysteresisValue
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public LimitCheckAgainst ValueType
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion
        #region IMeasuringPointConfig Members

        public ReadOnlyDictionary<int, Siemens.Automation.PMC.Base.Interfaces.IRawMessageConfig> RawMessages
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion
        #region IMessageConfigProvider Members

        /// <summary>
        /// Built on first access with the two limit messages keyed by message ID, then returned as
        /// is on later calls; Dictionary.Add throws if both IDs are equal.
        /// </summary>
        public IDictionary<int, IMessageConfig> ConfiguredMessages
        {
            get
            {
                if (configuredMessages == null)
                {
                    configuredMessages = new Dictionary<int, IMessageConfig>(2);
                    configuredMessages.Add(alarmLimit.Message.ID, alarmLimit.Message as IMessageConfig);
                    configuredMessages.Add(warningLimit.Message.ID, warningLimit.Message as IMessageConfig);
                }

                return configuredMessages;
            }
        }

        #endregion
        /// <summary>
        /// Removing the point also removes both tasks and both messages from the project.
        /// </summary>
        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            base.OnRemovedFromProjectBase(project);
            project.RemoveEntity(alarmMessageTask);
            project.RemoveEntity(warningMessageTask);
            project.RemoveEntity(alarmLimit.Message);
            project.RemoveEntity(warningLimit.Message);
        }

        /// <summary>
        /// Adding the point adds both tasks and both messages; later Active toggles rely on the
        /// ContainsKey checks in OnMessagePropertyChanged so that they do not add a task a second
        /// time.
        /// </summary>
        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);
            project.AddEntity(alarmMessageTask);
            project.AddEntity(warningMessageTask);
            project.AddEntity(alarmLimit.Message);
            project.AddEntity(warningLimit.Message);
        }

    }
    
}
