/*
 * Models a switching device in the configuration object model. It holds rated electrical data,
 * installation details and six nested settings objects (five protection kinds and a fuse), each a
 * ConfigurableElement with its own change events. Every settable property follows one pattern:
 * keep the old value, store the new one, set Modified, then raise a property-change event carrying
 * both values. Driver-specific configuration lives in a DriverSerializationProxy: the DriverInfo
 * setter rebuilds it from the device driver, OnLoad reconnects it after loading, and
 * SwitchingDeviceConfig and the Supported... properties read through it. PMCClone deep-copies the
 * nested settings, PMCEquals compares every value field and nested object, and a static rule list
 * adds a check that the device type is not Undefined.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using log4net;
using System.Reflection;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;


namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
	/// <summary>
	/// Summary description for SwitchingDevice.
	/// </summary>
	[System.Serializable()]
    public class SwitchingDevice : Device, IHmiSwitchingDevice
	{
		// entries
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Shared by all instances and left out of cloning; TypeName returns this same object for
		/// every switching device.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private	static ResourceText typeName			= new ResourceText ("SwitchingDeviceTypeName");

        /// <summary>
        /// The PLC this device is linked to. The copy constructor does not copy it, so a clone
        /// starts with no PLC, and while it is null the measuring-point hooks do nothing.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		private PLC plc;
        
        /// <summary>
        /// Starts as Fixed, so a new device has an assembly technique before any setter runs.
        /// </summary>
        [MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		private SwitchingDeviceAssemblyTechniqueEnum assemblyTechnique				= SwitchingDeviceAssemblyTechniqueEnum.Fixed;

        /// <summary>
        /// Has no initializer; the one registered type rule reports the device as broken while this
        /// equals SwitchingDeviceTypeEnum.Undefined.
        /// </summary>
        [MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		private SwitchingDeviceTypeEnum switchingDeviceType;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		private DeviceWiringTypeEnum wiringType;

        #region rules
        /// <summary>
        /// One static list for all switching devices, filled once by the static constructor and
        /// excluded from serialization and cloning; AddTypeRules appends its rules to every
        /// instance's rule check.
        /// </summary>
        [NonSerialized]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private static RulesList typeRulesList	= new RulesList();
        #endregion rules

		//IPowerSupply
        [MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		private double	ratedCurrent				= 0;

        /// <summary>
        /// Like every double field here, it starts at 0 and is compared exactly with != in
        /// PMCEquals.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		private double	ratedVoltage				= 0;

        [MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		private CurrentTypeEnum ratedVoltageType;

        /// <summary>
        /// Exact comparison means values that differ only by rounding make two otherwise identical
        /// devices unequal.
        /// </summary>
        [MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		private double	ratedUltimateShortCircuitBreakingCapacity = 0;

        /// <summary>
        /// Starts at 0, and the setter accepts any int, including zero and negative values, without
        /// a range check.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		private int		numberOfPoles;


        [MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		private double	ambientTemperature		= 0;

        /// <summary>
        /// Text fields start as an empty string rather than null; PMCEquals compares them by value
        /// with !=, so null and an empty string count as different.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		private string frameSize				= "";

        [ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		private PMC.Base.Datatypes.Enums.SwitchingDevice.InstallationTypeEnum installationType;

        /// <summary>
        /// Starts as FuzzyBoolEnum.Unknown until a caller sets it.
        /// </summary>
        [MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		private FuzzyBoolEnum motorDrive = FuzzyBoolEnum.Unknown;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		private string triggeringCharacteristics = "";


        [ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private string orderNumber					= "";

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		private string applicationCategory			= "";

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		private string protection					= "";

        //protection Devices
        [ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		private OverloadProtectionL overloadProtectionLValue = new OverloadProtectionL ();

        /// <summary>
        /// Each nested settings object is created here, so the getters and PMCEquals can call into
        /// them without null checks. They are exposed read-only and edited through their own
        /// properties.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		private NConductorProtection nConductorProtectionValue = new NConductorProtection ();

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		private ShorttimeDelayedShortcircuitProtection shorttimeDelayedShortcircuitProtectionValue = new ShorttimeDelayedShortcircuitProtection ();

		[ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private UndelayedShortcircuitProtection undelayedShortcircuitProtectionValue = new  UndelayedShortcircuitProtection ();

        [MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		private GroundFaultProtection groundFaultProtectionValue = new GroundFaultProtection ();

        /// <summary>
        /// The fuse data is a separate ConfigurableElement and fires its own change events, not the
        /// device's.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		private Fuse fuseValue = new Fuse ();

        #region construction & destruction

        /// <summary>
        /// Runs once, before the first SwitchingDevice is created or a static member is used, and
        /// fills the shared typeRulesList.
        /// </summary>
        static SwitchingDevice()
        {
            // Because this runs in the static constructor, the rule is added exactly once, however
            // many devices are created.
            CreateRules();
        }

        /// <summary>
        /// Passes name, description and driver info to Device. The switching-specific fields keep
        /// the initializers shown above.
        /// </summary>
        public SwitchingDevice(string deviceName, string deviceDescription, DriverInfo driverInfo)
            : base(deviceName, deviceDescription, driverInfo)
        {
		}

        /// <summary>
        /// Same as the constructor above, with a configuration string also passed to the Device
        /// constructor.
        /// </summary>
        public SwitchingDevice(string deviceName, string deviceDescription, DriverInfo driverInfo, string deviceConfiguration)
            : base(deviceName, deviceDescription, driverInfo, deviceConfiguration)
        {
		}

        #endregion

        #region cloning

        /// <summary>
		/// copy constructor.
		/// </summary>
		/// <param name="from"></param>
		public SwitchingDevice (SwitchingDevice from)
            : base(from)
		{
			// Enum, numeric and string fields are copied directly. Strings are immutable, so
			// sharing the reference has no effect on either device.
			assemblyTechnique = from.assemblyTechnique;
			switchingDeviceType = from.switchingDeviceType;
			wiringType = from.wiringType;
			ambientTemperature = from.ambientTemperature;
			applicationCategory = from.applicationCategory;
			frameSize = from.frameSize;
			installationType = from.installationType;
			motorDrive = from.motorDrive;
			numberOfPoles = from.numberOfPoles;
			orderNumber = from.orderNumber;
			protection = from.protection;
			ratedCurrent = from.ratedCurrent;
			ratedUltimateShortCircuitBreakingCapacity = from.ratedUltimateShortCircuitBreakingCapacity;
			ratedVoltage = from.ratedVoltage;
			ratedVoltageType = from.ratedVoltageType;
			triggeringCharacteristics = from.triggeringCharacteristics;
			// Each nested settings object is rebuilt through its own copy constructor, so editing
			// the clone's protection or fuse settings does not change the source device.
			overloadProtectionLValue = new OverloadProtectionL (from.overloadProtectionLValue);
			nConductorProtectionValue = new NConductorProtection (from.nConductorProtectionValue);
			shorttimeDelayedShortcircuitProtectionValue = new ShorttimeDelayedShortcircuitProtection (from.shorttimeDelayedShortcircuitProtectionValue);
			undelayedShortcircuitProtectionValue = new UndelayedShortcircuitProtection (from.undelayedShortcircuitProtectionValue);
			groundFaultProtectionValue = new	GroundFaultProtection (from.groundFaultProtectionValue);
			fuseValue = new Fuse (from.fuseValue);		
		}

		/// <summary>
		/// Returns a new device built by the copy constructor: it gets deep copies of the six
		/// nested objects but no PLC link.
		/// </summary>
		public override ConfigurableElement PMCClone()
		{
			return new SwitchingDevice (this);
		}

		public override void UpdateFrom (ConfigurableElement updateFrom)
		{
			// Any call throws NotSupportedException. Copying state into an existing switching
			// device is not offered; only creating a new one through PMCClone is.
			throw new NotSupportedException("The method or operation is not supported for this class.");
		}
		#endregion

        #region properties

		/// <summary>
		/// Returns the live nested object, not a copy. Callers change the device's settings by
		/// setting properties on it, but cannot replace the object itself.
		/// </summary>
		public GroundFaultProtection GroundFaultProtectionValue
		{
			get
			{
				return groundFaultProtectionValue;
			}
		}

		public NConductorProtection NConductorProtectionValue
		{
			get
			{
				return nConductorProtectionValue;
			}
		}

		public OverloadProtectionL OverloadProtectionLValue
		{
			get
			{
				return overloadProtectionLValue;
			}
		}

		public ShorttimeDelayedShortcircuitProtection ShorttimeDelayedShortcircuitProtectionValue
		{
			get
			{
				return shorttimeDelayedShortcircuitProtectionValue;
			}
		}

		public UndelayedShortcircuitProtection  UndelayedShortcircuitProtectionValue
		{
			get
			{
				return undelayedShortcircuitProtectionValue;
			}
		}

		public Fuse FuseValue
		{
			get
			{
				return fuseValue;
			}
		}
    
        /// <summary>
        /// The setter does not compare old and new values, so assigning the current value still
        /// marks the device modified and raises an event.
        /// </summary>
        public DeviceWiringTypeEnum WiringType
        {
            get
            {
                return wiringType;
            }
            set
            {
                object backupVal         = wiringType;
                wiringType               = value;
                Modified            = true;
                // Here and in SwitchingDeviceType, AssemblyTechnique and PLC, the event name comes
                // from EntityPropertyEnum. The remaining properties pass string literals that
                // match their property names.
                FirePropertyChangeEvent(EntityPropertyEnum.WiringType.ToString(), backupVal, value);
            }
        }

        public SwitchingDeviceTypeEnum SwitchingDeviceType
        {
            get
            {
                return switchingDeviceType;
            }
            set
            {
                object backupVal         = switchingDeviceType;
                switchingDeviceType      = value;
                Modified            = true;
                FirePropertyChangeEvent(EntityPropertyEnum.SwitchingDeviceType.ToString(), backupVal, value);
            }
        }
        
        /// <summary>
        /// Reports which types the driver config allows. When SwitchingDeviceConfig yields null, it
        /// falls back to Undefined, and that read also writes an error to the log.
        /// </summary>
        public SwitchingDeviceTypeEnum SupportedSwitchingDeviceTypes
        {
            get
            {
                // SwitchingDeviceConfig is evaluated twice on the non-null path, so a successful
                // read goes through the type check twice.
                return SwitchingDeviceConfig == null ? SwitchingDeviceTypeEnum.Undefined :
                    SwitchingDeviceConfig.SupportedSwitchingDeviceTypes;
            }
        }

        public SwitchingDeviceAssemblyTechniqueEnum AssemblyTechnique
        {
            get
            {
                return assemblyTechnique;
            }
            set
            {
                object backupVal         = assemblyTechnique;
                assemblyTechnique        = value;
                Modified            = true;
                FirePropertyChangeEvent(EntityPropertyEnum.AssemblyTechnique.ToString(), backupVal, value);
            }
        }


        /// <summary>
        /// Same fallback as SupportedSwitchingDeviceTypes: Undefined whenever SwitchingDeviceConfig
        /// returns null.
        /// </summary>
        public SwitchingDeviceAssemblyTechniqueEnum SupportedAssemblyTechniques
        {
            get
            {
                return SwitchingDeviceConfig == null ? SwitchingDeviceAssemblyTechniqueEnum.Undefined :
                    SwitchingDeviceConfig.SupportedAssemblyTechniques;
            }
        }

        //IPowerSupply
        public PMC.Base.Interfaces.ISwitchingDeviceConfig SwitchingDeviceConfig
        {
            // Returns the proxy's driver config only when it implements ISwitchingDeviceConfig.
            // With no proxy, or a config of another type, every read logs an error and returns
            // null, so callers must check for null.
            get
            {
                if (deviceProxy == null || !(deviceProxy.DriverConfig is PMC.Base.Interfaces.ISwitchingDeviceConfig))
                {
					logger.Error("My proxy does not contain a ISwitchingDeviceConfig! FIXME!");
                    return null;
                }
                // The is-check above guarantees this as-cast is non-null here.
                return deviceProxy.DriverConfig as PMC.Base.Interfaces.ISwitchingDeviceConfig;
            }
        }

        /// <summary>
        /// The linked PLC is the one whose rules are re-checked when measuring points are assigned
        /// or removed; setting null unlinks the device.
        /// </summary>
        public PLC PLC
        {
            get
            {
                return plc;
            }
            set
            {
                object backupVal	 = plc;
                plc                  = value;
                Modified			 = true;
                FirePropertyChangeEvent(EntityPropertyEnum.PLC.ToString(), backupVal, value);
            }
        }

        public double RatedCurrent
        {
            get
            {
                return ratedCurrent;
            }
            set
            {
                object backupVal     = ratedCurrent;
                ratedCurrent         = value;
                Modified             = true;
                // Unlike the properties above, the event name is a string literal; it must be kept
                // in step if the property is renamed.
                FirePropertyChangeEvent("RatedCurrent", backupVal, value);
            }
        }

        public double RatedVoltage
        {
            get
            {
                return ratedVoltage;
            }
            set
            {
                object backupVal     = ratedVoltage;
                ratedVoltage         = value;
                Modified             = true;
                FirePropertyChangeEvent("RatedVoltage", backupVal, value);
            }
        }

        public CurrentTypeEnum RatedVoltageType
        {
            get
            {
                return ratedVoltageType;
            }
            set
            {
                object backupVal     = ratedVoltageType;
                ratedVoltageType     = value;
                Modified             = true;
                FirePropertyChangeEvent("RatedVoltageType", backupVal, value);
            }
        }

        public double RatedUltimateShortCircuitBreakingCapacity
        {
            get
            {
                return ratedUltimateShortCircuitBreakingCapacity;
            }
            set
            {
                object backupVal     = ratedUltimateShortCircuitBreakingCapacity;
                ratedUltimateShortCircuitBreakingCapacity = value;
                Modified             = true;
                FirePropertyChangeEvent("RatedUltimateShortCircuitBreakingCapacity", backupVal, value);
            }
        }

        /// <summary>
        /// No validation is done, so any int, including 0 or a negative count, is stored and
        /// reported.
        /// </summary>
        public int NumberOfPoles
        {
            get
            {
                return numberOfPoles;
            }
            set
            {
                object backupVal     = numberOfPoles;
                numberOfPoles        = value;
                Modified             = true;
                FirePropertyChangeEvent("NumberOfPoles", backupVal, value);
            }
        }

        public double AmbientTemperature
        {
            get
            {
                return ambientTemperature;
            }
            set
            {
                object backupVal     = ambientTemperature;
                ambientTemperature   = value;
                Modified             = true;
                FirePropertyChangeEvent("AmbientTemperature", backupVal, value);
            }
        }

        public string FrameSize
        {
            get
            {
                return frameSize;
            }
            set
            {
                // Null is accepted and stored as is, replacing the empty-string default.
                object backupVal     = frameSize;
                frameSize       	= value;
                Modified             = true;
                FirePropertyChangeEvent("FrameSize", backupVal, value);
            }
        }

        public PMC.Base.Datatypes.Enums.SwitchingDevice.InstallationTypeEnum InstallationType
        {
            get
            {
                return installationType;
            }
            set
            {
                object backupVal     = installationType;
                installationType     = value;
                Modified             = true;
                FirePropertyChangeEvent("InstallationType", backupVal, value);
            }
        }

        public FuzzyBoolEnum MotorDrive
        {
            get
            {
                return motorDrive;
            }
            set
            {
                object backupVal     = motorDrive;
                motorDrive           = value;
                Modified             = true;
                FirePropertyChangeEvent("MotorDrive", backupVal, value);
            }
        }

        public string TriggeringCharacteristics
        {
            get
            {
                return triggeringCharacteristics;
            }
            set
            {
                // Like the other text properties, it stores null or any string without checks.
                object backupVal     = triggeringCharacteristics;
                triggeringCharacteristics = value;
                Modified             = true;
                FirePropertyChangeEvent("TriggeringCharacteristics", backupVal, value);
            }
        }

        public string OrderNumber
        {
            get
            {
                return orderNumber;
            }
            set
            {
                object backupVal     = orderNumber;
                orderNumber          = value;
                Modified             = true;
                FirePropertyChangeEvent("OrderNumber", backupVal, value);
            }
        }

        public string ApplicationCategory
        {
            get
            {
                return applicationCategory;
            }
            set
            {
                object backupVal     = applicationCategory;
                applicationCategory  = value;
                Modified             = true;
                FirePropertyChangeEvent("ApplicationCategory", backupVal, value);
            }
        }

        public string Protection
        {
            get
            {
                return protection;
            }
            set
            {
                object backupVal     = protection;
                protection           = value;
                Modified             = true;
                FirePropertyChangeEvent("Protection", backupVal, value);
            }
        }

		// reroute events up
		protected override void OnMeasuringPointAssigned (PMC.Base.DOM.MeasuringPoints.MeasuringPoint mp)
		{
			// Assigning a measuring point can change whether the owning PLC's rules pass, so the
			// PLC re-checks them. With no PLC set, the change is ignored here.
			if (plc != null)
				plc.CheckRules ();
		}

		protected override void OnMeasuringPointUnAssigned (PMC.Base.DOM.MeasuringPoints.MeasuringPoint mp)
		{
			// Removal is handled the same way as assignment, so the PLC's rule state stays current
			// in both directions.
			if (plc != null)
				plc.CheckRules ();
		}

        #endregion
        
        /// <summary>
        /// Exposes the raw driver config from the proxy, or null when there is no proxy. Unlike
        /// SwitchingDeviceConfig, it does not require the switching-device interface and does not
        /// log.
        /// </summary>
        public override PMC.Base.Interfaces.IDeviceConfig DeviceConfig
        {
            get
            {
                return deviceProxy == null ? null : deviceProxy.DriverConfig;
            }
            set
            {
				// Replaces the proxy rather than editing it, keeping the current proxy's
				// DriverInfo and wrapping the new config. Unlike the DriverInfo setter, it does
				// not subscribe events, register the config's broken rules or copy the ID.
				deviceProxy = new DriverSerializationProxy (deviceProxy.DriverInfo, value);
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
		/// Changing the driver info rebuilds the driver configuration from scratch. The old proxy
		/// is dropped, the driver is asked for a new switching-device config, and that config is
		/// wrapped in a new proxy, hooked to events and rules, and given this device's ID.
		/// </summary>
		public override DriverInfo DriverInfo
		{
			set
			{
				// Null is rejected before any state changes.
				if (value == null)
					throw new ArgumentNullException ("DriverInfo must not be null.");

				// Driver info equal to the current one returns early, keeping the existing proxy
				// and its settings untouched.
				if (value.Equals (base.DriverInfo))
					return;

				// Dropping the proxy first means that if no driver is found, or the new config
				// cannot be created, the device holds no proxy rather than one tied to the
				// previous driver info.
				deviceProxy = null;
				base.DriverInfo = value;

				// DeviceDriver is checked only after base.DriverInfo has been updated. A missing
				// driver is only logged, and the setter returns with the proxy still null.
				if (DeviceDriver == null)
				{
					logger.Error ("Driver not found for: " + base.DriverInfo.ToString ());
					return;
				}

				try
				{
					// The driver is asked for a fresh switching-device config, so settings held by
					// the previous config are not carried over.
					PMC.Base.Interfaces.IDeviceConfig dc = DeviceDriver.GetNewSwitchingDeviceConfig (base.DriverInfo);
					deviceProxy = new DriverSerializationProxy (base.DriverInfo, dc);

					// Events are subscribed only after the new proxy exists; OnLoad makes the same
					// call for devices restored from a project.
					SubscribeEvents ();
					// The new config's business-object rules are merged into this device's broken
					// rules.
					BrokenRules.AddMemberBrokenRules (deviceProxy.DriverConfig.GetBusinessObject ());
					CreateMessagesFromRawMessages ();
                    // Copies the device's ID onto the new config as the last setup step.
                    deviceProxy.DriverConfig.ID = base.ID;
                }
				catch (Exception e)
				{
					// Any failure in the driver call or the setup steps is logged, not rethrown.
					// If it happens after the proxy was assigned, the proxy stays in place with
					// only the steps finished so far.
					logger.Error ("Driver instantiation not working for: " + base.DriverInfo.ToString () + ": " + e.Message);
					logger.Debug (e);
				}
			}
		}


		#region OverloadProtectionL class
		/// <summary>
		/// Overload protection settings held by a SwitchingDevice: an active flag, a setting range,
		/// a time-lag class and a slope characteristic. Its setters, value-based Equals and
		/// copy-based PMCClone follow the same pattern as the other nested settings classes.
		/// </summary>
		[System.Serializable()]
        public class OverloadProtectionL : ConfigurableElement
		{
            /// <summary>
            /// The resource key is turned into text in the current UI culture each time an instance
            /// is created with the default constructor.
            /// </summary>
            [CloneBehaviour(CloneBehaviourEnum.None)]
            private static ResourceText typeName = new ResourceText("OverloadProtectionLTypeName");

            #region rules
            [NonSerialized]
            [CloneBehaviour(CloneBehaviourEnum.None)]
            private static RulesList typeRulesList = new RulesList();
            #endregion rules

			/// <summary>
			/// Every nested settings object starts inactive with zero numeric values.
			/// </summary>
			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			[ShouldFireProperyChanged]
			[MakesTheObjectDirty]
			private	bool						active							= false;

            [MakesTheObjectDirty]
			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			[ShouldFireProperyChanged]
			private double settingRange				= 0;

            [CloneBehaviour(CloneBehaviourEnum.Deep)]
			[ShouldFireProperyChanged]
			[MakesTheObjectDirty]
			private double timeLagClass			= 0;

            /// <summary>
            /// Has no initializer, so it holds the enum's zero value until set.
            /// </summary>
            [ShouldFireProperyChanged]
			[MakesTheObjectDirty]
			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			private PMC.Base.Datatypes.Enums.SwitchingDevice.AdvancedProtectionSlopeCharacteristicEnum	switchableOverloadProtection;

			#region construction & destruction

			/// <summary>
			/// The element name passed to ConfigurableElement comes from the thread's current UI
			/// culture at construction, so instances created under different cultures receive
			/// different names.
			/// </summary>
			public OverloadProtectionL ()
                : base (typeName.GetText (System.Threading.Thread.CurrentThread.CurrentUICulture))
			{
			}

			/// <summary>
			/// Copies all four fields after the base copy, so the copy equals the template under
			/// Equals.
			/// </summary>
			public OverloadProtectionL (OverloadProtectionL template)
                : base (template)
			{
				active							= template.active;
				settingRange					= template.settingRange;
				switchableOverloadProtection	= template.switchableOverloadProtection;
				timeLagClass					= template.timeLagClass;
			}
			#endregion

			#region properties

			public bool Active
			{
				get
				{
					return active;
				}
				set
				{
					// As in the outer device, there is no equality check: reassigning the same
					// flag still sets Modified and raises "Active".
					object backupVal = active;
					active			= value;
					Modified		= true;
					FirePropertyChangeEvent("Active", backupVal, value);
				}
			}

			public double SettingRange
			{
				get
				{
					return settingRange;
				}
				set
				{
					object backupVal	 = settingRange;
					settingRange		 = value;
					Modified			 = true;
					FirePropertyChangeEvent("SettingRange", backupVal, value);
				}
			}

			public double TimeLagClass
			{
				get
				{
					return timeLagClass;
				}
				set
				{
					object backupVal	= timeLagClass;
					timeLagClass		= value;
					Modified			= true;
					FirePropertyChangeEvent("TimeLagClass", backupVal, value);
				}
			}

			public PMC.Base.Datatypes.Enums.SwitchingDevice.AdvancedProtectionSlopeCharacteristicEnum SwitchableOverloadProtection
			{
				get
				{
					return switchableOverloadProtection;
				}
				set
				{
					object backupVal					= switchableOverloadProtection;
					switchableOverloadProtection		= value;
					Modified							= true;
					FirePropertyChangeEvent("SwitchableOverloadProtection", backupVal, value);
				}
			}
            #endregion

            #region Equals

            // implement basic equals for deriving classes which dont need reference equals
            public override bool Equals(object obj)
            {
                // Compares only the four settings fields by value. Null or an object of another
                // type returns false, and ConfigurableElement state is not compared.
                OverloadProtectionL type = obj as OverloadProtectionL;

                if (type == null) return false;
                
                if (active != type.active)
                    return false;

                // Doubles are compared exactly, so a setting range of 16.0 and one of 16.000001
                // make the objects unequal.
                if (settingRange != type.settingRange)
                    return false;
                
                if (switchableOverloadProtection != type.switchableOverloadProtection)
                    return false;
                
                if (timeLagClass != type.timeLagClass)
                    return false;

                return true;
            }

            #endregion

            /// <summary>
            /// Returns a copy made by the copy constructor; the owning device's copy constructor
            /// does the same directly.
            /// </summary>
            public override ConfigurableElement PMCClone()
            {
                return new SwitchingDevice.OverloadProtectionL(this);
            }

			public override ResourceText TypeName
			{
				get
				{
					return typeName;
				}
			}
		}
		#endregion

		#region NConductorProtection class
		/// <summary>
		/// N-conductor protection settings: an active flag and a setting range, compared by value
		/// and cloned through the copy constructor.
		/// </summary>
		[System.Serializable()]
        public class NConductorProtection : ConfigurableElement
		{
            [CloneBehaviour(CloneBehaviourEnum.None)]
            private static ResourceText typeName = new ResourceText("NConductorProtectionTypeName");

			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			[ShouldFireProperyChanged]
			[MakesTheObjectDirty]
			private	bool	active						= false;

            [CloneBehaviour(CloneBehaviourEnum.Deep)]
			[MakesTheObjectDirty]
			[ShouldFireProperyChanged]
			private double nConductorSettingRange		= 0;

			#region construction & destruction

			public NConductorProtection ()
                : base(typeName.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture))
			{
			}

			/// <summary>
			/// Copies both fields after the base copy.
			/// </summary>
			public NConductorProtection (NConductorProtection template)
                : base (template)
			{
				active						= template.active;
				nConductorSettingRange		= template.nConductorSettingRange;
			}
			#endregion

			#region properties

			public bool Active
			{
				get
				{
					return active;
				}
				set
				{
					object backupVal = active;
					active			= value;				
					Modified		= true;
					FirePropertyChangeEvent("Active", backupVal, value);
				}
			}

			public double NConductorSettingRange
			{
				get
				{
					return nConductorSettingRange;
				}
				set
				{
					object backupVal		 = nConductorSettingRange;
					nConductorSettingRange	 = value;				
					Modified				 = true;
					FirePropertyChangeEvent("NConductorSettingRange", backupVal, value);
				}
			}
            #endregion

            #region Equals

            // implement basic equals for deriving classes which dont need reference equals
            public override bool Equals(object obj)
            {
                // Compares only the flag and range, so two separate instances with active true and
                // range 0.5 are equal.
                NConductorProtection type = obj as NConductorProtection;

                if (type == null) return false;

                if (active != type.active)
                    return false;

                if (nConductorSettingRange != type.nConductorSettingRange)
                    return false;

                return true;
            }
            #endregion Equals

            /// <summary>
            /// Returns a copy made by the copy constructor.
            /// </summary>
            public override ConfigurableElement PMCClone()
            {
                return new SwitchingDevice.NConductorProtection(this);
            }

            public override ResourceText TypeName
            {
                get
                {
                    return typeName;
                }
            }
        }
		#endregion	//NConductorProtection

		#region ShorttimeDelayedShortcircuitProtection class
		/// <summary>
		/// Short-time delayed short-circuit protection: an active flag, a setting range, a
		/// deceleration time and a slope characteristic.
		/// </summary>
		[System.Serializable()]
        public class ShorttimeDelayedShortcircuitProtection : ConfigurableElement
		{
            [CloneBehaviour(CloneBehaviourEnum.None)]
            private static ResourceText typeName = new ResourceText("ShorttimeDelayedShortcircuitProtectionTypeName");

			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			[ShouldFireProperyChanged]
			[MakesTheObjectDirty]
			private	bool										active							= false;

            [CloneBehaviour(CloneBehaviourEnum.Deep)]
			[MakesTheObjectDirty]
			[ShouldFireProperyChanged]
			private double						settingRange					= 0;

            [ShouldFireProperyChanged]
			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			[MakesTheObjectDirty]
			private double						decelerationTime				= 0;

			[ShouldFireProperyChanged]
			[MakesTheObjectDirty]
			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			private PMC.Base.Datatypes.Enums.SwitchingDevice.ProtectionSlopeCharacteristicEnum switchableShorttimeDelayedShortcircuitProtection;
		
			#region construction & destruction
			public ShorttimeDelayedShortcircuitProtection ()
                : base(typeName.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture))
			{
			}

			/// <summary>
			/// Copies all four fields, in a different order from their declaration; the order does
			/// not matter, since each is a plain assignment.
			/// </summary>
			public ShorttimeDelayedShortcircuitProtection (ShorttimeDelayedShortcircuitProtection template)
                : base (template)
			{
				active							= template.active;
				decelerationTime				= template.decelerationTime;
				settingRange					= template.settingRange;
				switchableShorttimeDelayedShortcircuitProtection = template.switchableShorttimeDelayedShortcircuitProtection;
			}
			#endregion

			#region properties
			public bool Active
			{
				get
				{
					return active;
				}
				set
				{
				
					object backupVal	 = active;
					active				 = value;					
					Modified			 = true;
					FirePropertyChangeEvent("Active", backupVal, value);

				}
			}

			public double SettingRange
			{
				get
				{
					return settingRange;
				}
				set
				{
					object backupVal			 = settingRange;
					settingRange				 = value;					
					Modified					 = true;
					FirePropertyChangeEvent("SettingRange", backupVal, value);
				}
			}

			public double DecelerationTime
			{
				get
				{
					return decelerationTime;
				}
				set
				{
					object backupVal			 = decelerationTime;
					decelerationTime			 = value;					
					Modified					 = true;
					FirePropertyChangeEvent("DecelerationTime", backupVal, value);
				}
			}

			public PMC.Base.Datatypes.Enums.SwitchingDevice.ProtectionSlopeCharacteristicEnum SwitchableShorttimeDelayedShortcircuitProtection
			{
				get
				{
					return switchableShorttimeDelayedShortcircuitProtection;
				}
				set
				{
					object backupVal	 = switchableShorttimeDelayedShortcircuitProtection;
					switchableShorttimeDelayedShortcircuitProtection = value;					
					Modified			 = true;
					FirePropertyChangeEvent("SwitchableShorttimeDelayedShortcircuitProtection", backupVal, value);
				}
			}
            #endregion

            #region Equals

            // implement basic equals for deriving classes which dont need reference equals
            public override bool Equals(object obj)
            {
                // Compares the four settings fields by value; null or another type returns false.
                ShorttimeDelayedShortcircuitProtection type = obj as ShorttimeDelayedShortcircuitProtection;

                if (type == null) return false;

                if (active != type.active)
                    return false;

                if (decelerationTime != type.decelerationTime)
                    return false;

                if (settingRange != type.settingRange)
                    return false;

                if (switchableShorttimeDelayedShortcircuitProtection != type.switchableShorttimeDelayedShortcircuitProtection)
                    return false;

                return true;
            }
            #endregion Equals

            /// <summary>
            /// Returns a copy made by the copy constructor.
            /// </summary>
            public override ConfigurableElement PMCClone()
			{
                return new SwitchingDevice.ShorttimeDelayedShortcircuitProtection(this);
			}

			public override ResourceText TypeName
			{
				get
				{
					return typeName;
				}
			}
		}
		#endregion	//ShorttimeDelayedShortcircuitProtection

		#region UndelayedShortcircuitProtection class
		/// <summary>
		/// Undelayed short-circuit protection: only an active flag and a setting range.
		/// </summary>
		[System.Serializable()]
        public class UndelayedShortcircuitProtection : ConfigurableElement
		{
            [CloneBehaviour(CloneBehaviourEnum.None)]
            private static ResourceText typeName = new ResourceText("UndelayedShortcircuitProtectionTypeName");

			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			[ShouldFireProperyChanged]
			[MakesTheObjectDirty]
			private	bool					active							= false;

            [MakesTheObjectDirty]
			[ShouldFireProperyChanged]
			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			private double	settingRange					= 0;
		
			#region construction & destruction
			public UndelayedShortcircuitProtection ()
                : base(typeName.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture))
			{
			}

			public UndelayedShortcircuitProtection (UndelayedShortcircuitProtection template)
                : base (template)
			{
				active							= template.active;
				settingRange					= template.settingRange;
			}
			#endregion

			#region properties
			public bool Active
			{
				get
				{
					return active;
				}
				set
				{
					object backupVal			 = active;
					active				 = value;					
					Modified			 = true;
					FirePropertyChangeEvent("Active", backupVal, value);
				}
			}

			public double SettingRange
			{
				get
				{
					return settingRange;
				}
				set
				{
					object backupVal			 = settingRange;
					settingRange				 = value;					
					Modified					 = true;
					FirePropertyChangeEvent("SettingRange", backupVal, value);
				}
			}
            #endregion

            #region Equals

            // implement basic equals for deriving classes which dont need reference equals
            public override bool Equals(object obj)
            {
                // Compares the flag and the range exactly; null or another type returns false.
                UndelayedShortcircuitProtection type = obj as UndelayedShortcircuitProtection;

                if (type == null) return false;

                if (active != type.active)
                    return false;

                if (settingRange != type.settingRange)
                    return false;

                return true;
            }
            #endregion Equals

            public override ConfigurableElement PMCClone()
			{
                return new SwitchingDevice.UndelayedShortcircuitProtection(this);
			}

			public override ResourceText TypeName
			{
				get
				{
					return typeName;
				}
			}
		}
		#endregion	//UndelayedShortcircuitProtection

		#region GroundFaultProtection class
		/// <summary>
		/// Ground-fault protection: an active flag, a tripping current, a deceleration time and a
		/// slope characteristic.
		/// </summary>
		[System.Serializable()]
        public class GroundFaultProtection : ConfigurableElement
		{
            [CloneBehaviour(CloneBehaviourEnum.None)]
            private static ResourceText typeName = new ResourceText("GroundFaultProtectionTypeName");

			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			[ShouldFireProperyChanged]
			[MakesTheObjectDirty]
			private	bool					active							= false;

            [MakesTheObjectDirty]
			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			[ShouldFireProperyChanged]
			private double	trippingCurrent					= 0;

            [CloneBehaviour(CloneBehaviourEnum.Deep)]
			[MakesTheObjectDirty]
			[ShouldFireProperyChanged]
			private double	decelerationTime				= 0;

			[MakesTheObjectDirty]
			[ShouldFireProperyChanged]
			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			private PMC.Base.Datatypes.Enums.SwitchingDevice.ProtectionSlopeCharacteristicEnum	switchableGroundFaultProtection;
		
			#region construction & destruction
			public GroundFaultProtection ()
                : base(typeName.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture))
			{
			}

			/// <summary>
			/// Copies all four fields after the base copy.
			/// </summary>
			public GroundFaultProtection (GroundFaultProtection template)
                : base (template)
			{
				active							= template.active;
				decelerationTime				= template.decelerationTime;
				switchableGroundFaultProtection = template.switchableGroundFaultProtection;
				trippingCurrent					= template.trippingCurrent;
			}
			#endregion

			#region properties
			public bool Active
			{
				get
				{
					return active;
				}
				set
				{
					object backupVal			 = active;
					active				 = value;					
					Modified			 = true;
					FirePropertyChangeEvent("Active", backupVal, value);
				}
			}

			public double TrippingCurrent
			{
				get
				{
					return trippingCurrent;
				}
				set
				{
					object backupVal			 = trippingCurrent;
					trippingCurrent				 = value;					
					Modified					 = true;
					FirePropertyChangeEvent("TrippingCurrent", backupVal, value);
				}
			}

			public double DecelerationTime
			{
				get
				{
					return decelerationTime;
				}
				set
				{
					object backupVal			 = decelerationTime;
					decelerationTime			 = value;					
					Modified					 = true;
					FirePropertyChangeEvent("DecelerationTime", backupVal, value);
				}
			}

			public PMC.Base.Datatypes.Enums.SwitchingDevice.ProtectionSlopeCharacteristicEnum SwitchableGroundFaultProtection
			{
				get
				{
					return switchableGroundFaultProtection;
				}
				set
				{
					object backupVal			 = switchableGroundFaultProtection;
					switchableGroundFaultProtection = value;					
					Modified					 = true;
					FirePropertyChangeEvent("SwitchableGroundFaultProtection", backupVal, value);
				}
			}
            #endregion

            #region Equals

            // implement basic equals for deriving classes which dont need reference equals
            public override bool Equals(object obj)
            {
                // Compares the four settings fields by value; null or another type returns false.
                GroundFaultProtection type = obj as GroundFaultProtection;

                if (type == null) return false;

                if (active != type.active)
                    return false;

                if (decelerationTime != type.decelerationTime)
                    return false;

                if (switchableGroundFaultProtection != type.switchableGroundFaultProtection)
                    return false;

                if (trippingCurrent != type.trippingCurrent)
                    return false;

                return true;
            }
            #endregion Equals

            public override ConfigurableElement PMCClone()
			{
                return new SwitchingDevice.GroundFaultProtection(this);
			}

			public override ResourceText TypeName
			{
				get
				{
					return typeName;
				}
			}
		}
		#endregion	//GroundFaultProtection

		#region Fuse
		/// <summary>
		/// Fuse data: rated current, rated operational voltage and three text fields. It has no
		/// active flag, unlike the protection classes.
		/// </summary>
		[System.Serializable()]
        public class Fuse : ConfigurableElement
		{
            [CloneBehaviour(CloneBehaviourEnum.None)]
            private static ResourceText typeName = new ResourceText("FuseTypeName");

            /// <summary>
            /// The blank line before the field does not detach these attributes; they still apply
            /// to ratedCurrent.
            /// </summary>
            [MakesTheObjectDirty]
			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			[ShouldFireProperyChanged]

			private double	ratedCurrent					= 0;

            [CloneBehaviour(CloneBehaviourEnum.Deep)]
			[ShouldFireProperyChanged]
			[MakesTheObjectDirty]
			private double	ratedOperationalVoltage			= 0;

			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			[MakesTheObjectDirty]
			[ShouldFireProperyChanged]
			private string fuseSize							= "";
    
			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			[MakesTheObjectDirty]
			[ShouldFireProperyChanged]
			private string operatingClass					= "";

            [MakesTheObjectDirty]
			[CloneBehaviour(CloneBehaviourEnum.Deep)]
			[ShouldFireProperyChanged]
			private string powerDissipation					= "";



			#region construction & destruction
			public Fuse ()
                : base(typeName.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture))
			{
			}

			/// <summary>
			/// Copies all five fields after the base copy.
			/// </summary>
			public Fuse (Fuse template) : base (template)
			{
				fuseSize						= template.fuseSize;
				operatingClass					= template.operatingClass;
				powerDissipation				= template.powerDissipation;
				ratedCurrent					= template.ratedCurrent;
				ratedOperationalVoltage			= template.ratedOperationalVoltage;				
			}
			#endregion

			#region properties
			public double RatedCurrent
			{
				get
				{
					return ratedCurrent;
				}
				set
				{
					// Raises "RatedCurrent", the same name the outer device uses, but through the
					// Fuse's own FirePropertyChangeEvent.
					object backupVal			 = ratedCurrent;
					ratedCurrent				 = value;					
					Modified					 = true;
					FirePropertyChangeEvent("RatedCurrent", backupVal, value);
				}
			}

			public double RatedOperationalVoltage
			{
				get
				{
					return ratedOperationalVoltage;
				}
				set
				{
					object backupVal			 = ratedOperationalVoltage;
					ratedOperationalVoltage		 = value;					
					Modified					 = true;
					FirePropertyChangeEvent("RatedOperationalVoltage", backupVal, value);
				}
			}

			public string FuseSize
			{
				get
				{
					return fuseSize;
				}
				set
				{
					object backupVal			 = fuseSize;
					fuseSize					 = value;					
					Modified					 = true;
					FirePropertyChangeEvent("FuseSize", backupVal, value);
				}
			}

			public string OperatingClass
			{
				get
				{
					return operatingClass;
				}
				set
				{
					object backupVal			 = operatingClass;
					operatingClass				 = value;					
					Modified					 = true;
					FirePropertyChangeEvent("OperatingClass", backupVal, value);
				}
			}

			public string PowerDissipation
			{
				get
				{
					return powerDissipation;
				}
				set
				{
					object backupVal			 = powerDissipation;
					powerDissipation			 = value;					
					Modified					 = true;
					FirePropertyChangeEvent("PowerDissipation", backupVal, value);
				}
			}
            #endregion

            #region Equals

            // implement basic equals for deriving classes which dont need reference equals
            public override bool Equals(object obj)
            {
                // Strings are compared by value with !=, so fuses with equal texts held in
                // different string objects are equal. A null text and an empty one count as
                // different.
                Fuse type = obj as Fuse;

                if (type == null) return false;

                if (fuseSize != type.fuseSize)
                    return false;

                if (operatingClass != type.operatingClass)
                    return false;

                if (powerDissipation != type.powerDissipation)
                    return false;

                if (ratedCurrent != type.ratedCurrent)
                    return false;

                if (ratedOperationalVoltage != type.ratedOperationalVoltage)
                    return false;

                return true;
            }
            #endregion Equals

            public override ConfigurableElement PMCClone()
			{
                return new SwitchingDevice.Fuse(this);
			}

			public override ResourceText TypeName
			{
				get
				{
					return typeName;
				}
			}
		}
		#endregion	//Fuse

        #region Type Rules

        /// <summary>
        /// Fills the shared typeRulesList; the device-type rule is the only one added.
        /// </summary>
        private static void CreateRules()
        {
            // The rule pairs a display name and a resource key with the check delegate that
            // decides pass or fail.
            typeRulesList.Add(new DelegateRule("Device Type",
                                "SwitchingDeviceRuleDeviceTypeMustBeValid",
                                CheckDeviceTypeMustBeValid));

        }

        private static bool CheckAssemblyTechniqueMustBeValid(object entity)
        {
            SwitchingDevice e = entity as SwitchingDevice;
            return (e.AssemblyTechnique != SwitchingDeviceAssemblyTechniqueEnum.Undefined);

        }
        /// <summary>
        /// Passes when the switching device type is anything other than Undefined.
        /// </summary>
        private static bool CheckDeviceTypeMustBeValid(object entity)
        {
            SwitchingDevice e = entity as SwitchingDevice;
            return (e.SwitchingDeviceType != SwitchingDeviceTypeEnum.Undefined);
            
        }
        #region abstracts

        /// <summary>
        /// Base rules are added first, then the shared switching-device rules, so a rule check on a
        /// device covers both sets.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        #endregion

        #endregion Type Rules

		#region DeviceModule override

        protected override void OnDeviceModuleAssigned(DeviceModule dm)
        {
			throw new Exception ("The method or operation is not implemented.");
        }

        protected override void OnDeviceModuleUnAssigned(DeviceModule dm)
        {
			throw new Exception ("The method or operation is not implemented.");
        }

		#endregion

        #region ConfigurableElement overrides

		/// <summary>
		/// comparison method for Device type.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool PMCEquals(ConfigurableElement obj)
		{
			// Null or a non-SwitchingDevice argument gives false, and the same instance gives true
			// at once. Otherwise every own field is compared in turn before Device's comparison
			// has the final word.
			SwitchingDevice type = obj as  SwitchingDevice;
			
			if (type == null)
				return false;

			if (ReferenceEquals (this, type))
				return true;

			if (assemblyTechnique != type.assemblyTechnique)
				return false;

			if (switchingDeviceType != type.switchingDeviceType)
				return false;

			if (wiringType != type.wiringType)
				return false;

			//IPowerSupply
			if (ambientTemperature != type.ambientTemperature)
				return false;

			if (applicationCategory != type.applicationCategory)
				return false;

			if (frameSize != type.frameSize)
				return false;

			if (installationType != type.installationType)
				return false;

			if (motorDrive != type.motorDrive)
				return false;

			// The PLC link is not part of the comparison, so devices on different PLCs can still
			// be equal.
			if (numberOfPoles != type.numberOfPoles)
				return false;

			if (orderNumber != type.orderNumber)
				return false;

			if (protection != type.protection)
				return false;

			// Example: ratedCurrent 16 on this device and 25 on the other ends the comparison here
			// with false, before any nested settings are checked.
			if (ratedCurrent != type.ratedCurrent)
				return false;

			if (ratedUltimateShortCircuitBreakingCapacity != type.ratedUltimateShortCircuitBreakingCapacity)
				return false;

			// A NaN in any double field makes two distinct devices unequal, since NaN != NaN is
			// true; only the ReferenceEquals check above returns true in that case.
			if (ratedVoltage != type.ratedVoltage)
				return false;

			if (ratedVoltageType != type.ratedVoltageType)
				return false;

			if (triggeringCharacteristics != type.triggeringCharacteristics)
				return false;

			// Nested settings are compared with their value-based Equals overrides, not by
			// reference, so a clone with copied settings compares equal.
			if (!overloadProtectionLValue.Equals (type.overloadProtectionLValue))
				return false;

			if (!nConductorProtectionValue.Equals (type.nConductorProtectionValue))
				return false;

			if (!shorttimeDelayedShortcircuitProtectionValue.Equals (type.shorttimeDelayedShortcircuitProtectionValue))
				return false;

			if (!undelayedShortcircuitProtectionValue.Equals (type.undelayedShortcircuitProtectionValue))
				return false;

			if (!groundFaultProtectionValue.Equals (type.groundFaultProtectionValue))
				return false;

			if (!fuseValue.Equals (type.fuseValue))
				return false;

			// Only after all own fields and nested settings match does the Device comparison
			// decide the result.
			return base.PMCEquals(obj);
		}
        #endregion
        
		/// <summary>
		/// Handling of Onload events.
		/// </summary>
		/// <param name="prj"></param>
		public override void OnLoad (ProjectBase prj)
		{
			// Base loading runs first; then events are resubscribed and the config's rules
			// re-added, as the DriverInfo setter does for a newly created config.
			base.OnLoad (prj);
			SubscribeEvents ();

            // SwitchingDeviceConfig logs an error and returns null when the proxy holds no
            // switching-device config; in that case no config rules are added.
            PMC.Base.Interfaces.ISwitchingDeviceConfig config = SwitchingDeviceConfig;
            if (config != null)
                BrokenRules.AddMemberBrokenRules(config.GetBusinessObject());
		}

	}
}
