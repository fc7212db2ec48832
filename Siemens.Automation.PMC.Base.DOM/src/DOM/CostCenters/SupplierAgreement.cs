/*
 * SupplierAgreementHolder is a read-only bundle of an agreement with a unit, a time range and a
 * priority. SupplierAgreement ties a medium and a unit to a validity window and keeps a list of
 * tariffs. It registers as a user of its medium and unit when built, copied or added to a project,
 * and unregisters when removed. Its medium and unit setters refuse changes while a
 * SupplyAgreementLink uses it. Validation rules shared by the whole type are built once in the
 * static constructor and appended to each instance's checks by AddTypeRules.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework;
using System.Collections.ObjectModel;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;


namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    /// <summary>
    /// The priority is supplied by the caller. SupplierAgreementHelpers passes 0 for links of the
    /// starting owner and one less for each parent level above it.
    /// </summary>
    public class SupplierAgreementHolder : ISupplierAgreementHolder, IObjectWithPriority, IObjectWithTimeRange
    {
        private Unit unit;
        private TimeRange timeRange;
        private SupplierAgreement sa;
        private int priority;

        public SupplierAgreementHolder(Unit inUnit, TimeRange inTimeRange, SupplierAgreement inSA, int inPriority)
        {
            this.unit = inUnit;
            this.timeRange = inTimeRange;
            this.sa = inSA;
            this.priority = inPriority;
        }

        /// <summary>
        /// Copies the unit, time range and agreement out of the link; the link itself is not kept.
        /// </summary>
        public SupplierAgreementHolder(SupplyAgreementLink fromLink, int inPriority)
            : this(fromLink.Unit, fromLink.TimeRange, fromLink.SupplierAgreement, inPriority)
        {
        }

        #region ISupplierAgreementHolder Members

        public SupplierAgreement SupplierAgreement
        {
            get { return sa; }
        }

        #endregion

        #region IObjectWithTimeRange Members

        public TimeRange TimeRange
        {
            get{ return timeRange;}
        }

        #endregion

        public Unit Unit
        {
            get { return unit; }
        }

        #region IObjectWithPriority Members

        public int Priority
        {
            get { return priority; }
        }

        #endregion
    }

    /// <summary>
    /// Agreement with a supplier for a medium in a given unit, valid within a time frame and holding its tariffs.
    /// </summary>
    [Serializable]
    public class SupplierAgreement : ConfigurableElement, IObjectWithValidity, IObjectWithTimeRange, IComparable
    {
        #region fields

        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName;

        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList;

        /// <summary>
        /// Starts as ProjectBase.NullMedium rather than null, and the setter maps null back to
        /// NullMedium. This keeps the usage-bookkeeping calls on the medium from running on null.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private Medium medium = ProjectBase.NullMedium;

        /// <summary>
        /// Marked not to be cloned, and the copy constructor does not copy it either, so a copy
        /// starts with an empty tariff list.
        /// </summary>
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private List<Tariff> tariffs = new List<Tariff>();

        /// <summary>
        /// Defaults to the first capacity base unit of the null medium. This matches the NullMedium
        /// default of the medium field.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private Unit unit = ProjectBase.NullMedium.CapacityBaseUnits[0];

        /// <summary>
        /// Together with validTo's default, gives a wide local-time window whose end lies after its
        /// start. A new agreement therefore passes the validity-window rule.
        /// </summary>
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        private DateTime validFrom = new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Local);

        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private DateTime validTo = new DateTime(2100, 1, 1, 0, 0, 0, 0, DateTimeKind.Local);

        #endregion

        #region ctor

        /// <summary>
        /// Runs once, before the type is first used. typeRulesList must be assigned before
        /// CreateRules fills it.
        /// </summary>
        static SupplierAgreement()
        {
            typeName = new ResourceText("SupplierAgreementTypeName");
            typeRulesList = new RulesList();
            CreateRules();
        }

        /// <summary>
        /// The defaults of medium and unit are already set when this runs, so the new agreement is
        /// at once listed as a user of the null medium and its unit.
        /// </summary>
        public SupplierAgreement(string name, string description)
            : base(name, description)
        {
            unit.AddUsedByElement(this);
            medium.AddUsedByElement(this);
        }

        /// <summary>
        /// Shares the same medium and unit instances as the source and copies both dates. Tariffs
        /// are not copied. The null checks guard the registration calls.
        /// </summary>
        public SupplierAgreement(SupplierAgreement from)
            : base(from)
        {
            this.medium = from.medium;
            this.unit = from.unit;
            this.validFrom = from.validFrom;
            this.validTo = from.validTo;
            if (unit != null)
            {
                unit.AddUsedByElement(this);
            }
            if (medium != null)
            {
                medium.AddUsedByElement(this);
            }
        }

        #endregion

        #region ConfigurableElement overrides

        /// <summary>
        /// Goes through the copy constructor, so the clone has no tariffs.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            return new SupplierAgreement(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            base.OnRemovedFromProjectBase(project);
            // Reverses the registrations made in OnAddedInProjectBase after the base handling has
            // run.
            unit.RemoveUsedByElement(this);
            medium.RemoveUsedByElement(this);
        }

        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);
            unit.AddUsedByElement(this);
            medium.AddUsedByElement(this);
        }

        /// <summary>
        /// Compares medium and unit by reference and both dates by value. Tariffs are not compared;
        /// all remaining state is left to the base comparison.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            SupplierAgreement saObj = obj as SupplierAgreement;
            if (saObj == null)
            {
                return false;
            }
            if (Object.ReferenceEquals(this, saObj))
            {
                return true;
            }
            if (!Object.ReferenceEquals(this.medium, saObj.medium))
            {
                return false;
            }
            if (!Object.ReferenceEquals(this.unit, saObj.unit))
            {
                return false;
            }
            if (this.validFrom != saObj.validFrom)
            {
                return false;
            }
            if (this.validTo != saObj.validTo)
            {
                return false;
            }
            return base.PMCEquals(obj);
        }

        /// <summary>
        /// The base rules come first, then the static rules of this type.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        #endregion

        #region properties

        public Medium Medium
        {
            get { return medium; }
            set
            {
                // The loop throws on its first pass. The exception names the type of the first
                // entry in usedByElements.Values.
                if (IsUsedByType(typeof(SupplyAgreementLink)))
                {
                    foreach (Type usedByType in usedByElements.Values)
                    {
                        throw new SupplierAgreementUsedException(usedByType.Name, Name);
                    }
                }
                Medium oldMedium = medium;
                // Moves the change subscription from the old medium to the new one, so only the
                // current medium's changes mark this agreement modified.
                medium.PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(OnMediumPropertyChanged);
                if (value == null)
                {
                    medium = ProjectBase.NullMedium;
                }
                else
                {
                    medium = value;
                }
                // The subscription is added only here, through the setter.
                medium.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMediumPropertyChanged);
                oldMedium.RemoveUsedByElement(this);
                medium.AddUsedByElement(this);
                Modified = true;
                // The event reports the value that was passed in, which is null when null was
                // assigned, even though the field now holds NullMedium.
                FirePropertyChangeEvent(EntityPropertyEnum.Medium.ToString(), oldMedium, value);
            }
        }

        public ReadOnlyCollection<Tariff> TariffLinks
        {
            // A read-only view over the live list, so later AddTariff and RemoveTariff calls show
            // through it.
            get { return tariffs.AsReadOnly(); }
        }

        public Unit Unit
        {
            get { return unit; }
            set
            {
                if (IsUsedByType(typeof(SupplyAgreementLink)))
                {
                    throw new SupplierAgreementUsedException(EntityPropertyEnum.Unit.ToString(), Name);
                }
                Unit oldUnit = unit;
                if (value == null)
                {
                    // A null value keeps the kind of the previous unit. For example, if the old
                    // unit was a capacity unit, the field becomes NullMedium.NullCapacityBaseUnit;
                    // otherwise it becomes the null work base unit.
                    if (unit.Type == UnitTypeEnum.Capacity)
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
                oldUnit.RemoveUsedByElement(this);
                unit.AddUsedByElement(this);
                Modified = true;
                // As with Medium, the event carries the raw value, which may be null.
                FirePropertyChangeEvent(EntityPropertyEnum.Unit.ToString(), oldUnit, value);
            }
        }

        public string DisplayText
        {
            get { return Name; }
        }

        public DateTime ValidFrom
        {
            get { return validFrom; }
            set
            {
                DateTime oldValue = validFrom;
                // A value of unspecified kind is stored as local time. The event still reports the
                // value as given.
                validFrom = DateTimeHelpers.UnspecifiedToLocal(value);
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ValidFrom.ToString(), oldValue, value);
            }
        }

        public DateTime ValidTo
        {
            get { return validTo; }
            set
            {
                DateTime oldValue = validTo;
                validTo = DateTimeHelpers.UnspecifiedToLocal(value);
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ValidTo.ToString(), oldValue, value);
            }
        }

        public TimeRange TimeRange
        {
            get
            {
                // Builds a new range on each call, with both ends converted to UTC. CompareTo
                // orders agreements by this range.
                return new TimeRange(DateTimeHelpers.ConvertToUTC(validFrom), DateTimeHelpers.ConvertToUTC(validTo));
            }
            set
            {
                // Goes through the two setters, so two change events fire and both dates get the
                // same kind handling.
                ValidFrom = value.Start;
                ValidTo = value.End;
            }
        }

        #endregion

        #region tariffs

        public void AddTariff(Tariff tariff)
        {
            if (tariff == null)
            {
                throw new ArgumentNullException("tariff");
            }
            // Duplicates are detected with List.Contains, which uses the tariff's equality. A
            // second add of the same tariff throws instead of adding it twice.
            if (tariffs.Contains(tariff))
            {
                throw new TariffAlreadyExistException("Tariff already exists in the list");
            }
            tariffs.Add(tariff);
            // Sets the back reference so the tariff knows its owning agreement. RemoveTariff
            // clears it again.
            tariff.Parent = this;
            Modified = true;
            // Only the property name is reported; old and new values are null.
            FirePropertyChangeEvent("Tariffs", null, null);
        }

        public void RemoveTariff(Tariff tariff)
        {
            if (tariff == null)
            {
                throw new ArgumentNullException("tariff");
            }
            if (!tariffs.Contains(tariff))
            {
                throw new TariffNotExistException("Tariff does not exist in the list");
            }
            tariffs.Remove(tariff);
            tariff.Parent = null;
            Modified = true;
            FirePropertyChangeEvent("Tariffs", null, null);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Any property change on the subscribed medium marks this agreement modified.
        /// </summary>
        private void OnMediumPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            Modified = true;
        }

        private static void CreateRules()
        {
            // Each rule pairs a property name and a message resource id with its check. Five rules
            // are registered.
            typeRulesList.Add(new DelegateRule("ObjectWithValidityTimeFrame", "ObjectWithValidityRuleTimeFrameInvalid", new DelegateValidate(CheckObjectValidity)));
            typeRulesList.Add(new DelegateRule("Medium", "SupplierAgreementRuleMediumMustNotBeNull", new DelegateValidate(CheckMediumNotNull)));
            typeRulesList.Add(new DelegateRule("Unit", "SupplierAgreementRuleUnitMustNotBeNull", new DelegateValidate(CheckUnitNotNull)));
            typeRulesList.Add(new DelegateRule("ObjectNoOverlappingTimeFrame", "ObjectTimeFrameNoOverlapping", new DelegateValidate(CheckTimeValidity)));
            typeRulesList.Add(new DelegateRule("MediumUnit", "MeasuringPointRuleMediumUnitReferenceBroken", new DelegateValidate(CheckMediumUnitReference)));
        }

        /// <summary>
        /// Passes only if the agreement's unit equals, by ==, one of the units its medium returns
        /// from GetUnits.
        /// </summary>
        private static bool CheckMediumUnitReference(object entity)
        {
            SupplierAgreement agreement = entity as SupplierAgreement;
            foreach (Unit mediumUnit in agreement.Medium.GetUnits())
            {
                if (mediumUnit == agreement.Unit)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool CheckObjectValidity(object entity)
        {
            IObjectWithValidity validity = entity as IObjectWithValidity;
            // Strictly later is required, so equal dates fail.
            return validity.ValidTo > validity.ValidFrom;
        }

        private static bool CheckMediumNotNull(object entity)
        {
            SupplierAgreement agreement = entity as SupplierAgreement;
            return !(agreement.Medium is NullMedium);
        }

        private static bool CheckUnitNotNull(object entity)
        {
            SupplierAgreement agreement = entity as SupplierAgreement;
            // Fails for a null unit of either kind, capacity or work.
            return !(agreement.Unit is NullCapacityUnit || agreement.Unit is NullWorkUnit);
        }

        private static bool CheckTimeValidity(object entity)
        {
            SupplierAgreement agreement = entity as SupplierAgreement;
            // Passes when the window is not strictly ascending, which leaves that case to
            // CheckObjectValidity, or when TariffHelpers.AreTariffsOk approves. For example,
            // ValidFrom equal to ValidTo passes here and fails only the validity-window rule.
            return !(agreement.ValidFrom < agreement.ValidTo) || TariffHelpers.AreTariffsOk(agreement);
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Throws for null and for any other type, because null is not a SupplierAgreement.
            if (!(obj is SupplierAgreement))
            {
                throw new ArgumentException("Object is of wrong type.");
            }
            SupplierAgreement other = (SupplierAgreement)obj;
            return TimeRange.CompareTo(other.TimeRange);
        }

        #endregion
    }
}
