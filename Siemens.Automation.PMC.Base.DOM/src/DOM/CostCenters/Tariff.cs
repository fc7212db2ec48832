/*
 * Represents one tariff, a cost per unit of consumption that applies within a validity window,
 * either once or repeated over a daily interval on selected weekdays, with a priority that decides
 * between overlapping tariffs. Most property setters share the same steps: remember the old value,
 * store the new one, set Modified, ask the parent SupplierAgreement to re-run its rules, and fire
 * a property-change event. A validity rule (ValidTo must be later than ValidFrom) is built once in
 * the static constructor and added to each instance's rule list through AddTypeRules. Copies are
 * made through the copy constructor, which PMCClone calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Util;
using System.Resources;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Common;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
	/// <summary>
	/// A tariff defines the costs for a given time range (e.g. electricity price between 12:00 and 16:00).
	/// If multiple tariffs overlap, the one with the highest priority prevails over lower ones.
	/// </summary>
    [Serializable]
    public class Tariff : ConfigurableElement, IObjectWithValidity, IObjectWithTimeRange
	{
		/// <summary>
		/// Shared by every instance and returned by TypeName; marked not to be cloned because it is
		/// per type, not per tariff.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
        static private ResourceText typeName = new ResourceText("TariffTypeName");		

		
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		double costPerUnit;
		
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		DateTime startDateTime;
		
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		DateTime endDateTime;
		
		/// <summary>
		/// Set to true as a side effect of assigning EndDateTime; setting it back to false leaves
		/// endDateTime unchanged.
		/// </summary>
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		bool hasEndDateTime;
		
		/// <summary>
		/// Not cloned and not copied by the copy constructor, so a copy has no parent until one is
		/// assigned. Setters that call parent.CheckRules need it to be set first.
		/// </summary>
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		SupplierAgreement parent;
		
        /// <summary>
        /// Stored after passing through DateTimeHelpers.UnspecifiedToLocal and returned through
        /// AsUnspecified, so the property value is not the raw field.
        /// </summary>
        [ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		DateTime repeatIntervalStartTime;

		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		DateTime repeatIntervalEndTime;

		/// <summary>
		/// SpecialTariff reads any value above 0 as special and only ever writes 0 or 1.
		/// </summary>
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		int tariffPriority;
		
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		RepeatEnum occurence;

		/// <summary>
		/// The seven weekday flags are read by CreateDict to build the set of days a repeated
		/// tariff applies to.
		/// </summary>
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		bool monday;

		
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		bool tuesday;

		
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		bool wednesday;

		
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		bool thursday;

		
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		bool friday;

		
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		bool saturday;

		
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		bool sunday;

        /// <summary>
        /// The validity rule requires validTo to be strictly later than validFrom; both are
        /// compared and copied as stored values.
        /// </summary>
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        DateTime validFrom;
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
        DateTime validTo;		

		/// <summary>
		/// The repeat mode of a tariff.
		/// </summary>
		public enum RepeatEnum
		{
			once,
			repeat
		}

		/// <summary>
		/// Static and not serialized, so all tariffs share one list. It is filled once by the
		/// static constructor, and AddTypeRules reads it for each instance.
		/// </summary>
		[NonSerialized]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		static private RulesList typeRulesList = new RulesList();

		
		/// <summary>
		/// Runs once per type before first use, so the validity rule exists before any instance
		/// asks for its rules.
		/// </summary>
		static Tariff()
		{
			CreateRules();
		}

		
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="name">Name of the tariff</param>
		/// <param name="description">Description on the Tariff</param>
		public Tariff(string name, string description):base(name, description)
		{
			// Start and end default to DateTime.MinValue, while the repeat times default to
			// MinValue ticks with Local kind.
			startDateTime = DateTime.MinValue;
			endDateTime = DateTime.MinValue;
            repeatIntervalStartTime = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Local);
            repeatIntervalEndTime = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Local);
            // The default window runs from 2000-01-01 to 2100-01-01, local time, so a new tariff
            // passes CheckObjectValidity (2100 > 2000).
            validFrom = new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Local);
            validTo = new DateTime(2100, 1, 1, 0, 0, 0, 0, DateTimeKind.Local);
		}

		/// <summary>
		/// Sets the same defaults as the other constructor, then overwrites every tariff field from
		/// the source except parent. Base fields are handled by base(from).
		/// </summary>
		public Tariff(Tariff from):base(from)
		{
			startDateTime = DateTime.MinValue;
			endDateTime = DateTime.MinValue;
            repeatIntervalStartTime = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Local);
            repeatIntervalEndTime = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Local);
            validFrom = new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Local);
            validTo = new DateTime(2100, 1, 1, 0, 0, 0, 0, DateTimeKind.Local);

            this.costPerUnit = from.costPerUnit;
            this.startDateTime = from.startDateTime;
            this.endDateTime = from.endDateTime;
            this.hasEndDateTime = from.hasEndDateTime;
            this.repeatIntervalStartTime = from.repeatIntervalStartTime;
            this.repeatIntervalEndTime = from.repeatIntervalEndTime;
            this.tariffPriority = from.tariffPriority;
            this.occurence = from.occurence;
            this.monday = from.monday;
            this.tuesday = from.tuesday;
            this.wednesday = from.wednesday;
            this.thursday = from.thursday;
            this.friday = from.friday;
            this.saturday = from.saturday;
            this.sunday = from.sunday;
            this.validFrom = from.validFrom;
            this.validTo = from.validTo;
		}

        /// <summary>
        /// Cloning goes through the copy constructor, so the clone has no parent set.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            return new Tariff(this);
        }
        
        /// <summary>
        /// Every call throws NotSupportedException, so a tariff cannot be updated in place from
        /// another element.
        /// </summary>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new System.NotSupportedException("The method or operation is not supported for this class.");
        }

        public override ResourceText TypeName
		{
			get {return typeName;}
		}

		/// <summary>
		/// Represents the costs per unit consumption in $/SiemensUnit
		/// </summary>
		public double CostPerUnit
		{
			get{return costPerUnit;}
			// Unlike most setters, this one does not call parent.CheckRules, so it works before a
			// parent is assigned.
			set
			{
				double oldVal = CostPerUnit;
				costPerUnit = value;
				Modified = true;
				FirePropertyChangeEvent("CostPerUnit", oldVal, value);
			}
		}

		/// <summary>
		/// Represents whether the tariff has an end date.
		/// </summary>
		public bool HasEndDateTime
		{
			get{return hasEndDateTime;}
			// No rule check happens here. Turning the flag off does not reset endDateTime.
			set
			{
				bool oldVal = hasEndDateTime;
				hasEndDateTime = value;
				Modified = true;
                FirePropertyChangeEvent("HasEndDateTime", oldVal, value);
			}
		}

		public DateTime EndDateTime
		{
			get{return endDateTime;}
			// Assigning an end date also turns hasEndDateTime on. Parent must already be set,
			// because CheckRules is called on it before the event fires.
			set 
			{								
				DateTime oldVal = endDateTime;
				endDateTime = value;
				hasEndDateTime = true;
				Modified = true;
                parent.CheckRules();
                FirePropertyChangeEvent(EntityPropertyEnum.EndDateTime.ToString(), oldVal, value);
			}
		}

		/// <summary>
		/// The parent supplier agreement.
		/// One Supplier agreement may contain multiple tariffs.
		/// </summary>
        public SupplierAgreement Parent
		{
			get{return parent;}
			// Does not trigger a rule check, so assigning the parent does not re-validate the
			// agreement.
			set 
			{
				SupplierAgreement oldVal = parent;
				parent = value;
				Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Parent.ToString(), oldVal, value);				
			}
		}

        public DateTime RepeatIntervalStartTime
		{
			get{return DateTimeHelpers.AsUnspecified(repeatIntervalStartTime);}
			set {				
				DateTime oldVal = repeatIntervalStartTime;
                // Parent must be set. The event carries the old stored value and the raw incoming
                // value, not the converted one.
                repeatIntervalStartTime = DateTimeHelpers.UnspecifiedToLocal(value);				
				Modified = true; 
                parent.CheckRules();
                FirePropertyChangeEvent(EntityPropertyEnum.RepeatIntervalStartTime.ToString(), oldVal, value);
			}
		}

		/// <summary>
		/// The end time of the repeated daily interval.
		/// </summary>
		public DateTime RepeatIntervalEndTime
		{
			// Setter follows the same pattern as RepeatIntervalStartTime: convert, set Modified,
			// re-check the parent's rules, then fire the event.
			get{return DateTimeHelpers.AsUnspecified(repeatIntervalEndTime);}
			set{				
				DateTime oldVal = repeatIntervalEndTime;
                repeatIntervalEndTime = DateTimeHelpers.UnspecifiedToLocal(value);				
				Modified = true;
                parent.CheckRules();
				FirePropertyChangeEvent("RepeatIntervalEndTime", oldVal, value);
			}
		}

		public DateTime StartDateTime
		{
			get{return startDateTime;}
			// Does not call parent.CheckRules and does not change hasEndDateTime.
			set {
				DateTime oldVal = startDateTime;
				startDateTime = value;
				Modified = true;
				FirePropertyChangeEvent(EntityPropertyEnum.StartDateTime.ToString(), oldVal, value);
			}
		}
		
		/// <summary>
		/// The tariff priority. Can be 0 or 1. If they overlap 0 will not be applied.
		/// </summary>
		public int TariffPriority
		{
			get{return tariffPriority;}
			// Any integer is stored as given. SpecialTariff will report true for any value above
			// 0.
			set {
				int oldVal = tariffPriority;
				tariffPriority = value;
				Modified = true;
                parent.CheckRules();
                FirePropertyChangeEvent(EntityPropertyEnum.TariffPriority.ToString(), oldVal, value);
			}
		}

		/// <summary>
		/// Mark this tariff as special. Just a convenience wrapper for TariffPriority
		/// </summary>
		public bool SpecialTariff
		{
			// Derived from tariffPriority only. For example, a priority of 5 reads as true, and
			// setting SpecialTariff to false then makes the priority 0.
			get
			{
				if(tariffPriority > 0)
				{
					return true;
				}

				return false;
			}

			set 
			{
				// Read through the getter before tariffPriority changes, so the event gets the
				// previous special state as a boxed bool.
				object oldVal = SpecialTariff;
				
				if(value)
				{
					tariffPriority = 1;
				}
				else
				{
					tariffPriority = 0;
				}
				Modified = true;
                parent.CheckRules();
                FirePropertyChangeEvent("SpecialTariff", oldVal, value);
			}
		}
		
		/// <summary>
		/// Defines whether this tariff is valid once or should be repeated within the configured validity time range.
		/// </summary>
		public RepeatEnum Occurence
		{
			get{return occurence;}
			// Switching between once and repeat triggers a rule check on the parent, which must be
			// set.
			set {
				RepeatEnum oldVal = occurence;
				occurence = value;
				Modified = true;
                parent.CheckRules();
                FirePropertyChangeEvent(EntityPropertyEnum.Occurence.ToString(), oldVal, value);
			}
		}

		/// <summary>
		/// Each weekday setter stores its flag, marks the tariff modified and re-checks the
		/// parent's rules, so the parent must be set.
		/// </summary>
		public bool Monday
		{
			get{return monday;}
			set 
			{
				bool oldVal = monday;
				monday = value;
				Modified = true;
                parent.CheckRules();
				FirePropertyChangeEvent("Monday", oldVal, value);
			}
		}

		public bool Tuesday
		{
			get{return tuesday;}			
			set 
			{
				bool oldVal = tuesday;
				tuesday = value;
				Modified = true;
                parent.CheckRules();
                FirePropertyChangeEvent("Tuesday", oldVal, value);
			}
		}

		public bool Wednesday
		{
			get{return wednesday;}
			set 
			{
				bool oldVal = wednesday;
				wednesday = value;
				Modified = true;
                parent.CheckRules();
				FirePropertyChangeEvent("Wednesday", oldVal, value);
			}
		}

		public bool Thursday
		{
			get{return thursday;}
			set{
				bool oldVal = thursday;
				thursday = value;
				Modified = true;
                parent.CheckRules();
				FirePropertyChangeEvent("Thursday", oldVal, value);
			}
		}

		public bool Friday
		{
			get{return friday;}
			set {
				bool oldVal = friday;
				friday = value;
				Modified = true;
                parent.CheckRules();
				FirePropertyChangeEvent("Friday", oldVal, value);
			}
		}

		public bool Saturday
		{
			get{return saturday;}
			set {
				bool oldVal = saturday;
				saturday = value;
				Modified = true;
                parent.CheckRules();
				FirePropertyChangeEvent("Saturday", oldVal, value);
			}
		}

        public bool Sunday
        {
            get { return sunday; }
            set
            {
                bool oldVal = sunday;
                sunday = value;
                Modified = true;
                parent.CheckRules();
                FirePropertyChangeEvent("Sunday", oldVal, value);
            }
        }

        
        /// <summary>
        /// Compares every tariff field except parent, then defers to the base comparison for the
        /// inherited state.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            Tariff otherTariff = obj as Tariff;
            if (otherTariff == null)
                return false;

            // Same instance is equal without comparing fields.
            if (object.ReferenceEquals(this, otherTariff))
                return true;

            if (this.costPerUnit != otherTariff.costPerUnit)
                return false;
            if (this.startDateTime != otherTariff.startDateTime)
                return false;
            if (this.endDateTime != otherTariff.endDateTime)
                return false;
            if (this.hasEndDateTime != otherTariff.hasEndDateTime)
                return false;
            if (this.repeatIntervalStartTime != otherTariff.repeatIntervalStartTime)
                return false;
            if (this.repeatIntervalEndTime != otherTariff.repeatIntervalEndTime)
                return false;
            if (this.tariffPriority != otherTariff.tariffPriority)
                return false;
            if (this.occurence != otherTariff.occurence)
                return false;
            if (this.monday != otherTariff.monday)
                return false;
            if (this.tuesday != otherTariff.tuesday)
                return false;
            if (this.wednesday != otherTariff.wednesday)
                return false;
            if (this.thursday != otherTariff.thursday)
                return false;
            if (this.friday != otherTariff.friday)
                return false;
            if (this.saturday != otherTariff.saturday)
                return false;
            if (this.sunday != otherTariff.sunday)
                return false;
            if (this.validFrom != otherTariff.validFrom)
                return false;
            if (this.validTo != otherTariff.validTo)
                return false;

            // Reached only when all tariff-specific fields match.
            return base.PMCEquals(obj);
        }

        /// <summary>
        /// Returns the element's Name unchanged.
        /// </summary>
        public string DisplayText
        {
            get { return this.Name; }
        }
        public DateTime ValidFrom
        {
            get { return validFrom; }
            set
            {
                DateTime oldVal = validFrom;
                // The converted value is stored, and then the parent's rules run against the new
                // window. Parent must be set.
                validFrom = DateTimeHelpers.UnspecifiedToLocal(value); Modified = true;
                parent.CheckRules();
                FirePropertyChangeEvent(EntityPropertyEnum.ValidFrom.ToString(), oldVal, value);
            }
        }

        public DateTime ValidTo
        {
            get { return validTo; }
            set
            {
                DateTime oldVal = validTo;
                // Same pattern as ValidFrom. The validity rule compares the two stored values
                // after conversion.
                validTo = DateTimeHelpers.UnspecifiedToLocal(value); Modified = true;
                parent.CheckRules();
                FirePropertyChangeEvent(EntityPropertyEnum.ValidTo.ToString(), oldVal, value);
            }
        }

        /// <summary>
        /// Keeps the base rules first, then appends the shared tariff rules, so every check of this
        /// tariff includes the validity rule.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);

            rulesToCheck.AddRange(Tariff.typeRulesList);
        }

        /// <summary>
        /// Registers the validity rule under a rule name and a message key; CheckObjectValidity
        /// decides pass or fail.
        /// </summary>
        private static void CreateRules()
        {
            typeRulesList.Add(new DelegateRule("ObjectWithValidityTimeFrame", "ObjectWithValidityRuleTimeFrameInvalid",
                                               new DelegateValidate(CheckObjectValidity)));
        }

        /// <summary>
        /// Passes only if ValidTo is strictly later than ValidFrom. For example, 2000-01-01 to
        /// 2100-01-01 passes, while equal dates fail.
        /// </summary>
        static bool CheckObjectValidity(Object entity)
        {
            IObjectWithValidity owv = entity as IObjectWithValidity;            
            if (owv.ValidTo > owv.ValidFrom)
                return true;
            return false;
        }


        /// <summary>
        /// Builds a dictionary that maps each selected weekday to itself, in Monday-to-Sunday
        /// order. It is empty when no day is selected. Each key is added at most once, so Add
        /// cannot hit a duplicate.
        /// </summary>
        public static Dictionary<System.DayOfWeek, System.DayOfWeek> CreateDict(Tariff t)
        {
            Dictionary<System.DayOfWeek, System.DayOfWeek> dict = new Dictionary<System.DayOfWeek,
                System.DayOfWeek>();

            if (t.monday)
                dict.Add(System.DayOfWeek.Monday, System.DayOfWeek.Monday);
            if (t.tuesday)
                dict.Add(System.DayOfWeek.Tuesday, System.DayOfWeek.Tuesday);
            if (t.wednesday)
                dict.Add(System.DayOfWeek.Wednesday, System.DayOfWeek.Wednesday);
            if (t.thursday)
                dict.Add(System.DayOfWeek.Thursday, System.DayOfWeek.Thursday);
            if (t.friday)
                dict.Add(System.DayOfWeek.Friday, System.DayOfWeek.Friday);
            if (t.saturday)
                dict.Add(System.DayOfWeek.Saturday, System.DayOfWeek.Saturday);
            if (t.sunday)
                dict.Add(System.DayOfWeek.Sunday, System.DayOfWeek.Sunday);

            return dict;
        }


        /// <summary>
        /// Appends the validity window, priority, cost and daily repeat interval to the base text.
        /// The repeat times are read through their properties, so the AsUnspecified form is shown.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            sb.Append(" Validity: ");
            sb.Append(this.validFrom);
            sb.Append(" -> ");
            sb.Append(this.validTo);
            sb.Append(" Prio: ");
            sb.Append(this.tariffPriority);
            sb.Append(" Cost: ");
            sb.Append(this.costPerUnit);
            sb.Append(" Repeat Start: ");
            sb.Append(this.RepeatIntervalStartTime);
            sb.Append(" -> ");
            sb.Append(this.RepeatIntervalEndTime);
            return sb.ToString();
        }

        #region IObjectWithTimeRange Members

        /// <summary>
        /// The getter converts both stored validity bounds with DateTimeHelpers.ConvertToUTC. The
        /// setter goes through the ValidFrom and ValidTo properties, so conversion, Modified, rule
        /// checks and events all apply.
        /// </summary>
        public TimeRange TimeRange
        {
            get
            {
                return new TimeRange(DateTimeHelpers.ConvertToUTC(this.validFrom),
                    DateTimeHelpers.ConvertToUTC(this.validTo));
            }
            set
            {
                // ValidFrom is assigned and checked before ValidTo changes. Moving a 2000–2100
                // window to 2200–2300 therefore briefly has ValidFrom 2200 with ValidTo 2100 when
                // the first rule check runs.
                ValidFrom = value.Start;
                ValidTo = value.End;
            }
        }

        #endregion
    }
}
