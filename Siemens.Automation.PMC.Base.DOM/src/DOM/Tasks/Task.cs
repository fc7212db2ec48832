/*
 * Abstract configurable element that holds a task's trigger settings: trigger type, time and event
 * trigger objects, an activation flag and an execution group. The copy constructor builds fresh
 * trigger objects. UpdateFrom updates the existing trigger objects in place, so references held to
 * TimeTrigger or EventTrigger stay valid after an update. PMCEquals compares each of these fields
 * before deferring to the base comparison.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

// This class is the root class for all tasks

namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    /// <summary>
    /// Summary description for Task.
    /// </summary>
    /// 
    [Serializable]
    public abstract class Task : ConfigurableElement
    {
        #region Enumerations

        /// <summary>
        /// Default is the zero value, so a task whose group is never set falls into Default.
        /// </summary>
        public enum ExecutionGroupEnum
        {
            Default = 0,
            Database = 1
        }
        #endregion

        #region instance variables
        //Logger for this class

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("TaskTypeName");


        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        protected Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks.TriggerTypeEnum triggerType;

        /// <summary>
        /// Unlike the other fields, executionGroup has no dirty or change-event attributes. Its
        /// setter is protected and does not set Modified or fire an event.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        ExecutionGroupEnum executionGroup;

        /// <summary>
        /// The trigger objects exist from construction, so TimeTrigger and EventTrigger are
        /// non-null. Edits made through them bypass this class's setters and events.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        protected TimeTriggerInfo timeTrigger = new TimeTriggerInfo();

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        protected EventTriggerInfo eventTrigger = new EventTriggerInfo();

        /// <summary>
        /// New tasks start active.
        /// </summary>
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        protected bool activate = true;

        #endregion

        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="name">name of a task</param>
        /// <param name="description">task description</param>
        public Task(string name, string description)
            : base(name, description)
        {
        }

        /// <summary>
        /// OPTIMIZION for fast creation.
        /// </summary>
        /// <param name="from"></param>
        public Task(Task from) : base(from)
        { 
             this.triggerType = from.triggerType;
             // New trigger instances are built from the source's, so a clone never shares trigger
             // objects with the task it was copied from.
             this.timeTrigger = new TimeTriggerInfo(from.timeTrigger);
             this.eventTrigger = new EventTriggerInfo(from.eventTrigger);
             this.activate = from.activate;
             this.executionGroup = from.executionGroup;
        }

        /// <summary>
        /// Update all of the properties
        /// </summary>
        /// <param name="updateFrom"></param>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            Task task = updateFrom as Task;
            if (task == null)
            {
                // A null or non-Task argument throws before any field is touched.
                throw new ArgumentOutOfRangeException();
            }
            // Direct field assignment means UpdateFrom does not itself set Modified or fire change
            // events for these fields.
            this.triggerType = task.triggerType;
            // The existing trigger objects are updated in place rather than replaced.
            this.timeTrigger.UpdateFrom(task.timeTrigger);
            this.eventTrigger.UpdateFrom(task.eventTrigger);
            this.activate = task.activate;
            this.executionGroup = task.executionGroup;

            base.UpdateFrom(updateFrom);
        }
        #endregion

        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }


        public TriggerTypeEnum TriggerType
        {
            get
            {
                return triggerType;
            }
            set
            {
                TriggerTypeEnum oldTriggerType = triggerType;
                triggerType = value;
                // Every assignment marks the task modified and fires the event, even when the new
                // value equals the old one.
                this.Modified = true;

                FirePropertyChangeEvent(EntityPropertyEnum.TriggerType.ToString(), oldTriggerType, triggerType);
            }
        }

        public bool Activate
        {
            get
            {
                return activate;
            }
            set
            {
                bool oldActivate = activate;
                activate = value;
                this.Modified = true;

                // The property name is a literal here, while TriggerType passes the
                // EntityPropertyEnum name.
                FirePropertyChangeEvent("Activate", oldActivate, activate);
            }
        }

        public ExecutionGroupEnum ExecutionGroup
        {
            get
            {
                return executionGroup;
            }
            // Only subclasses can change the group.
            protected set
            {
                executionGroup = value;
            }
        }

        public Siemens.Automation.PMC.Base.DOM.Tasks.TimeTriggerInfo TimeTrigger
        {
            get
            {
                return timeTrigger;
            }
        }

        public Siemens.Automation.PMC.Base.DOM.Tasks.EventTriggerInfo EventTrigger
        {
            get
            {
                return eventTrigger;
            }
        }

        /// <summary>
        /// Compare this Task against another Task
        /// </summary>
        /// <param name="obj">The object to compare against</param>
        /// <returns>Returns true if all tasks's fields are considered equal</returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            Task that = obj as Task;
            if (that == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, that))
            {
                return true;
            }
            if (this.triggerType != that.triggerType)
            {
                return false;
            }
            // Triggers are compared by their own PMCEquals, not by reference, so a clone with
            // copied trigger objects can still compare equal.
            if (!this.timeTrigger.PMCEquals(that.timeTrigger))
            {
                return false;
            }
            if (!this.eventTrigger.PMCEquals(that.eventTrigger))
            {
                return false;
            }
            if (this.activate != that.activate)
            {
                return false;
            }
            // Fields are checked in a fixed order and the first difference returns false, so
            // base.PMCEquals runs only when every Task field matches.
            if (this.executionGroup != that.executionGroup)
            {
                return false;
            }
            return base.PMCEquals(obj);
        }
    }
}
