using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
using System.Text;

using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
    //Disable FxCop message about having abstract serializable subclass without receiving-constructor, passed to base 
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    [System.Runtime.Serialization.KnownType(typeof(NetworkDeviceModule))]
    [DataContract(Name = "DeviceModule")]
    public abstract class DeviceModule : ConfigurableElement
    {
        #region Serialization proxy class

        [Serializable]
        protected sealed class DriverSerializationProxy : ISerializable
        {
	        static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            DriverInfo di;
            IDeviceModuleConfig moduleConfig;

            #region Properties

            /// <summary>
            /// Get the model config for this proxy.
            /// </summary>
            public IDeviceModuleConfig ModuleConfig
            {
                get
                {
                    return moduleConfig;
                }
            }

            /// <summary>
            /// Get the driver info for this proxy.
            /// </summary>
            public DriverInfo DriverInfo
            {
                get
                {
                    return di;
                }
            }
            #endregion Properties

            #region Constructors
            /// <summary>
            /// Construct the serialization proxy for a driver.
            /// </summary>
            /// <param name="inDI">The driver info.</param>
            /// <param name="inModuleConfig">The driver configuration.</param>
            public DriverSerializationProxy(DriverInfo inDI, IDeviceModuleConfig inModuleConfig)
            {
                if (inDI == null)
                    throw new ArgumentNullException("DriverInfo must not be null.");

                if (inModuleConfig == null)
                    throw new ArgumentNullException("Config model must not be null.");
                
                // DriverInfo is copied, so later changes to the caller's instance do not reach the
                // proxy. The config is kept by reference and its text is read only when the proxy
                // is written.
                di = new DriverInfo(inDI);
                moduleConfig = inModuleConfig;
            }

            /// <summary>
            /// Construct the proxy providing the serialization info.
            /// </summary>
            /// <param name="info"></param>
            /// <param name="context"></param>
            DriverSerializationProxy(SerializationInfo info, StreamingContext context)
            {
                logger.Info("Making new proxy from stream.");

                try
                {
                    di = info.GetValue("DriverInfo", typeof(Siemens.Automation.PMC.Base.Datatypes.Drivers.DriverInfo)) as DriverInfo;
                    // The driver factory is looked up by the DriverInfo just read, so DriverInfo
                    // must be read first. The config object is made fresh by the driver, and only
                    // its text comes from the stream.
                    moduleConfig = DeviceDriverFactory.Instance[di].GetNewDeviceModuleConfig(di);

                    string sModConfig = info.GetValue("ModuleConfigString", typeof(string)) as string;
                    // The stored text is applied to the new config after the driver has made it. A
                    // missing or null string is assigned as it stands.
                    moduleConfig.Configuration = sModConfig;
                }
                catch (Exception e)
                {
                    // Any failure is logged and not rethrown, so a proxy read from a stream may
                    // hold a null DriverInfo or a null ModuleConfig. SubscribeEvents and ToString
                    // check for that.
                    if (di != null)
                        logger.Error("Problem deserializing a driver:" + di + ": " + e.Message);
                    else
                        logger.Error("Could not get DriverInfo from stream: " + e.Message);

                    logger.Debug(e);
                }
            }
            #endregion Constructors

            #region Methods
            /// <summary>
            /// Serialize inside a stream.
            /// </summary>
            /// <param name="info"></param>
            /// <param name="context"></param>
            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                logger.Info("Get object data of the proxy.");

                //Add driver info too
                info.AddValue("DriverInfo", di);

                // DriverInfo is added outside the try, so a failure there propagates. If reading
                // the configuration throws, "ModuleConfigString" is left out, and reading that
                // stream back then fails and is logged.
                try
                {
                    // With no config, or a null configuration text, an empty string is written.
                    string sModConfig = string.Empty;
                    if (moduleConfig != null)
                    {
                        sModConfig = moduleConfig.Configuration;
                        if (sModConfig == null)
                            sModConfig = string.Empty;
                    }

                    info.AddValue("ModuleConfigString", sModConfig);
                }
                catch (Exception e)
                {
                    logger.Error("Problem serializing driver configuration string: " + e.Message);
                    logger.Debug(e);
                }
            }

            #endregion Methods

            /// <summary>
            /// Returns a string describing the contents of this proxy.
            /// </summary>
            /// <returns>A Description about the proxy.</returns>
            public override string ToString()
            {
                StringBuilder res = new StringBuilder();
                res.Append("DI: ");
                if (di != null)
                    res.Append(di.ToString());
                else
                    res.Append("<null>");

                res.Append("Module: ");
                if (moduleConfig != null)
                    res.Append(moduleConfig.ToString());
                else
                    res.Append("<null>");

                return res.ToString();
            }
        }

        #endregion Serialization proxy class

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region fields
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [DataMember(Name = "DeviceModuleDriverInfo")]
        private DriverInfo driverInfo = null;

        /* TypeRulesList must not be cloned because of recursion problems*/
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList = null;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [DataMember(Name = "DeviceModuleDocumentation")]
        private string documentation = null;

        /// <summary>
        /// The owning device is left out of cloning, so a copy made with the copy constructor
        /// starts with no device.
        /// </summary>
        [DataMember(Name = "DeviceModuleDevice")]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private Device device = null;

        /// <summary>
        /// This field is returned only while DeviceModuleConfig is null; otherwise the config's
        /// demo mode wins.
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [DataMember(Name = "DeviceModuleDemoMode")]
        protected DeviceDemoModeEnum demoMode = DeviceDemoModeEnum.Demo;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        [DataMember(Name="DeviceModuleSlotNr")]
        [MakesTheObjectDirty]
        protected uint slotNr = 0;

        /// <summary>
        /// Event wiring in SubscribeEvents and UnsubscribeEvents goes only through this proxy's
        /// ModuleConfig. While the proxy or its config is null, no handlers are attached.
        /// </summary>
        [DataMember(Name="DeviceModuleDriverSerializationProxy")]
        protected DriverSerializationProxy deviceModuleProxy = null;

        #endregion fields

        #region Constructor

        /// <summary>
        /// The static constructor builds the shared rules list once for the type. CreateRules adds
        /// nothing, so AddTypeRules contributes an empty list beyond the base rules.
        /// </summary>
        static DeviceModule()
        {
            typeRulesList = new RulesList();
            CreateRules();
        }

        /// <summary>
        /// Creates an instance of DeviceModule
        /// </summary>
        /// <param name="moduleName">Module name</param>
        /// <param name="moduleDescription">Module description</param>
        /// <param name="driverInfo">Driver Info</param>
        public DeviceModule(string moduleName, string moduleDescription, DriverInfo driverInfo)
            : base(moduleName, moduleDescription)
        {
            // This is checked before the DriverInfo setter runs, because that setter marks the
            // module modified and fires a change event.
            if (driverInfo == null)
                throw new ArgumentNullException("driverInfo");

            DriverInfo = driverInfo;
        }

        /// <summary>
        /// Creates an instance of DeviceModule
        /// </summary>
        /// <param name="moduleName">Module name</param>
        /// <param name="moduleDescription">Module description</param>
        /// <param name="driverInfo">Driver Info</param>
        /// <param name="moduleConfiguration">Configuration string</param>
        public DeviceModule(string moduleName, string moduleDescription,
                            DriverInfo driverInfo, string moduleConfiguration)
            : this(moduleName, moduleDescription, driverInfo)
        {
            // This writes straight to the config, so no Modified flag and no change event. The
            // subclass must return a non-null DeviceModuleConfig by this point.
            DeviceModuleConfig.Configuration = moduleConfiguration;
        }

        /// <summary>
        /// Creates an instance of DeviceModule
        /// </summary>
        /// <param name="from">Module from which ti must be created</param>
        public DeviceModule(DeviceModule from)
            : base(from)
        {
            // The source's DriverInfo is copied so the two modules do not share one instance.
            DriverInfo = new DriverInfo(from.driverInfo);

            // The Configuration setter needs a non-null DeviceModuleConfig from the subclass at
            // this point, and it fires a change event on the new module.
            Configuration = from.Configuration;
            // Only the field is copied. While a config exists, DemoMode still reports the config's
            // own value.
            demoMode = from.demoMode;
            documentation = from.documentation;

            //Name from configurable element and the module config name should be synchronized.
            if (DeviceModuleConfig != null)
                DeviceModuleConfig.Name = from.name;

            // base clone constructor will not clone the slot number for a module.
            slotNr = from.slotNr;
        }

        #endregion Constructor

        /// <summary>
        /// Abstract property that must be overridden in subclasses that return the IDeviceModuleConfig object
        /// </summary>
        public abstract IDeviceModuleConfig DeviceModuleConfig { get; set; }

        #region Properties
        /// <summary>
        /// Returns the device driver name
        /// </summary>
        public string DeviceDriverName
        {
            get
            {
                // The constructors reject a null driver info, but the DriverInfo setter does not,
                // and a null here throws.
                return driverInfo.Name;
            }
        }

        /// <summary>
        /// Get or set a documentation message associated with that module only.
        /// </summary>
        public string Documentation
        {
            get { return documentation; }
            set
            {
                // The old value is captured before assignment so the change event carries both old
                // and new.
                object oldDoc = Documentation;
                documentation = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Documentation.ToString(), oldDoc, value);
            }
        }

        /// <summary>
        /// Gets or sets the device active or not
        /// </summary>
        public bool Active
        {
            // Active and Configuration have no field of their own. They read and write the config,
            // so they throw while DeviceModuleConfig is null, unlike DemoMode.
            get { return DeviceModuleConfig.Active; }
            set 
            {
                bool oldActive = DeviceModuleConfig.Active;
                DeviceModuleConfig.Active = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Active.ToString(), oldActive, value); 
            }
        }

        /// <summary>
        /// Gets or sets the device configuration
        /// </summary>
        public virtual string Configuration
        {
            get { return DeviceModuleConfig.Configuration; }
            set 
            {
                string oldConfiguration = DeviceModuleConfig.Configuration;
                DeviceModuleConfig.Configuration = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Configuration.ToString(), oldConfiguration, value); 
            }
        }

        /// <summary>
        /// Gets or sets the device demo mode.
        /// </summary>
        public DeviceDemoModeEnum DemoMode
        {
            get
            {
                return
                    (DeviceModuleConfig != null)
                    ? DeviceModuleConfig.DemoMode
                    : demoMode;
            }
            set
            {
                // This reads the property, so the old value is the config's when a config exists.
                DeviceDemoModeEnum oldDemoMode = DemoMode;
                // The field and the config are both written so they agree. The field keeps the
                // value while no config is present.
                demoMode = value;

                if (DeviceModuleConfig != null)
                    DeviceModuleConfig.DemoMode = demoMode;

                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.DemoMode.ToString(), oldDemoMode, value);
            }
        }

        /// <summary>
        /// The driver interface.
        /// </summary>
        public IDeviceDriver DeviceDriver
        {
            get
            {
                // The driver is looked up on every call from the current driverInfo, so replacing
                // DriverInfo changes the driver returned.
                return DeviceDriverFactory.Instance[driverInfo];
            }
        }

        /// <summary>
        /// Driver information ( GUID, name and version) of the module.
        /// </summary>
        public virtual DriverInfo DriverInfo
        {
            get
            {
                return driverInfo;
            }
            set
            {
                DriverInfo oldDriverInfo = driverInfo;
                driverInfo = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.DriverInfo.ToString(), oldDriverInfo, value);
            }
        }

        #endregion Properties

        #region Overriden properties from base class
        /// <summary>
        /// Gets the image that represents the DeviceModule
        /// </summary>
        public override Image Image
        {
            get
            {
                return DeviceDriver.GetImage(DriverInfo);
            }
        }

        /// <summary>
        /// Gets index in an image list where the image that represents the DeviceModule can be found
        /// </summary>
        public override int ImageIndex
        {
            // -1 means no image-list entry; the Image property supplies the picture.
            get { return -1; }
        }

        /// <summary>
        /// Gets or sets device the module is connected with
        /// </summary>
        public Device Device
        {
            get { return device; }
            set
            {
                // Unlike the other setters, this one fires the change event but does not set
                // Modified.
                object oldDevice = device;
                device = value;
                FirePropertyChangeEvent(EntityPropertyEnum.Device.ToString(), oldDevice, value);
            }
        }

        /// <summary>
        /// Gets or sets the slot number that this module uses in the device under the project tree.
        /// </summary>
        public uint SlotNr
        {
            get { return slotNr; }
            // This setter neither sets Modified nor fires a change event.
            set { slotNr = value; }
        }

        internal override void UpdateProjectRef(ProjectBase prj)
        {
            base.UpdateProjectRef(prj);
            // The config's ID is set after the base update, so it matches the element's ID as it
            // stands then.
            if( DeviceModuleConfig!=null )
                DeviceModuleConfig.ID = ID;
        }

        #endregion Overriden properties from base class

        #region Verify methods based on rules

        /// <summary>
        /// This method defines all the rules needed to control the consistency and existing of
        /// a specific PMD object.
        /// </summary>
        private static void CreateRules()
        {
        }

        /// <summary>
        /// Add specific rules for this object type.
        /// </summary>
        /// <param name="rulesToCheck">Rules list to add rules to.</param>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            // When the static list is null, nothing is added, not even the base rules.
            if (typeRulesList != null)
            {
                base.AddTypeRules(rulesToCheck);
                rulesToCheck.AddRange(typeRulesList);
            }
        }

        #endregion Verify methods based on rules

        #region methods from base class
        /// <summary>
        /// The name of the object
        /// </summary>
        public override string Name
        {
            get
            {
                return name;
            }
            set
            {
                // The base name is set first, then copied into the config so both names stay the
                // same.
                base.Name = value;
                //Name from configurable element and the module config name should be synchronized.
                if (DeviceModuleConfig!=null)
                    DeviceModuleConfig.Name = value;

            }
        }

        /// <summary>
        /// Subscribe to the events fired by this DeviceModule, delegating them to the project manager.
        /// These events are specified in notify.doc
        /// PMC.DeviceModule.OnDevicePropertyChanged
        /// PMC.DeviceModule.OnChangingName
        /// PMC.DeviceModule.OnChangedName
        /// </summary>
        protected void SubscribeEvents()
        {
            if (deviceModuleProxy != null && deviceModuleProxy.ModuleConfig != null)
            {
                deviceModuleProxy.ModuleConfig.PropertyChanged += OnDevicePropertyChanged;

                IPropertyProvider paramProvider = deviceModuleProxy.ModuleConfig.ParameterProvider;
                if (paramProvider != null)
                {
                    // Each call adds the handlers again, and a second subscription makes every
                    // event fire twice. Pair calls with UnsubscribeEvents.
                    paramProvider.NameChanged += OnChangedName;
                    paramProvider.NameChanging += OnChangingName;
                }
            }
        }

        /// <summary>
        /// Unsubscribe the events we need to keep track of.
        /// </summary>
        protected void UnsubscribeEvents()
        {
            if (deviceModuleProxy != null && deviceModuleProxy.ModuleConfig != null)
            {
                // Removing a handler that was never added does nothing, so calling this without a
                // prior subscribe is harmless.
                deviceModuleProxy.ModuleConfig.PropertyChanged -= OnDevicePropertyChanged;

                IPropertyProvider paramProvider = deviceModuleProxy.ModuleConfig.ParameterProvider;
                if (paramProvider != null)
                {
                    paramProvider.NameChanged -= OnChangedName;
                    paramProvider.NameChanging -= OnChangingName;
                }
            }
        }

        public override bool PMCEquals(Siemens.Automation.PMC.Base.DOMPure.Framework.ConfigurableElement obj)
        {
            DeviceModule module = obj as DeviceModule;
            if (module == null) return false;
            if (Object.ReferenceEquals(this, module)) return true;
            // Module fields are compared first; base.PMCEquals runs only when all of them match.
            // Configuration is compared as text. Device and Active are not compared here.
            if (!driverInfo.Equals(module.driverInfo)) return false;
            if (DeviceModuleConfig.Configuration != module.DeviceModuleConfig.Configuration) return false;
            if (demoMode != module.demoMode) return false;
            if (documentation != module.documentation) return false;
            if (slotNr != module.slotNr) return false;

            return base.PMCEquals(obj);
        }

        #endregion methods from base class

        #region NON-MODIFIED PROPERTIES, TABLES, METHODS

        /// <summary>
        /// Event fired when something is changed in the device configuration.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<DeviceConfigurationChangedEventArgs> ConfigurationPropertyChanged;

        /// <summary>
        /// Notifies the observers about a change in the configuration.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The configuration change event.</param>
        protected void OnDevicePropertyChanged(object sender, DeviceConfigurationChangedEventArgs e)
        {
            // The sender is replaced by this module, so observers see the module rather than the
            // config.
            if (ConfigurationPropertyChanged != null)
                ConfigurationPropertyChanged(this, e);
        }

        /// <summary>
        /// The project may veto the rename. Its answer becomes e.Cancel for the parameter provider.
        /// </summary>
        protected void OnChangingName(object sender, NameChangingEventArgs e)
        {
            //Delegate the name change request to the project.
            e.Cancel = FireNameChangingEvent(e.OldName, e.NewName);
        }

        /// <summary>
        /// Notifies the observers of the project manager about a name change in the configured parameter.
        /// This propagates the name change to the device config. The config parameters might be propagated to multiple configs,
        ///     pipe this step through the project manager to accommodate this behaviour.
        /// These events are specified in notify.doc
        /// PAC.DeviceModule.OnChangedName
        /// PAC.DeviceModule.FireNameChangeEvent
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The name change event.</param>
        protected void OnChangedName(object sender, NameChangedEventArgs e)
        {
            //Direct change each time this event is fired to DM. This extra altering command is not
            // available to other setting mechanisms through the DM.
            //This event is fired at all the parameters. In case of single change, this must only
            //  be executed once.
            Name = e.NewName;

            // Name is set directly above, and the command records the new and old name. Project
            // must be set, or this throws.
            CmdUpdateProperty cmdUpdateProperty = CmdUpdateProperty.Create(
                this.Project,
                this,
                EntityPropertyEnum.Name.ToString(),
                e.NewName,
                e.OldName,
                null);

            this.Project.CommandManager.ExecuteCommand(cmdUpdateProperty);
        }

        #endregion NON-MODIFIED PROPERTIES, TABLES, METHODS

        public override void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);
        }

        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);
        }

        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            base.OnRemovedFromProjectBase(project);
        }

        #region ILicensed methods
        public override int LicensePoints
        {
            get
            {
                // A module without a config counts 0 license points.
                if (DeviceModuleConfig != null)
                {
                    return DeviceModuleConfig.LicensePoints;
                }
                else
                {
                    return 0;
                }
            }
        }
        #endregion ILicensed methods
    }
}
