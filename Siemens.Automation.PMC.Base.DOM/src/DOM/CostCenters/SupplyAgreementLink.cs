/*
 * Links an owner to a SupplierAgreement with a validity window of its own. A new link takes its
 * name, description and window from the agreement. While the link is in a project it listens to
 * the agreement, copying each new name into its own and rerunning its rules on any property
 * change. Two static rules, built once per type, require the window to end after it starts and to
 * lie within the agreement's window. Setting Dirty reports the link to its parent owner, if one is
 * set.
 */
using System;
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;


namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    [Serializable]
    public class SupplyAgreementLink : ConfigurableElement, IObjectWithValidity, IObjectWithTimeRange, IComparable
    {
        #region Private fields

        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName;


        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private ISupplyAgreementLinksOwner parent;

        /// <summary>
        /// Defaults only; the agreement constructor overwrites both dates with the agreement's own,
        /// and the copy constructor with the source link's.
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        DateTime validFrom = new DateTime(2000, 01, 01, 00, 00, 00, 000, DateTimeKind.Local);

        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        DateTime validTo = new DateTime(2100, 01, 01, 00, 00, 00, 000, DateTimeKind.Local);

        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        SupplierAgreement supplyAgreement;

        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList;

        #endregion  //Private fields

        #region Constructors

        /// <summary>
        /// The list must exist before CreateRules adds to it; since this runs once per type, every
        /// instance shares the same two rules.
        /// </summary>
        static SupplyAgreementLink()
        {
            typeName = new ResourceText("SupplyAgreementLinkTypeName");
            typeRulesList = new RulesList();
            CreateRules();
        }

        /// <summary>
        /// A new link starts with exactly the agreement's window, so the containment rule holds
        /// until ValidFrom or ValidTo is changed.
        /// </summary>
        public SupplyAgreementLink(SupplierAgreement supplyAgreement)
            : base(supplyAgreement.Name, supplyAgreement.Description)
        {
            if (supplyAgreement == null)
            {
                throw new ArgumentNullException("supplyAgreement");
            }

            this.supplyAgreement = supplyAgreement;
            this.validFrom = supplyAgreement.ValidFrom;
            this.validTo = supplyAgreement.ValidTo;
        }

        /// <summary>
        /// Copies the dates and the agreement reference but not the parent, so the copy has no
        /// owner to notify until Parent is set.
        /// </summary>
        public SupplyAgreementLink(SupplyAgreementLink from)
            : base(from)
        {
            this.validFrom = from.validFrom;
            this.validTo = from.validTo;
            this.supplyAgreement = from.supplyAgreement;
        }

        public override ConfigurableElement PMCClone()
        {
            return new SupplyAgreementLink(this);
        }

        /// <summary>
        /// Any call throws, so a link cannot be updated in place from another element.
        /// </summary>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Removing before adding keeps a single NameChanged subscription even when
        /// OnAddedInProjectBase has already subscribed; PropertyChanged is not subscribed here.
        /// </summary>
        public override void OnLoad(Siemens.Automation.PMC.Base.DOM.Common.Entities.ProjectBase prj)
        {
            base.OnLoad(prj);
            this.supplyAgreement.NameChanged -= OnSupplyAggreementNameChanged;
            this.supplyAgreement.NameChanged += OnSupplyAggreementNameChanged;
        }

        /// <summary>
        /// With no agreement nothing is subscribed or registered; otherwise the link subscribes to
        /// both agreement events and enters the agreement's used-by list, which
        /// OnRemovedFromProjectBase undoes.
        /// </summary>
        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);
            if (this.supplyAgreement != null)
            {
                this.supplyAgreement.PropertyChanged += OnSupplyAgreementPropertyChanged;
                this.supplyAgreement.NameChanged -= OnSupplyAggreementNameChanged;
                this.supplyAgreement.NameChanged += OnSupplyAggreementNameChanged;

                this.supplyAgreement.AddUsedByElement(this);

            }
        }

        internal override void OnRemovedFromProjectBase(Siemens.Automation.PMC.Base.DOM.Common.Entities.ProjectBase project)
        {
            base.OnRemovedFromProjectBase(project);

            if (this.supplyAgreement != null)
            {
                this.supplyAgreement.PropertyChanged -= OnSupplyAgreementPropertyChanged;
                this.supplyAgreement.NameChanged -= OnSupplyAggreementNameChanged;
                this.supplyAgreement.RemoveUsedByElement(this);
            }
        }


        /// <summary>
        /// Notifies the parent about the change
        /// </summary>
        public override bool Dirty
        {
            get
            {
                return this.dirty;
            }
            // Every assignment, true or false, is reported to the parent; with no parent only the
            // flag changes.
            set
            {
                dirty = value;

                if (parent != null)
                {
                    parent.SupplyAgreementLinkChanged(this);
                }
            }
        }



        #endregion Methods

        #region Properties

        public override ResourceText TypeName
        {
            get { return typeName; }
        }


        public SupplierAgreement SupplierAgreement
        {
            get
            {
                return this.supplyAgreement;
            }
        }

        /// <summary>
        /// Medium and Unit both pass through to the agreement and give null when it is missing.
        /// </summary>
        public Medium Medium
        {
            get
            {
                if (this.SupplierAgreement != null)
                {
                    return this.SupplierAgreement.Medium;
                }
                else
                {
                    return null;
                }
            }
        }

        public Unit Unit
        {
            get
            {
                if (this.SupplierAgreement != null)
                {
                    return this.SupplierAgreement.Unit;
                }
                else
                {
                    return null;
                }
            }
        }


        public ISupplyAgreementLinksOwner Parent
        {
            get
            {
                return parent;
            }
            // Marks the link modified and fires a change event with the old and new owner, even
            // when the same owner is set again.
            set
            {
                object oldValue = parent;
                this.parent = value;
                this.Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Parent.ToString(), oldValue, value);
            }
        }

        #endregion Properties


        #region methods
        /// <summary>
        /// Equal only when both are links with the same two dates, the very same agreement
        /// instance, and base equality; two links to equal but distinct agreement objects compare
        /// unequal.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            SupplyAgreementLink sal = obj as SupplyAgreementLink;
            if (sal == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, sal))
            {
                return true;
            }

            if (this.validFrom != sal.validFrom) { return false; }
            if (this.validTo != sal.validTo) { return false; }
            if (!object.ReferenceEquals(this.supplyAgreement, sal.supplyAgreement)) { return false; }

            return base.PMCEquals(obj);
        }
        #endregion

        /// <summary>
        /// Name tracks the agreement's name through OnSupplyAggreementNameChanged while the link is
        /// subscribed.
        /// </summary>
        public string DisplayText
        {
            get
            {
                return Name;
            }
        }



        #region IObjectWithValidity Members

        public DateTime ValidFrom
        {
            get
            {
                return this.validFrom;
            }
            // The stored value is passed through UnspecifiedToLocal, while the change event
            // carries the value as given. No range check happens here; the rules catch an inverted
            // or overhanging window.
            set
            {
                DateTime oldValue = this.validFrom;
                this.validFrom = Util.DateTimeHelpers.UnspecifiedToLocal(value);
                this.Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ValidFrom.ToString(), oldValue, value);
            }
        }



        public DateTime ValidTo
        {
            get
            {
                return this.validTo;
            }
            set
            {
                DateTime oldValue = this.validTo;
                this.validTo = Util.DateTimeHelpers.UnspecifiedToLocal(value);
                this.Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ValidTo.ToString(), oldValue, value);
            }
        }
        #endregion

        #region Rule Checks

        /// <summary>
        /// Base rules come first, then this type's two shared rules.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        /// <summary>
        /// Adds the rules to the rules list
        /// </summary>
        private static void CreateRules()
        {
            // Timeframe ends after it starts
            typeRulesList.Add(new DelegateRule("ObjectWithValidityTimeFrame",
                                               "ObjectWithValidityRuleTimeFrameInvalid",
                                               CheckObjectValidity));

            // Link timeframe lies within the supply agreement timeframe
            typeRulesList.Add(new DelegateRule("SupplyAgreemenSupplyAgreementLinkTimeFrameInvalid",
                                               "SupplyAgreemenSupplyAgreementLinkTimeFrameInvalid",
                                               CheckSupplyAgreemenSupplyAgreementLinkTimeFrameValidity));
        }

        /// <summary>
        /// Check validity
        /// </summary>
        /// <param name="entity">entity</param>
        private static bool CheckObjectValidity(object entity)
        {
            // Equal bounds fail too: with ValidFrom and ValidTo both at noon on the same day,
            // ValidTo <= ValidFrom holds, so the rule reports an invalid time frame.
            SupplyAgreementLink spl = entity as SupplyAgreementLink;

            // Timeframe ends after it starts
            if (spl.ValidTo <= spl.ValidFrom)
            {
                return false;
            }           
            return true;
        }
        /// <summary>
        /// Bounds are inclusive: with an agreement valid from day 10 to day 20, a link from day 10
        /// to day 20 passes, while one starting on day 9 fails the first test.
        /// </summary>
        private static bool CheckSupplyAgreemenSupplyAgreementLinkTimeFrameValidity(object entity)
        {
            SupplyAgreementLink spl = entity as SupplyAgreementLink;

            // Supply aggreement validity is more than SupplyAgreementLink validity
            if (spl.ValidFrom < spl.supplyAgreement.ValidFrom)
            {
                return false;
            }
            if (spl.ValidTo > spl.supplyAgreement.ValidTo)
            {
                return false;
            }           
            return true;
        }

        #endregion  //Rule Checks

        #region Event handling

        /// <summary>
        /// Replaces the link's name with the agreement's new name, so renaming the agreement
        /// renames the link.
        /// </summary>
        private void OnSupplyAggreementNameChanged(object sender, Siemens.Automation.PMC.Base.Datatypes.Events.NameChangedEventArgs args)
        {
            this.Name = args.NewName;
        }

        /// <summary>
        /// Any agreement property change reruns the rules, so narrowing the agreement's window can
        /// flag the link without the link itself changing.
        /// </summary>
        private void OnSupplyAgreementPropertyChanged(object sender, Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs args)
        {
            CheckRules();
        }
        #endregion  //Event handling


        #region IObjectWithTimeRange Members

        public Datatypes.Common.TimeRange TimeRange
        {
            get
            {
                // Both bounds are converted to UTC here, while the fields themselves keep local
                // times.
                return new Datatypes.Common.TimeRange(Util.DateTimeHelpers.ConvertToUTC(validFrom), Util.DateTimeHelpers.ConvertToUTC(validTo));
            }
            set
            {
                 // Goes through the property setters, so each bound is converted to local time and
                 // fires its own change event, start first.
                 ValidFrom = value.Start;
                 ValidTo = value.End;
            }
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Null also fails this test and throws, rather than sorting first.
            if (!(obj is SupplyAgreementLink))
                throw new ArgumentException("Object is of wrong type.");

            SupplyAgreementLink myTimeRangeDType = (SupplyAgreementLink)obj;
            // Order is whatever TimeRange.CompareTo gives for the two UTC ranges.
            return this.TimeRange.CompareTo(myTimeRangeDType.TimeRange);
        }
        #endregion
    }
}
