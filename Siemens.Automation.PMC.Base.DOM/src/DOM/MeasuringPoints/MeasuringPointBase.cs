using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
    /// <summary>
    /// Base type of a Measuring point.
    /// </summary>
    [Serializable]
    public abstract class MeasuringPointBase : ConfigurableElement
    {
        /// <summary>
        /// Name of the referenced unit
        /// </summary>
        [CloneBehaviour( CloneBehaviourEnum.Deep )]
        private string unitName;

        /// <summary>
        /// Name of the referenced medium
        /// </summary>
        [CloneBehaviour( CloneBehaviourEnum.Deep )]
        private string mediumName;

        /// <summary>
        /// Indicates whether or not the MP is in active state
        /// </summary>
        [ShouldFireProperyChanged]
        [CloneBehaviour( CloneBehaviourEnum.Deep )]
        [MakesTheObjectDirty]
        private bool active = true;

        /// <summary>
        /// Holds reference to unit object
        /// </summary>
        [ShouldFireProperyChanged]
        [CloneBehaviour( CloneBehaviourEnum.Shallow )]
        [MakesTheObjectDirty]
        private Unit unit = ProjectBase.NullMedium.CapacityBaseUnits[ 0 ];

        /// <summary>
        /// Holds reference to medium object
        /// </summary>
        [ShouldFireProperyChanged]
        [CloneBehaviour( CloneBehaviourEnum.Shallow )]
        [MakesTheObjectDirty]
        private Medium medium = ProjectBase.NullMedium;

        /// <summary>
        /// Type rules list.
        /// </summary>
        [NonSerialized]
        [CloneBehaviour( CloneBehaviourEnum.None )]
        private static RulesList typeRulesList;

        /// <summary>
        /// Initializes the <see cref="MeasuringPointBase"/> class.
        /// </summary>
        static MeasuringPointBase()
        {
            // Dont let the instantiation of rules collection be a part of the instance level
            // constructor, since it will be invoked only once per process AND only after all other operations
            // which have a dependency (derived classes) are done.
            typeRulesList = new RulesList();
            // The rules are built once per process in this static constructor and shared by every
            // instance, so CreateRules must only add rules that read state from the entity passed
            // in.
            CreateRules();
        }

        /// <summary>
        /// Documentation of the MP.
        /// </summary>
        [ShouldFireProperyChanged]
        [CloneBehaviour( CloneBehaviourEnum.Deep )]
        [MakesTheObjectDirty]
        private string documentation;

        ///<summary>
        /// Initializes a new instance of the measuring point.
        /// </summary>
        public MeasuringPointBase( string mpName, string mpDescription )
            : base( mpName, mpDescription )
        {
        }

        /// <summary>
        /// Copy c'tor.
        /// </summary>
        /// <param name="from">
        /// Object to copy from
        /// </param>
        public MeasuringPointBase( MeasuringPointBase from )
            : base( from )
        {
            // The base copy constructor has already run, so unit and medium still hold their field
            // initialisers; CopyFrom releases those defaults before taking the source's
            // references.
            CopyFrom( from );
        }

        /// <summary>
        /// Keeps the used-by bookkeeping balanced: the old unit and medium drop this point before
        /// the fields are overwritten, and the new ones register it afterwards. Reversing the order
        /// would release the new references and leave the old ones counting this point.
        /// </summary>
        private void CopyFrom( MeasuringPointBase from )
        {
            // Release the currently held objects of medium and unit
            unit.RemoveUsedByElement( this );
            medium.RemoveUsedByElement( this );

            // Get the copies of medium and unit
            active = from.active;
            // Unit and medium are shared by reference and not cloned, which matches their Shallow
            // clone behaviour; the names and documentation are copied as values.
            unit = from.unit;
            unitName = from.unitName;
            medium = from.medium;
            mediumName = from.mediumName;
            documentation = from.documentation;

            // Add this object as the user of new objects of medium and unit
            unit.AddUsedByElement( this );
            // Registration happens only after every field is assigned, so the unit and medium that
            // get registered are exactly the ones this point now holds.
            medium.AddUsedByElement( this );
        }

        /// <summary>
        /// Update the contents from the given object
        /// </summary>
        /// <param name="updateFrom">Object to update from</param>
        public override void UpdateFrom( ConfigurableElement updateFrom )
        {
            MeasuringPointBase updateFromMP = updateFrom as MeasuringPointBase;

            // Any element that is not a measuring point is rejected before any field is touched,
            // so a failed update leaves this object unchanged.
            if( updateFromMP == null )
            {
                throw new ArgumentOutOfRangeException();
            }

            // Copy all the properties from the update object to the present one
            medium.PropertyChanged -= OnMediumPropertyChanged;
            CopyFrom( updateFromMP );
            medium.PropertyChanged += OnMediumPropertyChanged;

            // Call the base class function
            base.UpdateFrom( updateFrom );
        }

        /// <summary>
        /// Gets or sets the Documentation.
        /// </summary>
        /// <value>The Documentation.</value>
        public string Documentation
        {
            get
            {
                return documentation;
            }

            set
            {
                object oldValue = Documentation;
                documentation = value;

                Modified = true;
                FirePropertyChangeEvent( EntityPropertyEnum.Documentation.ToString(), oldValue, value );
            }
        }

        /// <summary>
        /// Gets or sets the Active.
        /// </summary>
        /// <value>The Active.</value>
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                object oldValue = Active;
                active = value;

                Modified = true;
                FirePropertyChangeEvent( EntityPropertyEnum.Active.ToString(), oldValue, value );
            }
        }

        /// <summary>
        /// Gets or sets the Unit.
        /// </summary>
        /// <value>The Unit.</value>
        public Unit Unit
        {
            get
            {
                return unit;
            }
            set
            {
                // After download the unit reference is frozen; the check runs before any state
                // change, so a rejected set leaves the handover counts intact.
                if( Downloaded )
                {
                    throw new Datatypes.Exceptions.ObjectDownloadedAndPropertyCannotBeChangedException( "Unit", this.Name );
                }

                Unit oldValue = unit;
                // Null is never stored. It maps to the null base unit of the same kind as the
                // current unit: capacity stays capacity, anything else becomes work. The event
                // still reports the null the caller passed.
                if( value == null )
                {
                    // Set it to the default unit from the NullMedium
                    if( unit.Type == UnitTypeEnum.Capacity )
                    {
                        unit = NullMedium.NullCapacityBaseUnit;
                    }
                    else
                    {
                        unit = NullMedium.NullWorkBaseUnit;
                    }
                }
                else
                {
                    unit = value;
                }

                // Handover the object
                oldValue.RemoveUsedByElement( this );
                unit.AddUsedByElement( this );

                //Mark the object as dirty
                this.Modified = true;

                FirePropertyChangeEvent
                (
                    EntityPropertyEnum.Unit.ToString(),
                    oldValue,
                    value
                );
            }
        }

        /// <summary>
        /// Gets or sets the Medium.
        /// </summary>
        /// <value>The Medium.</value>
        public Medium Medium
        {
            get
            {
                return medium;
            }
            set
            {
                if( Downloaded )
                {
                    throw new Datatypes.Exceptions.ObjectDownloadedAndPropertyCannotBeChangedException( EntityPropertyEnum.Medium.ToString(), this.Name );
                }

                // Set it to NullMedium() in case its null
                Medium oldValue = medium;

                // Unsubscribe the unit from the old medium
                medium.PropertyChanged -= OnMediumPropertyChanged;

                // Null becomes the shared NullMedium, so medium is never null and the subscribe
                // and handover below always have a target.
                medium = value ?? ProjectBase.NullMedium;

                // Subscribe the unit to the new medium
                medium.PropertyChanged += OnMediumPropertyChanged;

                // Handover the object
                oldValue.RemoveUsedByElement( this );
                medium.AddUsedByElement( this );

                // Mark the object as dirty
                this.Modified = true;

                FirePropertyChangeEvent
                (
                    EntityPropertyEnum.Medium.ToString(),
                    oldValue,
                    value
                );
            }
        }

        /// <summary>
        /// Called when medium is modified.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="args">Event arguments</param>
        private void OnMediumPropertyChanged( object sender, PropertyChangedEventArgs args )
        {
            // Any change on the referenced medium marks this point modified, because its
            // configuration depends on that medium.
            Modified = true;
        }

        ///<summary>
        /// Gets a value indicating whether this object is counter.
        /// </summary>
        ///<value><c>true</c> if this object is counter; otherwise, <c>false</c>.</value>
        public virtual bool IsCounter
        {
            get
            {
                return false;
            }
        }

        #region Pack Rules methods
        /// <summary>
        /// Method for adding an element rules.
        /// </summary>
        /// <param name="rulesToCheck">Adds the type rules in the rules list</param>
        protected override void AddTypeRules( RulesList rulesToCheck )
        {
            base.AddTypeRules( rulesToCheck );
            rulesToCheck.AddRange( typeRulesList );
        }

        /// <summary>
        /// Validate method
		/// Medium must not be null
		/// </summary>
		/// <param name="entity">The object from which medium is to be checked</param>
        /// <returns>Boolean value</returns>
        private static bool CheckMediumNotNull( object entity )
        {
            MeasuringPointBase mp = entity as MeasuringPointBase;

            // The type test is what detects a missing medium, since the setter never stores null;
            // this also means entity must be a measuring point or the cast yields null and this
            // line throws.
            if( mp.Medium is NullMedium )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validate method
        /// Unit must not be null
        /// </summary>
        /// <param name="entity">The object from which unit is to be checked</param>
        /// <returns>Boolean value</returns>
        private static bool CheckUnitNotNull( object entity )
        {
            MeasuringPointBase mp = entity as MeasuringPointBase;

            // Both null unit kinds count as unset, because a null assignment may leave either one
            // depending on the previous unit type.
            if( mp.Unit is NullCapacityUnit || mp.Unit is NullWorkUnit )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validate method
        /// Unit is selected from the medium's unit list
        /// </summary>
        /// <param name="entity">The object from which unit is to be checked</param>
        /// <returns>Boolean value</returns>
        private static bool CheckMediumUnitReference( object entity )
        {
            MeasuringPointBase mp = entity as MeasuringPointBase;
            // Uses reference equality, so a unit with the same name from a different medium still
            // fails this rule.
            foreach( Unit unitInMedium in mp.Medium.GetUnits() )
            {
                if( unitInMedium == mp.Unit )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates rules associated with the MeasuringPoint.
        /// </summary>
        private static void CreateRules()
        {
            typeRulesList.Add
            (
                new DelegateRule
                (
                    "Medium",
                    "MeasuringPointRuleMediumMustNotBeNull",
                    CheckMediumNotNull
                )
            );

            typeRulesList.Add
            (
                new DelegateRule
                (
                    "Unit",
                    "MeasuringPointRuleUnitMustNotBeNull",
                    CheckUnitNotNull
                )
            );
            
            typeRulesList.Add
            (
                new DelegateRule
                (
                    "MediumUnit",
                    "MeasuringPointRuleMediumUnitReferenceBroken",
                    CheckMediumUnitReference
                )
            );
        }

        #endregion Pack Rules methods

        /// <summary>
        /// Overrided PMCEquals method
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns>boolean value</returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            // Unit and medium are compared by reference and names by value, so two points that
            // share equal but separate medium objects are not equal.
            MeasuringPointBase mp = ( obj as MeasuringPointBase );

            if( mp == null )
            {
                return false;
            }

            //Check if they are the same reference
            if( ReferenceEquals( this, mp ) )
            {
                return true;
            }

            // Active
            if( this.active != mp.active )
            {
                return false;
            }
            // Unit
            if( !ReferenceEquals( this.unit, mp.unit ) )
            {
                return false;
            }
            if( this.unitName != mp.unitName )
            {
                return false;
            }
            // Medium
            if( !ReferenceEquals( this.medium, mp.medium ) )
            {
                return false;
            }
            if( this.mediumName != mp.mediumName )
            {
                return false;
            }
            // Documentation
            if( this.documentation != mp.documentation )
            {
                return false;
            }

            // The base comparison runs last, only after every field of this level matches.
            return base.PMCEquals( obj );
        }

        /// <summary>
        /// This method is called when MP is removed from the project. The implementation of this method is to register/un-register
        /// the events.
        /// </summary>
        /// <param name="project">Reference to the Project object</param>
        internal override void OnRemovedFromProjectBase( ProjectBase project )
        {
            //Call the base class function
            base.OnRemovedFromProjectBase( project );

            //Un-register the event
            Medium.PropertyChanged -= OnMediumPropertyChanged;

            // Release the handovered objects
            unit.RemoveUsedByElement( this );
            // Mirrors the registration in OnAddedInProjectBase, so removing and then re-adding a
            // point leaves the counts balanced.
            medium.RemoveUsedByElement( this );
        }

        /// <summary>
        /// This method is called when MP is added in to the project. The implementation of this method is to register/un-register
        /// the events.
        /// </summary>
        /// <param name="project">Reference to the Project object</param>
        internal override void OnAddedInProjectBase( ProjectBase project )
        {
            //Call the base class function
            base.OnAddedInProjectBase( project );

            // These flags are true when the medium or unit is missing from the project. The
            // inverted names are kept; each is cleared once a match is found.
            bool mediumFoundInProject = true;
            bool unitFoundInProject = true;

            // If the medium held by the object is not found in the project, it does not mean
            // the unit is also not found in the project.
            if( !Project.MediumList.Values.Contains( medium ) )
            {
                // First time resolution
                if( !string.IsNullOrEmpty(mediumName) )
                {
                    // Do a check if the medium with the same name is present in the project.Update the reference to the available medium.
                    foreach( Medium availableMedium in project.MediumList.Values )
                    {
                        if( availableMedium.Name == this.mediumName )
                        {
                            // Assigning through the property also switches the medium event
                            // subscription and the handover to the project's instance.
                            Medium = availableMedium;
                            mediumFoundInProject = false;

                            // Do a check if the unit with the same name is present in the project.Update the reference to the available unit.
                            foreach( Unit availableUnit in availableMedium.GetUnits() )
                            {
                                if( availableUnit.Name == this.unitName )
                                {
                                    // The unit is looked up by name only inside the matched
                                    // medium, so a unit with the same name under another medium is
                                    // never taken.
                                    Unit = availableUnit;
                                    unitFoundInProject = false;
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }
                
                // Update the names
                mediumName = Medium.Name;
                // Names are refreshed from whatever resolved, including the null defaults, so the
                // next resolution by name matches the current references.
                unitName = Unit.Name;
            }
            else
            {
                // The medium is present, check if the unit is also present in the project.
                mediumFoundInProject = false;
                // Reference containment: the unit must be the very object in this medium's unit
                // list.
                if( medium.GetUnits().Contains( unit ) )
                {
                    unitFoundInProject = false;
                }
            }


            // Substitute the null objects, if not found.
            if( mediumFoundInProject )
            {
                // Falls back to the shared null objects, which the validation rules then report as
                // unset.
                Medium = ProjectBase.NullMedium;
            }
            if( unitFoundInProject )
            {
                // The fallback keeps the unit's kind, so a capacity point gets the null capacity
                // unit and any other point gets the null work unit.
                if( Unit.Type == UnitTypeEnum.Capacity )
                {
                    //Set to the default Capacity
                    Unit = ProjectBase.NullMedium.CapacityBaseUnits[ 0 ];
                }
                else
                {
                    //Set to the default Work
                    Unit = ProjectBase.NullMedium.WorkBaseUnits[ 0 ];
                }
            }

            // The newly received project object can be a different reference than what was present earlier.
            unit.AddUsedByElement( this );
            // These registrations come after the setters, which have already handed the objects
            // over, so a resolved unit or medium can be registered by this point more than once.
            medium.AddUsedByElement( this );
        }
    }
}
