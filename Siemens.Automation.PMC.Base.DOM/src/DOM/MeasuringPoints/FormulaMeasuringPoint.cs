using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Interfaces;
using log4net;

namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
    /// <summary>
    /// A formula <see cref="MeasuringPointBase"/> is a measuring point which calculated its value using its value list.
    /// It can also be wired to DIs/AIs or DQs/AOs.
    /// </summary>
    [Serializable]
    public class FormulaMeasuringPoint : MeasuringPointBase, IElementWithFormula, IMPWithSubstituteValue
    {
        /// <summary>
        /// .typeName
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("FormulaMeasuringPointTypeName");

        /// <summary>
        /// The formula this FormulaMeasuringPoint contains.
        /// <see cref="T:ResourceKeys#FormulaMeasuringPoint_FormulaString_DisplayName"/>
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        private EntityFormula entityFormula;

        /// <summary>
        /// The substitute fixed value to be used during DQ/AO processing with gap handling <see cref="EntityPropertyEnum.SubstituteValueFixed"/>.
        /// <see cref="T:ResourceKeys#FormulaMeasuringPoint_SubstituteValueFixed_DisplayName"/>
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private Double substituteValueFixed = 0.0;

        /// <summary>
        /// .rulesList
        /// </summary>
        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList = new RulesList();

        #region Construction and finalization
        /// <summary>
        /// Static CTOR
        /// </summary>
        static FormulaMeasuringPoint()
        {
            //Create rules which need to be checked for this object.
            CreateRules();
        }
        /// <summary>
        /// CTOR.
        /// Create a new instance of <see cref="FormulaMeasuringPoint"/> with default values.
        /// </summary>
        /// <param name="fmpName">The name of the formula measuring point.</param>
        /// <param name="fmpDescription">The description of the same.</param>
        public FormulaMeasuringPoint(string fmpName, string fmpDescription) : base(fmpName, fmpDescription)
        {
            // initialize the EntityFormula using our this reference
            entityFormula = new EntityFormula(this);

            // Changes inside the formula mark this measuring point as modified.
            entityFormula.PropertyChanged += OnEntityFormulaPropertyChanged;

            // initialize the entity formula
            entityFormula.AllowedTypes = EntityFormula.AllowedTypesEnum.allowedMpVmp;
        }

        /// <summary>
        /// CTOR.
        /// Create a new instance of <see cref="FormulaMeasuringPoint"/> with specified values.
        /// </summary>
        /// <param name="fmpName">The name of the  formula measuring point.</param>
        /// <param name="fmpDescription">The description of the same.</param>
        /// <param name="fmpSubstituteValueFixed">This specifies the fixed substitute value of a formula measuring point. This is used during DQ/AO processing with gap handling.</param>
        public FormulaMeasuringPoint(string fmpName, string fmpDescription, Double fmpSubstituteValueFixed) : this(fmpName, fmpDescription)
        {
            // The two-argument constructor runs first, so the formula already exists before the
            // substitute value is set.
            substituteValueFixed = fmpSubstituteValueFixed;
        }

        /// <summary>
        /// Copy-CTOR.
        /// Create a shallow copy of <see cref="FormulaMeasuringPoint"/>
        /// </summary>
        /// <param name="from">The instance of <see cref="FormulaMeasuringPoint"/> to copy.</param>
        public FormulaMeasuringPoint(FormulaMeasuringPoint from)
            : base(from)
        {
            // Deep-Clone the EntityFormula
            entityFormula = new EntityFormula(from.entityFormula, this);

            // The formula is copied deeply and bound to the new owner, so edits to the clone's
            // formula do not affect the original; the handler is attached to the copy.
            entityFormula.PropertyChanged += OnEntityFormulaPropertyChanged;

            // simple members are copied directly
            substituteValueFixed = from.substituteValueFixed;
        }
        #endregion

        /// <summary>
        /// Perform a deep clone of this instance.
        /// </summary>
        /// <returns>A deep clone of this instance.</returns>
        public override ConfigurableElement PMCClone()
        {
            return new FormulaMeasuringPoint(this);
        }

        /// <summary>
        /// Update this instance of <see cref="FormulaMeasuringPoint"/> to match the passed instance.
        /// </summary>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            FormulaMeasuringPoint from = updateFrom as FormulaMeasuringPoint;
            if (from == null)
            {
                // Updating from anything that is not a FormulaMeasuringPoint, including null,
                // throws.
                throw new ArgumentOutOfRangeException();
            }

            DeRegisterAtMPsOfFormula();
            entityFormula.UpdateFrom(from.entityFormula);
            RegisterAtMPsOfFormula();
            substituteValueFixed = from.substituteValueFixed;
            // The formula and the substitute value are updated before the base data.
            base.UpdateFrom(updateFrom);
        }

        /// <summary>
        /// Override to Add the InternalEntity to the ProjectBase.
        /// </summary>
        /// <param name="project"></param>
        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            // The inner formula is added and removed together with its owner, because the rule
            // collector skips formulas that are added on their own.
            base.OnAddedInProjectBase(project);
            // now add internal stuff

            // add formula to project base
            project.AddEntity(this.entityFormula);

            // register once at the used objects of the formula
            DeRegisterAtMPsOfFormula();
            RegisterAtMPsOfFormula();
        }

        /// <summary>
        /// Override to remove the Internal EntityFormula object from ProjectBase.
        /// </summary>
        /// <param name="project"></param>
        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            // call base class
            base.OnRemovedFromProjectBase(project);

            // now remove internal stuff

            // Remove / deregister EntityFormula
            project.RemoveEntity(this.entityFormula);

            // deregister from the used objects of the formula
            DeRegisterAtMPsOfFormula();
        }

        /// <summary>
        /// Just add a handler to the EntityFormula.PropertyChangedEvent.
        /// </summary>
        /// <param name="prj">ProjectBase this instance belongs to.</param>
        public override void OnLoad(ProjectBase prj)
        {
            // call base class
            base.OnLoad(prj);

            // now register for the formula's PropertyChanged event in order to get
            // notified any time something has been changed
            entityFormula.PropertyChanged += OnEntityFormulaPropertyChanged;

            // we have to re-register at the formula objects to set modified
            // at any time that something is changed.
            RegisterAtMPsOfFormula();
        }

        /// <summary>Returns the ResourceText of the type name of this instance.</summary>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// The base rules come first, then the formula-specific rules shared by every instance of
        /// this type.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            //all types needs to check the basic rule list first
            base.AddTypeRules(rulesToCheck);

            //add all the rules needed for a 'segment' to the passed rule list
            rulesToCheck.AddRange(typeRulesList);
        }

        /// <summary>
        /// Create rules used and add them to the rule list.
        /// </summary>
        static private void CreateRules()
        {
            // MP must be active
            typeRulesList.Add(new DelegateRule("MPsActive", "ElementWithFormulaMPsMustBeActive", CheckAllMPsActive));
            // RASTER values must be same
            typeRulesList.Add(new DelegateRule("RasterValue", "ElementWithFormulaRasterValuesMustBeSame", CheckAllRasterValuesSame));
            // UsedObjectsCount must be greater than zero
            typeRulesList.Add(new DelegateRule("UsedObjectsCount", "ElementWithFormulaUsedObjectsCountMustBeGreaterThanZero", CheckUsedObjectsCount));
        }

        /// <summary>
        /// Checks if all measuring points used are associated to the same medium.
        /// </summary>
        /// <returns>True, if all measuring points are based on the same medium, false otherwise.</returns>
        private bool AreAllMediumsSame()
        {
            // The result is used only when the formula has at least one used object.
            return this.EntityFormula.AreAllMediumsSame();
        }

        /// <summary>
        /// Checks if all measuring points used are associated to the same Unit.
        /// </summary>
        /// <returns>True, if all measuring points are based on the same Unit, false otherwise.</returns>
        private static bool AreAllUnitsSame(object entity)
        {
            FormulaMeasuringPoint fmp = entity as FormulaMeasuringPoint;

            // The entity is assumed to be a FormulaMeasuringPoint; any other type would cause a
            // NullReferenceException here.
            return fmp.EntityFormula.AreAllUnitsSame();
        }

        /// <summary>
        /// Rule to check if all objects used by this FMP are active (if required,
        /// i.e. this FMP is also active).<br/>
        /// If this FMP is Inactive, we return true, because this rule does not need to be enforced.
        /// </summary>
        /// <returns>False if some required MP used in the formula is inactive, true otherwise.</returns>
        private static bool CheckAllMPsActive(object entity)
        {
            FormulaMeasuringPoint fmp = entity as FormulaMeasuringPoint;
            // if this object is not required to be active, then rules hold
            if (!fmp.Active)
            {
                // An inactive point passes automatically, so inactive inputs are only flagged when
                // this point is active.
                return true;
            }

            return fmp.EntityFormula.CheckAllMPsActive();
        }

        /// <summary>
        /// Rule to check if all used objects are of same RASTER value.
        /// 
        /// Rules. (CheckRasterValuesSame)
        /// 
        /// Wenn FMP ist vom Datentyp RAST (10 ms), Alle verwendeten Objekte muessen wie folgt vererbt werden:
        /// RAST = rast;
        /// VZFx = false;
        /// TRIG = Echtzeit;
        /// RETAIN = false;
        /// RESPONSIBLE = UC;
        /// OUTONLY = false;
        /// Wenn FMP ist vom Datentyp RAST (1 s), Alle verwendeten Objekte muessen wie folgt vererbt werden:
        /// RAST = sek;
        /// VZFx = false;
        /// TRIG = Echtzeit;
        /// RETAIN = false;
        /// RESPONSIBLE = UC;
        /// OUTONLY = false;
        /// </summary>
        /// <returns>True if the raster values are same, false otherwise.</returns>
        private static bool CheckAllRasterValuesSame(object entity)
        {
            FormulaMeasuringPoint fmp = entity as FormulaMeasuringPoint;
            return fmp.EntityFormula.CheckAllRasterValuesSame();
        }

        /// <summary>
        /// Need to check, at least one object is used by the formula
        /// </summary>
        /// <returns>True, if the no of used objects are greater than 0 else false.</returns>
        private static bool CheckUsedObjectsCount(object entity)
        {
            FormulaMeasuringPoint fmp = entity as FormulaMeasuringPoint;

            // An empty formula breaks this rule, so a formula point needs at least one input.
            if (fmp.EntityFormula.UsedObjects.Count <= 0)
            {
                return false;
            }

            return true;
        }

        #region Properties

        /// <summary>
        /// Returns the EntityFormula.
        /// </summary>
        public EntityFormula EntityFormula
        {
            get
            {
                return this.entityFormula;
            }
        }

        /// <summary>
        /// This String serves as input for an alarm to decide whether it has to be triggered ot hot.
        /// Resource: <see cref="T:ResourceKeys#FormulaMeasuringPoint_FormulaString_DisplayName"/>
        /// </summary>
        public String FormulaString
        {
            get
            {
                return this.entityFormula.FormulaString;
            }
            set
            {
                // The formula cannot be edited once the point has been downloaded.
                if (Downloaded)
                {
                    throw new ObjectDownloadedAndPropertyCannotBeChangedException(EntityPropertyEnum.FormulaString.ToString(), Name);
                }

                // Deregister old EntityFormula at used objects before setting the new value
                DeRegisterAtMPsOfFormula();

                // The old formula string is kept so the change can be undone if assigning the
                // medium or unit fails.
                string oldValue = this.entityFormula.FormulaString;

                // attempt to set new formula's value
                // This value might be reverted below in the case of a failed attempt to set the medium or the unit.
                this.entityFormula.FormulaString = value;

                // Always register DIs at Mms -> used in AlarmSignalDataSource Update.
                this.RegisterAtMPsOfFormula();

                // Determine the correct medium and unit to use.
                if (this.entityFormula.UsedObjects.Count > 0 && this.Medium is NullMedium && this.AreAllMediumsSame())
                {
                    Unit measuringPointUnit = null;
                    IEnumerator<MeasuringPointBase> enumerator = this.entityFormula.UsedObjects.Values.GetEnumerator();
                    // The loop guard ensures there is at least one used object, so this first
                    // MoveNext always succeeds.
                    enumerator.MoveNext();
                    var oldMedium = Medium;
                    if (Medium != enumerator.Current.Medium)
                    {
                        try
                        {
                            Medium = enumerator.Current.Medium;
                        }
                        catch (Exception e)
                        {
                            // In case of error reset the old value.
                            DeRegisterAtMPsOfFormula();

                            // reset to previous value since we are back to old state
                            this.entityFormula.FormulaString = oldValue;

                            // Register at all our objects.
                            this.RegisterAtMPsOfFormula();

                            // re-throw
                            throw e;
                        }
                    }

                    measuringPointUnit = enumerator.Current.Unit;

                    // The unit is inherited only after the medium step has succeeded; if the units
                    // differ, the current unit is kept.
                    if (AreAllUnitsSame(this))
                    {
                        if (Unit != measuringPointUnit)
                        {
                            try
                            {
                                Unit = measuringPointUnit;
                            }
                            catch (Exception e)
                            {
                                // In case of error reset the old value.
                                DeRegisterAtMPsOfFormula();

                                // restore the previous medium
                                if (Medium != oldMedium)
                                {
                                    Medium = oldMedium;
                                }

                                // reset to previous value since we are back to old state
                                this.entityFormula.FormulaString = oldValue;

                                // Register at all our objects.
                                this.RegisterAtMPsOfFormula();

                                // re-throw
                                throw e;
                            }
                        }
                    }
                }

                // fires the event after the processing is completed
                FirePropertyChangeEvent("FormulaMeasuringPoint.FormulaString", 0, 0);
            }
        }

        public ReadOnlyCollection<ConfigurableElement> GetAllowedConfigurableElements()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Sets the modified flag whenever the inner EntityFormula or one of its used objects changes.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public void OnEntityFormulaPropertyChanged(object source, PropertyChangedEventArgs e)
        {
            // Every change to the formula or to one of its inputs marks the point as modified.
            Modified = true;
        }

        /// <summary>
        /// Registers at the MMs and DIs/AIs that make up the value list if this MP.
        /// </summary>
        private void RegisterAtMPsOfFormula()
        {
            IEnumerator<MeasuringPointBase> valueListEnumerator = this.entityFormula.UsedObjects.Values.GetEnumerator();
            while (valueListEnumerator.MoveNext())
            {
                // Register at MP alarm and Medium for all used objects
                valueListEnumerator.Current.PropertyChanged += OnEntityFormulaPropertyChanged;
                // Handlers are also attached to each input's medium, so a change to a medium marks
                // this point as modified too. Every Register must be matched by a DeRegister, or
                // handlers pile up.
                valueListEnumerator.Current.Medium.PropertyChanged += OnEntityFormulaPropertyChanged;
            }
        }

        /// <summary>
        /// Deregisters from the MMs and DIs/AIs that make up the value list if this MP.
        /// </summary>
        private void DeRegisterAtMPsOfFormula()
        {
            // This must run while the formula still holds the old inputs, before FormulaString is
            // changed, or the old handlers are never removed.
            IEnumerator<MeasuringPointBase> valueListEnumerator = this.entityFormula.UsedObjects.Values.GetEnumerator();
            while (valueListEnumerator.MoveNext())
            {
                // Deregister MP alarm and medium from all used objects
                valueListEnumerator.Current.PropertyChanged -= OnEntityFormulaPropertyChanged;
                valueListEnumerator.Current.Medium.PropertyChanged -= OnEntityFormulaPropertyChanged;
            }
        }

        /// <summary>
        /// Possible settings:
        /// substitute fixed value
        /// </summary>
        public SubstituteValueTypeEnum SubstituteValueType
        {
            get
            {
                // Only a fixed substitute value is supported; assigning any other type throws.
                return SubstituteValueTypeEnum.SubstitueValue;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Resource: <see cref="T:ResourceKeys#FormulaMeasuringPoint_SubstituteValueFixed_DisplayName"/>
        /// </summary>
        public double SubstituteValueFixed
        {
            get
            {
                return this.substituteValueFixed;
            }
            set
            {
                // A modified flag is set here besides the property-changed event.
                double oldValue = this.SubstituteValueFixed;
                this.substituteValueFixed = value;

                // set the modified flag
                Modified = true;

                FirePropertyChangeEvent(EntityPropertyEnum.SubstituteValueFixed.ToString(), oldValue, value);
            }
        }

        #endregion

        /// <summary>
        /// PMC equality - compares all props instead of ID
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            FormulaMeasuringPoint other = obj as FormulaMeasuringPoint;
            if (other == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            if (false == this.EntityFormula.PMCEquals(other.EntityFormula))
            {
                return false;
            }

            // The values are compared exactly as doubles, so any tiny difference makes two points
            // unequal.
            if (this.substituteValueFixed != other.substituteValueFixed)
            {
                return false;
            }

            return base.PMCEquals(obj);
        }

        /// <summary>
        /// Returns String representation of the object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(base.ToString());
            sb.Append(" Formula: ");
            sb.Append(entityFormula.ToString());

            return sb.ToString();
        }

    }
}
