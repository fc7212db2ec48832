/*
 * Links one measuring point of one of four known kinds into a MediumLink parent, with a validity
 * window and a percentage quota. On creation it registers itself as a user of the point and
 * subscribes to the point's NameChanged, so its own name follows the point's name. OnLoad,
 * OnAddedInProjectBase and OnRemovedFromProjectBase renew or drop that registration and
 * subscription. A static rule requires ValidTo to lie after ValidFrom, and links sort by their UTC
 * time range.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Util;

#endregion

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    [Serializable]
    public class MeasuringPointBaseLink : ConfigurableElement, IObjectWithValidity, IObjectWithTimeRange, IComparable
    {
        #region Member Variables

        /// <summary>
        /// The defaults for validFrom and validTo put a new link well inside a wide window, so it
        /// passes the validity rule until someone narrows it.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private DateTime validFrom = new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Local);

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        private DateTime validTo = new DateTime(2100, 1, 1, 0, 0, 0, 0, DateTimeKind.Local);

        /// <summary>
        /// Percentage share, 0 to 100. The default of 100 gives a full share, so
        /// QuotaForMultiplication is 1.0.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private double quota = 100.0;

        /// <summary>
        /// The copy constructor does not copy this, so a clone starts without a parent.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private MediumLink parent = null;

        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("MeasuringPointLinkTypeName");

        /// <summary>
        /// Shallow cloning and the copy constructor both keep the same point reference, so a clone
        /// and its source share one measuring point.
        /// </summary>
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        [MakesTheObjectDirty]
        private MeasuringPointBase measuringPointBase;

        /// <summary>
        /// One shared list for all instances, filled once by the static constructor through
        /// CreateRules.
        /// </summary>
        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList = new RulesList();

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private MeasuringPointLinkTypeEnum measuringPointLinkType;

        #endregion	// Member Variables 

        #region Constructors
        /// <summary>
        /// Runs CreateRules exactly once per type, before first use, so typeRulesList never holds
        /// the rule twice.
        /// </summary>
        static MeasuringPointBaseLink()
        {
            CreateRules();
        }

        /// <summary>
        /// The link kind is fixed from the runtime type of mpBase, checked in the order shown. Any
        /// other kind throws PMCException and leaves the link unusable.
        /// </summary>
        public MeasuringPointBaseLink(MeasuringPointBase mpBase)
            : base(mpBase.Name, mpBase.Description)
        {
            if (mpBase == null)
            {
                throw new ArgumentNullException("mpBase");
            }
            if (mpBase is MeasuringPoint)
            {
                this.measuringPointLinkType = MeasuringPointLinkTypeEnum.MeasuringPoint;
            }
            else if (mpBase is VirtualMeasuringPoint)
            {
                this.measuringPointLinkType = MeasuringPointLinkTypeEnum.VirtualMeasurinPoint;
            }
            else if (mpBase is ManualMeasuringPoint)
            {
                this.measuringPointLinkType = MeasuringPointLinkTypeEnum.ManualMeasurinPoint;
            }
            else if (mpBase is FormulaMeasuringPoint)
            {
                this.measuringPointLinkType = MeasuringPointLinkTypeEnum.FormularMeasurinPoint;
            }
            else
            {
                throw new PMCException("Internal error: Unknown MP type in MeasuringPointBaseLink");
            }

            this.measuringPointBase = mpBase;
            measuringPointBase.NameChanged += this.OnMeasuringPointBaseNameChanged;
            if (measuringPointBase != null)
            {
                measuringPointBase.AddUsedByElement(this);
            }
        }

        /// <summary>
        /// Copies the validity window, quota, kind and point reference. The copy then registers
        /// itself as one more user of that point and subscribes to its name changes.
        /// </summary>
        public MeasuringPointBaseLink(MeasuringPointBaseLink from)
            : base(from)
        {
            validFrom = from.validFrom;
            validTo = from.validTo;
            measuringPointBase = from.measuringPointBase;
            quota = from.quota;

            measuringPointLinkType = from.measuringPointLinkType;

            measuringPointBase.AddUsedByElement(this);

            measuringPointBase.NameChanged += this.OnMeasuringPointBaseNameChanged;
        }
        #endregion // Constructors

        #region Object overrides

        /// <summary>
        /// Produces a new link through the copy constructor, so the clone is also registered with
        /// and subscribed to the same point.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            return new MeasuringPointBaseLink(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        #endregion

        #region Lifecycle

        /// <summary>
        /// Re-attaches the name-change handler after a project load, so the link keeps following
        /// the point's name.
        /// </summary>
        public override void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);
            MeasuringPointBase.NameChanged += OnMeasuringPointBaseNameChanged;
        }

        #endregion

        #region Public Properties

        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        public MeasuringPointBase MeasuringPointBase
        {
            get
            {
                return this.measuringPointBase;
            }
        }

        public Medium Medium
        {
            get
            {
                if (this.MeasuringPointBase != null)
                {
                    return this.MeasuringPointBase.Medium;
                }
                return null;
            }            
        }

        public Unit Unit
        {
            get
            {
                if (this.MeasuringPointBase != null)
                {
                    return this.MeasuringPointBase.Unit;
                }
                return null;                 
            }
        }

        /// <summary>
        /// Turns the percentage into a factor, e.g. a quota of 25 gives 25 / 100 = 0.25.
        /// </summary>
        public double QuotaForMultiplication
        {
            get
            {
                return this.quota / 100;
            }
        }

        /// <summary>
        /// Accepts 0 and 100 inclusive; for example, 100.5 throws and the old quota stays.
        /// </summary>
        public double Quota
        {
            get
            {
                return this.quota;
            }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new ArgumentOutOfRangeException("Quota value must be in the range 0-100");
                }

                double oldQuota = this.quota;
                this.quota = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Quota.ToString(), oldQuota, value);
            }
        }

        /// <summary>
        /// No check on the new value; the object is marked modified and the event fires even when
        /// the parent is unchanged.
        /// </summary>
        public MediumLink Parent
        {
            get
            {
                return parent;
            }
            set
            {
                object oldValue = this.parent;
                parent = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Parent.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Builds the lookup key from the runtime type name, a colon and the enum member name of
        /// the link kind, so each kind can have its own image.
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                return ProjectFactory.GetImageIndexOfType(this.GetType().ToString() + ":" + Enum.GetName(typeof(MeasuringPointLinkTypeEnum), measuringPointLinkType));
            }
        }
        #endregion // Public Properties

        #region Operators

        public override bool PMCEquals(ConfigurableElement obj)
        {
            MeasuringPointBaseLink compareToEntity = obj as MeasuringPointBaseLink;
            if (compareToEntity == null)
            {
                return false;
            }
            if (ReferenceEquals(this, compareToEntity))
            {
                return true;
            }

            // Don't compare this.parent because this may be null and would lead to an endless PMCEquals recursion

            if (validFrom != compareToEntity.validFrom)
            {
                return false;
            }

            if (validTo != compareToEntity.validTo)
            {
                return false;
            }

            if (quota != compareToEntity.quota)
            {
                return false;
            }

            if (!ReferenceEquals(this.measuringPointBase, compareToEntity.measuringPointBase))
            {
                return false;
            }

            if (measuringPointLinkType != compareToEntity.measuringPointLinkType)
            {
                return false;
            }

            return base.PMCEquals(obj);
        }
        #endregion // Operators

        /// <summary>
        /// Runs the inherited rules first, then appends the shared validity rule.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        private static void CreateRules()
        {
            typeRulesList.Add(new DelegateRule("ObjectWithValidityTimeFrame", "ObjectWithValidityRuleTimeFrameInvalid"
                , CheckObjectValidity));
        }

        /// <summary>
        /// Requires ValidTo to be strictly later; equal start and end times fail the rule.
        /// </summary>
        private static bool CheckObjectValidity(object entity)
        {
            IObjectWithValidity objWithVal = entity as IObjectWithValidity;
            if (objWithVal.ValidTo > objWithVal.ValidFrom)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns Name, which follows the linked point's name through
        /// OnMeasuringPointBaseNameChanged.
        /// </summary>
        public string DisplayText
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// The stored value goes through UnspecifiedToLocal, but the change event reports the value
        /// exactly as passed in.
        /// </summary>
        public DateTime ValidFrom
        {
            get
            {
                return this.validFrom;
            }
            set
            {
                DateTime oldValue = this.validFrom;
                this.validFrom = DateTimeHelpers.UnspecifiedToLocal(value);
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ValidFrom.ToString(), oldValue, value);
            }
        }

        public DateTime ValidTo
        {
            get
            {
                return validTo;
            }
            set
            {
                DateTime oldValue = this.validTo;
                this.validTo = DateTimeHelpers.UnspecifiedToLocal(value);
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ValidTo.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Copies the point's new name onto the link so both show the same name.
        /// </summary>
        private void OnMeasuringPointBaseNameChanged(object sender, NameChangedEventArgs args)
        {
            Name = args.NewName;
        }

        /// <summary>
        /// Undoes the registration and subscription so the point no longer lists this link as a
        /// user or notifies it.
        /// </summary>
        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            base.OnRemovedFromProjectBase(project);
            this.measuringPointBase.RemoveUsedByElement(this);
            this.measuringPointBase.NameChanged -= this.OnMeasuringPointBaseNameChanged;
        }

        /// <summary>
        /// Removing the handler before adding it stops this call from stacking a second handler
        /// when the link is already subscribed.
        /// </summary>
        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);            
            this.measuringPointBase.AddUsedByElement(this);
            this.measuringPointBase.NameChanged -= this.OnMeasuringPointBaseNameChanged;
            this.measuringPointBase.NameChanged += this.OnMeasuringPointBaseNameChanged;
        }

        /// <summary>
        /// The getter converts both ends to UTC. The setter goes through ValidFrom and ValidTo, so
        /// each end gets the Local conversion, marks the object modified and fires its own change
        /// event.
        /// </summary>
        public TimeRange TimeRange
        {
            get
            {
                return new TimeRange(DateTimeHelpers.ConvertToUTC(validFrom), DateTimeHelpers.ConvertToUTC(validTo));
            }
            set
            {
                this.ValidFrom = value.Start;
                this.ValidTo = value.End;
            }
        }

        #region IComparable Members

        /// <summary>
        /// Anything that is not a MeasuringPointBaseLink, including null, throws. Otherwise the
        /// order is the order of the two TimeRange values.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is MeasuringPointBaseLink))
            {
                throw new ArgumentException("Object is of wrong type.");
            }
            MeasuringPointBaseLink other = (MeasuringPointBaseLink)obj;

            return this.TimeRange.CompareTo(other.TimeRange);
        }

        #endregion
    }
}
