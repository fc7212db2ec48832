using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;


namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
    /// <summary>
    /// Base type of all MP which have HMI properties, i.e. all MP except the Counter.
    /// </summary>
    [Serializable]
    public abstract class MeasuringPointWithMeasurement : MeasuringPointBase, IMPWithMeasurement, IMPHmi
    {
        /// <summary>
        /// Reference to limit set object
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour( CloneBehaviourEnum.Deep )]
        private LimitSet limitSet;
        
        /// <summary>
        /// Indicates if the ring buffer has to be activated or not
        /// </summary>
        [CloneBehaviour( CloneBehaviourEnum.Deep )]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private bool useRingBuffer;

        /// <summary>
        /// Type rules list.
        /// </summary>
        [NonSerialized]
        [CloneBehaviour( CloneBehaviourEnum.None )]
        private static RulesList typeRulesList;

        /// <summary>
        /// Initializes the <see cref="MeasuringPointWithMeasurement"/> class.
        /// </summary>
        static MeasuringPointWithMeasurement()
        {
            // Dont let the instantiation of rules collection be a part of the instance level
            // constructor, since it will be invoked only once per process AND only after all other operations
            // which have a dependency (derived classes) are done.
            typeRulesList = new RulesList();
            // The rules here are added in AddTypeRules after the base rules, so scale and
            // hysteresis rules are checked after the medium and unit rules.
            CreateRules();
        }

        /// <summary>
        /// Hysteresis Type.
        /// </summary>
        [ShouldFireProperyChanged]
        [CloneBehaviour( CloneBehaviourEnum.Deep )]
        [MakesTheObjectDirty]
        private HysteresisTypeEnum hysteresisType;

        /// <summary>
        /// HysteresisValue.
        /// </summary>
        [ShouldFireProperyChanged]
        [CloneBehaviour( CloneBehaviourEnum.Deep )]
        [MakesTheObjectDirty]
        private double hysteresisValue;

        /// <summary>
        /// Value compare with low limit, high limit.
        /// </summary>
        [ShouldFireProperyChanged]
        [CloneBehaviour( CloneBehaviourEnum.Deep )]
        [MakesTheObjectDirty]
        private LimitCheckAgainst valueType;

        /// <summary>
        /// ScaleMinValue value.
        /// </summary>
        [ShouldFireProperyChanged]
        [CloneBehaviour( CloneBehaviourEnum.Deep )]
        [MakesTheObjectDirty]
        private double scaleMinValue;

        /// <summary>
        /// ScaleMaxValue value.
        /// </summary>
        [ShouldFireProperyChanged]
        [CloneBehaviour( CloneBehaviourEnum.Deep )]
        [MakesTheObjectDirty]
        private double scaleMaxValue = 100;

        ///<summary>
        /// Initializes a new instance of the measuring point with its limit set.
        ///</summary>
        public MeasuringPointWithMeasurement( string mpName, string mpDescription )
            : base( mpName, mpDescription )
        {
            // Create a new Limitset object
            this.limitSet = new LimitSet( this, "LimitSet", "" );

            // Register a callback function for property changed event
            this.limitSet.PropertyChanged += new EventHandler<PropertyChangedEventArgs>( OnLimitSetChanged );
            
            // Add the broken rules
            this.BrokenRules.AddMemberBrokenRules( this.limitSet );
        }

        /// <summary>
        /// Copy c'tor.
        /// </summary>
        /// <param name="from">
        /// Object to copy from
        /// </param>
        public MeasuringPointWithMeasurement( MeasuringPointWithMeasurement from )
            : base( from )
        {
            // The limit set is rebuilt with this point as its owner, not shared with the source;
            // its change handler and broken rules must then be wired again as the next lines do.
            this.limitSet = new LimitSet( this, from.limitSet );

            // Register a callback function for property changed event
            this.limitSet.PropertyChanged += new EventHandler<PropertyChangedEventArgs>( OnLimitSetChanged );

            // Add the broken rules
            this.BrokenRules.AddMemberBrokenRules( this.limitSet );

            this.scaleMinValue = from.scaleMinValue;
            this.scaleMaxValue = from.scaleMaxValue;
            this.useRingBuffer = from.useRingBuffer;

            this.hysteresisType = from.hysteresisType;
            this.hysteresisValue = from.hysteresisValue;
            this.valueType = from.valueType;
        }

        /// <summary>
        /// Gets or sets the Hysteresis Type.
        /// </summary>
        /// <value>The Hysteresis Type.</value>
        public HysteresisTypeEnum HysteresisType
        {
            get
            {
                return this.hysteresisType;
            }
            set
            {
                object oldValue = this.hysteresisType;
                this.hysteresisType = value;

                Modified = true;
                FirePropertyChangeEvent( EntityPropertyEnum.HysteresisType.ToString(), oldValue, value );
            }
        }

        /// <summary>
        /// Gets or sets the HysteresisValue.
        /// </summary>
        /// <value>The HysteresisValue.</value>
        public double HysteresisValue
        {
            get
            {
                return this.hysteresisValue;
            }
            set
            {
                // Zero is allowed. A negative value throws before any state changes and no event
                // fires.
                if( value < 0 )
                {
                    throw new ArgumentException( "The hysteresis value is less than 0" );
                }

                object oldValue = this.hysteresisValue;
                this.hysteresisValue = value;

                Modified = true;
                FirePropertyChangeEvent( EntityPropertyEnum.HysteresisValue.ToString(), oldValue, value );
            }
        }

        /// <summary>
        /// Gets or sets the ValueType.
        /// </summary>
        /// <value>The ValueType.</value>
        public LimitCheckAgainst ValueType
        {
            get
            {
                return this.valueType;
            }
            set
            {
                object oldValue = this.valueType;
                this.valueType = value;

                Modified = true;
                // The event name is a literal string, not the EntityPropertyEnum name used by the
                // other properties; listeners must match this exact string.
                FirePropertyChangeEvent( "MeasuringPointWithMeasurement.ValueType", oldValue, value );
            }
        }

        /// <summary>
        /// Gets or sets the UseRingBuffer.
        /// </summary>
        /// <value>The UseRingBuffer.</value>
        public bool UseRingBuffer
        {
            get
            {
                return this.useRingBuffer;
            }
            set
            {
                object oldValue = this.useRingBuffer;

                this.useRingBuffer = value;

                Modified = true;
                FirePropertyChangeEvent( EntityPropertyEnum.UseRingBuffer.ToString(), oldValue, value );
            }
        }

        /// <summary>
        /// Gets the LimitSet.
        /// </summary>
        /// <value>The LimitSet.</value>
        public LimitSet LimitSet
        {
            get
            {
                return this.limitSet;
            }
        }

        /// <summary>
        /// Gets or sets the ScaleMinValue.
        /// </summary>
        /// <value>The ScaleMinValue.</value>
        public double ScaleMinValue
        {
            get
            {
                return this.scaleMinValue;
            }
            set
            {
                object oldValue = this.scaleMinValue;
                this.scaleMinValue = value;

                Modified = true;
                FirePropertyChangeEvent( EntityPropertyEnum.MinValue.ToString(), oldValue, value );
            }
        }

        /// <summary>
        /// Gets or sets the ScaleMaxValue.
        /// </summary>
        /// <value>The ScaleMaxValue.</value>
        public double ScaleMaxValue
        {
            get
            {
                return this.scaleMaxValue;
            }
            set
            {
                object oldValue = this.scaleMaxValue;
                this.scaleMaxValue = value;

                Modified = true;
                FirePropertyChangeEvent( EntityPropertyEnum.MaxValue.ToString(), oldValue, value );
            }
        }

        /// <summary>
        /// Update the contents from the given object
        /// </summary>
        /// <param name="updateFrom">Object to update from</param>
        public override void UpdateFrom( ConfigurableElement updateFrom )
        {
            // Points with measurements refuse in-place updates, so the base CopyFrom path is never
            // reached for them.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Overrided PMCEquals method
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns>boolean value</returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            MeasuringPointWithMeasurement mpm = ( obj as MeasuringPointWithMeasurement );

            if(mpm == null)
            {
                return false;
            }

            //Check if they are the same reference
            if (ReferenceEquals( this, mpm ))
            {
                return true;
            }

            // Limit Set
            if (!this.limitSet.PMCEquals(mpm.limitSet))
            {
                return false;
            }
            
            // Scale min value
            if( this.scaleMinValue != mpm.scaleMinValue )
            {
                return false;
            }
            
            // Scale max value
            if( this.scaleMaxValue != mpm.scaleMaxValue )
            {
                return false;
            }

            // Ring Buffer
            if( this.useRingBuffer != mpm.useRingBuffer )
            {
                return false;
            }
            
            // Hysteresis type
            if( this.hysteresisType != mpm.hysteresisType )
            {
                return false;
            }

            // Hysteresis value
            if( this.hysteresisValue != mpm.hysteresisValue )
            {
                return false;
            }
            
            // Value type
            if( this.valueType != mpm.valueType )
            {
                return false;
            }

            return base.PMCEquals( obj );
        }

        /// <summary>
        /// This method will be called if the Dirty propert is marked as <c>True</c>. The method decides if several
        /// actions have to be taken if the current object is marked dirty
        /// </summary>
        public override bool Dirty
        {
            get
            {
                return base.Dirty;
            }
            set
            {
                // Clearing dirty also clears it on the limit set. Setting dirty to true is not
                // passed down.
                if( value == false )
                {
                    // Set the dirty flag of the limitset as false
                    limitSet.Dirty = false;
                }

                // Call the base clas function to do the parent level settings
                base.Dirty = value;
            }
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

            // Add Limit message object to the Entity list
            project.AddEntity( limitSet.UpperAlarm.Message );
            // All four limit messages are registered as project entities and removed again in the
            // same set on removal; adding a new limit level needs both lists changed.
            project.AddEntity( limitSet.UpperWarning.Message );
            project.AddEntity( limitSet.LowerWarning.Message );
            project.AddEntity( limitSet.LowerAlarm.Message );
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

            // Remove Limit messages from the Entity list
            project.RemoveEntity( limitSet.UpperAlarm.Message );
            project.RemoveEntity( limitSet.UpperWarning.Message );
            project.RemoveEntity( limitSet.LowerWarning.Message );
            project.RemoveEntity( limitSet.LowerAlarm.Message );
        }

        /// <summary>
        /// Called on loading - the implementation of this method is to register/un-register events on load
        /// </summary>
        /// <param name="project">Reference to the Project object.</param>
        public override void OnLoad( ProjectBase project )
        {
            // Call the base class function
            base.OnLoad( project );

            // Call the OnLoad function of Limitset
            limitSet.OnLoad( project );

            // Register a callback function for property changed event
            limitSet.PropertyChanged += new EventHandler<PropertyChangedEventArgs>( OnLimitSetChanged );

            // Add the broken rules
            BrokenRules.AddMemberBrokenRules( limitSet );
        }

        /// <summary>
        /// Update the backward object references to the desired reference.
        /// </summary>
        /// <param name="project">Project object reference</param>
        internal override void UpdateProjectRef( ProjectBase project )
        {
            base.UpdateProjectRef( project );
            limitSet.UpdateProjectRef( project );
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
        /// Creates rules associated with the Measuring point.
        /// </summary>
        private static void CreateRules()
        {
            typeRulesList.Add
            (
                new DelegateRule
                (
                    "ScaleMaxValue",
                    "MeasuringPointRuleScaleMaxValueMustBeGreaterThanScaleMinValue",
                    CheckScaleMaxValueGreaterScaleMinValue
                )
            );

            typeRulesList.Add
            (
                new DelegateRule
                (
                    "HysteresisValue",
                    "MeasuringPointRuleHysteresisValueRelativeMustBeWholeNumber",
                    CheckHysteresisValueRelativeMustBeWholeNumber
                )
            );
        }

        /// <summary>
        /// Rule which check the ScaleMaxValue greater
        /// </summary>
        /// <param name="entity">Object to be checked</param>
        /// <returns>The validation result as a boolean</returns>
        private static bool CheckScaleMaxValueGreaterScaleMinValue( object entity )
        {
            MeasuringPointWithMeasurement mp = entity as MeasuringPointWithMeasurement;
            // A strict greater-than check, so equal values fail. For example min 100 and max 100
            // is reported as broken, while the defaults 0 and 100 pass.
            if( mp.ScaleMaxValue > mp.scaleMinValue )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rule which check the HysteresisValue in relative hysteresis
        /// </summary>
        /// <param name="entity">Object to be checked</param>
        /// <returns>The validation result as a boolean</returns>
        private static bool CheckHysteresisValueRelativeMustBeWholeNumber( object entity )
        {
            MeasuringPointWithMeasurement mp = entity as MeasuringPointWithMeasurement;
            if( mp.HysteresisType == HysteresisTypeEnum.Relative )
            {
                // This only applies to relative hysteresis. For example 2.5 leaves a fraction of
                // 0.5 and fails, while 3.0 passes. Absolute hysteresis may be fractional.
                if( mp.HysteresisValue - System.Math.Floor( mp.HysteresisValue ) != 0 )
                {
                    return false;
                }
            }
            return true;
        }

        #endregion Pack Rules methods

        /// <summary>
        /// Called when limit set is modified.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void OnLimitSetChanged( object sender, PropertyChangedEventArgs e )
        {
            // Any limit set change marks the owning point modified.
            Modified = true;
        }
    }
}
