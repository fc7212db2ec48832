/*
 * Models a measuring point whose value is computed by a formula over other measuring points rather
 * than read from a device. The point owns an EntityFormula and adds it to or removes it from the
 * project along with itself. It subscribes OnEntityFormulaPropertyChanged to the formula, to each
 * point the formula uses and to each used point's medium, and any event there only marks this
 * point modified. Setting FormulaString rebuilds those subscriptions and, while the point still
 * has a NullMedium, takes over the used points' medium and unit, restoring the old formula if
 * either assignment throws. Three static validation rules are added to the base type's rules, and
 * the limit-set messages are exposed as dictionaries keyed by consumer ID, message ID or limit
 * type.
 */
namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints {
    using log4net;
    using log4net.Config;
    using log4net.Core;
    using log4net.Repository;
    using Siemens.Automation.PMC.Base.DOM.Common.Entities;
    using Siemens.Automation.PMC.Base.DOM.Framework;
    using Siemens.Automation.PMC.Base.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Runtime.Versioning;
    using System.Text;

    [Serializable]
    public class VirtualMeasuringPoint : MeasuringPointWithMeasurement, IMPWithSubstituteValue, IElementWithFormula, IMeasuringPointConfig, IProjectElement, IMessageConfigProvider {
        private static readonly ILog logger;
        /// <summary>
        /// Holds the formula and the points it uses; the copy constructor gives each copy its own
        /// EntityFormula bound to that copy.
        /// </summary>
        [MakesTheObjectDirty, CloneBehaviour(CloneBehaviourEnum.Deep)]
        private EntityFormula entityFormula;
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName;
        [CloneBehaviour(CloneBehaviourEnum.None), NonSerialized]
        private static RulesList typeRulesList;
        [ShouldFireProperyChanged, CloneBehaviour(CloneBehaviourEnum.Deep), MakesTheObjectDirty]
        private double substituteValueFixed;
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static IDictionary<int, IRawMessageConfig> rawMessages;
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private IDictionary<int, Siemens.Automation.PMC.Base.DOM.Common.Entities.IMessageConfig> configuredMessages;

        /// <summary>
        /// typeRulesList must be created before CreateRules adds to it, so these two steps keep
        /// this order.
        /// </summary>
        static VirtualMeasuringPoint() {
            logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            typeName = new ResourceText("VirtualMeasuringPointTypeName");
            typeRulesList = new RulesList();
            CreateRules();
        }

        /// <summary>
        /// Wires the formula's change event so that editing the formula marks this point modified;
        /// substituteValueFixed stays at its default of 0.
        /// </summary>
        public VirtualMeasuringPoint(string vmpName, string vmpDescription) : base(vmpName, vmpDescription) {
            this.entityFormula = new EntityFormula(this);
            this.entityFormula.PropertyChanged += new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(this.OnEntityFormulaPropertyChanged);
            this.entityFormula.AllowedTypes = DOM.Framework.EntityFormula.AllowedTypesEnum.allowedMp;
        }

        /// <summary>
        /// Chains to the two-argument constructor so the formula exists and is wired before the
        /// substitute value is stored.
        /// </summary>
        public VirtualMeasuringPoint(string vmpName, string vmpDescription, double mpSubstituteValueFixed) : this(vmpName, vmpDescription) {
            this.substituteValueFixed = mpSubstituteValueFixed;
        }

        /// <summary>
        /// Copies the formula against the new owner and subscribes the handler again for this
        /// instance; used points are not subscribed here, only when the copy is added to a project
        /// or loaded.
        /// </summary>
        public VirtualMeasuringPoint(VirtualMeasuringPoint from) : base(from) {
            this.substituteValueFixed = from.substituteValueFixed;
            this.entityFormula = new EntityFormula(from.entityFormula, this);
            this.entityFormula.PropertyChanged += new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(this.OnEntityFormulaPropertyChanged);
        }

        /// <summary>
        /// Clones through the copy constructor, so the clone gets its own formula and substitute
        /// value.
        /// </summary>
        public override ConfigurableElement PMCClone() {
            return new VirtualMeasuringPoint(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom) {
            throw new NotSupportedException();
        }

        public override ResourceText TypeName {
            get {
                return typeName;
            }
        }

        /// <summary>
        /// Deregistering before registering keeps a repeated add from subscribing the handler
        /// twice, since each += adds another delegate to the event.
        /// </summary>
        internal override void OnAddedInProjectBase(ProjectBase project) {
            base.OnAddedInProjectBase(project);
            project.AddEntity(this.entityFormula);
            this.DeRegisterAtMPsOfFormula();
            this.RegisterAtMPsOfFormula();
        }

        /// <summary>
        /// Removes the formula entity and drops the used-point subscriptions so points still in the
        /// project no longer mark this removed point modified.
        /// </summary>
        internal override void OnRemovedFromProjectBase(ProjectBase project) {
            base.OnRemovedFromProjectBase(project);
            project.RemoveEntity(this.entityFormula);
            this.DeRegisterAtMPsOfFormula();
        }

        /// <summary>
        /// Re-creates the formula and used-point subscriptions for the loaded instance; it does not
        /// deregister first, so each further call adds one more subscription per used point.
        /// </summary>
        public override void OnLoad(ProjectBase prj) {
            base.OnLoad(prj);
            this.entityFormula.PropertyChanged += new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(this.OnEntityFormulaPropertyChanged);
            this.RegisterAtMPsOfFormula();
        }

        /// <summary>
        /// Returns true as soon as any of the four limit messages is active, checking upper alarm,
        /// lower alarm, upper warning, then lower warning; false only when all four are inactive.
        /// </summary>
        public bool AreLimitChecksOn() {
            if (this.LimitSet.UpperAlarm.Message.Active) {
                return true;
            }
            if (this.LimitSet.LowerAlarm.Message.Active) {
                return true;
            }
            if (this.LimitSet.UpperWarning.Message.Active) {
                return true;
            }
            if (this.LimitSet.LowerWarning.Message.Active) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a new dictionary on every read, keyed by IDFromConsumer; Dictionary.Add throws
        /// ArgumentException if two of the four messages share that ID.
        /// </summary>
        public override ReadOnlyDictionary<int, Message> Messages {
            get {
                Dictionary<int, Message> messages = new Dictionary<int, Message>();
                messages.Add(this.LimitSet.UpperWarning.Message.IDFromConsumer, this.LimitSet.UpperWarning.Message);
                messages.Add(this.LimitSet.LowerWarning.Message.IDFromConsumer, this.LimitSet.LowerWarning.Message);
                messages.Add(this.LimitSet.UpperAlarm.Message.IDFromConsumer, this.LimitSet.UpperAlarm.Message);
                messages.Add(this.LimitSet.LowerAlarm.Message.IDFromConsumer, this.LimitSet.LowerAlarm.Message);
                return ReadOnlyDictionary<int, Message>.ReadOnly(messages);
            }
        }

        /// <summary>
        /// Base rules come first, then the three formula rules of this type.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck) {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        /// <summary>
        /// Each rule pairs a name and a message resource key with a static check that receives the
        /// entity as object.
        /// </summary>
        private static void CreateRules() {
            typeRulesList.Add(new DelegateRule("MPsActive", "ElementWithFormulaMPsMustBeActive", new DelegateValidate(VirtualMeasuringPoint.CheckAllMPsActive)));
            typeRulesList.Add(new DelegateRule("RasterValue", "ElementWithFormulaRasterValuesMustBeSame", new DelegateValidate(VirtualMeasuringPoint.CheckAllRasterValuesSame)));
            typeRulesList.Add(new DelegateRule("UsedObjectsCount", "ElementWithFormulaUsedObjectsCountMustBeGreaterThanZero", new DelegateValidate(VirtualMeasuringPoint.CheckUsedObjectsCount)));
        }

        private bool AreAllMediumsSame() {
            return this.EntityFormula.AreAllMediumsSame();
        }

        /// <summary>
        /// Static and object-typed like the rule checks; the FormulaString setter calls it with
        /// this.
        /// </summary>
        private static bool AreAllUnitsSame(object entity) {
            VirtualMeasuringPoint point = entity as VirtualMeasuringPoint;
            return point.EntityFormula.AreAllUnitsSame();
        }

        /// <summary>
        /// An inactive point passes this rule without looking at its formula; otherwise the formula
        /// decides.
        /// </summary>
        private static bool CheckAllMPsActive(object entity) {
            VirtualMeasuringPoint point = entity as VirtualMeasuringPoint;
            if (!point.Active) {
                return true;
            }
            return point.EntityFormula.CheckAllMPsActive();
        }

        /// <summary>
        /// First compares this point's raster value with the first used point's, taken in
        /// UsedObjects.Values enumeration order; then the formula checks the used points among
        /// themselves. Example: used point raster 15, this point 60 gives false at once. With no
        /// used points only the formula check runs.
        /// </summary>
        private static bool CheckAllRasterValuesSame(object entity) {
            VirtualMeasuringPoint point = entity as VirtualMeasuringPoint;
            if (point.EntityFormula.UsedObjects.Count > 0) {
                IEnumerator<MeasuringPointBase> enumerator = point.EntityFormula.UsedObjects.Values.GetEnumerator();
                enumerator.MoveNext();
                if (enumerator.Current.Medium.RasterValue != point.Medium.RasterValue) {
                    return false;
                }
            }
            return point.EntityFormula.CheckAllRasterValuesSame();
        }

        /// <summary>
        /// Fails when the formula uses no points, such as an empty formula; one or more used points
        /// passes.
        /// </summary>
        private static bool CheckUsedObjectsCount(object entity) {
            VirtualMeasuringPoint point = entity as VirtualMeasuringPoint;
            if (point.EntityFormula.UsedObjects.Count <= 0) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Subscribes to each used point and to its medium, so a change to either marks this point
        /// modified; every call adds one more subscription, so it is paired with
        /// DeRegisterAtMPsOfFormula.
        /// </summary>
        private void RegisterAtMPsOfFormula() {
            IEnumerator<MeasuringPointBase> enumerator = this.entityFormula.UsedObjects.Values.GetEnumerator();
            while (enumerator.MoveNext()) {
                enumerator.Current.PropertyChanged += new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(this.OnEntityFormulaPropertyChanged);
                enumerator.Current.Medium.PropertyChanged += new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(this.OnEntityFormulaPropertyChanged);
            }
        }

        /// <summary>
        /// Unsubscribing with a new delegate works because delegates with the same target and
        /// method compare equal.
        /// </summary>
        private void DeRegisterAtMPsOfFormula() {
            IEnumerator<MeasuringPointBase> enumerator = this.entityFormula.UsedObjects.Values.GetEnumerator();
            while (enumerator.MoveNext()) {
                enumerator.Current.PropertyChanged -= new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(this.OnEntityFormulaPropertyChanged);
                enumerator.Current.Medium.PropertyChanged -= new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(this.OnEntityFormulaPropertyChanged);
            }
        }

        /// <summary>
        /// Checks type, identity, formula, then the substitute value with exact double comparison,
        /// leaving the base comparison for last; a null or non-virtual argument gives false.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj) {
            VirtualMeasuringPoint second = obj as VirtualMeasuringPoint;
            if (second == null) {
                return false;
            }
            if (object.ReferenceEquals(this, second)) {
                return true;
            }
            if (!this.EntityFormula.PMCEquals(second.EntityFormula)) {
                return false;
            }
            if (this.substituteValueFixed != second.substituteValueFixed) {
                return false;
            }
            return base.PMCEquals(obj);
        }

        /// <summary>
        /// Example: Name "Flow" and ID 12 give 'Flow' (12).
        /// </summary>
        public string ToShortString() {
            StringBuilder builder = new StringBuilder();
            builder.Append("'");
            builder.Append(this.Name);
            builder.Append("' (");
            builder.Append(this.ID);
            builder.Append(')');
            return builder.ToString();
        }

        public override string ToString() {
            StringBuilder builder = new StringBuilder();
            builder.Append(base.ToString());
            builder.Append(" Formula: ");
            builder.Append(this.entityFormula.ToString());
            return builder.ToString();
        }

        public string Configuration {
            get {
                throw new Exception("The method or operation is not implemented.");
            }
            set {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Siemens.Automation.PMC.Base.Datatypes.Drivers.DriverInfo OwnerInfo {
            get {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int IDFromConsumer {
            get {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int IDFromProvider {
            get {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// This point serves as its own message provider through RawMessages and
        /// ConfiguredMessages.
        /// </summary>
        public Siemens.Automation.PMC.Base.Interfaces.IMessageConfigProvider MessageProvider {
            get {
                return this;
            }
        }

        public Siemens.Automation.PMC.Base.Datatypes.Enums.AcquisitionPriorityEnum AcquisitionPriority {
            get {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// The setter marks the point modified and fires the change event with old and new values,
        /// even when the value is unchanged.
        /// </summary>
        public double SubstituteValueFixed {
            get {
                return this.substituteValueFixed;
            }
            set {
                double oldValue = this.SubstituteValueFixed;
                this.substituteValueFixed = value;
                base.Modified = true;
                base.FirePropertyChangeEvent(Siemens.Automation.PMC.Base.Datatypes.Enums.EntityPropertyEnum.SubstituteValueFixed .ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Always reports a substitute value; setting it throws NotSupportedException.
        /// </summary>
        public Siemens.Automation.PMC.Base.Datatypes.Enums.SubstituteValueTypeEnum SubstituteValueType {
            get {
                return Siemens.Automation.PMC.Base.Datatypes.Enums.SubstituteValueTypeEnum.SubstitueValue;
            }
            set {
                throw new NotSupportedException();
            }
        }

        public Siemens.Automation.PMC.Base.DOM.Common.Entities.Device Device {
            get {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public void ConfigurationPropertyChanged(object propertyOldValue, object propertyNewValue) {
            throw new Exception("The method or operation is not implemented.");
        }

        public Siemens.Automation.PMC.Base.DOM.Framework.BusinessObject GetBusinessObject() {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Archived {
            get {
                return true;
            }
        }

        /// <summary>
        /// Keyed by the limit type cast to int; callers get a read-only wrapper over the shared
        /// static dictionary.
        /// </summary>
        public ReadOnlyDictionary<int, Siemens.Automation.PMC.Base.Interfaces.IRawMessageConfig> RawMessages {
            get {
                if (VirtualMeasuringPoint.rawMessages == null) {
                    VirtualMeasuringPoint.rawMessages = new Dictionary<int, Siemens.Automation.PMC.Base.Interfaces.IRawMessageConfig>();
                    VirtualMeasuringPoint.rawMessages.Add((int) this.LimitSet.UpperAlarm.LimitType, this.LimitSet.UpperAlarm.GetRawMessage());
                    VirtualMeasuringPoint.rawMessages.Add((int) this.LimitSet.UpperWarning.LimitType, this.LimitSet.UpperWarning.GetRawMessage());
                    VirtualMeasuringPoint.rawMessages.Add((int) this.LimitSet.LowerAlarm.LimitType, this.LimitSet.LowerAlarm.GetRawMessage());
                    VirtualMeasuringPoint.rawMessages.Add((int) this.LimitSet.LowerWarning.LimitType, this.LimitSet.LowerWarning.GetRawMessage());
                }
                return ReadOnlyDictionary<int, Siemens.Automation.PMC.Base.Interfaces.IRawMessageConfig>.ReadOnly(VirtualMeasuringPoint.rawMessages);
            }
        }

        /// <summary>
        /// Returns the cached dictionary itself, not a copy, so it is built only once per instance.
        /// </summary>
        public IDictionary<int, Siemens.Automation.PMC.Base.DOM.Common.Entities.IMessageConfig> ConfiguredMessages {
            get {
                if (this.configuredMessages == null) {
                    this.configuredMessages = new Dictionary<int, Siemens.Automation.PMC.Base.DOM.Common.Entities.IMessageConfig>();
                    this.configuredMessages.Add(this.LimitSet.UpperWarning.Message.ID, this.LimitSet.UpperWarning.Message);
                    this.configuredMessages.Add(this.LimitSet.LowerWarning.Message.ID, this.LimitSet.LowerWarning.Message);
                    this.configuredMessages.Add(this.LimitSet.UpperAlarm.Message.ID, this.LimitSet.UpperAlarm.Message);
                    this.configuredMessages.Add(this.LimitSet.LowerAlarm.Message.ID, this.LimitSet.LowerAlarm.Message);
                }
                return this.configuredMessages;
            }
        }

        public EntityFormula EntityFormula {
            get {
                return this.entityFormula;
            }
        }

        public string FormulaString {
            get {
                return this.entityFormula.FormulaString;
            }
            set {
                // Downloaded points reject the change before any state has been touched.
                if (base.Downloaded) {
                    throw new Siemens.Automation.PMC.Base.Datatypes.Exceptions.ObjectDownloadedAndPropertyCannotBeChangedException(Siemens.Automation.PMC.Base.Datatypes.Enums.EntityPropertyEnum.FormulaString .ToString(), this.Name);
                }
                // Must run before the formula changes, while UsedObjects still lists the old
                // points; otherwise their subscriptions would remain.
                this.DeRegisterAtMPsOfFormula();
                string oldFormulaString = this.entityFormula.FormulaString;
                this.entityFormula.FormulaString = value;
                this.RegisterAtMPsOfFormula();
                // Medium and unit are adopted only when the formula uses at least one point and
                // this point still has a NullMedium. Example: a formula over two points that both
                // use medium M gives this point medium M.
                if ((this.entityFormula.UsedObjects.Count > 0) && (base.Medium is NullMedium)) {
                    Unit unitOfMpInFormula = null;
                    NullMedium oldMedium = (NullMedium) base.Medium;
                    // When the used points' media differ, the medium and unit stay as they are.
                    if (this.AreAllMediumsSame()) {
                        IEnumerator<MeasuringPointBase> enumerator = this.entityFormula.UsedObjects.Values.GetEnumerator();
                        enumerator.MoveNext();
                        if (base.Medium != enumerator.Current.Medium) {
                            try {
                                base.Medium = enumerator.Current.Medium;
                            } catch (Exception) {
                                this.DeRegisterAtMPsOfFormula();
                                this.entityFormula.FormulaString = oldFormulaString;
                                this.RegisterAtMPsOfFormula();
                                throw;
                            }
                        }
                        unitOfMpInFormula = enumerator.Current.Unit;
                        // The unit is copied only when all used points agree on it. A failure
                        // rolls back the medium and the formula.
                        if (AreAllUnitsSame(this) && (base.Unit != unitOfMpInFormula)) {
                            try {
                                base.Unit = unitOfMpInFormula;
                            } catch (Exception) {
                                // The medium is reverted only if it was changed above; the formula
                                // is then rolled back as in the medium case.
                                if (base.Medium != oldMedium) {
                                    base.Medium = oldMedium;
                                }
                                this.DeRegisterAtMPsOfFormula();
                                this.entityFormula.FormulaString = oldFormulaString;
                                this.RegisterAtMPsOfFormula();
                                throw;
                            }
                        }
                    }
                }
                // Fires with 0 and 0 rather than the old and new strings, and fires even when no
                // medium or unit was adopted.
                base.FirePropertyChangeEvent("VirtualMeasuringPoint.FormulaString", 0, 0);
            }
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<Siemens.Automation.PMC.Base.DOM.Framework.ConfigurableElement> GetAllowedConfigurableElements() {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Shared handler for the formula, the used points and their media; it ignores source and
        /// property and only marks this point modified.
        /// </summary>
        public void OnEntityFormulaPropertyChanged(object source, Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs e) {
            base.Modified = true;
        }
    }
}
