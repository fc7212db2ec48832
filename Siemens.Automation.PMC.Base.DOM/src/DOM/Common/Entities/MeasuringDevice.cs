using System;
using System.Reflection;
using System.Xml.Serialization;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;


namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    /// <summary>
    /// MeasuringDevice defines the top device of the physical connected hardware and their attached measuring points
    /// </summary>
    [Serializable]
    public class MeasuringDevice : Device, IHmiDevice
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// .typeName
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("MeasuringDeviceTypeName");

        /// <summary>
        /// .The Plc the device belongs to
        /// <see cref="T:ResourceKeys#Plc_DisplayName"/>
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        private PLC plc = null;

        /// <summary>
        /// Wiring type of the measuring point.
        /// <see cref="T:ResourceKeys#Device_WiringType_DisplayName"/>
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        private DeviceWiringTypeEnum wiringType;

        /// <summary>
        /// Nur fuer das SerializationSurrogate notwendig
        /// </summary>
        public MeasuringDevice(string deviceName, string deviceDescription, DriverInfo driverInfo)
            : base(deviceName, deviceDescription, driverInfo)
        {
        }

        /// <summary>
        /// CTOR used by SerializationSurrogateMeasuringDevice
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="deviceDescription"></param>
        /// <param name="driverInfo"></param>
        /// <param name="deviceConfiguration"></param>
        public MeasuringDevice(string deviceName,
            string deviceDescription,
            DriverInfo driverInfo,
            string deviceConfiguration)
            : base(deviceName, deviceDescription, driverInfo, deviceConfiguration)
        {
        }

        /// <summary>
        /// CTOR used by copy CTOR
        /// </summary>
        /// <param name="from"></param>
        public MeasuringDevice(MeasuringDevice from)
            : base(from)
        {
            // Only the wiring type is copied here; the PLC reference is left null on the copy,
            // matching its CloneBehaviour of None, so a clone is not attached to any controller.
            wiringType = from.wiringType;
        }

        /// <summary>
        /// We need to do a deep clone now to do a correct substitution of the connector text and the IP address.
        /// </summary>
        /// <returns></returns>
        public override ConfigurableElement PMCClone()
        {
            // The copy constructor passes through the base copy, so the clone gets its own device
            // data rather than sharing this instance's.
            return new MeasuringDevice(this);
        }

        /// <summary>
        /// Update this MeasuringDevice to match the passed instance.
        /// </summary>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // Updating in place is rejected for measuring devices; callers must replace the device
            // or clone it instead.
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        /// <summary>
        /// Wiring type of the measuring point.
        /// <see cref="T:ResourceKeys#Device_WiringType_DisplayName"/>
        /// </summary>
        public DeviceWiringTypeEnum WiringType
        {
            get
            {
                return wiringType;
            }
            set
            {
                // The old value is captured before the assignment so listeners receive both
                // values; the event fires even when the new value equals the old one.
                DeviceWiringTypeEnum oldValue = this.wiringType;
                wiringType = value;
                FirePropertyChangeEvent(EntityPropertyEnum.WiringType.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// The DriverSerializationProxy of the Device might be an IMeasuringDeviceConfig.
        /// So, return it.
        /// </summary>
        public IMeasuringDeviceConfig MeasuringDeviceConfig
        {
            get
            {
                // A proxy whose config is not an IMeasuringDeviceConfig yields null here, so
                // callers must handle null rather than expect an exception.
                if (this.deviceProxy == null || !(this.deviceProxy.DriverConfig is IMeasuringDeviceConfig))
                {
                    logger.Error("My proxy does not contain a IMeasuringDeviceConfig! FIXME!");
                    return null;
                }
                return (this.deviceProxy.DriverConfig as IMeasuringDeviceConfig);
            }
        }

        /// <summary>
        /// Returns/sets the corresponding plc
        /// </summary>
        public PLC PLC
        {
            get
            {
                return plc;
            }
            set
            {
                // The event fires even if the same PLC is assigned again.
                PLC oldValue = plc;
                plc = value;
                FirePropertyChangeEvent(EntityPropertyEnum.Plc.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Need to check for "requires a plc"
        /// </summary>
        protected override void OnMeasuringPointAssigned(MeasuringPoint mp)
        {
            // Assigning or removing a measuring point can change whether the controller's rules
            // hold, so the PLC re-checks itself; a device without a PLC has nothing to re-check.
            if (plc != null)
            {
                plc.CheckRules();
            }
        }

        /// <summary>
        /// Need to check for "requires a plc"
        /// </summary>
        protected override void OnMeasuringPointUnAssigned(MeasuringPoint mp)
        {
            if (plc != null)
            {
                plc.CheckRules();
            }
        }

        /// <summary>
        ///see Device.DeviceConfig
        /// </summary>
        public override IDeviceConfig DeviceConfig
        {
            get
            {
               return this.deviceProxy == null ? null : this.deviceProxy.DriverConfig;
            }
            set
            {
                // Handlers are detached from the old config before the proxy is replaced and
                // attached to the new one afterwards, so events from the discarded config no
                // longer reach this device.
                UnsubscribeEvents();
                this.deviceProxy = new DriverSerializationProxy(this.deviceProxy.DriverInfo, value);
                SubscribeEvents();
            }
        }

        /// <summary>
        /// Returns the TypeName of this entity
        /// </summary>
        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        /// <summary>
        /// Changing the driver rebuilds the driver config from scratch; the previous device
        /// configuration is not carried over.
        /// </summary>
        public override DriverInfo DriverInfo
        {
            set
            {
                // Null is rejected up front because the proxy is rebuilt from this value below.
                if (value == null)
                {
                    throw new ArgumentNullException("DriverInfo must not be null.");
                }

                // Assigning an equal DriverInfo returns early, which keeps the existing proxy and
                // its configuration intact.
                if (value.Equals(base.DriverInfo))
                {
                    return;
                }

                // remove the old proxy
                this.deviceProxy = null;

                // assing the new driver info to the device driver object
                base.DriverInfo = value;

                // If no driver matches the new info, the device keeps the new DriverInfo but its
                // proxy stays null, and only an error is logged.
                if (this.DeviceDriver == null)
                {
                    logger.Error("Driver not found for: " + base.DriverInfo);
                    return;
                }
                try
                {                    
                    //Change the proxy
                    UnsubscribeEvents();
                    // The new config is created for the driver info already stored on the base, so
                    // the base assignment above has to come first.
                    IDeviceConfig  deviceConfig = this.DeviceDriver.GetNewMeasuringDeviceConfig(base.DriverInfo);

                    //assing the new driverconfig proxy and the defaultdevicename
                    this.deviceProxy = new DriverSerializationProxy(base.DriverInfo,deviceConfig);

                    //assig the new driverconfig proxy
                    this.DeviceConfig = this.deviceProxy.DriverConfig;

                    //When the DriverInfo has been changed in the "Can be downloaded" state, we need to check the member object which could have broke rules
                    this.BrokenRules.AddMemberBrokenRules(this.deviceProxy.DriverConfig.GetBusinessObject());
                    this.CreateMessagesFromRawMessages();
                    // The config takes the device's ID so both refer to the same element.
                    this.deviceProxy.DriverConfig.ID = this.ID;
                }
                catch (Exception ex)
                {
                    // Any failure while building the config is logged and swallowed; the setter
                    // never throws from here, and the proxy may be left null or partly set.
                    logger.Error("Driver instantiation not working for: " + base.DriverInfo+": "+ex.Message);
                    logger.Debug(ex);
                }
            }
        }

        /// <summary>
        /// PMC equality - compares all props instead of ID
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            MeasuringDevice other = obj as MeasuringDevice;
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Wiring type is the only field compared here; everything else is compared by the base
            // class.
            if (!this.wiringType.Equals(other.wiringType))
            {
                return false;
            }

            return base.PMCEquals(obj);
        }

        public override void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);

            // Events are subscribed again on load because the deserialized proxy has no handlers
            // attached.
            this.SubscribeEvents();

            //When the DriverInfo has been changed in the "Can be downloaded" state, we need to check the member object which could have broke rules
            if (this.DeviceConfig != null)
            {
                this.BrokenRules.AddMemberBrokenRules(this.DeviceConfig.GetBusinessObject());
            }
        }

        /// <summary>
        /// Handles module assignements
        /// </summary>
        /// <param name="dm"></param>
        protected override void OnDeviceModuleAssigned(DeviceModule dm)
        {
            // Adding or removing a module can change this device's own rules, so they are
            // re-checked right away.
            this.CheckRules();
        }

        /// <summary>
        /// Handles module un-assignements
        /// </summary>
        /// <param name="dm"></param>
        protected override void OnDeviceModuleUnAssigned(DeviceModule dm)
        {
            this.CheckRules();
        }
    }   
}
