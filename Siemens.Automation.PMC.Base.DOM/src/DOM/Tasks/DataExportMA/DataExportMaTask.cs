using System;
using System.Collections.Generic;
using System.Reflection;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportMA;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Serialisation;

namespace Siemens.Automation.PMC.Base.DOM.Tasks.DataExportMA
{
    /// <summary>
    /// Task for exporting data
    /// </summary>
    [Serializable]
    public class DataExportMATask : DataProcessTask
    {
        #region Fields

        /// <summary>
        /// logger used for log4net logging
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// name of this entity type
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("DataExportMATaskTypeName");

        /// <summary>
        /// The outputFormat
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private OutputFormatEnum outputFormat;

        /// <summary>
        /// The external exe path
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        private string pathToExecutable;

        /// <summary>
        /// Elements to be exported
        /// </summary>
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        private List<ConfigurableElement> elementsToBeExported = new List<ConfigurableElement>();

        /// <summary>
        /// the rules list of this entity type, not serialized, i.e. always created by CreateRules()
        /// </summary>
        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList = new RulesList();

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="DataExportMATask"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        public DataExportMATask(string name, string description)
            : base(name, description)
        {
        }

        /// <summary>
        /// Static constructor
        /// </summary>
        static DataExportMATask()
        {
            // The rules list is filled once per type here, so every instance shares the same rule
            // objects through AddTypeRules.
            CreateRules();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataExportMATask"/> class.
        /// Copy constructor.
        /// </summary>
        /// <param name="from">From.</param>
        public DataExportMATask(DataExportMATask from)
            : base(from)
        {
            CopyFrom(from);
        }

        /// <summary>
        /// Creates standard rules. This method is called once in the static constructor.
        /// </summary>
        private static void CreateRules()
        {
            // The rule id "AddCE" and the resource key are passed to DelegateRule; the check
            // itself is the static method below, so it must not touch instance state other than
            // through its argument.
            typeRulesList.Add(new DelegateRule("AddCE", "DataExportMATaskRuleAtLeastOneCeMustBeAdded", CheckAtLeastOneCeMustBeAdded));
        }

        /// <summary>
        /// Adds the type rules.
        /// </summary>
        /// <param name="rulesToCheck">The rules to check.</param>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            // Base rules are added first, so this type's rule is checked after those of the base
            // classes.
            rulesToCheck.AddRange(typeRulesList);
        }

        /// <summary>
        /// Check method for rule: At least one configurable element must be added
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private static bool CheckAtLeastOneCeMustBeAdded(object entity)
        {
            // The cast is not checked; the rule is only registered for this type, so entity is
            // expected to always be a DataExportMATask.
            DataExportMATask task = entity as DataExportMATask;

            // An empty export list fails validation; one or more elements of any kind pass.
            if (task.elementsToBeExported.Count > 0)
            {   //atleast one element added
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copy from.
        /// </summary>
        /// <param name="from">From.</param>
        private void CopyFrom(DataExportMATask from)
        {
            // Going through the property setter marks the object modified and raises a change
            // event for the path, while the output format below is assigned to the field and
            // raises no event.
            this.PathToExecutable = from.PathToExecutable;
            outputFormat = from.outputFormat;

            // Each element is passed this task, so the used-by link is registered and
            // removed on the element against the task's reference.
            foreach (ConfigurableElement e in elementsToBeExported)
            {
                e.RemoveUsedByElement(this);
            }

            elementsToBeExported.Clear();
            // Only the references are copied; both tasks then share the same element objects,
            // matching the shallow clone behaviour declared on the field.
            elementsToBeExported.AddRange(from.elementsToBeExported);

            foreach (ConfigurableElement e in elementsToBeExported)
            {
                e.AddUsedByElement(this);
            }
        }

        /// <summary>
        /// Clonien the object.
        /// </summary>
        /// <returns>A PMC-clone.</returns>
        public override ConfigurableElement PMCClone()
        {
            // The copy constructor runs the base copy first, then CopyFrom for the fields of this
            // type.
            return new DataExportMATask(this);
        }

        /// <summary>
        /// Pmcs the equal.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            DataExportMATask other = obj as DataExportMATask;

            // trivial cases are wrong type or null
            if (other == null)
            {
                return false;
            }

            // check for same reference
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // compare the individual fields
            if (this.outputFormat != other.outputFormat)
            {
                return false;
            }

            if (pathToExecutable != other.pathToExecutable)
            {
                return false;
            }

            // Elements are compared by reference and not by content, so two tasks holding equal
            // but distinct element objects are not equal.
            if (!EntityCollectionProperty.CollectionElementsReferenceEquals(this.elementsToBeExported, other.elementsToBeExported))
            {
                return false;
            }

            // The base comparison runs last, only after all fields of this type have matched.
            return base.PMCEquals(obj);
        }

        /// <summary>
        /// Data has been updated from 'element'
        /// </summary>
        /// <param name="updateFrom">The configurable element which data should be updated from.</param>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            DataExportMATask from = updateFrom as DataExportMATask;

            if (from == null)
            {
                // Any argument that is not a DataExportMATask, including null, is rejected before
                // anything is copied.
                throw new System.ArgumentOutOfRangeException();
            }

            // Fields of this type are copied before the base update runs.
            CopyFrom(from);

            base.UpdateFrom(updateFrom);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of this entity type
        /// </summary>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// Gets or sets the OutputFormat
        /// </summary>
        public OutputFormatEnum OutputFormat
        {
            get { return outputFormat; }

            set
            {
                OutputFormatEnum oldVal = outputFormat;
                outputFormat = value;
                Modified = true;
                // The event carries the old and new value; it is raised even when the value did
                // not change.
                FirePropertyChangeEvent(EntityPropertyEnum.DataExportMAOutputFormat.ToString(), oldVal, outputFormat);
            }
        }

        /// <summary>
        /// Gets or sets the path to the executable
        /// </summary>
        public string PathToExecutable
        {
            get
            {
                return pathToExecutable;
            }

            set
            {
                string oldVal = pathToExecutable;
                pathToExecutable = value;
                Modified = true;
                // The event uses the ExternalExePath property id, not a name derived from
                // PathToExecutable.
                FirePropertyChangeEvent(EntityPropertyEnum.DataExportMATaskPathToExecutable.ToString(), oldVal, pathToExecutable);
            }
        }

        /// <summary>
        /// Gets or sets the elements to be exported.
        /// </summary>
        /// <value>The elements to be exported.</value>
        public IList<ConfigurableElement> ElementsToBeExported
        {
            get
            {
                // The live list is returned, so callers adding to it bypass the used-by
                // bookkeeping and the Modified flag.
                return elementsToBeExported;
            }

            set
            {
                // Links are removed from the old elements before the list is cleared; a null value
                // throws after the links of the old elements have already been removed.
                foreach (ConfigurableElement e in elementsToBeExported)
                {
                    e.RemoveUsedByElement(this);
                }

                List<ConfigurableElement> newElements = new List<ConfigurableElement>(value);
                elementsToBeExported.Clear();
                elementsToBeExported.AddRange(newElements);

                foreach (ConfigurableElement e in elementsToBeExported)
                {
                    e.AddUsedByElement(this);
                }

                // Unlike the other setters, no property change event is raised here.
                Modified = true;
            }
        }

        #endregion
    }
}
