namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    using System;
    using System.Text;

    using log4net;
    using Siemens.Automation.PMC.Base.Datatypes.Enums;
    using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
    using Siemens.Automation.PMC.Base.DOM.Common;
    using Siemens.Automation.PMC.Base.DOM.Framework;
    using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
    using Siemens.Automation.PMC.Base.Interfaces;

	/// <summary>
	/// Represent the information about the time trigger
	/// </summary>
	[Serializable]
	public class TimeTriggerInfo : ConfigurableElement
	{
		/// <summary>
		/// The logger.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The name of time trigger type.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private static ResourceText typeName = new ResourceText("TimeTriggerTypeName");

		/// <summary>
		/// RuleBase for the object.
		/// Used by GenericValidationRule for determining which rules should be applied to check this object.
		/// </summary>
		[NonSerialized]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private static RulesList typeRulesList = new RulesList();

		/// <summary>
		/// The time trigger period type.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		protected PeriodTypeEnum periodType;

		/// <summary>
		/// The guid of the project this time trigger belongs to.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		protected Guid projectGuid = Guid.Empty;

		/// <summary>
		/// The time trigger first execution date.
		/// </summary>
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		protected DateTime firstExecutionDate = new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// The time trigger last execution date
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		protected DateTime lastExecutionDate = new DateTime(2100, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// When true it won't remember if it was executed before. When false it will remember if the start time is already passed.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		private bool alzheimer = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="TimeTriggerInfo"/> class.
		/// </summary>
		public TimeTriggerInfo()
			: base(string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TimeTriggerInfo"/> class.
		/// </summary>
		/// <param name="from">
		/// From.
		/// </param>
		public TimeTriggerInfo(TimeTriggerInfo from)
			: base(from)
		{
			this.periodType = from.periodType;
			this.projectGuid = from.projectGuid;
			this.firstExecutionDate = from.firstExecutionDate;
			this.lastExecutionDate = from.lastExecutionDate;
			// The alzheimer flag is copied too, even though its property fires no change event and
			// never marks the trigger dirty.
			this.alzheimer = from.alzheimer;
		}

		/// <summary>
		/// This method is used for cloning the object. This can be overriden in the deriving classes to be used to do the necessary cloning for themselfves.
		/// </summary>
		/// <returns>
		/// Clone of this object as ConfigurableElement
		/// </returns>
		public override ConfigurableElement PMCClone()
		{
			return new TimeTriggerInfo(this);
		}

		/// <summary>
		/// Updates from.
		/// </summary>
		/// <param name="updateFrom">
		/// The update From.
		/// </param>
		public override void UpdateFrom(ConfigurableElement updateFrom)
		{
			TimeTriggerInfo newTimeTriggerInfo = updateFrom as TimeTriggerInfo;
			if (newTimeTriggerInfo == null)
			{
				// Any element that is not a TimeTriggerInfo, null included, is rejected before any
				// field changes.
				throw new ArgumentOutOfRangeException();
			}

			this.periodType = newTimeTriggerInfo.periodType;
			this.projectGuid = newTimeTriggerInfo.projectGuid;
			this.firstExecutionDate = newTimeTriggerInfo.firstExecutionDate;
			this.lastExecutionDate = newTimeTriggerInfo.lastExecutionDate;
			this.alzheimer = newTimeTriggerInfo.alzheimer;

			// Own fields are copied before the base update, so the base sees this object's new
			// state.
			base.UpdateFrom(updateFrom);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the time trigger supports restart. When true it won't remember if it was executed before. When false it will remember if the start time is already passed
		/// </summary>
		public bool Alzheimer
		{
			get
			{
				return this.alzheimer;
			}

			set
			{
				// Setting this flag does not set Modified or raise a change event, unlike the date
				// and period setters.
				this.alzheimer = value;
			}
		}

		/// <summary>
		/// Gets the type name of ResourceText of ConfigurableElement
		/// </summary>
		public override ResourceText TypeName
		{
			get
			{
				return typeName;
			}
		}
		
		/// <summary>
		/// Gets or sets the first execution date of time trigger.
		/// </summary>
		public DateTime FirstExecutionDate
		{
			get
			{
				return this.firstExecutionDate;
			}

			set
			{
				var oldValue = this.firstExecutionDate;
				this.firstExecutionDate = value;
                this.Modified = true;
				this.FirePropertyChangeEvent(EntityPropertyEnum.FirstExecutionDate.ToString(), oldValue, this.firstExecutionDate);
			}
		}

		/// <summary>
		/// Gets or sets the last execution date of a time trigger.
		/// </summary>
		public DateTime LastExecutionDate
		{
			get
			{
				return this.lastExecutionDate;
			}

			set
			{
				var oldValue = this.lastExecutionDate;
				this.lastExecutionDate = value;
                this.Modified = true;
				this.FirePropertyChangeEvent(EntityPropertyEnum.LastExecutionDate.ToString(), oldValue, this.lastExecutionDate);
			}
		}

		/// <summary>
		/// Gets or sets the Period Type of the time trigger.
		/// </summary>
		public PeriodTypeEnum PeriodType
		{
			get
			{
				return this.periodType;
			}

			set
			{
				var oldValue = this.periodType;
				this.periodType = value;
                this.Modified = true;
				// The event name is the literal string PeriodTypeEnum, not an EntityPropertyEnum
				// value, so listeners must match that exact text.
				this.FirePropertyChangeEvent("PeriodTypeEnum", oldValue, this.periodType);
			}
		}

		/// <summary>
		/// Performs application level equality comparison with the specified object.
		/// </summary>
		/// <param name="obj">
		/// The obj.
		/// </param>
		/// <returns>
		/// <value>True</value> if the models are PMC equal.
		/// </returns>
		public override bool PMCEquals(ConfigurableElement obj)
		{
			TimeTriggerInfo other = obj as TimeTriggerInfo;
			if (other == null)
			{
				return false;
			}

			if (Object.ReferenceEquals(this, other))
			{
				return true;
			}

			if (this.periodType != other.periodType)
			{
				return false;
			}

			if (this.projectGuid != other.projectGuid)
			{
				return false;
			}

			if (this.firstExecutionDate != other.firstExecutionDate)
			{
				return false;
			}

			if (this.lastExecutionDate != other.lastExecutionDate)
			{
				return false;
			}

			if (this.alzheimer != other.alzheimer)
			{
				return false;
			}
	
			return base.PMCEquals(obj);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			StringBuilder timeTrigger = new StringBuilder();
			timeTrigger.Append(this.periodType.ToString());
			timeTrigger.Append(" Start: ");
			// The dates format with the current culture; the defaults are UTC dates in 2000 and
			// 2100, so an untouched trigger shows that whole span.
			timeTrigger.Append(this.firstExecutionDate);
			timeTrigger.Append(" End: ");
			timeTrigger.Append(this.lastExecutionDate);
			return timeTrigger.ToString();
		}
	}
}
