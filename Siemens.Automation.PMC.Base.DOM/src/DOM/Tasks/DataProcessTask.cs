using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    /// <summary>
    /// Represents an abstract <see cref="DataProcessTask"/>
    /// </summary>
    /// <remarks></remarks>
    [Serializable]
    public abstract class DataProcessTask : Task
    {
        #region Class members

        #region Fields

        ///<summary>
        /// Target path where results are stored
        ///</summary>
        /// <remarks></remarks>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private string outputFilePath = "";

        ///<summary>
        /// Path to execute the program referenced by <see cref="DataProcessTask"/>
        ///</summary>
        /// <remarks></remarks>
        [ShouldFireProperyChanged()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        private string execPath = "";

        /// <summary>
        /// Time frame information for <see cref="DataProcessTask"/>
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private TimeFrameInfo timeFrame = new TimeFrameInfo();
        #endregion


        #endregion

        #region Ctor/Dtor
        /// <summary>
        /// Cctor
        /// </summary>
        /// <remarks></remarks>
        static DataProcessTask()
        {
            // The rule list is static and filled once per type here, so every instance shares the
            // same rules; AddTypeRules only appends this list to the caller's.
            CreateRules();
        }

        /// <summary>
        /// Initialize a new instance of <see cref="DataProcessTask"/> with <paramref name="name"/> and <paramref name="description"/>
        /// </summary>
        /// <param name="name">Name of <see cref="DataProcessTask"/></param>
        /// <param name="description">Description of <see cref="DataProcessTask"/></param>
        /// <remarks></remarks>
        public DataProcessTask(string name, string description) : base(name, description)
        {
        }

        /// <summary>
        /// Copy ctor
        /// </summary>
        /// <param name="from">Source object</param>
        /// <remarks></remarks>
        public DataProcessTask(DataProcessTask from)
            : base(from)
        {
            // The time frame is copied into a new object so the copy and the source never share
            // one TimeFrameInfo; the two strings need no copy because strings are immutable.
            this.timeFrame = new TimeFrameInfo(from.timeFrame);
            this.outputFilePath = from.outputFilePath;
            this.execPath = from.execPath;
        }
        #endregion

        #region Assignment

        /// <summary>
        /// Update object with properties from different object
        /// </summary>
        /// <param name="updateFrom"></param>
        /// <exception cref="ArgumentOutOfRangeException"> Thrown if parameter object is not of the same type</exception>
        /// <remarks>Base members are exchanged by calling the same method in the base class.
        /// All data members from the super class must be public or protected for polymorphism</remarks>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // Any ConfigurableElement can be passed in, but only another DataProcessTask (or
            // subtype) is accepted; anything else, including null, throws.
            DataProcessTask from = updateFrom as DataProcessTask;

            if (from == null)
            {
                throw new System.ArgumentOutOfRangeException();
            }

            // The time frame is updated in place rather than replaced, so anyone holding the
            // reference returned by TimeFrame keeps seeing the current values.
            this.timeFrame.UpdateFrom(from.timeFrame);
            this.outputFilePath = from.outputFilePath;
            this.execPath = from.execPath;

            // Own fields are assigned before the base update runs, and no property change event is
            // raised for them here.
            base.UpdateFrom(updateFrom);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Path to the executable that is started for this task
        /// </summary>
        public string ExecPath
        {
            get { return this.execPath; }
            set
            {
                object oldValue = this.execPath;
                this.execPath = value;
                this.Modified = true;
                // The event name is the property name, matching the key form the other setters
                // take from EntityPropertyEnum.
                FirePropertyChangeEvent("ExecPath", oldValue, value);
            }
        }


        /// <summary>
        /// File name for the output of this task
        /// </summary>
        public string OutputFilePath
        {
            get
            {
                return this.outputFilePath;
            }
            set
            {
                var oldValue = this.outputFilePath;
                this.outputFilePath = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.OutputFilePath.ToString(), oldValue, this.outputFilePath);
            }
        }

        /// <summary>
        /// Access the time frame of a <see cref="DataProcessTask"/>
        /// </summary>
        public TimeFrameInfo TimeFrame
        {
            // There is no setter; callers change the time frame through the returned object, which
            // stays the same instance for the task's lifetime.
            get { return this.timeFrame; }
        }

        #endregion


        #region PMC Equals

        /// <summary>
        /// PMCEquals compares all fields of objects.
        /// </summary>
        /// <returns><c>true</c> if <paramref name="obj"/> is equal to this instance otherwise <c>false</c></returns>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current object.</param>
        /// <remarks>May be used for unit testing, but not for business logic</remarks>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            DataProcessTask o = obj as DataProcessTask;
            if (o == null)
            {
                return false;
            }
            // Same instance short-circuits to true before any field is compared.
            if (object.ReferenceEquals(this, o))
            {
                return true;
            }
            if (!this.timeFrame.PMCEquals(o.timeFrame))
            {
                return false;
            }
            if (this.outputFilePath != o.outputFilePath)
            {
                return false;
            }
            if (!(this.execPath == o.execPath))
            {
                return false;
            }

            // Fields of this level are compared first; the base comparison runs only when all of
            // them match.
            return base.PMCEquals(obj);
        }
        #endregion

        #region Validation


        //          The order of the rules doesn't matter
        [NonSerialized()]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList = new RulesList();

        private static void CreateRules()
        {
            typeRulesList.Add(new DelegateRule("TimeFrame", "DataProcessTaskRuleTimeFrameInvalid", CheckTimeFrameValidity));
        }

        /// <summary>
        /// Adds rules to a list that needs to be checked in order for this <see cref="ConfigurableElement"/> to be validated.
        /// </summary>
        /// <param name="rulesToCheck">List of <see cref="Rule"/>s that will be added</param>
        /// <remarks>All rules that are defnied for this type should be added to <paramref name="rulesToCheck"/></remarks>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        /// <summary>
        /// Only a user-specified period is checked: its end must be strictly after its start, so
        /// equal start and end fails. Every other time frame kind always passes.
        /// </summary>
        private static bool CheckTimeFrameValidity(object entity)
        {
            DataProcessTask task = entity as DataProcessTask;
            // The entity is cast with "as" and used without a null check, so this rule must only
            // be run against DataProcessTask instances.
            if (task.TimeFrame.TimeFrameEnum == TimeFrameEnum.UserDefined && task.TimeFrame.TimeFrameEnd <= task.timeFrame.TimeFrameStart)
            {
                return false;
            }

            return true;
        }
        #endregion
    } // class DataProcessTask
} // Siemens.Automation.PMC.Base.DOM.Tasks
