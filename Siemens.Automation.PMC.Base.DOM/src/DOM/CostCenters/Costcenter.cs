/*
 * Models a cost center: a node in a tree of cost centers that holds a validity period, fixed
 * costs, and lists of supply agreement and medium links. The field attributes control how each
 * field is cloned, whether changing it marks the object dirty, and whether it raises change
 * events. Each setter and each add or remove method sets Modified and calls
 * FirePropertyChangeEvent, and the add and remove methods also set the back-reference on the
 * linked object. Validation rules are built once in the static constructor and are appended to the
 * inherited rules through AddTypeRules.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.ObjectModel;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DomRepository;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Math;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters {
	[Serializable]
    public class Costcenter : ConfigurableElement, IObjectWithValidity, IObjectWithTimeRange, ISupplyAgreementLinksOwner
    {


        [CloneBehaviour(CloneBehaviourEnum.None)]
        static private ResourceText typeName = new ResourceText("CostcenterTypeName");

        #region Data

        [ShouldFireProperyChanged, CloneBehaviour(CloneBehaviourEnum.None), MakesTheObjectDirty]
        private Costcenter parent;
        [ MakesTheObjectDirty, ShouldFireProperyChanged, CloneBehaviour(CloneBehaviourEnum.None)]
        private List<Costcenter> children = new List<Costcenter>();
        /// <summary>
        /// The default range runs from the start of 2000 to the start of 2100, local time, so a new
        /// cost center already passes the rule that ValidTo must be later than ValidFrom.
        /// </summary>
        [ShouldFireProperyChanged, MakesTheObjectDirty, CloneBehaviour(CloneBehaviourEnum.Deep)]
        private DateTime validFrom = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local);
        [CloneBehaviour(CloneBehaviourEnum.Deep), ShouldFireProperyChanged, MakesTheObjectDirty]
        private DateTime validTo = new DateTime(2100, 1, 1, 0, 0, 0, DateTimeKind.Local);
        [MakesTheObjectDirty, ShouldFireProperyChanged, CloneBehaviour(CloneBehaviourEnum.Deep)]
        private double fixedCosts;
        [MakesTheObjectDirty, ShouldFireProperyChanged, CloneBehaviour(CloneBehaviourEnum.Deep)]
        private FixedCostsTimeFrameEnum fixedCostsTimeFrame;
        [MakesTheObjectDirty, ShouldFireProperyChanged, CloneBehaviour(CloneBehaviourEnum.None)]
        private List<SupplyAgreementLink> supplyAgreementLinks = new List<SupplyAgreementLink>();
        [CloneBehaviour(CloneBehaviourEnum.None), MakesTheObjectDirty, ShouldFireProperyChanged]
        private List<MediumLink> mediumLinks = new List<MediumLink>();

        /// <summary>
        /// Rules are shared by all instances and are rebuilt by the static constructor rather than
        /// serialized.
        /// </summary>
        [NonSerialized, CloneBehaviour(CloneBehaviourEnum.None)]
        static private RulesList typeRulesList = new RulesList();
        #endregion

        #region enums

        /// <summary>
        /// The explicit values make oneYear (0) the default for an uninitialised
        /// fixedCostsTimeFrame field.
        /// </summary>
        public enum FixedCostsTimeFrameEnum
        {
            oneYear = 0,
            ccValidity = 1
        }

        #endregion

        #region constructor and cloner

        static Costcenter()
        {
            CreateRules();
        }

        public Costcenter(string name, string description)
            : base(name, description)
        {

        }

        /// <summary>
        /// Copies only the validity range and the fixed cost settings. Parent, children and both
        /// link lists start out null or empty, in line with their CloneBehaviour None marking.
        /// </summary>
        public Costcenter(Costcenter from) :
            base(from)
        {
            this.validFrom = from.validFrom;
            this.validTo = from.validTo;
            this.fixedCosts = from.fixedCosts;
            this.fixedCostsTimeFrame = from.fixedCostsTimeFrame;
        }


        public override ConfigurableElement PMCClone()
        {
            return new Costcenter(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        #endregion

        #region Properties
        public override ResourceText TypeName
        {
            get { return typeName; }
        }


        /// <summary>
        /// Setting Parent changes only this back-reference. AddCostcenterChild and
        /// RemoveCostcenterChild update the parent's children list and also call this setter.
        /// </summary>
        public Costcenter Parent
        {
            get { return parent; }

            set
            {
                // The event fires even when the new value equals the old one.
                Costcenter oldParent = this.parent;
                this.parent = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Parent.ToString(), oldParent, value);
            }
        }

        /// <summary>
        /// Exposes the same parent through the link-owner interface that SupplyAgreementLink works
        /// with.
        /// </summary>
        ISupplyAgreementLinksOwner ISupplyAgreementLinksOwner.Parent
        {
            get { return this.parent; }
        }

        /// <summary>
        /// Returns a read-only view of the live list, so later additions and removals show through
        /// it.
        /// </summary>
        public ReadOnlyCollection<Costcenter> Children
        {
            get { return this.children.AsReadOnly(); }
        }

        public ReadOnlyCollection<SupplyAgreementLink> SupplyAgreementLinks
        {
            get { return this.supplyAgreementLinks.AsReadOnly(); }
        }

        public ReadOnlyCollection<MediumLink> MediumLinks
        {
            get { return this.mediumLinks.AsReadOnly(); }
        }


        public double FixedCosts
        {
            get { return this.fixedCosts; }

            set
            {
                double oldFixedCosts = this.fixedCosts;
                this.fixedCosts = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.FixedCosts.ToString(), oldFixedCosts, value);
                // The previous total is not stored, so the current total is sent as both the old
                // value and the new value, only to signal that TotalFixedCosts changed.
                double totFixedCosts = this.TotalFixedCosts;
                FirePropertyChangeEvent("TotalFixedCosts", totFixedCosts, totFixedCosts);
            }
        }

        /// <summary>
        /// Sums this node's fixed costs with its children's totals, recursing through the whole
        /// subtree. With 100 here and children of 20 and 30, where the 30 child has its own child
        /// of 5, the result is 100 + 20 + (30 + 5) = 155.
        /// </summary>
        public double TotalFixedCosts
        {
            get
            {
                double retValue = this.fixedCosts;
                foreach (Costcenter cc in this.children)
                {
                    retValue += cc.TotalFixedCosts;
                }
                return retValue;
            }
        }

        public FixedCostsTimeFrameEnum FixedCostsTimeFrame
        {
            get { return this.fixedCostsTimeFrame; }
            set
            {
                FixedCostsTimeFrameEnum oldValue = this.fixedCostsTimeFrame;
                this.fixedCostsTimeFrame = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.FixedCostsTimeFrame.ToString(), oldValue, value);
            }
        }
        #endregion

        #region Rules

        /// <summary>
        /// Registers the two type-level rules that AddTypeRules later appends after the inherited
        /// rules.
        /// </summary>
        private static void CreateRules()
        {
            typeRulesList.Add(new DelegateRule("ObjectWithValidityTimeFrame", "ObjectWithValidityRuleTimeFrameInvalid", CheckObjectValidity));
            typeRulesList.Add(new DelegateRule("SupplyAgreementsMustNotOverlap2", "SupplyAgreementsMustNotOverlap", CheckSupplyAgreementsMustNotOverlap2));
        }

        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        /// <summary>
        /// Fails when any two supply agreement links overlap in time and share both medium and base
        /// unit. For example, gas in cubic metres from January to June and from March to December
        /// fails, but the same dates with different media pass.
        /// </summary>
        static private bool CheckSupplyAgreementsMustNotOverlap2(object entity)
        {
            Costcenter cc = entity as Costcenter;
            List<SupplyAgreementLink> saLinks = cc.supplyAgreementLinks;
            // This sorts the stored list in place, so the order exposed by SupplyAgreementLinks
            // can change after a rule check. Every pair is compared, so the result does not depend
            // on that order.
            saLinks.Sort();

            for (int i = 0; i < saLinks.Count; i++)
            {
                for (int j = i + 1; j < saLinks.Count; j++)
                {
                    bool saOverlap = saLinks[i].TimeRange.Overlaps(saLinks[j].TimeRange);
                    // Medium is compared with ==, and units are compared through BaseUnitSafe, so
                    // links in different units with the same base unit count as the same unit.
                    if (saOverlap && saLinks[i].Medium == saLinks[j].Medium &&
                        saLinks[i].Unit.BaseUnitSafe == saLinks[j].Unit.BaseUnitSafe)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        static private bool CheckSupplyAgreementsMustNotOverlap(object entity)
        {
            Costcenter cc = entity as Costcenter;

            SortedDictionary<long, SupplyAgreementLink> dict = new SortedDictionary<long, SupplyAgreementLink>();
            try
            {
                foreach (SupplyAgreementLink link in cc.supplyAgreementLinks)
                {
                    dict.Add(link.ValidFrom.Ticks, link);
                }
                long prevStart = 0;
                long prevEnd = 0;
                long start = 0;
                long end = 0;
                foreach (KeyValuePair<long, SupplyAgreementLink> pair in dict)
                {
                    DateTime from = pair.Value.ValidFrom;
                    start = from.Ticks;
                    end = pair.Value.ValidTo.Ticks;
                    if (prevStart > 0 && prevEnd > 0)
                    {
                        if (prevEnd > start)
                        {
                            return false;
                        }
                    }
                    prevStart = start;
                    prevEnd = end;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// The comparison is strict, so a range whose start equals its end fails the rule.
        /// </summary>
        static private bool CheckObjectValidity(object entity)
        {
            IObjectWithValidity ov = entity as IObjectWithValidity;
            if (ov.ValidTo > ov.ValidFrom)
                return true;
            else
                return false;
        }
        #endregion

        #region methods


        /// <summary>
        /// A duplicate is found through List.Contains, which uses the link's equality, and raises
        /// ArgumentException before the list changes.
        /// </summary>
        public void AddSupplyAgreementLink(SupplyAgreementLink link)
        {
            if (link == null)
            {
                throw new ArgumentNullException("link");
            }
            if (this.supplyAgreementLinks.Contains(link))
            {
                throw new ArgumentException("Link already exists in the list");
            }
            this.supplyAgreementLinks.Add(link);
            // The back-reference is set after the link is added, so the link and the list agree
            // once the call returns.
            link.Parent = this;
            Modified = true;
            FirePropertyChangeEvent("supplyAgreementLinks", null, null);
        }

        /// <summary>
        /// Rejects links this cost center does not own, then re-runs the rule checks so that an
        /// edit to a link can be caught by the overlap rule.
        /// </summary>
        public void SupplyAgreementLinkChanged(SupplyAgreementLink link)
        {
            if (link == null)
            {
                throw new ArgumentNullException("link");
            }
            if (!this.supplyAgreementLinks.Contains(link))
            {
                throw new ArgumentException("Link is not in the list");
            }
            CheckRules();
        }

        public void RemoveSupplyAgreementLink(SupplyAgreementLink link)
        {
            if (link == null)
            {
                throw new ArgumentNullException("link");
            }
            if (!this.supplyAgreementLinks.Contains(link))
            {
                throw new ArgumentException("Link does not exist in the list");
            }
            this.supplyAgreementLinks.Remove(link);
            // Clears the back-reference so the removed link no longer points at this cost center.
            link.Parent = null;
            Modified = true;
            FirePropertyChangeEvent("supplyAgreementLinks", null, null);
        }

        public void AddMediumLink(MediumLink link)
        {
            if (link == null)
            {
                throw new ArgumentNullException("link");
            }
            if (this.mediumLinks.Contains(link))
            {
                throw new ArgumentException("Link already exists in the list");
            }
            this.mediumLinks.Add(link);
            link.Parent = this;

            Modified = true;
            FirePropertyChangeEvent("mediumLinks", null, null);
        }

        public void RemoveMediumLink(MediumLink link)
        {
            if (link == null)
            {
                throw new ArgumentNullException("link");
            }
            if (!this.mediumLinks.Contains(link))
            {
                throw new ArgumentException("Link does not exist in the list");
            }
            this.mediumLinks.Remove(link);
            link.Parent = null;
            Modified = true;
            FirePropertyChangeEvent("mediumLinks", null, null);
        }

        /// <summary>
        /// Only this cost center's children list and the child's back-reference change. Setting
        /// child.Parent also marks the child as modified and raises a Parent event on the child.
        /// </summary>
        public void AddCostcenterChild(Costcenter child)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }
            if (this.children.Contains(child))
            {
                throw new ArgumentException("Child already exists in the list");
            }
            this.children.Add(child);
            child.Parent = this;
            Modified = true;
            FirePropertyChangeEvent("children", null, null);
        }

        public void RemoveCostcenterChild(Costcenter child)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }
            if (!this.children.Contains(child))
            {
                throw new ArgumentException("Child does not exist in the list");
            }
            this.children.Remove(child);
            child.Parent = null;
            Modified = true;
            FirePropertyChangeEvent("children", null, null);
        }


        /// <summary>
        /// Compares only the validity range and the fixed cost fields before deferring to the base
        /// comparison. Parent, children and links are not compared, which mirrors what the copy
        /// constructor carries over.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            Costcenter cc = obj as Costcenter;
            if (cc == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, cc))
            {
                return true;
            }
            if (this.validFrom != cc.validFrom)
            {
                return false;
            }
            if (this.validTo != cc.validTo)
            {
                return false;
            }
            if (this.fixedCosts != cc.fixedCosts)
            {
                return false;
            }
            if (this.fixedCostsTimeFrame != cc.fixedCostsTimeFrame)
            {
                return false;
            }
            return base.PMCEquals(obj);
        }
        #endregion

        #region IDisplayText Members

        public string DisplayText
        {
            get { return Name; }
        }

        #endregion

        #region IObjectWithValidity Members

        public DateTime ValidFrom
        {
            get
            {
                return this.validFrom;
            }
            set
            {
                DateTime oldValidFrom = this.validFrom;
                // The value is stored after it passes through DateTimeHelpers.UnspecifiedToLocal,
                // but the event reports the value exactly as it was passed in. The setter does not
                // check the order of the range; that is left to the validity rule.
                this.validFrom = DateTimeHelpers.UnspecifiedToLocal(value);
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ValidFrom.ToString(), oldValidFrom, value);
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
                DateTime oldValidTo = this.validTo;
                this.validTo = DateTimeHelpers.UnspecifiedToLocal(value);
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ValidTo.ToString(), oldValidTo, value);
            }
        }
        #endregion

        #region IObjectWithTimeRange Members

        public TimeRange TimeRange
        {
            get
            {
                // A new TimeRange is built on every read from both dates converted to UTC, so
                // changing the returned object does not change this cost center.
                return new TimeRange(DateTimeHelpers.ConvertToUTC(this.validFrom), DateTimeHelpers.ConvertToUTC(this.validTo));
            }
            set
            {
                // Going through the public setters means each bound marks the object modified and
                // raises its own event, ValidFrom first and then ValidTo.
                this.ValidFrom = value.Start;
                this.ValidTo = value.End;
            }
        }
        #endregion
    }
}
