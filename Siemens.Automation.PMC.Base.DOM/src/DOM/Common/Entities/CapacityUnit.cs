/*
 * Models a capacity unit that can be linked to a single WorkUnit and converts capacity values to
 * work through a positive factor. Setting WorkBaseUnit keeps both sides in step: the work unit
 * gets a back reference through CapacityUnitProp and a used-by entry. A type-wide rule, built once
 * in the static constructor and added to validation through AddTypeRules, requires the linked work
 * unit to share this unit's medium. Adding the unit to a project or removing it from one refreshes
 * the used-by entry on the work unit.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

#endregion

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    [Serializable]
    public class CapacityUnit : Unit
    {
        #region private members
        /// <summary>
        /// Marked with no clone behaviour, and the copy constructor does not set it, so a clone has
        /// no linked work unit.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)] [ShouldFireProperyChanged] [MakesTheObjectDirty] private WorkUnit workBaseUnit;
        [NonSerialized, CloneBehaviour(CloneBehaviourEnum.None)] private static RulesList typeRulesList;
        /// <summary>
        /// Runs once per type, so every CapacityUnit shares the same rules list.
        /// </summary>
        static CapacityUnit()
        {
            typeRulesList = new RulesList();
            CreateRules();
        }
        /// <summary>
        /// Starts at 1.0, so one capacity unit converts to one work unit until a factor is set.
        /// </summary>
        [ShouldFireProperyChanged] [CloneBehaviour(CloneBehaviourEnum.Deep)] [MakesTheObjectDirty] private double factorToWorkUnit = 1.0;
        #endregion

        #region constructors
        /// <summary>
        /// Generates a capacity unit instance with specified values.
        /// </summary>
        public CapacityUnit(string unitName,
            string unitDescription,            
            StandardUnitEnum standardUnit,
            QuantityPrefixEnum standardUnitPrefix,
            string designation,
            Unit baseUnit,
            double factorToBaseUnit)
            : base(unitName, unitDescription, UnitTypeEnum.Capacity, standardUnit, standardUnitPrefix, designation, baseUnit, factorToBaseUnit)   
        {
            
        }

        /// <summary>
        /// Generates a capacity unit instance with specified values.
        /// </summary>
        public CapacityUnit(string unitName,
            string unitDescription,            
            StandardUnitEnum standardUnit,
            QuantityPrefixEnum standardUnitPrefix,
            string designation,
            Unit baseUnit,
            double factorToBaseUnit,
            WorkUnit workBaseUnit,
            double factorToWorkUnit)
            : this(unitName, unitDescription, standardUnit, standardUnitPrefix, designation, baseUnit, factorToBaseUnit)
        {
            // A work unit is required here, while the shorter constructor leaves the unit without
            // one.
            if (workBaseUnit == null)
            {
                throw new ArgumentNullException("workBaseUnit");
            }

            // The link is made in both directions and a used-by entry is added. This is the same
            // state that the WorkBaseUnit setter builds.
            this.workBaseUnit = workBaseUnit;
            this.workBaseUnit.CapacityUnitProp = this;
            this.workBaseUnit.AddUsedByElement(this);
            this.factorToWorkUnit = factorToWorkUnit;
        }

        /// <summary>
        /// Special constructor for deserialization. Should not be used in other cases.
        /// </summary>        
        public CapacityUnit(string unitName,
            string unitDescription)
            : base(unitName, unitDescription)
        {
            // The two-argument base constructor leaves type as Undefined, so it is set explicitly
            // here.
            type = UnitTypeEnum.Capacity;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public CapacityUnit(CapacityUnit from)
            : base(from)
        {
            // Only the factor is copied at this level; workBaseUnit is left null.
            this.factorToWorkUnit = from.factorToWorkUnit;
        }
        #endregion

        #region public
        #region public methods

        public override ConfigurableElement PMCClone()
        {
            return new CapacityUnit(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        #endregion

        #region public properties
        /// <summary>
        /// A capacity unit is its own capacity unit. As a result, CapacityBaseUnitSafe on a
        /// capacity unit resolves to its base unit, or to itself when it has none.
        /// </summary>
        public override CapacityUnit CapacityUnitProp
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        ///  Returns all the applicable WorkBaseUnits
        /// </summary>
        public ReadOnlyCollection<WorkUnit> ApplicableWorkBaseUnits 
        {
            get
            {
                // Reads the list from Medium, so Medium has to be set first.
                return this.Medium.WorkBaseUnits;
            }
        }
        /// <summary>
        /// Must be a positive number
        /// </summary>
        public double FactorToWorkUnit
        {
            get
            {
                return factorToWorkUnit;
            }
            set
            {
                // Zero and negative factors are rejected, so CapacityToWork keeps the sign of its
                // input.
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("FactorToWorkUnit must be positive number");
                }

                object oldValue = factorToWorkUnit;
                factorToWorkUnit = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.FactorToWorkUnit.ToString(), oldValue, value);
            }
        }

        public override WorkUnit WorkBaseUnit
        {
            get
            {
                return workBaseUnit;
            }
            set
            {
                WorkUnit oldWorkBaseUnit = workBaseUnit;
                // Assigning the same reference returns early. No used-by entries change and no
                // event fires.
                if (oldWorkBaseUnit == value)
                {
                    return;
                }

                // A work unit can belong to only one capacity unit. A null value skips this
                // check and detaches the unit.
                if (value != null && value.IsUsedByType(typeof(CapacityUnit)))
                {
                    // A work unit that is already in use by a capacity unit cannot be linked
                    // again. This check runs before any state changes.
                    throw new PropertyCannotBeChangedAlreadyInUseException(" ", value.CapacityBaseUnitSafe.Name);
                }

                // detach from the previous work base unit
                if (workBaseUnit != null)
                {
                    // The old work unit loses both its back reference and its used-by entry before
                    // the new one is attached.
                    workBaseUnit.CapacityUnitProp = null;
                    workBaseUnit.RemoveUsedByElement(this);
                }
                
                workBaseUnit = value;
                
                if (workBaseUnit != null)
                {
                    workBaseUnit.CapacityUnitProp = this;
                    workBaseUnit.AddUsedByElement(this);
                }

                // The event carries the old and the new work unit, and either of them can be null.
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.WorkBaseUnit.ToString(), oldWorkBaseUnit, value);
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Converts a value from capacity to work units.
        /// </summary>
        /// <param name="value">The value of the unit in capacity</param>
        /// <returns>The value of the unit in work</returns>
        public double CapacityToWork(double value)
        {
            // For example, a factor of 2.5 and a value of 4 give 10.
            return factorToWorkUnit * value;
        }
        #endregion

        #region internal methods
        /// <summary>
        /// When the unit joins a project, it registers with its work unit again;
        /// OnRemovedFromProjectBase undoes this.
        /// </summary>
        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);
            if (workBaseUnit != null)
            {
                workBaseUnit.AddUsedByElement(this);
            }
        }

        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            base.OnRemovedFromProjectBase(project);
            if (workBaseUnit != null)
            {
                workBaseUnit.RemoveUsedByElement(this);
            }
        }
        #endregion
        #endregion

        #region protected
        private static void CreateRules()
        {            
            // The rule is bound to the WorkBaseUnit property and calls
            // CheckMediumOfWorkBaseUnitMustBeTheSame when validation runs.
            typeRulesList.Add(new DelegateRule("WorkBaseUnit", 
                                               "CapacityUnitRuleMediumOfWorkBaseUnitMustBeTheSame",                                                
                                               new DelegateValidate(CheckMediumOfWorkBaseUnitMustBeTheSame)));
            
        }

        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            // The base rules come first and then this type's shared list, so the checks of both
            // levels run.
            base.AddTypeRules(rulesToCheck);            
            rulesToCheck.AddRange(typeRulesList);
        }
        #endregion
        #region private
        /// <summary>
        /// The entity is cast without a null check, so it must be a CapacityUnit. A unit with no
        /// work unit passes. Otherwise both media must be the same object, not merely equal.
        /// </summary>
        private static bool CheckMediumOfWorkBaseUnitMustBeTheSame(object entity)
        {
            CapacityUnit unit = entity as CapacityUnit;

            // if there is a referenced object, it must be compatible
            if ((unit.workBaseUnit != null) && (!ReferenceEquals(unit.Medium, unit.workBaseUnit.Medium)))
            {
                return false;
            }            
            return true;
        }

        #endregion

        /// <summary>
        /// Compares the factor and then the fields from Unit. The linked work unit is not compared,
        /// so two units whose factors are 2.0 and 3.0 differ, while two units that differ only in
        /// their work unit can still be equal.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            CapacityUnit unit = obj as CapacityUnit;

            if (unit == null)
            {
                return false;
            }

            if (ReferenceEquals(this, unit))
            {
                return true;
            }

            if (factorToWorkUnit != unit.factorToWorkUnit)
            {
                return false;
            }

            return base.PMCEquals(obj);
        }

    }
}
