#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Medium;

#endregion

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    /// <summary>
    /// Abstract base for measuring units: a base unit owns a list of sub units of the same type,
    /// and each sub unit holds a factor relating it to its base unit.
    /// </summary>
    [Serializable]
    public abstract class Unit : ConfigurableElement
    {
        #region private members
        /// <summary>
        /// A unit starts as a base unit and stops being one only once a base unit is set on it.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)] [ShouldFireProperyChanged] [MakesTheObjectDirty] private bool isBaseUnit = true;
        [CloneBehaviour(CloneBehaviourEnum.None)] protected Unit baseUnit;
        [CloneBehaviour(CloneBehaviourEnum.None)] private Medium medium;
        [CloneBehaviour(CloneBehaviourEnum.None)] [MakesTheObjectDirty] private List<Unit> subUnits = new List<Unit>();
        /// <summary>
        /// Starts at 1.0, so a base unit relates to itself one to one; the division in
        /// BaseUnitToUnit and Convert relies on it never being zero.
        /// </summary>
        [ShouldFireProperyChanged] [CloneBehaviour(CloneBehaviourEnum.Deep)] [MakesTheObjectDirty] protected double factorToBaseUnit = 1.0;
        [ShouldFireProperyChanged] [CloneBehaviour(CloneBehaviourEnum.Deep)] [MakesTheObjectDirty] private string designation = String.Empty;
        [ShouldFireProperyChanged] [CloneBehaviour(CloneBehaviourEnum.Deep)] [MakesTheObjectDirty] protected UnitTypeEnum type = UnitTypeEnum.Undefined;
        [ShouldFireProperyChanged] [CloneBehaviour(CloneBehaviourEnum.Deep)] [MakesTheObjectDirty] private StandardUnitEnum standardUnit;
        [ShouldFireProperyChanged] [CloneBehaviour(CloneBehaviourEnum.Deep)] [MakesTheObjectDirty] private QuantityPrefixEnum standardUnitPrefix;
       
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("UnitTypeName");    

        #endregion


        #region constructors
        public Unit(string unitName, string unitDescription)
            : base(unitName, unitDescription)
        {
            
        }
        /// <summary>
        /// When a base unit is given, it registers this unit as its sub unit, which sets BaseUnit
        /// and clears isBaseUnit through the property setter.
        /// </summary>
        public Unit(string unitName,
            string unitDescription,
            UnitTypeEnum type,
            StandardUnitEnum standardUnit,
            QuantityPrefixEnum standardUnitPrefix,
            string designation,
            Unit baseUnit,
            double factorToBaseUnit)
            : this(unitName, unitDescription)
        {
            this.type = type;
            this.standardUnit = standardUnit;            
            // AddSubUnit throws if the given base unit itself has a base unit, or if its type
            // differs from the type set just above, so type must be assigned first.
            if (baseUnit != null)
            {
                baseUnit.AddSubUnit(this);                
                this.isBaseUnit = false;
            }
            // This path does not go through the FactorToBaseUnit setter, so a zero or negative
            // factor is not rejected here.
            this.factorToBaseUnit = factorToBaseUnit;
            if (designation != null)
            {
                this.designation = designation;
            }
            else
            {
                // With no designation given, the standard unit name is used, except for Free and
                // Unknown, which keep the empty designation.
                if (!(standardUnit == StandardUnitEnum.Undefined || standardUnit == StandardUnitEnum.Undefined))
                {
                    this.designation = standardUnit.ToString();
                }
            }
            this.standardUnitPrefix = standardUnitPrefix;
        }

        /// <summary>
        /// Generates a Unit instance from a existing one.
        /// </summary>
        public Unit(Unit from)
            : base(from)
        {
            this.factorToBaseUnit = from.factorToBaseUnit;
            this.designation = from.designation;
            this.type = from.type;
            this.standardUnit = from.standardUnit;
            this.standardUnitPrefix = from.standardUnitPrefix;
        }


        #endregion

        #region public
        #region public properties
        /// <summary>
        /// Returns the current base work <see cref="Unit"/>. If there is no base work unit availble the NullWorkUnit will be returned.
        /// </summary>
        public WorkUnit WorkBaseUnitSafe
        {
            get
            {
                return this.BaseUnitSafe.WorkBaseUnit;
            }
        }

        /// <summary>
        /// Returns the current base capacity <see cref="Unit"/>. If there is no base capacity unit availble the NullCapacityUnit will be returned.
        /// </summary>
        public CapacityUnit CapacityBaseUnitSafe
        {
            get
            {
                return this.BaseUnitSafe.CapacityUnitProp;
            }
        }

        public virtual WorkUnit WorkBaseUnit
        {
            get
            {
                throw new System.NotSupportedException("The method or operation is not supported for this class.");
            }
            set
            {
                throw new System.NotSupportedException("The method or operation is not supported for this class.");
            }
        }

        public virtual CapacityUnit CapacityUnitProp
        {
            get
            {
                throw new System.NotSupportedException("The method or operation is not supported for this class.");
            }
            set
            {
                throw new System.NotSupportedException("The method or operation is not supported for this class.");
            }
        }

        public Medium Medium
        {
            get             
            {                 
                return medium;
            }
            internal set
            {
                this.medium = value;
            }
        }

        /// <summary>
        /// Returns the base unit for this specified unit.
        /// </summary>
        public Unit BaseUnit
        {
            get
            {
                return baseUnit;
            }
            set
            {
                // Setting null makes this a base unit again; this does not add it to or remove it
                // from any sub unit list.
                isBaseUnit = (value == null);
                object oldValue = baseUnit;
                baseUnit = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.BaseUnit.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Must be a positive number
        /// </summary>
        public double FactorToBaseUnit
        {
            get             
            {                 
                return factorToBaseUnit;
            }
            set
            {
                // Rejecting zero and negative values keeps the division in BaseUnitToUnit and
                // Convert defined and its sign unchanged.
                if(value <= 0)
                {
                    throw new ArgumentOutOfRangeException("FactorToBaseUnit must be positive number");
                }

                object oldValue = factorToBaseUnit;
                factorToBaseUnit = value;
                Modified = true;   
                FirePropertyChangeEvent(EntityPropertyEnum.FactorToBaseUnit.ToString(), oldValue, value);
            }
        }

        public bool IsBaseUnit
        {
            get
            {
                return isBaseUnit;
            }
        }

        public ReadOnlyCollection<Unit> SubUnits
        {
            get
            {
                // A new read-only wrapper on each call; it reflects later changes to the list but
                // cannot alter it.
                return new ReadOnlyCollection<Unit>(subUnits);
            }
        }

        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        public string Designation
        {
            get 
            {
                return designation;
            }
            set             
            {                 
                object oldValue = designation;
                designation = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Designation.ToString(), oldValue, value);
            }
        }
        
        public UnitTypeEnum Type
        {
            get             
            {                
                return type;
            }
        }

        public StandardUnitEnum StandardUnit
        {
            get
            {
                return standardUnit;
            }
            set
            {
                object oldValue = standardUnit;
                standardUnit = value;
                Modified = true;
                FirePropertyChangeEvent("StandardUnit", oldValue, value);
            }
        }

        public QuantityPrefixEnum StandardUnitPrefix
        {
            get
            {
                return standardUnitPrefix;
            }
            set
            {
                object oldValue = standardUnitPrefix;
                standardUnitPrefix = value;
                Modified = true;
                FirePropertyChangeEvent("StandardUnitPrefix", oldValue, value);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Only a base unit can take sub units, so the hierarchy is at most two levels deep.
        /// </summary>
        public void AddSubUnit(Unit unit)
        {
            if (BaseUnit != null)
            {
                throw new PropertyCannotBeChangedException("subUnits", Name);
            }

            if (this.Type != unit.Type)
            {
                throw new ArgumentException("The type of sub-unit must be the same as the type of base-unit");
            }

            // Adding the same unit twice leaves it in the list twice.
            subUnits.Add(unit);

            unit.BaseUnit = this;

            if (medium != null)
            {
                medium.SetModified();
            }
            
            Modified = true;
        }

        /// <summary>
        /// Converts a value from the base unit to the specified unit.
        /// </summary>
        /// <param name="value">Value in base unit.</param>
        /// <returns>The value in unit</returns>
        public double BaseUnitToUnit(double value)
        {
            // Divides by the factor, while UnitToBaseUnit multiplies by it; e.g. with a factor of
            // 1000, a value of 2000 in the base unit gives 2 here.
            return value / factorToBaseUnit;
        }

        /// <summary>
        /// Returns the base unit of this specified unit. If baseUnit is null, this unit will be returned.
        /// </summary>
        public Unit BaseUnitSafe
        {
            get
            {
                if (this.baseUnit == null)
                {
                    return this;
                }
                else
                {
                    return this.baseUnit;
                }
            }
        }

        /// <summary>
        /// Converts a value from the specified unit to the actual unit. E.g. conversion from gallons work base unit
        /// to liters
        /// </summary>
        public double Convert(Unit fromUnit, double value)
        {
            if (((this is CapacityUnit)&&(fromUnit is CapacityUnit)) || ((this is WorkUnit)&&(fromUnit is WorkUnit)))
            {
                // Units of the same kind are convertible directly only when their base units match
                // by PMCEquals.
                if (fromUnit.BaseUnitSafe.PMCEquals(BaseUnitSafe))
                {
                    return value * (fromUnit.factorToBaseUnit / factorToBaseUnit);
                }
            }

            // CapacityToWork
            if (this is WorkUnit && fromUnit is CapacityUnit)
            {
                WorkUnit workUnit = this as WorkUnit;
                CapacityUnit capacityUnit = fromUnit as CapacityUnit;
                CapacityUnit capcBaseUnit = workUnit.BaseUnitSafe.CapacityUnitProp;
                // The capacity value is brought into the capacity unit linked to this work base
                // unit, turned into work there, and then brought from the work base unit into this
                // unit.
                return workUnit.Convert(workUnit.BaseUnitSafe, ((WorkUnit)workUnit.BaseUnitSafe).CapacityToWork(capcBaseUnit.Convert(capacityUnit, value)));
            }

            // WorkToCapacity
            if (this is CapacityUnit && fromUnit is WorkUnit)
            {
                CapacityUnit capacityUnit = this as CapacityUnit;
                WorkUnit workUnit = fromUnit as WorkUnit;
                CapacityUnit capcBaseUnit = workUnit.BaseUnitSafe.CapacityUnitProp;

                // Only when the target shares the capacity base linked to the source work unit;
                // otherwise the code falls through to the exception.
                if (capacityUnit.BaseUnitSafe.PMCEquals(capcBaseUnit))
                {
                    return capacityUnit.Convert(capcBaseUnit, ((WorkUnit)workUnit.BaseUnitSafe).WorkToCapacity(workUnit.BaseUnitSafe.Convert(workUnit, value)));
                }
            }

            throw new UnitConversionException();
        }

        public void RemoveSubUnit(Unit unit)
        {
            subUnits.Remove(unit);
           
            // Runs even when the unit was not in the list, so a unit that is not a sub unit of
            // this one also loses its base unit.
            unit.BaseUnit = null;
            
            if (medium != null)
            {
                medium.SetModified();
            }
            Modified = true;
        }

        /// <summary>
        /// Converts a value from this unit to the base unit.
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>The value in the base unit</returns>
        public double UnitToBaseUnit(double value)
        {
            // Multiplies by the factor, the inverse of BaseUnitToUnit; e.g. 2 with a factor of
            // 1000 gives 2000.
            return value * factorToBaseUnit;
        }

        /// <summary>
        /// Gets the subunit of the medium corresponding to standardUnit and standardUnitPrefix.
        /// </summary>
        public Unit GetSubUnit(StandardUnitEnum standardUnit, QuantityPrefixEnum standardUnitPrefix)
        {
            // Returns the first match in insertion order, or null when no sub unit fits.
            foreach (Unit unit in subUnits)
            {
                if (unit.StandardUnit == standardUnit && unit.StandardUnitPrefix == standardUnitPrefix)
                {
                    return unit;
                }
            }
            return null;
        }

        public override bool CanBeRemoved(out ConfigurableElement elementWithObjections)
        {
            // A unit can be removed only if all of its sub units can be removed.
            foreach (Unit subUnit in this.SubUnits)
            {
                if (subUnit.CanBeRemoved(out elementWithObjections) == false)
                {
                    return false;
                }
            }
            if (base.CanBeRemoved(out elementWithObjections))
            {
                // the unit has to be an empty unit if it is the last, one for each type
                if (this.Medium == null || ((this is CapacityUnit ? this.Medium.CapacityBaseUnits.Count : this.Medium.WorkBaseUnits.Count) > 1))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Method converts a value that is given with any unit into its one with appropriate work base unit.
        /// In addition method returns the appropriate work base unit.
        /// </summary>        
        /// <param name="inValue">The value to convert.</param>
        /// <param name="outWorkBaseUnit">The corrensonding work base unit.</param>
        /// <returns>The converted value to its appropriate work base unit.</returns>
        public double ConvertToBaseWorkUnit(double inValue, out Unit outWorkBaseUnit)
        {
            // A work unit converts from the capacity unit linked to its base unit; any other unit
            // converts from itself into the work base unit.
            outWorkBaseUnit = this.WorkBaseUnitSafe;

            if (this is WorkUnit)
            {
                return this.WorkBaseUnitSafe.Convert(this.BaseUnitSafe.CapacityUnitProp, inValue);
            }

            return this.WorkBaseUnitSafe.Convert(this, inValue);
        }

        /// <summary>
        /// A Unit offers specific flow calculations based on the type of unit. A CapacityUnit inherits from
        /// the Unit class. A WorkUnit offers specific calculations that depend on an additional CapacityUnit but both
        /// of them are Units. Each kind of Unit provides a MeasurementsUnit, so that this base class provides this
        /// common property. To avoid unnecessary distinctions all flow calculations should be based on the 
        /// MeasurementsUnit available at the specific kind of unit. The CapacityUnit returns itsself as measurements
        /// unit, while the WorkUnit returns its corresponding CapacityUnit. This implementation avoids additional 
        /// code for the special distinctions.
        /// </summary>
        /// <returns>The specific MeasurementsUnit of a CapacityUnit/WorkUnit pair.</returns>
        public CapacityUnit MeasurementsUnit
        {
            get
            {
                if (this is WorkUnit)
                {
                    return ((Unit)this).BaseUnitSafe.CapacityUnitProp;
                }
                else
                {
                    return this as CapacityUnit;
                }
            }
        }

        /// <summary>
        /// Compares by field values rather than identity: factor, designation, type, standard unit
        /// and prefix must all match before the base comparison runs. The factor is compared with
        /// exact double equality.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            Unit unit = obj as Unit;

            if (unit == null)
            {
                return false;
            }

            if (ReferenceEquals(this, unit))
            {
                return true;
            }

            if (factorToBaseUnit != unit.factorToBaseUnit)
            {
                return false;
            }

            if (!Equals(designation, unit.designation))
            {
                return false;
            }

            if (!Equals(type, unit.type))
            {
                return false;
            }

            if (!Equals(standardUnit, unit.standardUnit))
            {
                return false;
            }

            if (!Equals(standardUnitPrefix, unit.standardUnitPrefix))
            {
                return false;
            }

            return base.PMCEquals(obj);
        }
        #endregion



        #endregion
    }
}
