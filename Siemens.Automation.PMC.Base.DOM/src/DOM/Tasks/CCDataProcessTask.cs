using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Framework;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Reflection;

namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    /// <summary>
    /// Extention of <see cref="DataProcessTask"/> to calculate energy consumption for one or more <see cref="Costcenter"/>
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1404:CodeAnalysisSuppressionMustHaveJustification", Justification = "False alarm")]
    [Serializable]
    public abstract class CCDataProcessTask : DataProcessTask
    {
        #region Class members

        #region Fields
        /// <summary>
        /// Logger for this type; the declaring type is resolved at run time so the name follows the
        /// class.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// List of <see cref="Costcenter"/> for which this task is used
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        private List<Costcenter> ccList = new List<Costcenter>();
        #endregion

        #region Validation
        //          The order of the rules doesn't matter
        [NonSerialized()]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList = new RulesList();


        /// <summary>
        /// Cctor
        /// </summary>
        /// <remarks></remarks>
        static CCDataProcessTask()
        {
            // Runs once per type before first use and registers this level's rules next to the
            // ones DataProcessTask registers for itself.
            CreateRules();
        }
        #endregion
        #endregion

        #region Ctor/Dtor

        /// <summary>
        /// Initialize a new instance of  <see cref="DataProcessTask"/> with <paramref name="name"/> and <paramref name="description"/>
        /// </summary>
        /// <param name="name">Name of <see cref="DataProcessTask"/></param>
        /// <param name="description">Description of <see cref="DataProcessTask"/></param>
        /// <remarks></remarks>
        public CCDataProcessTask(string name, string description)
            : base(name, description)
        {
        }

        /// <summary>
        /// Copy ctor
        /// </summary>
        /// <param name="from">Source object</param>
        /// <remarks></remarks>
        public CCDataProcessTask(CCDataProcessTask from): base(from)
        {
            // The base copy constructor leaves the list empty, so Update just adds the source's
            // cost centers, which registers this new task as a user of each.
            this.Update(from);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Get the upper bound for the number of cost centers allowed
        /// </summary>
        /// <returns>Number of cost centers</returns>
        protected abstract int GetNumberOfAllowedCCs();
        #endregion

        #region Private Methods
        /// <summary>
        /// Helper function for copy ctor and UpdateFrom
        /// </summary>
        /// <param name="from"></param>
        private void Update(CCDataProcessTask from)
        {
            // Existing entries are first detached so each cost center's used-by record never keeps
            // a stale reference to this task.
            RemoveAllCCs();
            foreach (Costcenter cc in from.ccList)
            {
                // Cost centers are shared, not cloned: copy and source point to the same
                // Costcenter objects and both are registered as users.
                AddCC(cc);
            }
        }

        /// <summary>
        /// Add a <see cref="Costcenter"/> with a reference
        /// </summary>
        /// <param name="cc"><see cref="Costcenter"/> to be added</param>
        /// <remarks></remarks>
        private void AddCC(Costcenter cc)
        {
            // The used-by link and the list entry are always changed together so both sides stay
            // consistent.
            cc.AddUsedByElement(this);
            this.ccList.Add(cc);
        }

        /// <summary>
        /// Remove a <see cref="Costcenter"/> and its reference
        /// </summary>
        /// <param name="cc"><see cref="Costcenter"/> to be removed</param>
        /// <remarks></remarks>
        private void RemoveCC(Costcenter cc)
        {
            cc.RemoveUsedByElement(this);
            this.ccList.Remove(cc);
        }

        /// <summary>
        /// Remove all <see cref="Costcenter"/>s and their references
        /// </summary>
        /// <remarks></remarks>
        private void RemoveAllCCs()
        {
            // Used-by links are dropped before the list is cleared; clearing first would lose the
            // references needed to detach.
            foreach (Costcenter cc in this.ccList)
            {
                cc.RemoveUsedByElement(this);
            }
            this.ccList.Clear();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Update object with properties from different object
        /// </summary>
        /// <param name="updateFrom"></param>
        /// <exception cref="ArgumentOutOfRangeException"> Thrown if parameter object is not of the same type</exception>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            CCDataProcessTask from = updateFrom as CCDataProcessTask;

            if (from == null)
            {
                throw new System.ArgumentOutOfRangeException();
            }

            // The cap is not checked here, so an update copies as many cost centers as the source
            // holds.
            this.Update(from);
            base.UpdateFrom(updateFrom);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Access to <see cref="Costcenter"/>s of a <see cref="DataProcessTask"/>
        /// </summary>
        public ReadOnlyCollection<Costcenter> CCList
        {
            get
            {
                return this.ccList.AsReadOnly();
            }

            set
            {
                // The whole incoming collection is checked before anything changes; a too-large
                // list throws and leaves the current list untouched.
                if (value.Count > this.GetNumberOfAllowedCCs())
                {
                    throw new PMCException("Too many cost centers. Only " + this.GetNumberOfAllowedCCs() + " allowed.");
                }

                List<Costcenter> newCCs = new List<Costcenter>(value);
                this.RemoveAllCCs();

                foreach (Costcenter cc in newCCs)
                {
                    this.AddCC(cc);
                }
                this.Modified = true;

                // Old and new values are passed as 0 because the event only says the list changed;
                // listeners must re-read CCList.
                FirePropertyChangeEvent(EntityPropertyEnum.CostcenterList.ToString(), 0, 0);
            }
        }
        #endregion

        #region Methods


        /// <summary>
        /// Add <see cref="Costcenter"/> to a <see cref="DataProcessTask"/>
        /// </summary>
        /// <param name="cc"></param>
        /// <remarks></remarks>
        public void AddCostcenter(Costcenter cc)
        {
            // With a cap of 1, the second call throws before the list or the used-by links change.
            if (this.GetNumberOfAllowedCCs() <= this.ccList.Count)
            {
                throw new PMCException("No more CCs allowed.");
            }

            this.AddCC(cc);
            this.Modified = true;

            FirePropertyChangeEvent(EntityPropertyEnum.CostcenterList.ToString(), 0, 0);
        }

        /// <summary>
        /// Remove <see cref="Costcenter"/> from a <see cref="DataProcessTask"/>
        /// </summary>
        /// <param name="cc"></param>
        /// <remarks></remarks>
        public void RemoveCostcenter(Costcenter cc)
        {
            // Removing a cost center not in the list still calls RemoveUsedByElement on it and
            // still marks the task modified.
            this.RemoveCC(cc);
            this.Modified = true;

            FirePropertyChangeEvent(EntityPropertyEnum.CostcenterList.ToString(), 0, 0);
        }
        #endregion

        #region Overrides of DataProcessTask
        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            base.OnRemovedFromProjectBase(project);

            // The list itself is kept so the links can be restored by OnAddedInProjectBase if the
            // task is added again.
            foreach (Costcenter cc in this.ccList)
            {
                cc.RemoveUsedByElement(this);
            }
        }

        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);

            foreach (Costcenter cc in this.ccList)
            {
                cc.AddUsedByElement(this);
            }
        }
        #endregion

        #region Validation
        private static void CreateRules()
        {
            typeRulesList.Add(new DelegateRule("AddCC", "CCDataProcessTaskRuleAtLeastOneCcMustBeAdded", CheckAtLeastOneCcMustBeAdded));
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
        /// Validation fails on an empty list, so every such task needs at least one cost center;
        /// the cast has no null check, so it must only see CCDataProcessTask.
        /// </summary>
        private static bool CheckAtLeastOneCcMustBeAdded(object entity)
        {
            CCDataProcessTask task = entity as CCDataProcessTask;
            if (task.ccList.Count > 0)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region PMC Equals

        /// <summary>
        /// Checks whether two owners of this value are "equal"
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            CCDataProcessTask task = obj as CCDataProcessTask;
            if (task == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, task))
            {
                return true;
            }


            // Cost centers are compared by reference, not by content, so two tasks are only equal
            // when they share the same Costcenter objects.
            if (!EntityCollectionProperty.CollectionElementsReferenceEquals<Costcenter>(this.ccList, task.ccList))
            {
                return false;
            }


            return base.PMCEquals(obj);
        }
        #endregion

    } // class CCDataProcessTask
} // Siemens.Automation.PMC.Base.DOM.Tasks
