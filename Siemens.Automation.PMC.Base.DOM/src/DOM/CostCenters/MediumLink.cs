using System;
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DomRepository;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    /// <summary>
    /// A MediumLink links a Costcenter to a Medium
    /// </summary>
    [Serializable]
    public class MediumLink : ConfigurableElement, ISupplyAgreementLinksOwner
    {
        /// <summary>
        /// The parent costcenter of this link
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None),
        MakesTheObjectDirty,
        ShouldFireProperyChanged]
        private Costcenter parent = null;
        /// <summary>
        /// rules that are relevant for the type
        /// </summary>
        [NonSerialized, CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList = new RulesList();
        /// <summary>
        /// name as it should be seen FOR A USER
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName;

        /// <summary>
        /// Static constructor
        /// </summary>
        static MediumLink()
        {
            // The rules list is filled once per type here, so every instance shares the same three
            // rules.
            typeName = new ResourceText("MediumLinkTypeName");

            CreateRules();
        }

        /// <summary>
        /// list of CCFormulers
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None),
        MakesTheObjectDirty,
        ShouldFireProperyChanged]
        private List<CostCenterFormulaMeasuringPoint> ccFormulaMeasuringPoints = new List<CostCenterFormulaMeasuringPoint>();

        /// <summary>
        /// list of measuring points
        /// </summary>
        [MakesTheObjectDirty,
        ShouldFireProperyChanged,
        CloneBehaviour(CloneBehaviourEnum.None)]
        private List<MeasuringPointBaseLink> measuringPointBaseLinks = new List<MeasuringPointBaseLink>();


        /// <summary>
        /// list of supplyAgreements-links
        /// </summary>
        [MakesTheObjectDirty,
        ShouldFireProperyChanged,
        CloneBehaviour(CloneBehaviourEnum.None)]
        private List<SupplyAgreementLink> supplyAgreementLinks = new List<SupplyAgreementLink>();

        /// <summary>
        /// the medium to link to
        /// </summary>
        [MakesTheObjectDirty,
        ShouldFireProperyChanged,
        CloneBehaviour(CloneBehaviourEnum.Shallow)]
        private Medium medium = ProjectBase.NullMedium;

        /// <summary>
        /// The base constructor reads medium.Name before the null check below runs, so a null
        /// medium fails there with a NullReferenceException rather than the ArgumentNullException.
        /// </summary>
        public MediumLink(Medium medium)
            : base(medium.Name, medium.Description)
        {
            if (medium == null) throw new ArgumentNullException("medium");

            // Subscribing to NameChanged keeps this link's name equal to the medium's name; the
            // registration as a user is undone in OnRemovedFromProjectBase.
            this.medium = medium;
            this.medium.NameChanged += new EventHandler<NameChangedEventArgs>(this.OnMediumNameChanged);
            this.medium.AddUsedByElement(this);
        }

        /// <summary>
        /// copy Constructor
        /// </summary>
        /// <param name="from">copy from here</param>
        public MediumLink(MediumLink from)
            : base(from)
        {
            // The copy shares the same medium instance and registers itself as a user, but it does
            // not subscribe to NameChanged and copies none of the child lists.
            this.medium = from.medium;
            if (this.medium != null)
                this.medium.AddUsedByElement(this);
        }

        /// <summary>
        /// see base
        /// </summary>
        /// <returns>new MediumLink</returns>
        override public ConfigurableElement PMCClone()
        {
            return new MediumLink(this);
        }

        /// <summary>
        /// see base
        /// </summary>
        /// <param name="updateFrom"></param>
        override public void UpdateFrom(ConfigurableElement updateFrom)
        {
            // Updating in place is not offered; callers must replace the link instead.
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        /// <summary>
        /// see base
        /// </summary>
        override public ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        /// <summary>
        /// The medium
        /// </summary>
        public Medium Medium
        {
            get { return medium; }
        }

        /// <summary>
        /// sets or gets the parent costcenter
        /// </summary>
        public Costcenter Parent
        {
            set
            {
                object oldParent = this.parent;
                // Modified is set and the event fired even when the same parent is assigned again.
                this.parent = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Parent.ToString(), oldParent, value);
            }
            get
            {
                return parent;
            }
        }

        /// <seealso cref="ISupplyAgreementLinksOwner.Parent"/>
        ISupplyAgreementLinksOwner ISupplyAgreementLinksOwner.Parent
        {
            get
            {
                return parent;
            }
        }

        /// <summary>
        /// the list of supplyAgreements-links
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<SupplyAgreementLink> SupplyAgreementLinks
        {
            get
            {
                return supplyAgreementLinks.AsReadOnly();
            }
        }

        /// <summary>
        /// add a SupplyAgreement-link to the list of understood links
        /// </summary>
        /// <param name="link">SupplyAgreement-link to set</param>
        public void AddSupplyAgreementLink(SupplyAgreementLink link)
        {
            if (link == null) throw new ArgumentNullException("link");
            // A link may appear only once; adding a duplicate throws rather than being ignored.
            if (supplyAgreementLinks.Contains(link)) throw new ArgumentException("Link already exists in the list");

            supplyAgreementLinks.Add(link);
            // The list owns the back reference: adding sets the link's parent, removing clears it.
            link.Parent = this;
            Modified = true;
            FirePropertyChangeEvent("supplyAgreementLinks", null, null);
        }

        /// <summary>
        /// A supplyAgreement-link has changed in the list of understood links
        /// </summary>
        /// <param name="link">SupplyAgreement-link to set</param>
        public void SupplyAgreementLinkChanged(SupplyAgreementLink link)
        {
            if (link == null) throw new ArgumentNullException("link");
            if (!supplyAgreementLinks.Contains(link)) throw new ArgumentException("Link is not in the list");
            // Only the rules are rechecked; the link list itself is unchanged, so no list event is
            // fired.
            CheckRules();
        }

        /// <summary>
        /// remove a SupplyAgreement-link from the list of understood links
        /// </summary>
        /// <param name="link">SupplyAgreement-link to set</param>
        public void RemoveSupplyAgreementLink(SupplyAgreementLink link)
        {
            if (link == null) throw new ArgumentNullException("link");
            if (!supplyAgreementLinks.Contains(link)) throw new ArgumentException("Link does not exist in the list");

            supplyAgreementLinks.Remove(link);
            link.Parent = null;
            Modified = true;
            FirePropertyChangeEvent("supplyAgreementLinks", null, null);
        }

        /// <seealso cref="IFullPresentable.ImageIndex"/>
        public override int ImageIndex
        {
            get
            {
                // The image key combines the runtime type name and the medium type name, so each
                // medium type can show its own icon.
                return ProjectFactory.GetImageIndexOfType(GetType().ToString() + ":" + Enum.GetName(typeof(MediumTypeEnum), medium.Type));
            }
        }

        /// <summary>
        /// Gets the read only list of cCFormulars.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<CostCenterFormulaMeasuringPoint> CCFormulaMeasuringPoints
        {
            get
            {
                return ccFormulaMeasuringPoints.AsReadOnly();
            }
        }



        /// <summary>
        /// Adds a cCFormular to the list
        /// </summary>
        /// <param name="fmp">cCFormular to add</param>
        public void AddFormulaMeasuringPoint(CostCenterFormulaMeasuringPoint fmp)
        {
            if (fmp == null) throw new ArgumentNullException("fmp");
            if (ccFormulaMeasuringPoints.Contains(fmp)) throw new ArgumentException("FormulaMeasuringPoint already exists in the list");

            ccFormulaMeasuringPoints.Add(fmp);
            fmp.Parent = this;
            // The formula point itself is watched so a unit change re-runs the rules; removal must
            // detach the same handler.
            fmp.PropertyChanged += new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(OnMeasuringPointBasePropertyChanged);
            Modified = true;
            // send a non-specific property changed event as the read only list is cached
            FirePropertyChangeEvent("ccFormulaMeasuringPoints", null, null);
        }

        /// <summary>
        /// Removes a cCFormular from the list
        /// </summary>
        /// <param name="fmp">cCFormular to remove</param>
        public void RemoveFormulaMeasuringPoint(CostCenterFormulaMeasuringPoint fmp)
        {
            if (fmp == null) throw new ArgumentNullException("fmp");
            if (!ccFormulaMeasuringPoints.Contains(fmp)) throw new ArgumentException("FormulaMeasuringPoint does not exist in the list");

            ccFormulaMeasuringPoints.Remove(fmp);
            fmp.Parent = null;
            fmp.PropertyChanged -= new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(OnMeasuringPointBasePropertyChanged);
            Modified = true;
            // send a non-specific property changed event as the read only list is cached
            FirePropertyChangeEvent("ccFormulaMeasuringPoints", null, null);
        }


        /// <summary>
        /// Gets the read only list of MeasuringPointBases.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<MeasuringPointBaseLink> MeasuringPointBaseLinks
        {
            get
            {
                return measuringPointBaseLinks.AsReadOnly();
            }
        }



        /// <summary>
        /// Adds a MeasuringPointBase to the list
        /// </summary>
        /// <param name="link">MeasuringPointBase link to add</param>
        public void AddMeasuringPointLink(MeasuringPointBaseLink link)
        {
            if (link == null) throw new ArgumentNullException("link");
            if (measuringPointBaseLinks.Contains(link)) throw new ArgumentException("Link already exists in the list");

            measuringPointBaseLinks.Add(link);
            link.Parent = this;
            // The handler is attached to the measuring point behind the link, not to the link, so
            // a unit change there triggers CheckRules.
            link.MeasuringPointBase.PropertyChanged += new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(OnMeasuringPointBasePropertyChanged);
            Modified = true;
            // send a non-specific property changed event as the read only list is cached
            FirePropertyChangeEvent("measuringPointBaseLinks", null, null);
        }

        /// <summary>
        /// Removes a MeasuringPointBase from the list
        /// </summary>
        /// <param name="link">MeasuringPointBase link to remove</param>
        public void RemoveMeasuringPointLink(MeasuringPointBaseLink link)
        {
            if (link == null) throw new ArgumentNullException("link");
            if (!measuringPointBaseLinks.Contains(link)) throw new ArgumentException("Link does not exist in the list");

            measuringPointBaseLinks.Remove(link);
            link.Parent = null;
            // Detaching works because delegates to the same instance method compare equal.
            link.MeasuringPointBase.PropertyChanged -= new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(OnMeasuringPointBasePropertyChanged);
            Modified = true;
            // send a non-specific property changed event as the read only list is cached
            FirePropertyChangeEvent("measuringPointBaseLinks", null, null);
        }

        /// <summary>
        /// See <see cref="ConfigurableElement.PMCEquals"/>
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        override public bool PMCEquals(ConfigurableElement obj)
        {
            MediumLink m = obj as MediumLink;
            if (m == null) return false;

            if (ReferenceEquals(this, m)) return true;


            /*Medium*/
            if (!ReferenceEquals(medium, m.medium)) return false;

            return base.PMCEquals(obj);
        }


        /// <summary>
        /// Gets the Unit of the first Time-Value Strip
        /// </summary>
        /// <returns>Unit of capacity of a Time-Value Strip</returns>
        public Unit GetBaseUnitOfContainedMPs()
        {
            Unit u = null;
            // Measuring points take precedence over formula points; supply agreements are never
            // consulted here.
            if (MeasuringPointBaseLinks.Count > 0)
            {
                u = MeasuringPointBaseLinks[0].MeasuringPointBase.Unit;
            }
            else if ((CCFormulaMeasuringPoints.Count > 0))
            {
                u = CCFormulaMeasuringPoints[0].Unit;
            }
            if (u != null) { return u; }
            // With no children, or when the first child has no unit, the null medium's capacity
            // unit is returned instead of null.
            return NullMedium.NullCapacityBaseUnit;
        }

        /// <summary>
        /// gets the count of all assigned children
        /// </summary>
        /// <returns>count of all assigned children</returns>
        public int GetAssignedChildrenCount()
        {
            // Sums the three child lists; zero means the link has no assigned children.
            return MeasuringPointBaseLinks.Count + CCFormulaMeasuringPoints.Count + SupplyAgreementLinks.Count;
        }


        #region event handling

        /// <summary>
        /// The name of the medium has changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">EventArgs</param>
        private void OnMediumNameChanged(object sender, NameChangedEventArgs args)
        {
            Name = args.NewName;
        }

        /// <summary>
        /// A property of MeasuringPointBase has changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">EventArgs</param>
        private void OnMeasuringPointBasePropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            CheckRules();
        }


        #endregion

        /// <summary>
        /// see base
        /// </summary>
        /// <param name="project">project to remove from</param>
        override internal void OnRemovedFromProjectBase(ProjectBase project)
        {
            // The teardown mirrors OnAddedInProjectBase exactly so adding and removing again
            // leaves no duplicate handlers.
            base.OnRemovedFromProjectBase(project);
            medium.RemoveUsedByElement(this);
            medium.NameChanged -= new EventHandler<NameChangedEventArgs>(this.OnMediumNameChanged);
            foreach (MeasuringPointBaseLink link in MeasuringPointBaseLinks)
            {
                link.MeasuringPointBase.PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(OnMeasuringPointBasePropertyChanged);
            }
            foreach (CostCenterFormulaMeasuringPoint ccfmp in CCFormulaMeasuringPoints)
            {
                ccfmp.PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(OnMeasuringPointBasePropertyChanged);
            }
        }

        /// <summary>
        /// see base
        /// </summary>
        /// <param name="project">projet to add</param>
        override internal void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);
            medium.AddUsedByElement(this);
            medium.NameChanged += new EventHandler<NameChangedEventArgs>(this.OnMediumNameChanged);
            foreach (MeasuringPointBaseLink link in MeasuringPointBaseLinks)
            {
                link.MeasuringPointBase.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMeasuringPointBasePropertyChanged);
            }
            foreach (CostCenterFormulaMeasuringPoint ccfmp in CCFormulaMeasuringPoints)
            {
                ccfmp.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMeasuringPointBasePropertyChanged);
            }
        }

        /// <summary>
        /// see base
        /// </summary>
        /// <param name="prj"></param>
        override public void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);
            // On load only the event handlers are restored; the used-by registration is not
            // repeated here.
            medium.NameChanged += new EventHandler<NameChangedEventArgs>(this.OnMediumNameChanged);
            foreach (MeasuringPointBaseLink link in MeasuringPointBaseLinks)
            {
                link.MeasuringPointBase.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMeasuringPointBasePropertyChanged);
            }
            foreach (CostCenterFormulaMeasuringPoint ccfmp in CCFormulaMeasuringPoints)
            {
                ccfmp.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnMeasuringPointBasePropertyChanged);
            }
        }


        #region rule handling

        /// <summary>
        /// Creates and adds rules to the type's rule list
        /// </summary>
        static private void CreateRules()
        {
            // The first argument is the rule's identifier and the second its resource text key.
            typeRulesList.Add(new DelegateRule("MP", "MediumLinkRuleAllContainedMPMustHaveTheSameBaseUnit", new DelegateValidate(MediumLink.CheckAllMPMustHaveTheSameBaseUnit)));
            typeRulesList.Add(new DelegateRule("SupplyAgreementsMustNotOverlap", "SupplyAgreementsMustNotOverlap", new DelegateValidate(MediumLink.CheckSupplyAgreementsMustNotOverlap)));
            typeRulesList.Add(new DelegateRule("MeasuringPointLinkMustNotOverlap", "MeasuringPointLinkMustNotOverlap", new DelegateValidate(MediumLink.CheckMPLinkMustNotOverlap)));
        }
        /// <summary>
        /// see base
        /// </summary>
        /// <param name="rulesToCheck"></param>
        override protected void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        /// <summary>
        /// Checks if all Childrens of a MediumLink has the same Unit.BaseUnit
        /// e.g. directly by it's own measuringpointlinks. supplyagreementlinks and costcenterformulameasuringpoints
        /// supply catalogs and indirect child- medium links are no MediumLink- CHILDREN
        /// </summary>
        /// <returns></returns>
        static private bool CheckAllMPMustHaveTheSameBaseUnit(object entity)
        {
            MediumLink me = entity as MediumLink;
            Unit u = null;


            // Each group fixes the reference unit from its first element only if no earlier group
            // has, so all three lists are compared against one unit. Work units are reduced to
            // their capacity unit, e.g. an energy unit compared as its power unit.
            if (me.measuringPointBaseLinks.Count > 0)
            {
                IEnumerator<MeasuringPointBaseLink> mpblCollection = me.measuringPointBaseLinks.GetEnumerator();
                mpblCollection.MoveNext();
                u = mpblCollection.Current.MeasuringPointBase.Unit.BaseUnitSafe;
                WorkUnit workUnit = u as WorkUnit;
                // The first element and later elements both take the BaseUnitSafe of
                // CapacityUnitProp; matching relies on reference equality between them.
                if (workUnit != null) u = workUnit.CapacityUnitProp.BaseUnitSafe;
                while (mpblCollection.MoveNext())
                {
                    Unit chosenUnit = mpblCollection.Current.MeasuringPointBase.Unit.BaseUnitSafe;
                    if (chosenUnit.GetType() == typeof(WorkUnit)) chosenUnit = ((WorkUnit)chosenUnit).CapacityUnitProp.BaseUnitSafe;
                    if (!ReferenceEquals(u, chosenUnit)) return false;
                }
            }
            if (me.supplyAgreementLinks.Count > 0)
            {
                IEnumerator<SupplyAgreementLink> saCollection = me.supplyAgreementLinks.GetEnumerator();
                if (u == null)
                {
                    saCollection.MoveNext();
                    u = saCollection.Current.SupplierAgreement.Unit.BaseUnitSafe;
                    WorkUnit workUnit = u as WorkUnit;
                    if (workUnit != null) u = workUnit.CapacityUnitProp.BaseUnitSafe;
                }
                while (saCollection.MoveNext())
                {
                    Unit chosenUnit = saCollection.Current.SupplierAgreement.Unit.BaseUnitSafe;
                    if (chosenUnit.GetType() == typeof(WorkUnit)) chosenUnit = ((WorkUnit)chosenUnit).CapacityUnitProp.BaseUnitSafe;
                    if (!ReferenceEquals(u, chosenUnit)) return false;
                }
            }
            if (me.ccFormulaMeasuringPoints.Count > 0)
            {
                IEnumerator<CostCenterFormulaMeasuringPoint> ccfmpCollection = me.ccFormulaMeasuringPoints.GetEnumerator();
                if (u == null)
                {
                    ccfmpCollection.MoveNext();
                    u = ccfmpCollection.Current.Unit.BaseUnitSafe;
                    WorkUnit workUnit = u as WorkUnit;
                    if (workUnit != null) u = workUnit.CapacityUnitProp.BaseUnitSafe;
                }
                while (ccfmpCollection.MoveNext())
                {
                    Unit chosenUnit = ccfmpCollection.Current.Unit.BaseUnitSafe;
                    if (chosenUnit.GetType() == typeof(WorkUnit)) chosenUnit = ((WorkUnit)chosenUnit).CapacityUnitProp.BaseUnitSafe;
                    if (!ReferenceEquals(u, chosenUnit)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Two links overlapping in time are rejected only when they refer to the same measuring
        /// point; different points may overlap.
        /// </summary>
        static private bool CheckMPLinkMustNotOverlap(object entity)
        {
            MediumLink me = entity as MediumLink;

            List<MeasuringPointBaseLink> mpblCollection = new List<MeasuringPointBaseLink>(me.measuringPointBaseLinks);
            // Sort reorders a copy, so MeasuringPointBaseLinks keeps its stored order.
            mpblCollection.Sort();

            for (int i = 0; i < mpblCollection.Count; ++i)
            {
                for (int j = i + 1; j < mpblCollection.Count; ++j)
                {
                    bool overlap = mpblCollection[i].TimeRange.Overlaps(mpblCollection[j].TimeRange);
                    if (overlap && ReferenceEquals(mpblCollection[i].MeasuringPointBase, mpblCollection[j].MeasuringPointBase))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Agreements overlapping in time conflict only if they share both the medium instance and
        /// the base unit instance.
        /// </summary>
        static private bool CheckSupplyAgreementsMustNotOverlap(object entity)
        {
            MediumLink me = entity as MediumLink;

            List<SupplyAgreementLink> saCollection = new List<SupplyAgreementLink>(me.supplyAgreementLinks);
            // Like the check above, this sorts a copy of the stored list.
            saCollection.Sort();

            for (int i = 0; i < saCollection.Count; ++i)
            {
                for (int j = i + 1; j < saCollection.Count; ++j)
                {
                    bool overlap = saCollection[i].TimeRange.Overlaps(saCollection[j].TimeRange);
                    if (overlap && ReferenceEquals(saCollection[i].Medium, saCollection[j].Medium) && ReferenceEquals(saCollection[i].Unit.BaseUnitSafe, saCollection[j].Unit.BaseUnitSafe))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion
    }
}
