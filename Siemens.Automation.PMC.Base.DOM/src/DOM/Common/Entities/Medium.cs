using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Reflection;
using log4net;

using Siemens.Automation.PMC.Base.DOM.Framework;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.DomRepository;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{   
    /// <summary>
    /// Represents a media entity.
    /// </summary>
    [Serializable]
    public class Medium : ConfigurableElement
    {
        #region Defines
        /// <summary>
        /// Logger type.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion

        #region Fields

        /// <summary>
        /// The type of the medium.
        /// </summary>
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        private MediumTypeEnum type;

        /// <summary>
        /// The raster value of the medium.
        /// </summary>
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        private int rasterValue = 1;

        /// <summary>
        /// List of capacity base units.
        /// </summary>
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [ShouldFireProperyChanged()]
        private List<CapacityUnit> capacityBaseUnits = new List<CapacityUnit>();

        /// <summary>
        /// List of working base units.
        /// </summary>
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [ShouldFireProperyChanged()]
        private List<WorkUnit> workingBaseUnits = new List<WorkUnit>();

        /// <summary>
        /// Allowed raster values.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        static readonly private IList<int> allowedRasterValues = new List<int>(new int[] { 1, 2, 3, 4, 5, 6, 10, 12, 15, 20, 30, 60 });

        /// <summary>
        /// The type name.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        static private ResourceText typeName = new ResourceText("MediumTypeName");

        /// <summary>
        /// The list of rules for this type of entity.
        /// </summary>
        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        static private RulesList typeRulesList = new RulesList();
        #endregion

        #region Constructors

        /// <summary>
        /// Static constructor. Creates the rules for this type of entity.
        /// </summary>
        static Medium()
        {
            // The rules are built once per type and shared by every instance through AddTypeRules.
            CreateRules();
        }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public Medium(string mediumName, string mediumDescription)
            : base(mediumName, mediumDescription)
        {
        }

        /// <summary>
        /// Additional Constructor.
        /// </summary>
        /// <param name="mediumName">The medium name.</param>
        /// <param name="mediumDescription">The medium description.</param>
        /// <param name="mediumType">The medium type.</param>
        /// <param name="mediumRasterValue">The medium raster value. Must be an integer between 1 and 60 and a division of 60.</param>
        public Medium(string mediumName, string mediumDescription, MediumTypeEnum mediumType, int mediumRasterValue)
            : this(mediumName, mediumDescription)
        {
            // The raster value is stored as given here; the allowed-value check runs only in the
            // RasterValue setter and in the rasterValue rule.
            this.type = mediumType;

            this.rasterValue = mediumRasterValue;
        }

        /// <summary>
        /// This constructor is used for creating clones. 
        /// If you derive from this class you need to override this method to handle all new fields.
        /// </summary>
        /// <param name="from">Medium from which a copy shall be created.</param>
        public Medium(Medium from)
            : base(from)
        {
            // Only the type and raster value are copied here; the capacity and work unit lists are
            // marked with CloneBehaviourEnum.None, so a clone starts with empty unit lists of its
            // own.
            this.type = from.type;
            this.rasterValue = from.rasterValue;
        }
        #endregion

        #region Clone
        /// <summary>
        /// Clone this object.
        /// </summary>
        /// <returns>New clone object.</returns>
        public override ConfigurableElement PMCClone()
        {
            // The copy constructor does the cloning, so a derived class must provide its own
            // override to copy its extra fields.
            return new Medium(this);
        }

        /// <summary>
        /// Updates the current (Destination) entity from the updateFrom (copy) entity.
        /// </summary>
        /// <param name="updateFrom">Copy entity.</param>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // This entity cannot be updated in place from a copy; callers get an exception
            // instead.
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }
        #endregion

        #region IconManager
        /// <summary>
        /// Gets the image index of this object.
        /// </summary>
        public override int ImageIndex
        {
            // The image key combines the runtime type name with the medium type name, e.g.
            // "...Medium:" followed by the enum name, so each medium type can have its own icon.
            get { return ProjectFactory.GetImageIndexOfType(this.GetType().ToString() + ":" + Enum.GetName(typeof(MediumTypeEnum), this.type)); }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the type of the medium.
        /// </summary>
        [EntityProperty(EntityPropertyEnum.Type, true, ControlTypeEnum.ComboBox)]
        public MediumTypeEnum Type
        {
            get
            {
                return this.type;
            }

            set
            {
                MediumTypeEnum oldValue = this.type;
                this.type = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.Type.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        [EntityProperty(EntityPropertyEnum.TypeName, true, ControlTypeEnum.TextBox)]
        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        /// <summary>
        /// Gets or sets the raster value.
        /// </summary>
        /// <exception cref="Siemens.Automation.PMC.Base.Datatypes.Exceptions.ObjectDownloadedAndPropertyCannotBeChangedException">
        /// </exception>
        /// <exception cref="PMCException">Is thrown when the system tries to set an invalid raster value.</exception>
        public int RasterValue
        {
            get
            {
                return this.rasterValue;
            }

            set
            {
                // A downloaded medium keeps its raster value; this check comes first, so a
                // downloaded medium rejects even a valid value.
                if (Downloaded)
                {
                    throw new ObjectDownloadedAndPropertyCannotBeChangedException("RasterValue", this.Name);
                }

                // Only the divisors of 60 from 1 to 60 are accepted, so a whole number of raster
                // intervals always fills an hour; a value such as 7 or 0 throws before any state
                // changes.
                if (!allowedRasterValues.Contains(value))
                {
                    ResourceText resourceText = new ResourceText("ExceptionRasterValueInvalid");
                    throw new PMCException(resourceText.GetText(Thread.CurrentThread.CurrentUICulture));
                }

                int oldValue = this.rasterValue;
                this.rasterValue = value;

                // The project rules are re-evaluated after the new value is stored and before the
                // change is announced, so listeners see rule results that already reflect the new
                // raster. A medium not yet attached to a project skips this step.
                if (this.Project != null)
                {
                    this.Project.CheckRules();
                }

                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.RasterValue.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Gets the raster value in hours e.g. 15 Minutes returns 0.25 hours. 
        /// </summary>
        public double RasterDivider
        {
            get
            {
                // The raster in minutes is converted to a fraction of an hour, e.g. 15 gives 15 /
                // 60 = 0.25 and 1 gives about 0.0167. Both operands are cast to double so the
                // integer division does not truncate to 0.
                return ((double)this.rasterValue / (double)60);
            }
        }

        /// <summary>
        /// Gets the read-only list of capacity base units.
        /// </summary>
        public ReadOnlyCollection<CapacityUnit> CapacityBaseUnits
        {
            get
            {
                return this.capacityBaseUnits.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the read-only list of working base units.
        /// </summary>
        public ReadOnlyCollection<WorkUnit> WorkBaseUnits
        {
            get
            {
                return this.workingBaseUnits.AsReadOnly();
            }
        }
        #endregion
      
        #region Unit Methods
        /// <summary>
        /// Add a new base unit to the unit list. The new unit will be added even if one unit of the same base standard unit is already in the list.
        /// </summary>
        /// <param name="unit">The base unit which shall be added.</param>
        public void AddBaseUnit(Unit unit)
        {
            // The two checks are independent; a unit whose type is neither capacity nor work is in
            // no list but is still bound to this medium below.
            if (unit.Type == UnitTypeEnum.Capacity)
            {
                capacityBaseUnits.Add((CapacityUnit) unit);
            }

            if (unit.Type == UnitTypeEnum.Work)
            {
                workingBaseUnits.Add((WorkUnit) unit);
            }

            // The back reference is set after the unit is stored in its list, and it is set even
            // when the same unit object is already in that list.
            unit.Medium = this;

            this.Modified = true;
            // The property name "BaseUnit" with null values signals a change to the unit set as a
            // whole, not to a single value.
            this.FirePropertyChangeEvent("BaseUnit", null, null);
        }

        /// <summary>
        /// Remove a base unit.
        /// </summary>
        /// <param name="unit">The unit which shall be removed.</param>
        public void RemoveBaseUnit(Unit unit)
        {
            if (unit.Type == UnitTypeEnum.Capacity)
            {
                // Removing a unit that is not in the list leaves the list unchanged, but the
                // unit's medium is still cleared below.
                capacityBaseUnits.Remove((CapacityUnit) unit);
            }

            if (unit.Type == UnitTypeEnum.Work)
            {
                workingBaseUnits.Remove((WorkUnit) unit);
            }
            
            unit.Medium = null;

            this.Modified = true;
            this.FirePropertyChangeEvent("BaseUnit", null, null);
        }

        /// <summary>
        /// Returns a unit of the first base-unit of the compound tree, with the given standard unit and prefix.
        /// </summary>
        /// <param name="standardUnit">Medium standard unit.</param>
        /// <param name="standardUnitPrefix">Medium standard unit prefix.</param>
        /// <returns>Unit with the specified prefix and standard unit or null if no such unit could be finded.</returns>
        public Unit GetUnit(StandardUnitEnum standardUnit, QuantityPrefixEnum standardUnitPrefix)
        {
            // The search order is capacity trees before work trees and, within each tree, the base
            // unit before its sub units, so the first match in that order is returned.
            Unit fittingUnit;

            foreach (CapacityUnit unit in this.capacityBaseUnits)
            {
                if (unit.StandardUnit == standardUnit && unit.StandardUnitPrefix == standardUnitPrefix)
                {
                    return unit;
                }
                
                fittingUnit = unit.GetSubUnit(standardUnit, standardUnitPrefix);

                if (fittingUnit != null)
                {
                    return fittingUnit;
                }
            }

            foreach (WorkUnit unit in this.workingBaseUnits)
            {
                if (unit.StandardUnit == standardUnit && unit.StandardUnitPrefix == standardUnitPrefix)
                {
                    return unit;
                }

                fittingUnit = unit.GetSubUnit(standardUnit, standardUnitPrefix);

                if (fittingUnit != null)
                {
                    return fittingUnit;
                }
            }

            // Null means no unit in any tree has this standard unit and prefix combination.
            return null;
        }

        /// <summary>
        /// Gets a read-only list of all capacity and working units.
        /// </summary>
        /// <returns>A read-only list of all capacity and working units</returns>
        public ReadOnlyCollection<Unit> GetUnits()
        {
            List<Unit> units = new List<Unit>();

            foreach (CapacityUnit unit in this.capacityBaseUnits)
            {
                units.Add(unit);
                // Each base unit is followed directly by its sub units, so the list is grouped by
                // tree: capacity trees first, then work trees.
                units.AddRange(unit.SubUnits);
            }

            foreach (WorkUnit unit in this.workingBaseUnits)
            {
                units.Add(unit);
                units.AddRange(unit.SubUnits);
            }

            return units.AsReadOnly();
        }

        /// <summary>
        /// Gets a read-only list of all capacity units.
        /// </summary>
        /// <returns>A read-only list of all capacity units.</returns>
        public ReadOnlyCollection<CapacityUnit> GetCapacityUnits()
        {
            List<CapacityUnit> units = new List<CapacityUnit>();

            foreach (CapacityUnit unit in this.capacityBaseUnits)
            {
                units.Add(unit);
                foreach(Unit subUnit in unit.SubUnits)
                {
                    // The cast assumes every sub unit of a capacity unit is itself a capacity
                    // unit; any other sub unit throws InvalidCastException.
                    units.Add((CapacityUnit)subUnit);
                }
            }

            return units.AsReadOnly();
        }

        /// <summary>
        /// Gets a read-only list of all working units.
        /// </summary>
        /// <returns>A read-only list of all working units.</returns>
        public ReadOnlyCollection<WorkUnit> GetWorkUnits()
        {
            List<WorkUnit> units = new List<WorkUnit>(); ;

            foreach (WorkUnit unit in this.workingBaseUnits)
            {
                units.Add(unit);
                foreach (Unit subUnit in unit.SubUnits)
                {
                    // The cast assumes every sub unit of a work unit is itself a work unit; any
                    // other sub unit throws InvalidCastException.
                    units.Add((WorkUnit)subUnit);
                }
            }

            return units.AsReadOnly();
        }

        /// <summary>
        /// Set the flag Modified to true.
        /// This is necessary if the "hidden properties" of the medium has changed \n
        /// </summary>
        public void SetModified()
        {
            // This lets callers mark the medium dirty after changing unit data that this class
            // does not track itself, and it raises the same "BaseUnit" notification as adding or
            // removing a unit.
            this.Modified = true;
            this.FirePropertyChangeEvent("BaseUnit", null, null);
        }
        #endregion
        #region Rule Methods
        /// <summary>
        /// Creates all the rules for this type of object.
        /// </summary>
        private static void CreateRules()
        {
            //Add the rule that checks if a medium has at least one base unit added.
            typeRulesList.Add(new DelegateRule("baseUnit", "MediumRuleAtLeastOneUnitMustExist", new DelegateValidate(CheckAtLeastOneUnitMustExist)));
            //Add the rule that checks if a raster value has been set.
            typeRulesList.Add(new DelegateRule("rasterValue", "ExceptionRasterValueInvalid", new DelegateValidate(CheckRasterValue)));
        }

        /// <summary>
        /// Add the rules for this entity. To add new rules, override this method. No further action is required.
        /// </summary>
        /// <param name="rulesToCheck">The list to add the rule to.</param>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            // The base rules are added first and this type's shared rules after them.
            rulesToCheck.AddRange(typeRulesList);
        }

       /// <summary>
        /// This is the check function that checks the rule of at least one unit must be added.
        /// "false" if no unit has been added to the specific medium.
        /// "true" else.
        /// </summary>
        /// <param name="entity">Must be an object of type medium.</param>
        /// <returns></returns>
        private static bool CheckAtLeastOneUnitMustExist(Object entity)
        {
            Medium medium = entity as Medium;
            // Only base units are counted; a medium with one base unit and no sub units passes
            // this rule.
            long unitCount = medium.capacityBaseUnits.Count + medium.workingBaseUnits.Count;
            if (unitCount > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This is the check function that checks the rule of a raster value to be set.
        /// "false" if the raster value has not been set.
        /// "true" else.
        /// </summary>
        /// <param name="entity">Must be an object of type medium.</param>
        /// <returns></returns>
        private static bool CheckRasterValue(Object entity)
        {
            Medium medium = entity as Medium;
            // This rule fails only for a raster value of 0; other values that are not allowed are
            // rejected by the setter, not here.
            if (medium.rasterValue == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region Implementation of IPMCEquals

        /// <summary>
        /// Determines equality against another media object excluding modified, downloaded, accessor and XmlParent attributes.
        /// </summary>
        /// <param name="obj">The another media object which this instance must be compared with.</param>
        /// <returns>The value of true shows that both this and another media objects are PMC-equal, false otherwise.</returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            Medium other = obj as Medium;

            if (other == null)
            {
                return false;
            }

            // The same instance is equal to itself without any field comparison.
            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Type and raster are compared here because they belong to this class; unit lists are
            // not compared, so two media that differ only in their units count as equal here if
            // the base comparison also matches.
            if (this.type != other.type)
            {
                return false;
            }

            if (this.rasterValue != other.rasterValue)
            {
                return false;
            }

            // The remaining shared attributes are compared by the base class.
            return base.PMCEquals(obj);
        }

        #endregion
    }
}
