namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using System.Text;

	using log4net;

	using Siemens.Automation.PMC.Base.Datatypes.Drivers;
	using Siemens.Automation.PMC.Base.Datatypes.Enums;
	using Siemens.Automation.PMC.Base.Datatypes.Events;
	using Siemens.Automation.PMC.Base.DOM.Common.Commands;
	using Siemens.Automation.PMC.Base.DOM.Framework;
	using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
	using Siemens.Automation.PMC.Base.Interfaces;

	/// <summary>
	/// Class describing the DeviceModules of a <see cref="Device"/>
	/// </summary>
	[Serializable]
	public abstract class DeviceModule : ConfigurableElement
	{
		/// <summary>
		/// The logger.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Information about the DeviceDriver.
		/// </summary>
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private DriverInfo driverInfo;

		/// <summary>
		/// The demo mode under which this device module was compiled.
		/// </summary>
		/// <seealso cref="DeviceDemoModeEnum"/>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		protected DeviceDemoModeEnum demoMode;

		/// <summary>
		/// RulesList for the object.
		/// Used by GenericValidationRule for determining which rules should be applied to check this object.
		/// </summary>
		[NonSerialized]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private static RulesList typeRulesList;

		/// <summary>
		/// The documentation.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		private string documentation;

		/// <summary>
		/// The device.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		private Device device;

		/// <summary>
		/// The slot number.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		protected uint slotNr;

		/// <summary>
		/// Temporary surrogate for driver related information.
		/// It is used for DeviceModule serialization.
		/// </summary>
		protected DriverSerializationProxy deviceModuleProxy = null;


		/// <summary>
		/// Initializes static members of the <see cref="DeviceModule"/> class.
		/// </summary>
		static DeviceModule()
		{
			// The static constructor runs once per AppDomain, so every DeviceModule instance
			// shares this one rule list; CreateRules adds nothing, leaving only the base rules.
			typeRulesList = new RulesList();
			CreateRules();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="moduleName">
		/// The module Name.
		/// </param>
		/// <param name="moduleDescription">
		/// The module Description.
		/// </param>
		/// <param name="driverInfo">
		/// The driverInfo .
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// The driverInfo is null.
		/// </exception>
		public DeviceModule(string moduleName, string moduleDescription, DriverInfo driverInfo)
			: base(moduleName, moduleDescription)
		{
			// Checked before assignment because DeviceDriverName, DeviceDriver, Image and
			// PMCEquals all dereference driverInfo without a null check.
			if (driverInfo == null)
			{
				throw new ArgumentNullException("driverInfo");
			}

			// Goes through the property setter, so construction already marks the module modified
			// and raises a DriverInfo property change.
			this.DriverInfo = driverInfo;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceModule"/> class. 
		/// </summary>
		/// <param name="moduleName">
		/// Name of the device module.
		/// </param>
		/// <param name="moduleDescription">
		/// The module Description.
		/// </param>
		/// <param name="driverInfo">
		/// The driver Info.
		/// </param>
		/// <param name="moduleConfiguration">
		/// The module Configuration.
		/// </param>
		public DeviceModule(string moduleName, string moduleDescription, DriverInfo driverInfo, string moduleConfiguration)
			: this(moduleName, moduleDescription, driverInfo)
		{
			// DeviceModuleConfig is abstract, so this depends on the derived class returning a
			// non-null config by the time the base constructors finish.
			this.DeviceModuleConfig.Configuration = moduleConfiguration;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceModule"/> class as a copy of another one.
		/// </summary>
		/// <param name="from">
		/// From.
		/// </param>
		public DeviceModule(DeviceModule from)
			: base(from)
		{
			// A fresh DriverInfo copy is made so the clone and the source never share one
			// DriverInfo instance.
			this.DriverInfo = new DriverInfo(from.driverInfo);
			// Configuration is virtual and writes through DeviceModuleConfig, so the derived class
			// must already supply a config here; the null check below comes after this use.
			Configuration = from.Configuration;
			this.demoMode = from.demoMode;
			this.documentation = from.documentation;
			// The name is copied from the source's name field rather than its config, matching the
			// Name getter, which does not rely on the config.
			if (DeviceModuleConfig != null)
			{
				this.DeviceModuleConfig.Name = from.name;
			}

			this.slotNr = from.slotNr;
		}

		/// <summary>
		/// Gets the device driver name
		/// </summary>
		public string DeviceDriverName
		{
			get
			{
				return this.driverInfo.Name;
			}
		}

		/// <summary>
		/// Gets or sets the documentation.
		/// </summary>
		/// <value>
		/// The documentation.
		/// </value>
		public string Documentation
		{
			get
			{
				return this.documentation;
			}

			set
			{
				var oldValue = this.Documentation;
				this.documentation = value;
				this.Modified = true;
				this.FirePropertyChangeEvent(EntityPropertyEnum.Documentation.ToString(), oldValue, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the module is active or not..
		/// </summary>
		/// <value>
		/// True if active, false if not.
		/// </value>
		public bool Active
		{
			get
			{
				return this.DeviceModuleConfig.Active;
			}

			set
			{
				var oldValue = this.DeviceModuleConfig.Active;
				this.DeviceModuleConfig.Active = value;
				this.Modified = true;
				this.FirePropertyChangeEvent(EntityPropertyEnum.Active.ToString(), oldValue, value);
			}
		}

		/// <summary>
		/// Gets or sets the configuration.
		/// </summary>
		/// <value>
		/// The configuration.
		/// </value>
		public virtual string Configuration
		{
			get
			{
				return this.DeviceModuleConfig.Configuration;
			}

			set
			{
				var oldValue = this.DeviceModuleConfig.Configuration;
				this.DeviceModuleConfig.Configuration = value;
				this.Modified = true;
				this.FirePropertyChangeEvent(EntityPropertyEnum.Configuration.ToString(), oldValue, value);
			}
		}

		/// <summary>
		/// Gets or sets the demonstration mode.
		/// </summary>
		/// <seealso cref="DeviceDemoModeEnum"/>
		public DeviceDemoModeEnum DemoMode
		{
			get
			{
				// The config wins when present; the demoMode field is only the fallback once the
				// config is gone, as during project loading.
				if (this.DeviceModuleConfig != null)
				{
					return this.DeviceModuleConfig.DemoMode;
				}

				return this.demoMode;
			}

			set
			{
				// The old value is read through the property, so the change event reports what the
				// config held, not the possibly stale field.
				var oldValue = this.DemoMode;
				this.demoMode = value;
				if (this.DeviceModuleConfig != null)
				{
					this.DeviceModuleConfig.DemoMode = this.demoMode;
				}

				this.Modified = true;
				this.FirePropertyChangeEvent(EntityPropertyEnum.DemoMode.ToString(), oldValue, value);
			}
		}
		
		/// <summary>
		/// Gets the device driver.
		/// </summary>
		public IDeviceDriver DeviceDriver
		{
			get
			{
				// The driver is looked up from the factory on every access and is not cached on
				// the module.
				return DeviceDriverFactory.Instance[this.driverInfo];
			}
		}

		/// <summary>
		/// Gets or sets DriverInfo.
		/// </summary>
		/// <remarks>
		/// Implementation detail:
		/// this could be a readonly property, but we need it to be writable so that the AlignTypeName command could be undone, because it manipulates it.
		/// </remarks>
		public virtual DriverInfo DriverInfo
		{
			get
			{
				return this.driverInfo;
			}

			set
			{
				var oldValue = this.driverInfo;
				this.driverInfo = value;
				this.Modified = true;
				this.FirePropertyChangeEvent(EntityPropertyEnum.DriverInfo.ToString(), oldValue, value);
			}
		}

		/// <summary>
		/// Gets the device module image which is loaded from the device driver.
		/// </summary>
		public override Image Image
		{
			get
			{
				return this.DeviceDriver.GetImage(this.DriverInfo);
			}
		}

		/// <summary>
		/// Gets a value indicating what image should be used.
		/// </summary>
		public override int ImageIndex
		{
			get
			{
				// Minus one means no index image is used; the Image property supplies the picture
				// from the driver instead.
				return -1;
			}
		}

		/// <summary>
		/// Gets or sets the device.
		/// </summary>
		public Device Device
		{
			get
			{
				return this.device;
			}

			set
			{
				var oldValue = this.device;
				this.device = value;
				// Unlike the other setters this does not set Modified, so reassigning the owning
				// device alone does not make the module dirty.
				this.FirePropertyChangeEvent(EntityPropertyEnum.Device.ToString(), oldValue, value);
			}
		}

		/// <summary>
		/// Gets or sets the slot nr.
		/// </summary>
		public uint SlotNr
		{
			get
			{
				return this.slotNr;
			}

			set
			{
				// No Modified flag and no change event here, so callers that need undo or dirty
				// tracking must handle the slot change themselves.
				this.slotNr = value;
			}
		}

		/// <summary>
		/// Updates the project reference.
		/// </summary>
		/// <param name="prj">
		/// The prj.
		/// </param>
		internal override void UpdateProjectRef(ProjectBase prj)
		{
			base.UpdateProjectRef(prj);
			if (DeviceModuleConfig != null)
			{
				// Keeps the config ID in step with the element ID, which the base call may have
				// just assigned.
				DeviceModuleConfig.ID = ID;
			}
		}

		/// <summary>
		/// Fills the type rules list. No type specific rules are defined.
		/// </summary>
		private static void CreateRules()
		{
		}

		/// <summary>
		/// Builds a <see cref="RulesList"/> with the types rules of the class.
		/// </summary>
		/// <param name="rulesToCheck">The internal rules list</param>
		protected override void AddTypeRules(RulesList rulesToCheck)
		{
			base.AddTypeRules(rulesToCheck);
			// Base rules are added first, then this type's shared list, so every level of the
			// hierarchy contributes its rules.
			rulesToCheck.AddRange(typeRulesList);
		}

		/// <summary>
		/// Gets or sets the Name.
		/// </summary>
		public override string Name
		{
			get
			{
				// Getting the name from connfigurable element (from base class) instead of config, config will be nulled by the time (on project loading) we ask for the name.
				return this.name;
			}

			set
			{
				// The base name is set first so the field stays authoritative even when no config
				// exists.
				base.Name = value;

				if (DeviceModuleConfig != null)
				{
					DeviceModuleConfig.Name = value;
				}
			}
		}

		/// <summary>
		/// Subscribes to the different events.
		/// </summary>
		protected void SubscribeEvents()
		{
			// Only proxy configs are wired; a module with no proxy or a proxy without a config
			// subscribes to nothing.
			if (deviceModuleProxy != null && deviceModuleProxy.ModuleConfig != null)
			{
				deviceModuleProxy.ModuleConfig.PropertyChanged += new EventHandler<DeviceConfigurationChangedEventArgs>(this.OnDevicePropertyChanged);

				if (deviceModuleProxy.ModuleConfig.ParameterProvider != null)
				{
					// only possible if config parameters got deserialized
					deviceModuleProxy.ModuleConfig.ParameterProvider.NameChanged += new EventHandler<NameChangedEventArgs>(OnChangedName);
					deviceModuleProxy.ModuleConfig.ParameterProvider.NameChanging += new EventHandler<NameChangingEventArgs>(OnChangingName);
				}
			}
		}

		/// <summary>
		/// Unsubscribes from the different events.
		/// </summary>
		protected void UnsubscribeEvents()
		{
			if (deviceModuleProxy != null && deviceModuleProxy.ModuleConfig != null)
			{
				// Removing a fresh delegate works because delegate equality compares target and
				// method, so this matches the one added in SubscribeEvents.
				deviceModuleProxy.ModuleConfig.PropertyChanged -= new EventHandler<DeviceConfigurationChangedEventArgs>(this.OnDevicePropertyChanged);

				if (deviceModuleProxy.ModuleConfig.ParameterProvider != null)
				{
					// only possible if config parameters got deserialized
					deviceModuleProxy.ModuleConfig.ParameterProvider.NameChanged -= new EventHandler<NameChangedEventArgs>(OnChangedName);
					deviceModuleProxy.ModuleConfig.ParameterProvider.NameChanging -= new EventHandler<NameChangingEventArgs>(OnChangingName);
				}
			}
		}

		/// <summary>
		/// Performs application level equality comparison with the specified object.
		/// </summary>
		/// <param name="obj">
		/// The obj.
		/// </param>
		/// <returns>
		/// <value>True</value> if the models are PMC equal.
		/// </returns>
		public override bool PMCEquals(ConfigurableElement obj)
		{
			DeviceModule other = obj as DeviceModule;
			if (other == null)
			{
				return false;
			}

			if (object.ReferenceEquals(this, other))
			{
				return true;
			}

			// driverInfo is assumed non-null here, which the constructor guarantees.
			if (!this.driverInfo.Equals(other.driverInfo))
			{
				return false;
			}

			// Both modules must have a config, otherwise this throws a NullReferenceException.
			if (DeviceModuleConfig.Configuration != other.DeviceModuleConfig.Configuration)
			{
				return false;
			}

			if (this.demoMode != other.demoMode)
			{
				return false;
			}

			if (this.documentation != other.documentation)
			{
				return false;
			}

			if (this.slotNr != other.slotNr)
			{
				return false;
			}

			// Only when every field of this level matches does the comparison defer to the base
			// for the shared fields.
			return base.PMCEquals(obj);
		}

		/// <summary>
		/// Temporary surrogate for driver related information.
		/// It is used for DeviceModule serialization.
		/// </summary>
		[Serializable]
		protected sealed class DriverSerializationProxy : ISerializable
		{
			/// <summary>
			/// The logger.
			/// </summary>
			private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

			/// <summary>
			/// Gets the ModuleConfig.
			/// </summary>
			public IDeviceModuleConfig ModuleConfig
			{
				get
				{
					return this.moduleConfig;
				}
			}

			/// <summary>
			/// Gets the driver information.
			/// </summary>
			public DriverInfo DriverInfo
			{
				get
				{
					return this.di;
				}
			}

			/// <summary>
			/// The module configuration.
			/// </summary>
			private IDeviceModuleConfig moduleConfig = null;

			/// <summary>
			/// The driver information.
			/// </summary>
			private DriverInfo di;

			/// <summary>
			/// Initializes a new instance of the <see cref="DriverSerializationProxy"/> class.
			/// </summary>
			/// <param name="inDI">
			/// The driver information.
			/// </param>
			/// <param name="inModuleConfig">
			/// The module configuration.
			/// </param>
			/// <exception cref="ArgumentNullException">
			/// Argument was null.
			/// </exception>
			public DriverSerializationProxy(DriverInfo inDI, IDeviceModuleConfig inModuleConfig)
			{
                if( inDI == null )
                {
                    throw new ArgumentNullException( "DriverInfo must not be null." );
                }

                if (inModuleConfig == null)
                {
                    throw new ArgumentNullException("Config model must not be null.");
                }

				// The proxy keeps its own DriverInfo copy, so later edits to the module's
				// DriverInfo do not change what gets serialized.
				this.di = new DriverInfo(inDI);
				this.moduleConfig = inModuleConfig;
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="DriverSerializationProxy"/> class.
			/// </summary>
			/// <param name="info">
			/// The info about the driver.
			/// </param>
			/// <param name="context">
			/// The context for the serialization.
			/// </param>
			private DriverSerializationProxy(SerializationInfo info, StreamingContext context)
			{
				// Any failure below is logged and swallowed, so a proxy can come out with a null
				// DriverInfo or a null config; SubscribeEvents tolerates a null config.
				logger.Info("Making new proxy from stream.");
				try
				{
					// get device driver info
					this.di = info.GetValue("DriverInfo", typeof(DriverInfo)) as DriverInfo;

					// create a new config based on DriverInfo
					this.moduleConfig = DeviceDriverFactory.Instance[this.di].GetNewDeviceModuleConfig(this.di);

					// get the configuration string, that module config parses when created
					string configString = info.GetValue("ModuleConfigString", typeof(string)) as string;

					// load the configuration from the string
					this.moduleConfig.Configuration = configString;
				}
				catch (Exception e)
				{
					if (this.di != null)
					{
						logger.Error("Problem deserializing a driver:" + this.di.ToString() + ": " + e.Message);
					}
					else
					{
						logger.Error("Could not get DriverInfo from stream: " + e.Message);
					}

					logger.Debug(e);
				}
			}

			#region ISerializable Members

			/// <summary>
			/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
			/// </summary>
			/// <param name="info">The Serialization info.</param>
			/// <param name="context">The serialization context.</param>
			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				logger.Info("Get object data of the proxy.");
				// DriverInfo is written outside the try, so a failure here propagates, while a
				// failure reading the config only leaves the config string out.
				info.AddValue("DriverInfo", this.di);
				try
				{
					string cfgString = string.Empty;
					if (this.moduleConfig != null)
					{
						cfgString = this.moduleConfig.Configuration;
						// A null configuration is saved as an empty string, so loading always gets
						// a string value back.
						if (cfgString == null)
						{
							cfgString = string.Empty;
						}
					}

					info.AddValue("ModuleConfigString", cfgString);
				}
				catch (Exception e)
				{
					logger.Error("Problem serializing driver configuration string: " + e.Message);
					logger.Debug(e);
				}
			}

			#endregion

			/// <summary>
			/// Returns a human readable string representation of the driver information.
			/// </summary>
			/// <returns>
			/// A human readable string representation of the driver information.
			/// </returns>
			public override string ToString()
			{
				StringBuilder b = new StringBuilder();
				b.Append("DI: ");

				if (this.di != null)
				{
					b.Append(this.di.ToString());
				}
				else
				{
					b.Append("<null>");
				}

				b.Append("Module: ");

				if (this.moduleConfig != null)
				{
					b.Append(this.moduleConfig.ToString());
				}
				else
				{
					b.Append("<null>");
				}

				return b.ToString();
			}
		}

		/// <summary>
		/// Event for a changing configuration property of the module.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<DeviceConfigurationChangedEventArgs> ConfigurationPropertyChanged;

		/// <summary>
		/// Event to fire an event that the configuration property of the module has changed.
		/// </summary>
		/// <param name="sender">Object which changed.</param>
		/// <param name="e">Additional information.</param>
		protected void OnDevicePropertyChanged(object sender, DeviceConfigurationChangedEventArgs e)
		{
			if (this.ConfigurationPropertyChanged != null)
			{
				this.ConfigurationPropertyChanged(this, e);
			}
		}

		/// <summary>
		/// Gets or sets the device module configuration object with base class type.
		/// For getting or setting all related configs, you need to derive and refer it with the derived config interface
		/// </summary>
		public abstract IDeviceModuleConfig DeviceModuleConfig
		{
			get;
			set;
		}

		#region IParameterProvider events

		/// <summary>
		/// Eventhandler for changing the name of a device module
		/// </summary>
		/// <param name="sender">The device module that changed</param>
		/// <param name="e">The argument with old and new values</param>
		protected void OnChangingName(object sender, NameChangingEventArgs e)
		{
			// Cancelling the parameter provider rename follows whatever the module's own
			// name-changing listeners decide.
			e.Cancel = FireNameChangingEvent(e.OldName, e.NewName);
		}

		/// <summary>
		/// Eventhandler for the nameChanged event which updates and executes the CmdUpdateProperty
		/// </summary>
		/// <param name="sender">The entity that changed</param>
		/// <param name="e">The argument with old/new names</param>
		protected void OnChangedName(object sender, NameChangedEventArgs e)
		{
			// The name is applied directly first; the command then records the old and new names
			// so the rename can be undone.
			this.Name = e.NewName;
			CmdUpdateProperty renameCommand = CmdUpdateProperty.Create(this.Project, this, EntityPropertyEnum.Name.ToString(), e.NewName, e.OldName, null);
			this.Project.CommandManager.ExecuteCommand(renameCommand);
		}

		#endregion

		/// <summary>
		/// Called when [load].
		/// </summary>
		/// <param name="prj">
		/// The prj.
		/// </param>
		public override void OnLoad(ProjectBase prj)
		{
			// overriden to be able to add logic from child hierarchy as well
			base.OnLoad(prj);
		}

		/// <summary>
		/// Method of <see cref="ConfigurableElement"/> that adds an object to a <see cref="Project"/>
		/// </summary>
		/// <param name="project">Project in which the <see cref="DeviceModule"/> should be added</param>
		internal override void OnAddedInProjectBase(ProjectBase project)
		{
			// overriden to be able to add logic from child hierarchy as well
			base.OnAddedInProjectBase(project);
		}

		/// <summary>
		/// Method of <see cref="ConfigurableElement"/> that removes an object from a <see cref="Project"/>
		/// </summary>
		/// <param name="project">Project from which the <see cref="DeviceModule"/> should be removed</param>
		internal override void OnRemovedFromProjectBase(ProjectBase project)
		{
			// overriden to be able to add logic from child hierarchy as well
			base.OnRemovedFromProjectBase(project);
		}

		/// <summary>
		/// Gets the license points of this <see cref="DeviceModule"/>.
		/// </summary>
		public override int LicensePoints
		{
			get
			{
				if (this.DeviceModuleConfig != null)
				{
					return this.DeviceModuleConfig.LicensePoints;
				}

				// A module without a config counts zero license points.
				return 0;
			}
		}
	}
}
