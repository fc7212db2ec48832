using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Resources;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Medium;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
	/// <summary>
	/// Work units are units that indicate work. US and UK gallons are examples
	/// for work units. Work units need capacity units if you want to convert 
	/// to a different work unit - for instance liters.
	/// </summary>
	[Serializable]
	public class WorkUnit : Unit
	{
		#region private fields
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private CapacityUnit capacityUnit;

        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList;
		#endregion

		#region Constructor
        static WorkUnit()
        {
			typeRulesList = new RulesList();
			WorkUnit.CreateRules();
        }

		/// <summary>
		/// The standard constructor for a work unit.
		/// </summary>
		/// <param name="unitName">The name of this unit.</param>
		/// <param name="unitDescription">The description of this unit.</param>
		/// <param name="standardUnit">The base unit to which the new unit shall be converted.</param>
		/// <param name="standardUnitPrefix">The prefix of the standard unit.</param>
		/// <param name="designation">The designation of the unit.</param>
		/// <param name="baseUnit">The base unit of the new unit.</param>
		/// <param name="factorToBaseUnit">The factor to convert to baseUnit.</param>
		public WorkUnit(string unitName, string unitDescription,
			StandardUnitEnum standardUnit, QuantityPrefixEnum standardUnitPrefix, 
			string designation,
			Unit baseUnit, double factorToBaseUnit)
			: base(unitName, unitDescription, UnitTypeEnum.Work, standardUnit, standardUnitPrefix, 
			designation, baseUnit, factorToBaseUnit)
		{
		}

		/// <summary>
		/// The constructor for the base unit. Needs name and description only.
		/// </summary>
		/// <param name="unitName">The name of this unit.</param>
		/// <param name="unitDescription">The description of this unit.</param>
		public WorkUnit(string unitName, string unitDescription)
			: base(unitName, unitDescription)
		{
			this.type = UnitTypeEnum.Work;
		}

		/// <summary>
		/// Copy constructor. Creates a new work unit from the data of the given unit.
		/// </summary>
		/// <param name="from">The unit from which to take the data from.</param>
		public WorkUnit(WorkUnit from)
			: base(from)
		{
		}
		#endregion

        #region ConfigurableElement
		/// <summary>
		/// Create a clone of this entity.
		/// </summary>
		/// <returns>The new entity.</returns>
		public override ConfigurableElement PMCClone()
		{
			return new WorkUnit(this);
		}

		/// <summary>
		/// Updating a work unit from another element is not supported.
		/// </summary>
		/// <param name="updateFrom">The element to update from.</param>
		public override void UpdateFrom(ConfigurableElement updateFrom)
		{
			throw new NotSupportedException("The method or operation is not supported for this class.");
		}
		#endregion

		#region type rules
		/// <summary>
		/// Load all the type rules for the work unit.
		/// </summary>
		private static void CreateRules()
		{
            WorkUnit.typeRulesList.Add(new DelegateRule("workUnit",
                    "WorkUnitRuleMustHaveCapacityUnit",
                    new DelegateValidate(WorkUnit.CheckWorkUnitMustHaveCapacityUnit)));

		}

		/// <summary>
		/// Add type rules to the list of rules to check
		/// </summary>
		/// <param name="rulesToCheck">The rule list to add the type rules to</param>
		protected override void AddTypeRules(RulesList rulesToCheck)
		{
			// add the type rules for this class
            base.AddTypeRules(rulesToCheck);
			rulesToCheck.AddRange(WorkUnit.typeRulesList);
		}

		private static bool CheckWorkUnitMustHaveCapacityUnit(object entity)
		{
			WorkUnit workUnit = entity as WorkUnit;
			if (workUnit.CapacityBaseUnitSafe == null)
				return false;

			return true;
        } 
		#endregion

		#region properties
		/// <summary>
		/// The work base unit of this unit.
		/// </summary>
		public override WorkUnit WorkBaseUnit
		{
			get { return BaseUnitSafe as WorkUnit; }
		}

		/// <summary>
		/// Gets or sets the capacity unit of this unit.
		/// </summary>
		public override CapacityUnit CapacityUnitProp
		{
			get
			{
				return capacityUnit;
			}
			set
			{
				CapacityUnit oldValue = capacityUnit;
				if (capacityUnit != null)
					capacityUnit.RemoveUsedByElement(this);
				capacityUnit = value;
				if (capacityUnit != null)
					capacityUnit.AddUsedByElement(this);

                // apply noticed changes to all the subunits
                foreach (Unit sub in SubUnits)
                    sub.CheckRules();

				// you have to set this !!!
				Modified = true;
				FirePropertyChangeEvent(EntityPropertyEnum.CapacityUnit.ToString(), oldValue, value);
			}
		}
		#endregion

		#region methods
        /// <summary>
        /// Converts a capacity value to work.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <returns>The converted value in work.</returns>
        public double CapacityToWork(double value)
        {
            if (capacityUnit == null)
                throw new UnitConversionException("No capacity unit defined for this unit.");

            return value / capacityUnit.FactorToWorkUnit;
        }

        /// <summary>
        /// Converts a work value to capacity.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <returns>The converted value in capacity.</returns>
        public double WorkToCapacity(double value)
        {
            if (capacityUnit == null)
                throw new UnitConversionException("No capacity unit defined for this unit.");

            return capacityUnit.FactorToWorkUnit * value;
        }
		#endregion

        #region ConfigurableElement
		/// <summary>
		/// Check for value equality to another work unit. All data members are
		/// checked for equality.
		/// </summary>
		/// <param name="obj">The object with which to compare.</param>
		/// <returns></returns>
		public override bool PMCEquals(ConfigurableElement obj)
		{
			WorkUnit o = obj as WorkUnit;
			if (o == null)
			{
				return false;
			}
			if (Object.ReferenceEquals(this, o))
			{
				return true;
			}
			return base.PMCEquals(obj);
        }  
        #endregion
	}
}
