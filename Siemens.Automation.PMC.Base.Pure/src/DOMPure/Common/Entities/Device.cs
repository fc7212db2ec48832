/*
 * Models a device entity whose driver-specific configuration comes from a driver that
 * DeviceDriverFactory looks up by the device's DriverInfo. In MeasuringDevice, setting DriverInfo
 * creates a new IDeviceConfig and pairs it with that DriverInfo in a DriverSerializationProxy. The
 * proxy persists only the DriverInfo and the configuration string, and rebuilds the config through
 * the factory when it is read back. Most Device properties read or write through DeviceConfig, set
 * Modified and fire property-change events, and the runtime is created from the config on first
 * use. SubscribeEvents attaches handlers once a proxy is built or loaded, UnsubscribeEvents
 * detaches them before the proxy is replaced, and OnLoad re-registers the saved device modules
 * with the rebuilt config.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.ComponentModel;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Drivers;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using log4net;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
    /// <summary>
    /// Device with a deviceConfig section.
    /// </summary>
    [KnownType(typeof(MeasuringDevice))]
    [KnownType(typeof(DriverInfo))]
    [DataContract(Name = "Device")]    
    public abstract class Device : ConfigurableElement
    {
        /// <summary>
        /// One logger shared by all devices; the nested proxy class also writes to it.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // ------------------------- Serialized Content -------------------
        
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [DataMember(Name = "DeviceDemoMod")]
        protected DeviceDemoModeEnum demoMode = DeviceDemoModeEnum.Off;
        
        /// <summary>
        /// Selects which driver DeviceDriverFactory returns; the DriverInfo setter reacts to
        /// changes of this value.
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [DataMember(Name = "DeviceDriverInfo")]
        private DriverInfo driverInfo;

        /// <summary>
        /// Static, so one rule list is shared by every Device; the static constructor creates it
        /// and OnLoad replaces it.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList;

        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [DataMember(Name = "DeviceAssignedDocumentation")]
        private string documentation;

        #region Mapping - Area for the mapping class using in the place of DeviceModule instance.
        /// <summary>
        /// Keyed by DeviceModule.ID. AssignDeviceModule allows at most one entry, so the dictionary
        /// holds zero or one module.
        /// </summary>
        [MakesTheObjectDirty]
        [DataMember(Name = "DeviceAssignedDeviceModules")]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private Dictionary<int, DeviceModule> assignedDeviceModules = new Dictionary<int, DeviceModule>();

        /// <summary>
        /// Holds the driver config together with the DriverInfo it was made for; DeviceConfig in
        /// MeasuringDevice reads the config from here, and it is null when no driver could be
        /// found.
        /// </summary>
        [DataMember(Name = "DriverSerializationProxy")]
        protected DriverSerializationProxy deviceProxy;

        /// <summary>
        /// Custom serialization so the driver config, whose type depends on the driver, is stored
        /// as a plain string and rebuilt by the matching driver on load.
        /// </summary>
        [Serializable]
        protected sealed class DriverSerializationProxy : ISerializable
        {
            public IDeviceConfig DriverConfig
            {
                get { return driverConfig; }
            }

            private DriverInfo di;
            public DriverInfo DriverInfo
            {
                get { return di; }
            }

            private IDeviceConfig driverConfig;

            /// <summary>
            /// Both arguments are required. The DriverInfo is copied, so later changes to the
            /// caller's instance do not reach the proxy; the config is kept as the same reference.
            /// </summary>
            public DriverSerializationProxy(DriverInfo inDI, IDeviceConfig inConfigModel)
            {
                if (inDI == null) throw new ArgumentNullException("DriverInfo must not be null.");
                if (inConfigModel == null) throw new ArgumentNullException("Config model must not be null.");
                this.di = new DriverInfo(inDI);
                this.driverConfig = inConfigModel;
            }

            /// <summary>
            /// Deserialization constructor. The order matters: the DriverInfo is read first because
            /// it selects the driver that creates an empty config, and only then is the saved
            /// configuration string applied to that config. A failure at any step is logged and
            /// leaves the remaining fields null.
            /// </summary>
            private DriverSerializationProxy(SerializationInfo info, StreamingContext context)
            {
                Device.logger.Info("Making new proxy from stream.");

                try
                {
                    this.di = info.GetValue("DriverInfo", typeof(DriverInfo)) as DriverInfo;
                    this.driverConfig = DeviceDriverFactory.Instance[this.di].GetNewDeviceConfig(this.di);
                    string deviceConfigString = info.GetValue("DeviceConfigString", typeof(string)) as string;
                    this.driverConfig.Configuration = deviceConfigString;
                }
                catch (Exception ex)
                {
                    // If DriverInfo was read, the failure happened in the driver lookup or while
                    // applying the configuration string; otherwise the stream held no usable
                    // DriverInfo.
                    if (di != null) Device.logger.Error("Problem deserializing a driver:" + this.di.ToString() + ": " + ex.Message);
                    else Device.logger.Error("Could not get DriverInfo from stream: " + ex.Message);
                    Device.logger.Debug(ex);
                }
            }

            #region ISerializable Members

            /// <summary>
            /// Writes the DriverInfo and the configuration string. A missing config or a null
            /// Configuration is written as an empty string, so the key is always present unless
            /// reading Configuration throws, in which case the error is only logged.
            /// </summary>
            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                Device.logger.Info("Get object data of the proxy.");
                info.AddValue("DriverInfo", this.di);
                try
                {
                    string deviceConfigString = String.Empty;
                    if (driverConfig != null)
                    {
                        deviceConfigString = this.driverConfig.Configuration;
                        if (deviceConfigString == null) deviceConfigString = String.Empty;
                    }
                    info.AddValue("DeviceConfigString", deviceConfigString);
                }
                catch (Exception ex)
                {
                    Device.logger.Error("Problem serializing driver configuration string: " + ex.Message);
                    Device.logger.Debug(ex);
                }
            }

            #endregion

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("DI: ");
                if (this.di != null) sb.Append(this.di.ToString());
                else sb.Append("<null>");
                sb.Append("Driver: ");
                if (this.driverConfig != null) sb.Append(this.driverConfig.ToString());
                else sb.Append("<null>");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Backed by the pass field, which has no DataMember attribute, so the value is held only
        /// in memory and is not part of the serialized device.
        /// </summary>
        public string Password { get => pass; set => pass = value; }

        /// <summary>
        /// Runs once per process to create the shared rule list and fill it through CreateRules.
        /// </summary>
        static Device()
        {
            typeRulesList = new RulesList();
            CreateRules();
        }

        /// <summary>
        /// A null driverInfo is rejected. The DriverInfo setter is virtual, so the override in
        /// MeasuringDevice runs here and builds the driver config and proxy before the derived
        /// constructor body runs.
        /// </summary>
        public Device(string deviceName, string deviceDescription, DriverInfo driverInfo)
            : base(deviceName, deviceDescription)
        {
            if (driverInfo == null) throw new ArgumentNullException("driverInfo");

            this.DriverInfo = driverInfo; // this will instantiate the driver runtime.
        }

        /// <summary>
        /// Depends on the DriverInfo setter in the chained constructor having produced a
        /// DeviceConfig, into which the given configuration string is then written.
        /// </summary>
        public Device(string deviceName, string deviceDescription, DriverInfo driverInfo, String deviceConfiguration)
            : this(deviceName, deviceDescription, driverInfo)
        {
            this.DeviceConfig.Configuration = deviceConfiguration;
        }

        /// <summary>
        /// Copies the DriverInfo, so the setter asks the driver for a fresh config of the same
        /// kind, and then copies the configuration string into that new config. The result shares
        /// no config object with the source.
        /// </summary>
        public Device(Device from)
            : base(from)
        {
            this.DriverInfo = new DriverInfo(from.driverInfo);
            this.Configuration = from.Configuration;

            this.demoMode = from.demoMode; // Setting this through the property setter doesn't work.
            this.documentation = from.documentation;

            // Keeps the new config's name in step with the copied entity name.
            this.DeviceConfig.Name = from.name;
        }

        public string DeviceDriverName
        {
            get { return this.driverInfo.Name; }
        }

        #region DeviceRuntime

        /// <summary>
        /// Created on first access to DeviceRuntime and cleared by ReleaseRuntime.
        /// </summary>
        private IDeviceRuntime deviceRuntime = null;
        /// <summary>
        /// The first read asks the driver for a runtime built from the current DeviceConfig; later
        /// reads return that same instance until ReleaseRuntime clears it.
        /// </summary>
        public IDeviceRuntime DeviceRuntime
        {
            get
            {
                if (this.deviceRuntime == null)
                    this.deviceRuntime = this.DeviceDriver.GetNewDeviceRuntimeFromModel(this.DeviceConfig);
                return this.deviceRuntime;
            }
        }
        #endregion DeviceRuntime

        public string Documentation
        {
            get { return this.documentation; }
            set
            {
                object oldValue = this.Documentation;
                this.documentation = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.DeviceAssignedDocumentation.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Stored only in DeviceConfig, with no field on the device, so a device without a config
        /// cannot hold this value.
        /// </summary>
        public Boolean Active
        {
            get { return this.DeviceConfig.Active; }
            set
            {
                Boolean oldValue = this.DeviceConfig.Active;
                this.DeviceConfig.Active = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.DeviceAssignedActive.ToString(), oldValue, value);
            }
        }

        public ReadOnlyDictionary<int, DeviceModule> AssignedDeviceModules
        {
            get { return ReadOnlyDictionary<int, DeviceModule>.ReadOnly(this.assignedDeviceModules); }
        }

        /// <summary>
        /// The checks run in a fixed order: null, then a duplicate module ID, then a missing
        /// config, then any module already present. For example, assigning module ID 5 to an empty
        /// device puts it in slot 0; assigning ID 7 afterwards throws
        /// DeviceModuleAssignmentException; assigning ID 5 again throws
        /// DeviceModuleAlreadyAssignedException because the duplicate check comes first. The device
        /// must belong to a project, since Project.CheckLicensePoints is called.
        /// </summary>
        public void AssignDeviceModule(DeviceModule dm)
        {
            if (dm == null) throw new ArgumentNullException("dm");

            if (this.AssignedDeviceModules.ContainsKey(dm.ID)) throw new DeviceModuleAlreadyAssignedException();

            if (this.DeviceConfig == null) throw new NotSupportedException("DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).");

            // Every module goes into slot 0 because only one module is accepted.
            UInt32 SLOT_NR = 0;

            // support for only one module on the (modular?) device - check if there is something already in the
            // assignedDeviceModules
            if (this.assignedDeviceModules.Count > 0)
            {
                // implementation does not allow multiple modules
                throw new DeviceModuleAssignmentException(new ResourceText("ExceptionDeviceModuleAssignment").GetText(Thread.CurrentThread.CurrentUICulture));
            }

            // The slot is stored on the module so UnassignDeviceModule and OnLoad can address the
            // same slot in the driver config later.
            dm.SlotNr = SLOT_NR;
            this.DeviceConfig.AssignNewDeviceModule(SLOT_NR, dm.DeviceModuleConfig);
            this.assignedDeviceModules.Add(dm.ID, dm);
            dm.Device = this;
            this.Modified = true;
            // License points depend on the assigned modules through DeviceConfig.LicensePoints, so
            // the project total is checked again after every assignment.
            this.Project.CheckLicensePoints();

            this.OnDeviceModuleAssigned(dm);
        }

        protected abstract void OnDeviceModuleAssigned(DeviceModule dm);

        /// <summary>
        /// Removes the module from the map, clears its back-reference, then frees its stored slot
        /// in the driver config. An unknown module ID throws before anything changes.
        /// </summary>
        public void UnassignDeviceModule(DeviceModule dm)
        {
            if (dm == null) throw new ArgumentNullException("dm");
            if (!this.AssignedDeviceModules.ContainsKey(dm.ID)) throw new DeviceModuleAlreadyUnassignedException();

            if (this.DeviceConfig != null)
            {
                this.assignedDeviceModules.Remove(dm.ID);
                dm.Device = null;
                this.DeviceConfig.RemoveDeviceModule(dm.SlotNr);
                this.Modified = true;
                this.Project.CheckLicensePoints();

                this.OnDeviceModuleUnAssigned(dm);
            }
            else
            {
                throw new NotSupportedException("DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).");
            }
        }

        protected abstract void OnDeviceModuleUnAssigned(DeviceModule dm);

        #endregion Mapping

        #region IDevice Members

        public abstract IDeviceConfig DeviceConfig { get; set; }

        /// <summary>
        /// The configuration string lives in the driver config. After it is written, the
        /// NameChanged handler is removed and added again, which leaves exactly one subscription on
        /// the parameter provider.
        /// </summary>
        public virtual String Configuration
        {
            get { return this.DeviceConfig.Configuration; }
            set
            {
                string oldValue = this.DeviceConfig.Configuration;
                this.DeviceConfig.Configuration = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.Configuration.ToString(), oldValue, value);
                this.deviceProxy.DriverConfig.ParameterProvider.NameChanged -= new EventHandler<NameChangedEventArgs>(this.OnChangedName);
                this.deviceProxy.DriverConfig.ParameterProvider.NameChanged += new EventHandler<NameChangedEventArgs>(this.OnChangedName);
            }
        }

        /// <summary>
        /// The getter prefers the value held by DeviceConfig and falls back to the field only when
        /// there is no config. The setter writes both, so the field still holds the value if the
        /// config is replaced later.
        /// </summary>
        public DeviceDemoModeEnum DemoMode
        {
            get { if (this.DeviceConfig != null) return this.DeviceConfig.DemoMode; else return this.demoMode; }
            set
            {
                DeviceDemoModeEnum oldValue = this.DemoMode;
                this.demoMode = value;
                if (this.DeviceConfig != null) this.DeviceConfig.DemoMode = this.demoMode;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.DeviceDemoMod.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Looked up in the factory on every read, so it always follows the current driverInfo.
        /// </summary>
        public IDeviceDriver DeviceDriver
        {
            get { return DeviceDriverFactory.Instance[this.driverInfo]; }
        }
        
        /// <summary>
        /// The base setter only stores the value and fires the change event; MeasuringDevice
        /// overrides it to rebuild the driver config.
        /// </summary>
        public virtual DriverInfo DriverInfo
        {
            get { return driverInfo; }
            set
            {
                DriverInfo oldValue = driverInfo;
                driverInfo = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.DeviceDriverInfo.ToString(), oldValue, value);
            }
        }

        #endregion IDevice Members

        #region ConfiurableElement Members

        public override System.Drawing.Image Image
        {
            get { return this.DeviceDriver.GetImage(this.DriverInfo); }
        }

        public override int ImageIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// Does not create a runtime: a device whose runtime was never requested, or was released,
        /// reports false.
        /// </summary>
        public Boolean IsConnected
        {
            get
            {
                if (this.deviceRuntime == null) return false;
                else return this.deviceRuntime.IsConnectionActive;
            }
        }

        /// <summary>
        /// Throws NullReferenceException, after logging, when no driver config exists, for example
        /// because no driver was found for the DriverInfo.
        /// </summary>
        public IConfigurationControl[] GetConfigurationControlList()
        {
            if (this.DeviceConfig == null)
            {
                string msg = "Device " + this.ToString() + " hasn't been assigned to a driver";
                logger.Error(msg);
                throw new NullReferenceException(msg);
            }

            return DeviceConfig.GetDeviceConfigurationControl();
        }

        /// <summary>
        /// Get DeviceModule with specified Device ID.
        /// </summary>
        /// <param name="idFromProvider">DeviceModule ID</param>
        /// <returns>DeviceModule/null</returns>
        public DeviceModule GetAssignedDeviceModuleWithID(int idFromProvider)
        {
            if (this.AssignedDeviceModules.Count == 0) return null;

            DeviceModule device = null;
            foreach (DeviceModule dMod in this.AssignedDeviceModules.Values)
            {
                if (dMod.ID == idFromProvider)
                {
                    device = dMod;
                    break;
                }
            }

            return device;
        }
        #endregion ConfigurableElement


        /// <summary>
        /// After the owning project changes, the driver config's ID is set to the entity ID so both
        /// use the same identifier.
        /// </summary>
        internal override void UpdateProjectRef(ProjectBase prj)
        {
            base.UpdateProjectRef(prj);

            if (DeviceConfig != null)
                this.DeviceConfig.ID = base.ID; // set initial ID form the owning entity
        }

        /// <summary>
        /// Hands the runtime back to the driver that created it and clears the cached reference, so
        /// the next DeviceRuntime read creates a new one.
        /// </summary>
        public void ReleaseRuntime()
        {
            if (deviceRuntime != null)
            {
                this.DeviceDriver.ReleaseDeviceRuntime(this.deviceRuntime);    
                this.deviceRuntime = null;
            }
        }

        private static void CreateRules()
        {
        }

        /// <summary>
        /// Returns false only when the device has a positive ID, its config has a
        /// "ParamMeasuredVoltage" parameter, the parameter's range has an upper bound at index 1,
        /// and the current value exceeds that bound. For example, a bound of 400 and a value of 500
        /// give false. The casts unbox, so both values must be boxed UInt64.
        /// </summary>
        private static bool CheckCalibrationModeParameter(object entity)
        {
            Device device = entity as Device;
            if (device.ID > 0)
            {
                Siemens.Automation.PMC.Base.Properties.Property measuredVoltageProp = null;
                device.DeviceConfig.ParameterProvider.TryGetParameter("ParamMeasuredVoltage", out measuredVoltageProp);
                if (measuredVoltageProp != null)
                {
                    object[] rng = measuredVoltageProp.StateProvider.Range;
                    if (rng != null && rng[1] != null && (UInt64)rng[1] < (UInt64)measuredVoltageProp.Value)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds nothing when either list is null; otherwise the base type's rules are added first,
        /// followed by this type's shared rules.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            if (rulesToCheck == null || typeRulesList == null) return;

            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        #region Name property
        /// <summary>
        /// The getter reads the stored name directly. The setter also copies the name into
        /// DeviceConfig so the driver config shows the same name.
        /// </summary>
        public override String Name
        {
            get { return base.name; }
            set
            {
                base.Name = value; // this will validate and fire PropertyChanged
                if (this.DeviceConfig != null) this.DeviceConfig.Name = value;
            }
        }
        #endregion Name property

        /// <summary>
        /// Connects the config's property changes and the parameter provider's rename events to
        /// this device. Each call adds one more subscription, so it is paired with
        /// UnsubscribeEvents whenever the proxy is replaced.
        /// </summary>
        protected void SubscribeEvents()
        {
            if (this.deviceProxy != null && this.deviceProxy.DriverConfig != null)
            {
                this.deviceProxy.DriverConfig.PropertyChanged += new EventHandler<DeviceConfigurationChangedEventArgs>(this.OnDevicePropertyChanged);
                if (this.deviceProxy.DriverConfig.ParameterProvider != null)
                {
                    this.deviceProxy.DriverConfig.ParameterProvider.NameChanged += new EventHandler<NameChangedEventArgs>(this.OnChangedName);
                    this.deviceProxy.DriverConfig.ParameterProvider.NameChanging += new EventHandler<NameChangingEventArgs>(this.OnChangingName);
                }
            }
        }

        /// <summary>
        /// Must run before deviceProxy is replaced, because the handlers are removed from whatever
        /// config the current proxy holds.
        /// </summary>
        protected void UnsubscribeEvents()
        {
            if (this.deviceProxy != null && this.deviceProxy.DriverConfig != null)
            {
                this.deviceProxy.DriverConfig.PropertyChanged -= new EventHandler<DeviceConfigurationChangedEventArgs>(this.OnDevicePropertyChanged);
                if (this.deviceProxy.DriverConfig.ParameterProvider != null)
                {
                    this.deviceProxy.DriverConfig.ParameterProvider.NameChanged -= new EventHandler<NameChangedEventArgs>(this.OnChangedName);
                    this.deviceProxy.DriverConfig.ParameterProvider.NameChanging -= new EventHandler<NameChangingEventArgs>(this.OnChangingName);
                }
            }
        }
        #region AutoEqual

        /// <summary>
        /// Two devices are equal when their driver info, configuration string, stored demo-mode
        /// field and documentation match and the base comparison agrees. The configuration
        /// comparison needs both devices to have a DeviceConfig.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            Device device = obj as Device;
            if (device == null) return false;
            if (ReferenceEquals(this, device)) return true;

            if (!this.driverInfo.Equals(device.driverInfo)) return false;

            if (this.DeviceConfig.Configuration != device.DeviceConfig.Configuration) return false;

            if (this.demoMode != device.demoMode) return false;

            if (this.documentation != device.documentation) return false;

            return base.PMCEquals(obj);
        }
        #endregion AutoEqual

        #region Device configuration property changed

        /// <summary>
        /// The handler list is not serialized, so subscribers have to attach again after a device
        /// is loaded.
        /// </summary>
        [NonSerialized]
        private EventHandler<DeviceConfigurationChangedEventArgs> deviceConfigurationPropertyChanged;
        public event EventHandler<DeviceConfigurationChangedEventArgs> DeviceConfigurationPropertyChanged
        {
            // The add and remove accessors lock on the instance, so concurrent subscriptions do
            // not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.deviceConfigurationPropertyChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.deviceConfigurationPropertyChanged -= value; }
        }

        /// <summary>
        /// Raises the config's change to this device's subscribers, with the device in place of the
        /// config as sender.
        /// </summary>
        protected void OnDevicePropertyChanged(object sender, DeviceConfigurationChangedEventArgs e)
        {
            if (deviceConfigurationPropertyChanged != null) this.deviceConfigurationPropertyChanged(this, e);
        }
        #endregion

        #region Name changed

        /// <summary>
        /// Lets listeners on this entity veto a rename started in the parameter provider; the
        /// result of FireNameChangingEvent becomes the provider's cancel flag.
        /// </summary>
        protected void OnChangingName(object sender, NameChangingEventArgs e)
        {
            e.Cancel = this.FireNameChangingEvent(e.OldName, e.NewName);
        }

        string pass;

        /// <summary>
        /// Applies a rename made in the parameter provider to the device and then runs a
        /// CmdUpdateProperty with the new and old name through the project's command manager. The
        /// device must belong to a project.
        /// </summary>
        protected void OnChangedName(object sender, NameChangedEventArgs e)
        {
            this.Name = e.NewName;
            var res = CmdUpdateProperty.Create(this.Project, this, EntityPropertyEnum.Name.ToString(), e.NewName, e.OldName, null);
            this.Project.CommandManager.ExecuteCommand(res);
        }
        #endregion

        #region Load project
        /// <summary>
        /// After the base load, the driver config rebuilt by the proxy knows nothing of the saved
        /// modules, so each module's config gets its module ID and is registered again at its
        /// stored slot. Resetting typeRulesList affects every Device, because the list is static.
        /// </summary>
        public override void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);

            typeRulesList = new RulesList();

            this.DeviceConfig.ID = base.ID; // set initial ID form the owning entity

            foreach (DeviceModule module in this.assignedDeviceModules.Values)
            {
                module.DeviceModuleConfig.ID = module.ID;   
                this.DeviceConfig.AssignNewDeviceModule(module.SlotNr, module.DeviceModuleConfig);
            }
        }
        #endregion

        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);
        }

        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            base.OnRemovedFromProjectBase(project);
        }

        /// <summary>
        /// Taken from the driver config; a device without a config counts as 0 points.
        /// </summary>
        public override int LicensePoints
        {
            get
            {
                if (this.DeviceConfig != null)
                {
                    return this.DeviceConfig.LicensePoints;
                }
                else
                {
                    return 0;
                }
            }
        }
    }

    /// <summary>
    /// The concrete device type; it owns the DriverSerializationProxy and keeps it in step with
    /// DriverInfo.
    /// </summary>
    [KnownType(typeof(PACMeasuringDevice))]
    [DataContract(Name = "MeasuringDevice")]
    public class MeasuringDevice : Device
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        [DataMember(Name = "MeasuringDeviceTypeName")]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("MeasuringDeviceTypeName");

        /// <summary>
        /// Copied by the copy constructor and compared in PMCEquals.
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [DataMember(Name = "MeasuringDeviceWiringType")]
        private DeviceWiringTypeEnum wiringType = DeviceWiringTypeEnum.TwoWire;

        public MeasuringDevice(string deviceName, string deviceDescription, DriverInfo driverInfo)
            : base(deviceName, deviceDescription, driverInfo)
        {
        }

        public MeasuringDevice(string deviceName, string deviceDescription, DriverInfo driverInfo, String deviceConfiguration)
            : base(deviceName, deviceDescription, driverInfo, deviceConfiguration)
        {
        }

        public MeasuringDevice(MeasuringDevice from)
            : base(from)
        {
            this.wiringType = from.wiringType;
        }

        /// <summary>
        /// Uses the copy constructor, so the clone gets its own driver config built from a copy of
        /// the DriverInfo.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            return new MeasuringDevice(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        public DeviceWiringTypeEnum WiringType
        {
            get { return wiringType; }
            set
            {
                object oldValue = this.wiringType;
                this.wiringType = value;
                this.FirePropertyChangeEvent(EntityPropertyEnum.DeviceWiringType.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// The getter returns null without a proxy. The setter keeps the proxy's DriverInfo and wraps
        /// the new config, which must be non-null because the proxy constructor throws otherwise.
        /// Handlers move from the old config to the new one.
        /// </summary>
        public override IDeviceConfig DeviceConfig
        {
            // Returns null when no proxy exists, for example after DriverInfo was set to an info
            // for which no driver was found.
            get { return this.deviceProxy == null ? null : this.deviceProxy.DriverConfig; }
            set
            {
                // The old config's handlers are detached first, then the new config is wrapped
                // with the same DriverInfo and the handlers are attached to it.
                this.UnsubscribeEvents();
                this.deviceProxy = new DriverSerializationProxy(this.deviceProxy.DriverInfo, value);
                this.SubscribeEvents();
            }
        }

        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        /// <summary>
        /// Only the setter is overridden; the getter comes from Device. A null value throws, and a
        /// value equal to the current one returns early, so the existing config is kept. Otherwise
        /// the old proxy is dropped and a new config is requested from the driver for the new info.
        /// If no driver is found or creating the config fails, the error is only logged and
        /// DeviceConfig stays null.
        /// </summary>
        public override DriverInfo DriverInfo
        {
            set
            {
                if (value == null) throw new ArgumentNullException("DriverInfo must not be null.");
                if (value.Equals(base.DriverInfo)) return;
                this.UnsubscribeEvents();
                this.deviceProxy = null; // unreference the proxy.
                base.DriverInfo = value;

                if (this.DeviceDriver == null)
                {
                    logger.Error("Driver not found for: " + this.DriverInfo.ToString());
                }
                else
                {
                    try
                    {
                        IDeviceConfig deviceConfig = this.DeviceDriver.GetNewDeviceConfig(this.DriverInfo);
                        this.deviceProxy = new DriverSerializationProxy(this.DriverInfo, deviceConfig);
                        // Assigning through the DeviceConfig setter is what attaches the event
                        // handlers to the new config.
                        this.DeviceConfig = this.deviceProxy.DriverConfig;
                        // The new config's own broken rules are added to this entity's broken
                        // rules.
                        BrokenRules.AddMemberBrokenRules(this.deviceProxy.DriverConfig.GetBusinessObject());
                        this.deviceProxy.DriverConfig.ID = base.ID; // set initial ID form the owning entity
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Driver instantiation not working for: " + this.DriverInfo.ToString() + ": " + ex.Message);
                        logger.Debug(ex);
                    }
                }
            }
        }

        public override bool PMCEquals(ConfigurableElement obj)
        {
            MeasuringDevice device = obj as MeasuringDevice;
            if (device == null) return false;
            if (ReferenceEquals(this, device)) return true;
            if (this.wiringType != device.wiringType) return false;

            return base.PMCEquals(obj);
        }

        /// <summary>
        /// Handlers are not kept through serialization, and the proxy rebuilds its config on load,
        /// so the events are attached here again and the config's broken rules are added once more.
        /// </summary>
        public override void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);
            this.SubscribeEvents();
            if (this.DeviceConfig != null)
                BrokenRules.AddMemberBrokenRules(this.DeviceConfig.GetBusinessObject());
        }

        protected override void OnDeviceModuleAssigned(DeviceModule dm)
        {
            this.CheckRules(); // fire broken rules changed event
        }

        protected override void OnDeviceModuleUnAssigned(DeviceModule dm)
        {
            this.CheckRules(); // fire broken rules changed event
        }
    }
}
