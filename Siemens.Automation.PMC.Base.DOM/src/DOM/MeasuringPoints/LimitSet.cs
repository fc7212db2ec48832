using System;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
    /// <summary>
    /// This is the container for the individual limits
    /// 
    /// Attention:  If you add measurement properties here please make them parent member rules!!!!
    /// </summary>
    [Serializable]
    public class LimitSet : ConfigurableElement
    {
        #region Members

        /// <summary>
        /// Deep clone behaviour gives each copy its own four limits, so editing a cloned set never
        /// changes the limits of the source set.
        /// </summary>
        [CloneBehaviourAttribute(CloneBehaviourEnum.Deep)]
        Limit upperAlarm;
        [CloneBehaviourAttribute(CloneBehaviourEnum.Deep)]
        Limit lowerAlarm;
        [CloneBehaviourAttribute(CloneBehaviourEnum.Deep)]
        Limit upperWarning;
        [CloneBehaviourAttribute(CloneBehaviourEnum.Deep)]
        Limit lowerWarning;
       
		/// <summary>
		/// Not cloned: the type name is a resource key shared in meaning by every limit set, not
		/// per-instance data.
		/// </summary>
		[CloneBehaviourAttribute(CloneBehaviourEnum.None)]
		ResourceText typeName = new ResourceText("LimitSetTypeName");

		/// <summary>
		/// This is the measuring point containing the measurement for the measuring point.
		/// 
		/// This is required for the creation of new limits.
		/// </summary>
		[CloneBehaviourAttribute(CloneBehaviourEnum.Shallow)]
        MeasuringPointWithMeasurement measuringPoint;

		/// <summary>
		/// This holds the set of type rules
		/// </summary>
		[NonSerialized]
		[CloneBehaviourAttribute(CloneBehaviourEnum.None)]
		static RulesList typeRulesList;

		#endregion

		#region Constructors

		/// <summary>
		/// Static constructor
		/// </summary>
		static LimitSet()
		{
			// create the TYPE rule set
			typeRulesList = new RulesList();
			// Runs once per type. The three ordering rules live in a static list that every
			// instance adds to its checks, so rules must never hold instance state.
			CreateRules();
		}

		/// <summary>
		/// Constructor to create the individual Limits
		/// </summary>
		/// <param name="measuringPoint">The measuringPoint which holds the measurement that belongs to this limit set</param>
		/// <param name="limitSetName">The name of the limit set</param>
		/// <param name="limitSetDescription">The description of the limit set</param>
		public LimitSet(MeasuringPointWithMeasurement measuringPoint, string limitSetName, string limitSetDescription)
			: base(limitSetName, limitSetDescription)
		{
			// store a reference to the measuring point
			this.measuringPoint = measuringPoint;

			// Defaults 90/80/20/10 satisfy all three ordering rules, so a new set starts with no
			// broken rules. Changing one default must keep upper alarm > upper warning > lower
			// warning > lower alarm.
			this.upperAlarm = new Limit(measuringPoint, "", "", LimitTypeEnum.LimitUpperAlarm, 90.0);
			// Every limit must be wired the same way: subscribe to its changes, then register its
			// broken rules with this set, or its edits and errors would not reach the set.
			this.upperAlarm.PropertyChanged += OnLimitPropertyChanged;
			BrokenRules.AddMemberBrokenRules(this.upperAlarm);

			this.upperWarning = new Limit(measuringPoint, "", "", LimitTypeEnum.LimitUpperWarning, 80.0);
			this.upperWarning.PropertyChanged += OnLimitPropertyChanged;
			BrokenRules.AddMemberBrokenRules(this.upperWarning);

			this.lowerWarning = new Limit(measuringPoint, "", "", LimitTypeEnum.LimitLowerWarning, 20.0);
			this.lowerWarning.PropertyChanged += OnLimitPropertyChanged;
			BrokenRules.AddMemberBrokenRules(this.lowerWarning);

			this.lowerAlarm = new Limit(measuringPoint, "", "", LimitTypeEnum.LimitLowerAlarm, 10.0);
			this.lowerAlarm.PropertyChanged += OnLimitPropertyChanged;
			BrokenRules.AddMemberBrokenRules(this.lowerAlarm);
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		public LimitSet(LimitSet from) : base(from)
		{
			// this occurs as an internal clone so we must create new objects
			// within the class definition

			this.measuringPoint = from.measuringPoint;

			// UPPER ALARM
			this.upperAlarm = new Limit(this.measuringPoint, from.upperAlarm);
			// The copies are new Limit objects, so the handler must be attached to them. Handlers
			// on the source limits stay attached to the source set.
			this.upperAlarm.PropertyChanged += OnLimitPropertyChanged;
			BrokenRules.AddMemberBrokenRules(this.upperAlarm);


			// LOWER ALARM
			this.lowerAlarm = new Limit(this.measuringPoint, from.lowerAlarm);
			this.lowerAlarm.PropertyChanged += OnLimitPropertyChanged;
			BrokenRules.AddMemberBrokenRules(this.lowerAlarm);


			// UPPER WARNING
			this.upperWarning = new Limit(this.measuringPoint, from.upperWarning);
			this.upperWarning.PropertyChanged += OnLimitPropertyChanged;
			BrokenRules.AddMemberBrokenRules(this.upperWarning);


			// LOWER WARNING
			this.lowerWarning = new Limit(this.measuringPoint, from.lowerWarning);
			this.lowerWarning.PropertyChanged += OnLimitPropertyChanged;
			BrokenRules.AddMemberBrokenRules(this.lowerWarning);
		}

		/// <summary>
		/// Special copy constructor to allow multiples referencing the same measurement object
		/// </summary>
		/// <param name="measuringPoint">the measurement to attach us to</param>
		/// <param name="from">the object we are copying</param>
		public LimitSet(MeasuringPointWithMeasurement measuringPoint, LimitSet from) : base(from)
		{
			// Copies limit data from the other set but binds the limits to the given measuring
			// point. Several sets can then share one measurement while each keeps its own limits.
			this.measuringPoint = measuringPoint;

			// UPPER ALARM
			this.upperAlarm = new Limit(this.measuringPoint, from.upperAlarm);
			this.upperAlarm.PropertyChanged += OnLimitPropertyChanged;
			BrokenRules.AddMemberBrokenRules(this.upperAlarm);


			// LOWER ALARM
			this.lowerAlarm = new Limit(this.measuringPoint, from.lowerAlarm);
			this.lowerAlarm.PropertyChanged += OnLimitPropertyChanged;
			BrokenRules.AddMemberBrokenRules(this.lowerAlarm);


			// UPPER WARNING
			this.upperWarning = new Limit(this.measuringPoint, from.upperWarning);
			this.upperWarning.PropertyChanged += OnLimitPropertyChanged;
			BrokenRules.AddMemberBrokenRules(this.upperWarning);


			// LOWER WARNING
			this.lowerWarning = new Limit(this.measuringPoint, from.lowerWarning);
			this.lowerWarning.PropertyChanged += OnLimitPropertyChanged;
			BrokenRules.AddMemberBrokenRules(this.lowerWarning);
		}

		///<summary>
		///Returns a clone of the object, but without the base class clones unequal to null.
        ///<para>
        /// Thrown Exception:
        ///     System.NotSupportedException
        /// </para>
		///</summary>
		public override ConfigurableElement PMCClone()
		{
			// Cloning goes through the copy constructors instead; callers of this method always
			// get an exception.
			throw new NotSupportedException();
		}

		#endregion

		///<summary>
		///Updates the instance with selected properties of the other.
        ///<para>
        /// Thrown Exception:
        ///     System.NotSupportedException
        /// </para>
		///</summary>
		public override void UpdateFrom(ConfigurableElement updateFrom)
		{
			// Limit sets cannot be updated in place from another element; this always throws.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets the TypeName
		/// </summary>
		public override ResourceText TypeName
		{
			get
			{
				return this.typeName;
			}
		}

		/// <summary>
		/// Gets the upper alarm limit
		/// </summary>
		public Limit UpperAlarm
		{
			get { return this.upperAlarm; }
		}

		/// <summary>
		/// Gets the lower alarm limit
		/// </summary>
		public Limit LowerAlarm
		{
			get { return this.lowerAlarm; }
		}

		/// <summary>
		/// Gets the upper warning limit
		/// </summary>
		public Limit UpperWarning
		{
			get { return this.upperWarning; }
		}

		/// <summary>
		/// Gets the lower warning limit
		/// </summary>
		public Limit LowerWarning
		{
			get { return this.lowerWarning; }
		}

		/// <summary>
		/// The measurement on which these limits live
		/// </summary>
		public MeasuringPointWithMeasurement MeasuringPoint
		{
			get { return this.measuringPoint; }
		}

        #region Dirty
        public override bool Dirty
        {
            get
            {
                return base.Dirty;
            }
            set
            {
                // Clearing dirty cascades to all four limits so the whole set reads clean. Setting
                // dirty does not cascade: one changed limit must not mark its siblings dirty.
                if (value == false)
                {
                    this.upperAlarm.Dirty = value;
                    this.upperWarning.Dirty = value;
                    this.lowerWarning.Dirty = value;
                    this.lowerAlarm.Dirty = value;
                }
                base.Dirty = value;
            }
        }
        #endregion

		#region Rules
		/// <summary>
		/// Create rules for this classe's versions.  Each rule is a static readonly.
		/// This allows us to just add or subtract references to the rules, depending
		/// on the object we are validating (Shallow vs Deep)
		/// </summary>
		static private void CreateRules()
		{
            // Each rule reports against the property of the higher limit. Inactive limits are
            // skipped, so a single active limit can never break a rule.
            typeRulesList.Add(new DelegateRule("UpperAlarm", "LimitSetRuleUpperAlarmMustBeGreaterThanUpperWarning", CheckUpperAllarmGreaterThanUpperWarning));
            typeRulesList.Add(new DelegateRule("UpperWarning", "LimitSetRuleUpperWarningMustBeGreaterThanLowerWarning", CheckUpperWarningGreaterThanLowerWarning));
            typeRulesList.Add(new DelegateRule("LowerWarning", "LimitSetRuleLowerWarningMustBeGreaterThanLowerAlarm", CheckLowerWarningGreaterThanLowerAlarm));
		}

		/// <summary>
		/// Adds the type rules of this class to the rules to check
		/// </summary>
		/// <param name="rulesToCheck">The list the rules are added to</param>
		protected override void AddTypeRules(RulesList rulesToCheck)
		{
			base.AddTypeRules(rulesToCheck);
			// Base rules come first, then the shared ordering rules. The list is added by
			// reference, with no per-instance copy.
			rulesToCheck.AddRange(typeRulesList);
		}

		/// <summary>
		/// CheckUpperAllarmGreaterThanUpperWarning
		/// </summary>
		/// <param name="entity">The limit set to check</param>
		/// <returns>False if an active upper alarm is not above the other active limits</returns>
		static bool CheckUpperAllarmGreaterThanUpperWarning(Object entity)
		{
			// Assumes the entity is a LimitSet; any other type makes the cast yield null and the
			// next line throw.
			LimitSet limitSetEntity = entity as LimitSet;
			if (limitSetEntity.upperAlarm.Active)
			{
				if (limitSetEntity.upperWarning.Active)
				{
					// Equal values are invalid: an upper alarm of 80 with an upper warning of 80
					// fails, because the ordering is strict.
					if (limitSetEntity.upperAlarm.LimitValue <= limitSetEntity.upperWarning.LimitValue)
					{
						return false;
					}
				}
				
				// Skipping an inactive warning still checks the remaining active limits. With only
				// the upper alarm at 30 and the lower alarm at 40 active, the rule fails.
				if (limitSetEntity.lowerWarning.Active)
				{
					if (limitSetEntity.upperAlarm.LimitValue <= limitSetEntity.lowerWarning.LimitValue)
					{
						return false;
					}
				}

				if (limitSetEntity.lowerAlarm.Active)
				{
					if (limitSetEntity.upperAlarm.LimitValue <= limitSetEntity.lowerAlarm.LimitValue)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// CheckUpperWarningGreaterThanLowerWarning
		/// </summary>
		/// <param name="entity">The limit set to check</param>
		/// <returns>False if an active upper warning is not above the active lower limits</returns>
		static bool CheckUpperWarningGreaterThanLowerWarning(Object entity)
		{
			LimitSet limitSetEntity = entity as LimitSet;
			if (limitSetEntity.upperWarning.Active)
			{
				if (limitSetEntity.lowerWarning.Active)
				{
					if (limitSetEntity.upperWarning.LimitValue <= limitSetEntity.lowerWarning.LimitValue)
					{
						return false;
					}
				}

				// Also compared with the lower alarm so the order holds even when the lower
				// warning is inactive.
				if (limitSetEntity.lowerAlarm.Active)
				{
					if (limitSetEntity.upperWarning.LimitValue <= limitSetEntity.lowerAlarm.LimitValue)
					{
						return false;
					}
				}
			}
			return true;
		}

        /// <summary>
        /// CheckLowerWarningGreaterThanLowerAlarm
        /// </summary>
        /// <param name="entity">The limit set to check</param>
        /// <returns>False if an active lower warning is not above an active lower alarm</returns>
        static bool CheckLowerWarningGreaterThanLowerAlarm(Object entity)
        {
            LimitSet limitSetEntity = entity as LimitSet;
            // Both limits must be active; with either one off, this rule always passes.
            if (limitSetEntity.lowerWarning.Active && limitSetEntity.lowerAlarm.Active)
            {
                // LWR <= LAL -> error
                if (limitSetEntity.lowerWarning.LimitValue <= limitSetEntity.lowerAlarm.LimitValue)
                {
                    return false;
                }
            }
            return true;
        }

		#endregion

		#region Update Project
		internal override void UpdateProjectRef(ProjectBase prj)
		{
			base.UpdateProjectRef(prj);

			// All four limits need the project reference too, because they are separate objects
			// and are not reached through the base call.
			this.upperAlarm.UpdateProjectRef(prj);
			this.upperWarning.UpdateProjectRef(prj);
			this.lowerAlarm.UpdateProjectRef(prj);
			this.lowerWarning.UpdateProjectRef(prj);
		}

		/// <summary>
		/// After the LimitSet has been inserted in a measurement all limit objects
		/// must refresh their references.
		/// </summary>
		public override void OnLoad(ProjectBase prj)
		{
			base.OnLoad(prj);
			// Allways load the limits in a certain order, so we can use it for checking
			// old values
			this.upperAlarm.OnLoad(prj);
			// Handlers are attached here because the event subscriptions from the constructors do
			// not survive deserialization. Calling OnLoad twice on one instance would attach them
			// twice.
			this.upperAlarm.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnLimitPropertyChanged);
			this.upperWarning.OnLoad(prj);
			this.upperWarning.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnLimitPropertyChanged);
			this.lowerAlarm.OnLoad(prj);
			this.lowerAlarm.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnLimitPropertyChanged);
			this.lowerWarning.OnLoad(prj);
			this.lowerWarning.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnLimitPropertyChanged);

			// add sub rules from limits
			this.BrokenRules.AddMemberBrokenRules(this.upperAlarm);
			this.BrokenRules.AddMemberBrokenRules(this.upperWarning);
			this.BrokenRules.AddMemberBrokenRules(this.lowerWarning);
			this.BrokenRules.AddMemberBrokenRules(this.lowerAlarm);
		}
		#endregion

		#region PMC Equals
		/// <summary>
		/// Overrides this class's PMC equals and checks its members
		/// </summary>
		/// <param name="obj">The other limits object</param>
		/// <returns>True if the limits are the same, false otherwise</returns>
		public override bool PMCEquals(ConfigurableElement obj)
		{
			// check type
			LimitSet limitSet = obj as LimitSet;
			if (limitSet == null)
			{
				return false;
			}

			// Identity short-circuit only. The per-limit checks follow, and the base comparison of
			// name and description runs last.
			if (ReferenceEquals(this, limitSet))
			{
				return true;
			}
			if (!this.upperAlarm.PMCEquals(limitSet.upperAlarm))
			{
				return false;
			}
			if (!this.lowerAlarm.PMCEquals(limitSet.lowerAlarm))
			{
				return false;
			}
			if (!this.upperWarning.PMCEquals(limitSet.upperWarning))
			{
				return false;
			}
			if (!this.lowerWarning.PMCEquals(limitSet.lowerWarning))
			{
				return false;
			}
			return base.PMCEquals(obj);
		}
		#endregion PMC Equals

        #region Event handlers
        /// <summary>
        /// Marks the limit set as modified and forwards the change of a limit
        /// </summary>
        private void OnLimitPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change to a limit counts as a change to the set. The original sender is
            // forwarded so listeners can tell which limit changed.
            this.Modified = true;
            FirePropertyChangeEvent(sender, e);
        }
        #endregion
    }
}
