using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
    /// <summary>
    /// A Measuringpoint class representing the measurement variables that are config in a device instance.
    /// </summary>
    [Serializable]
    public class MeasuringPoint : MeasuringPointWithMeasurement, IMeasuringPointConfig, IProjectElement, IMessageConfigProvider, IMPWithSubstituteValue
    {
        #region Members

        #region Framework stuff

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Excluded from cloning, so a copy starts with INVALIDIDFROMPROVIDER until a provider ID
        /// is assigned.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private int iDFromProvider = INVALIDIDFROMPROVIDER;

        #endregion

        #region Configuration

        /// <summary>
        /// Excluded from cloning, so a copy has no device until the Device setter runs.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private int deviceID = IDGenerator.Empty;

        [ShouldFireProperyChanged, MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private string configuration = "";

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private List<Message> configuredDeviceDependentMessages = new List<Message>();
        
        // Different attributes needed to define a mp
        [ShouldFireProperyChanged, MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private AcquisitionPriorityEnum acquisitionPriority;

        // The behaviour mode mp used to render the substitute value.
        [ShouldFireProperyChanged, MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private SubstituteValueTypeEnum substituteValueType;
        
        // The fixed substitute value used by the mp.
        [ShouldFireProperyChanged, MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private double substituteValueFixed;

        // The DriverInfo of the owner is stored to retrieve owner driver implementation independently from device driver starting state  
        [ShouldFireProperyChanged, MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        private DriverInfo ownerInfo;

        // A mp slot
        [ShouldFireProperyChanged, MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private MeasuringPointSlotEnum slot;

        [CloneBehaviour(CloneBehaviourEnum.None)]
        private IMeasuringPointConfig deviceMeasuringPointConfig;

        /// <summary>
        /// Flag if the measuring point is archived. This has no direct effect to the emviorment only to the
        /// state storage. This means that the measuring point is only added to the evaluation and to the alarm
        /// engine. As a parameter this flag decides whether this mp should be increment on device import or
        /// not. 
        /// </summary>
        [ShouldFireProperyChanged, MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool archived = true;

        #endregion

        #region Type stuff

        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("MeasuringPointTypeName");

        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList = new RulesList();

        /// <summary>
        /// Uses the same empty value as IDGenerator, so "no provider ID" and "no device ID" share
        /// one sentinel.
        /// </summary>
        public static readonly int INVALIDIDFROMPROVIDER = IDGenerator.Empty;

        /// <summary>
        /// This is the current position of devidedependent messages.
        /// </summary>
        public static readonly int DEVICEDEPENDENTMESSAGEFIRSTINDEX = 4;

        #endregion



        // delegate event must not be serialized
        [NonSerialized]
        private EventHandler <PropertyChangedEventArgs> MPConfigurationPropertyChangedDelegate;
        /// <summary>
        /// An explicit event property is used as the eventhandler contains a list of all the client classes
        /// (MeasuringPoints and UnavailableValues) which subscribe to the event.
        /// On Load the client assembly does not contain any subscriers. Contructing these observers will reconstruct
        /// the DriverInfo tree. This is currently not desired. Otherwise the event is realised as standard event.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> MPConfigurationPropertyChanged
        {
            // The add and remove accessors lock on the instance, so subscribers can be added and
            // removed from several threads.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { MPConfigurationPropertyChangedDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { MPConfigurationPropertyChangedDelegate -= value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The static rule list is filled once per type and shared by every instance through
        /// AddTypeRules.
        /// </summary>
        static MeasuringPoint()
        {
            CreateRules();
        }

        /// <summary>
        /// measuring point constructor.
        /// </summary>
        /// <param name="mpName">The name of the measuring point</param>
        /// <param name="mpDescription">Descriptive text for the mp</param>
        public MeasuringPoint(string mpName, string mpDescription) : base(mpName, mpDescription)
        {
        }

        public MeasuringPoint(string mpName, string mpDescription,
                              AcquisitionPriorityEnum mpAcquisitionPriority, SubstituteValueTypeEnum mpSubstituteValueType,
                              double mpSubstituteValueFixed)
            : this(mpName, mpDescription)
        {
            this.acquisitionPriority = mpAcquisitionPriority;
            this.substituteValueType = mpSubstituteValueType;
            this.substituteValueFixed = mpSubstituteValueFixed;
        }

        public MeasuringPoint(IRawMeasuringPointConfig rawMP) : this(rawMP.Name, rawMP.Description)
        {
            // Only name, description, configuration and provider ID come from the raw config; the
            // other settings keep their default values.
            this.configuration = rawMP.Configuration;
            this.iDFromProvider = rawMP.IDFromProvider;
        }

        public MeasuringPoint(MeasuringPoint from)
            : base(from)
        {
            this.acquisitionPriority = from.acquisitionPriority;
            this.substituteValueType = from.substituteValueType;
            this.substituteValueFixed = from.substituteValueFixed;
            this.configuration = from.configuration;
            this.ownerInfo = from.ownerInfo;
            this.slot = from.slot;
            this.archived = from.archived;

            List<Message> messages = new List<Message>();
            foreach (Message ddMsg in from.DeviceDependentMessages)
            {
                // Each copied message is rebuilt from its raw config with this measuring point as
                // owner, so the clone never shares Message instances with the source.
                Message newMsg = new Message(ddMsg, ddMsg.RawMessageConfig, this);
                messages.Add(newMsg);
            }
            // Assigning through the property rather than the field wires the change handler and
            // broken-rule tracking for the new messages.
            this.DeviceDependentMessages = messages;
        }

        public override ConfigurableElement PMCClone()
        {
            return new MeasuringPoint(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // Updating in place is not supported; use PMCClone to get a copy instead.
            throw new System.NotSupportedException();
        }

        #endregion

        #region Properties

        public MeasuringPointSlotEnum Slot
        {
            get { return this.slot; }
            set
            {
                MeasuringPointSlotEnum oldValue = this.slot;
                this.slot = value;
                Modified = true;
                FirePropertyChangeEvent("Slot", oldValue, value);
            }
        }

        public Device Device
        {
            get
            {
                // The device is looked up by ID in the project, so a point that is not in a
                // project always reports a null device.
                if (Project != null)
                {
                    return Project.GetDeviceByID(deviceID);
                }
                return null;
            }
            set
            {
                // The old device is resolved through the project before deviceID changes, so the
                // change event carries the previous device.
                Device oldDevice = Device;

                // A change event fires only when the device instance really changes; assigning the
                // same device does nothing.
                if (!ReferenceEquals(oldDevice, value))
                {
                    this.deviceID = (value != null)
                                    ? value.ID
                                    : IDGenerator.Empty;
                    // The owner's DriverInfo is kept so the owner driver can be reached even when
                    // the device driver has not started.
                    this.ownerInfo = (value != null)
                                      ? value.DriverInfo
                                      : null;
                    Modified = true;
                    FirePropertyChangeEvent(EntityPropertyEnum.Device.ToString(), oldDevice, value);
                }
            }
        }

        public override ResourceText TypeName
        {
            get { return MeasuringPoint.typeName; }
        }

        #endregion

        #region IMeasuringPointConfigImplementation

        public ReadOnlyDictionary<int, IRawMessageConfig> RawMessages
        {
            get
            {
                Dictionary<int, IRawMessageConfig> msgIdMsgConfig = new Dictionary<int, IRawMessageConfig>();

                // The four limit messages are keyed by their limit type; the device-dependent
                // messages follow from DEVICEDEPENDENTMESSAGEFIRSTINDEX.
                msgIdMsgConfig.Add((int)LimitSet.UpperAlarm.LimitType, LimitSet.UpperAlarm.GetRawMessage());
                msgIdMsgConfig.Add((int)LimitSet.UpperWarning.LimitType, LimitSet.UpperWarning.GetRawMessage());
                msgIdMsgConfig.Add((int)LimitSet.LowerAlarm.LimitType, LimitSet.LowerAlarm.GetRawMessage());
                msgIdMsgConfig.Add((int)LimitSet.LowerWarning.LimitType, LimitSet.LowerWarning.GetRawMessage());

                if (deviceMeasuringPointConfig != null) // should never be null, because this property shouldn't be called, 
                                                        // when mp isn't assigned to a specific device
                {
                    // Driver messages are keyed by IDFromProvider, the same key space as the limit
                    // types above; a driver message whose ID equals one of those keys makes Add
                    // throw.
                    foreach (IRawMessageConfig rawMsgConfig in deviceMeasuringPointConfig.RawMessages.Values)
                    {
                        msgIdMsgConfig.Add(rawMsgConfig.IDFromProvider, rawMsgConfig);
                    }
                }

                return ReadOnlyDictionary<int, IRawMessageConfig>.ReadOnly(msgIdMsgConfig);
            }
        }

        public IDictionary<int, IMessageConfig> ConfiguredMessages
        {
            get
            {
                Dictionary<int, IMessageConfig> msgIdMsgConfig = new Dictionary<int, IMessageConfig>();

                // Keys are consumer IDs; two messages with the same IDFromConsumer make Add throw
                // an ArgumentException.
                msgIdMsgConfig.Add(LimitSet.UpperWarning.Message.IDFromConsumer, LimitSet.UpperWarning.Message);
                msgIdMsgConfig.Add(LimitSet.LowerWarning.Message.IDFromConsumer, LimitSet.LowerWarning.Message);
                msgIdMsgConfig.Add(LimitSet.UpperAlarm.Message.IDFromConsumer, LimitSet.UpperAlarm.Message);
                msgIdMsgConfig.Add(LimitSet.LowerAlarm.Message.IDFromConsumer, LimitSet.LowerAlarm.Message);

                // Each device-dependent message is stored under its IDFromConsumer, so these IDs
                // must be distinct from the four limit message IDs.
                foreach (IMessageConfig msg in configuredDeviceDependentMessages)
                {
                    msgIdMsgConfig.Add(msg.IDFromConsumer, msg);
                }

                return ReadOnlyDictionary<int, IMessageConfig>.ReadOnly(msgIdMsgConfig);
            }
        }

        public override ReadOnlyDictionary<int, Message> Messages
        {
            get
            {
                Dictionary<int, Message> msgIdMsgConfig = new Dictionary<int, Message>();

                // Same key layout as ConfiguredMessages, but typed as Message for callers that
                // need the concrete entity.
                msgIdMsgConfig.Add(LimitSet.UpperWarning.Message.IDFromConsumer, LimitSet.UpperWarning.Message);
                msgIdMsgConfig.Add(LimitSet.LowerWarning.Message.IDFromConsumer, LimitSet.LowerWarning.Message);
                msgIdMsgConfig.Add(LimitSet.UpperAlarm.Message.IDFromConsumer, LimitSet.UpperAlarm.Message);
                msgIdMsgConfig.Add(LimitSet.LowerAlarm.Message.IDFromConsumer, LimitSet.LowerAlarm.Message);

                foreach (Message msg in configuredDeviceDependentMessages)
                {
                    msgIdMsgConfig.Add(msg.IDFromConsumer, msg);
                }

                return ReadOnlyDictionary<int, Message>.ReadOnly(msgIdMsgConfig);
            }
        }
        #endregion

        #region IProjectElement Members

        public bool Archived
        {
            get { return this.archived; }
            set
            {
                // The old value is boxed before the assignment so the event reports the previous
                // state; the event fires even when the value is unchanged.
                object oldValue = this.archived;
                this.archived = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Archived.ToString(), oldValue, value);
            }
        }

        public override bool IsCounter
        {
            get
            {
                    // Counts as a counter only when its unit has the counter unit type.
                    if (Unit.Type == UnitTypeEnum.CounterUnitType)
                    {
                        return true;
                    }
                return false;
            }
        }
        #endregion

        #region Object dependend members

        #region configured Messages
        internal List<Message> DeviceDependentMessages
        {
            get { return configuredDeviceDependentMessages; }
            set
            {
                // Handlers and broken rules are detached from the old list first; otherwise
                // replaced messages would keep marking this point modified and keep reporting
                // their broken rules.
                foreach (Message oldMsg in configuredDeviceDependentMessages)
                {
                    oldMsg.PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(OnDeviceDependentMessagePropertyChanged);
                    BrokenRules.RemoveMemberBrokenRules(oldMsg);
                }
                // The list is taken by reference, not copied, so later changes to the caller's
                // list are visible here.
                configuredDeviceDependentMessages = value;
                foreach (Message newMsg in configuredDeviceDependentMessages)
                {
                    // New messages get the current project reference before they are observed, so
                    // their rules evaluate against the same project as this point.
                    newMsg.UpdateProjectRef(Project);
                    newMsg.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnDeviceDependentMessagePropertyChanged);
                    BrokenRules.AddMemberBrokenRules(newMsg);
                }
            }
        }

        private void OnDeviceDependentMessagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Modified = true;
        }

        internal void RemoveDeviceDependentMessages()
        {
            List<Message> messages = new List<Message>();
            DeviceDependentMessages = messages;
        }

        internal void AddDeviceDependentMessages()
        {
            List<Message> messages = new List<Message>();

            // Requires a device driver config to have been assigned; with none assigned,
            // deviceMeasuringPointConfig is null and this loop throws.
            foreach (IRawMessageConfig rawMsgConfig in deviceMeasuringPointConfig.RawMessages.Values)
            {
                messages.Add(new Message(this, rawMsgConfig));
            }

            // Replaces any earlier device-dependent messages instead of appending, so calling this
            // twice does not produce duplicates.
            DeviceDependentMessages = messages;
        }
        #endregion

        /// <summary>
        /// When the devicemessage info is updated the measuring point must be refreshed.
        /// </summary>
        internal void AssignMeasuringPointFromDeviceDriver(IMeasuringPointConfig mpDeviceImpl)
        {
            // Only the reference is stored; the driver config is not cloned and is left out of
            // cloning and equality.
            deviceMeasuringPointConfig = mpDeviceImpl;

            // Some broken rules are generated from the assigned driver, add the rules to the mp broken rules
            BrokenRules.AddMemberBrokenRules(mpDeviceImpl.GetBusinessObject());
        }

        /// <summary>
        /// Must receive the same config instance that was assigned, so the broken rules removed are
        /// the ones that were added.
        /// </summary>
        internal void UnassignMeasuringPointFromDeviceDriver(IMeasuringPointConfig mpDeviceImpl)
        {
            // Remove the broken rules which are induced by the device driver
            BrokenRules.RemoveMemberBrokenRules(mpDeviceImpl.GetBusinessObject());
            // Cleared after the rules are removed because the removal still needs the business
            // object of the outgoing config.
            deviceMeasuringPointConfig = null;
        }

        /// <summary>
        /// Gets the configuration control list of this measuring point
        /// </summary>
        /// <returns>returns the configuration control list of this measuring point</returns>
        public IConfigurationControl[] GetConfigurationControlList()
        {
            // Device is evaluated through a project lookup on each access, so a point outside a
            // project also takes this branch.
            if (this.Device == null)
            {
                String errorMessage = "The measuringpoint '" + this.Name + "' hasn't been assigned to a device";
                logger.Error(errorMessage);
                throw new MeasuringPointAlreadyUnassignedException(errorMessage);
            }
            return this.Device.GetMeasuringPointConfigurationControlList(this);
        }

        public override void OnLoad(ProjectBase project)
        {
            base.OnLoad(project);

            // deviceMeasuringPointConfig is not cloned, so after a reload it is usually still null
            // here and the driver rules are added later on assignment.
            if (deviceMeasuringPointConfig != null)
            {
                BrokenRules.AddMemberBrokenRules(deviceMeasuringPointConfig.GetBusinessObject());
            }

            // Event handlers are not serialized, so after loading the subscriptions and broken
            // rules of each message have to be restored here.
            foreach (Message msg in configuredDeviceDependentMessages)
            {
                msg.OnLoad(project);
                msg.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnDeviceDependentMessagePropertyChanged);
                BrokenRules.AddMemberBrokenRules(msg);
            }
        }

        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);
            // Device-dependent messages are entities in their own right and are registered with
            // the project together with their measuring point.
            foreach (Message msg in configuredDeviceDependentMessages)
            {
                // Messages are inside the DriverInfo by default and are automatically add when DriverInfo is inside
                // the project. But no entries are in the device driver, because the MPs are placed inside the device.
                project.AddEntity(msg);
            }
        }

        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            base.OnRemovedFromProjectBase(project);
            // Mirrors OnAddedInProjectBase so the messages leave the project together with this
            // point.
            foreach (Message msg in configuredDeviceDependentMessages)
            {
                project.RemoveEntity(msg);
            }
        }

        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            // Type rules from the base class are added first, then the device-must-not-be-null
            // rule.
            rulesToCheck.AddRange(MeasuringPoint.typeRulesList);
        }
        #endregion

        #region Private TypeRules Methods

        private static bool CheckDeviceNotNull(object entity)
        {
            MeasuringPoint mp = entity as MeasuringPoint;
            // A point without a project resolves to no device and therefore fails this rule.
            if (mp.Device == null)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Framework methods

        private static void CreateRules()
        {
           typeRulesList.Add(new DelegateRule("Device", "MeasuringPointRuleDeviceMustNotBeNull", new DelegateValidate(CheckDeviceNotNull)));         
        }
        #endregion

        #region object overrides
        public override bool PMCEquals(ConfigurableElement obj)
        {
            MeasuringPoint mp = obj as MeasuringPoint;
            if (mp == null)
            {
                return false;
            }

            if (ReferenceEquals(this, mp))
            {
                return true;
            }

            if (acquisitionPriority != mp.acquisitionPriority)
            {
                return false;
            }

            if (substituteValueType != mp.substituteValueType)
            {
                return false;
            }

            // This is an exact double comparison; values differing only by rounding count as
            // different.
            if (substituteValueFixed != mp.substituteValueFixed)
            {
                return false;
            }

            if (configuration != mp.configuration)
            {
                return false;
            }

            if (slot != mp.slot)
            {
                return false;
            }

            if (archived != mp.archived)
            {
                return false;
            }

            // Owner driver info is compared by reference because the clone copies it shallowly, so
            // a clone and its source share the same instance.
            if (!ReferenceEquals(ownerInfo, mp.ownerInfo))
            {
                return false;
            }

            // Messages are compared element by element with PMCEquals, not by reference, because
            // cloning always creates new Message instances.
            if (!EntityCollectionProperty.CollectionElementsPMCEquals<Message>(configuredDeviceDependentMessages, mp.configuredDeviceDependentMessages))
            {
                return false;
            }

            // The base comparison runs last, after the cheaper field checks here.
            return base.PMCEquals(obj);
        }
        #endregion

        #region IMeasuringPoint implementation

        /// <summary>
        /// Gets or sets the parameter string used by the driver libs to configure the specific communication
        /// to the device. The particular elements of the config string is defined by the device type.
        /// </summary>
        public string Configuration
        {
            get { return configuration; }
            set
            {
                // The old value is captured before the field is overwritten so listeners get both
                // values.
                Object oldValue = this.Configuration;
                this.configuration = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Configuration.ToString(), oldValue, value);
            }
        }

        public DriverInfo OwnerInfo
        {
            get { return ownerInfo; }
            // Sets the field directly, without marking the point modified or firing an event.
            internal set
            {
                ownerInfo = value;
            }
        }

        public int IDFromConsumer
        {
            // The consumer ID is the entity ID of this point, so it changes only when the entity
            // ID changes.
            get { return base.ID; }
        }

        public int IDFromProvider
        {
            get { return iDFromProvider; }
            // Sets Modified but fires no property change event, unlike the other setters.
            set
            {
                iDFromProvider = value;
                Modified = true;
            }
        }

        public IMessageConfigProvider MessageProvider
        {
            get { return this; }
        }

        /// <summary>
        /// The acquisition priority of the messaurement defines the maximum time between measurements dependand on
        /// the state of the acquisition ticker. See AcquisitionPriorityEnum for more details.        
        /// </summary>
        public AcquisitionPriorityEnum AcquisitionPriority
        {
            get { return acquisitionPriority; }
            set
            {
                Object oldValue = this.AcquisitionPriority;
                this.acquisitionPriority = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.AcquisitionPriority.ToString(), oldValue, value);
            }
        }

        public void ConfigurationPropertyChanged(object propertyOldValue, object propertyNewValue)
        {
            PropertyChangedEventArgs args = new PropertyChangedEventArgs(ChangeTypeEnum.Replace, EntityPropertyEnum.Configuration.ToString(), propertyOldValue, propertyNewValue, null);
            // The delegate is copied first, so nothing is raised when nobody is subscribed.
            EventHandler<PropertyChangedEventArgs> handler = MPConfigurationPropertyChangedDelegate;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        public BusinessObject GetBusinessObject()
        {
            // A measuring point has no separate business object of its own, so this always throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The value of the substitute value. This depends on the <see cref="SubstituteValueType" />.
        /// </summary>
        public double SubstituteValueFixed
        {
            get { return substituteValueFixed; }
            set
            {
                Object oldValue = this.SubstituteValueFixed;
                this.substituteValueFixed = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.SubstituteValueFixed.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Mode of the substitute value (stopped/last/fix).
        /// 	The mode <see cref="SubstituteValueModeEnum.Last">Last</see> is not allowed
        /// 	for mp's which (are assigned to) drive a devices.
        /// </summary>
        public SubstituteValueTypeEnum SubstituteValueType
        {
            get { return substituteValueType; }
            set
            {
                Object oldValue = this.SubstituteValueType;
                this.substituteValueType = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.SubstituteValueType.ToString(), oldValue, value);
            }
        }

        #endregion

        #region object overrides
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(base.ToString());
            sb.Append(" Slot: ");
            sb.Append(this.Slot.ToString());
            sb.Append(" | ");
            return sb.ToString();
        }
        #endregion
    }
}
