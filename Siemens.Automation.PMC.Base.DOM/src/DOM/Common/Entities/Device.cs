using System;
using System.Collections.Generic;
using System.Reflection;

using log4net;

#region openAPI
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Interfaces;
using System.Threading;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Text;
using System.Security.Permissions;
#endregion

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    /// <summary>
    /// Device business entity. Project contains devices.
    /// It should not have reference to Project. Project reference must be handled by inherited class 
    /// Adding or removing Device must be done using callbacks from Project, to ensure consistency of added/removed data.
    /// </summary>
    [Serializable]
    public abstract class Device : ConfigurableElement
    {
        /// <summary>
        /// Named after the declaring type, so the log entries show this class.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private DriverInfo driverInfo;

        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        protected DeviceDemoModeEnum demoMode;

        /// <summary>
        /// Shared by all devices and filled once by the static constructor; it is not serialized,
        /// so it comes from the static constructor, never from a stream.
        /// </summary>
        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList = new RulesList();

        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private string documentation;

        protected DriverSerializationProxy deviceProxy;

        /// <summary>
        /// Keyed by the measuring point's ID; clones do not copy assignments, so a copied device
        /// starts with no measuring points or modules.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [MakesTheObjectDirty]
        private IDictionary<int, MeasuringPoint> assignedMeasuringPoints = new Dictionary<int, MeasuringPoint>();

        [CloneBehaviour(CloneBehaviourEnum.None)]
        [MakesTheObjectDirty]
        private IDictionary<int, DeviceModule> assignedDeviceModules = new Dictionary<int, DeviceModule>();

        /// <summary>
        /// Keyed by the message's ID; every entry also lives in DeviceConfig.ConfiguredMessages
        /// keyed by IDFromConsumer, and AddConfiguredMessage and RemoveAllConfiguredMessages keep
        /// the two in step.
        /// </summary>
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private IDictionary<int, Message> configuredStateMessages = new Dictionary<int, Message>();

        static Device()
        {
            CreateRules();
        }

        /// <summary>
        /// Driver proxy class which implements the ISerializable interface for proper Serialize/Deserialize
        /// of SitopDevice
        /// </summary>
        [Serializable]
        protected sealed class DriverSerializationProxy : ISerializable
        {
            private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            Siemens.Automation.PMC.Base.Datatypes.Drivers.DriverInfo di;
            Siemens.Automation.PMC.Base.Interfaces.IDeviceConfig driverConfig;

            public Siemens.Automation.PMC.Base.Interfaces.IDeviceConfig DriverConfig
            {
                get { return driverConfig; }
            }

            public Siemens.Automation.PMC.Base.Datatypes.Drivers.DriverInfo DriverInfo
            {
                get { return di; }
            }

            public DriverSerializationProxy(Siemens.Automation.PMC.Base.Datatypes.Drivers.DriverInfo inDI,
                Siemens.Automation.PMC.Base.Interfaces.IDeviceConfig inConfigModel)
            {
                if (inDI == null)
                {
                    // we are required to have driverinfo
                    throw new ArgumentNullException("DriverInfo must not be null.");
                }
                if (inConfigModel == null)
                {
                    throw new ArgumentNullException("Config model must not be null.");
                }
                // DriverInfo is copied so later changes to the caller's instance do not reach the
                // proxy; the config model is kept by reference.
                di = new DriverInfo(inDI);
                driverConfig = inConfigModel;
            }

            /// <summary>
            /// Method used to create a proxy from a stream (deserialization).
            /// We do not serialize the IDeviceConfig, because it might contain
            /// objects that cannot be deserialized, or we have changed the serialization
            /// of them, and thus, the project files with the previous version of
            /// serialized object would be the first failing point in opening that project file.
            /// </summary>
            /// <param name="info"></param>
            /// <param name="context"></param>
            private DriverSerializationProxy(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                logger.Info("Making new proxy from stream.");
                try
                {
                    di = info.GetValue("DriverInfo", typeof(Siemens.Automation.PMC.Base.Datatypes.Drivers.DriverInfo)) as Siemens.Automation.PMC.Base.Datatypes.Drivers.DriverInfo;
                    // The driver config is rebuilt from the factory for the stored DriverInfo and
                    // only its configuration string is restored, so the driver decides how to read
                    // what was saved.
                    driverConfig = DeviceDriverFactory.Instance[di].GetNewDeviceConfig(di);

                    // now deserialize the IDeviceConfig:
                    string deviceConfigString = info.GetValue("DeviceConfigString", typeof(string)) as string;
                    driverConfig.Configuration = deviceConfigString;
                }
                catch (Exception e)
                {
                    // Any failure is logged and swallowed, so deserialization still completes; the
                    // proxy may then hold a null DriverInfo or a null driver config, and callers
                    // must check for that.
                    if (di != null)
                    {
                        logger.Error("Problem deserializing a driver:" + di.ToString() + ": " + e.Message);
                    }
                    else
                    {
                        logger.Error("Could not get DriverInfo from stream: " + e.Message);
                    }
                    logger.Debug(e);
                }
            }

            /// <summary>
            /// Serializes the proxy object into a stream.
            /// We do not serialize the IDeviceConfig, because it might contain
            /// objects that cannot be deserialized, or we have changed the serialization
            /// of them, or the whole serialization technique (not possible now, because SerializationInfo is sealed).
            /// </summary>
            /// <param name="info"></param>
            /// <param name="context"></param>
            public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                logger.Info("Get object data of the proxy.");
                info.AddValue("DriverInfo", di);
                // serialize only the configuration string:
                try
                {
                    // A missing driver config or a null configuration string is stored as an empty
                    // string, so the stream always holds a "DeviceConfigString" value of type
                    // string.
                    string deviceConfigString = driverConfig != null ? driverConfig.Configuration : "";
                    if (deviceConfigString == null)
                    {
                        deviceConfigString = "";
                    }
                    info.AddValue("DeviceConfigString", deviceConfigString);
                }
                catch (Exception e)
                {
                    // A failure here is logged and swallowed, and the "DeviceConfigString" entry
                    // is then never added, so reading this stream back fails on that key and
                    // leaves the proxy without a driver config.
                    logger.Error("Problem serializing driver configuration string: " + e.Message);
                    logger.Debug(e);
                }
            }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("DI: ");
                if (di != null)
                {
                    sb.Append(di.ToString());
                }
                else
                {
                    sb.Append("<null>");
                }
                sb.Append("Driver: ");
                if (driverConfig != null)
                {
                    sb.Append(driverConfig.ToString());
                }
                else
                {
                    sb.Append("<null>");
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Calls the called Device.DeviceConfig.AssignNewMeasuringPoint.
        /// It assigns the measuring point to this device and to device driver.
        /// If measuring point cannot be assigned, it throws exception.
        /// </summary>
        /// <param name="mp"></param>
        protected abstract void OnMeasuringPointAssigned(Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPoint mp);

        /// <summary>
        /// Calls the called Device.DeviceConfig.RemoveMeasuringPoint.
        /// It removes the measuring point to this device and from device driver.
        /// </summary>
        /// <param name="mp"></param>
        protected abstract void OnMeasuringPointUnAssigned(Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPoint mp);

        /// <summary>
        /// Calls the device configuration's DeviceModuleConfig AssignNewDeviceModule.
        /// It assigns the device module to this device and to device driver.
        /// If device module cannot be assigned, it throws exception.
        /// </summary>
        /// <param name="dm"></param>
        protected abstract void OnDeviceModuleAssigned(DeviceModule dm);

        /// <summary>
        /// Calls the device configuration's DeviceModuleConfig AssignNewDeviceModule.
        /// It assigns the device module to this device and to device driver.
        /// If device module cannot be assigned, it throws exception.
        /// </summary>
        /// <param name="dm"></param>
        protected abstract void OnDeviceModuleUnAssigned(DeviceModule dm);

        /// <summary>
        /// Gets and sets the device driver configurator. Must be provided by the inheritors.
        /// </summary>
        public abstract IDeviceConfig DeviceConfig
        {
            get;
            set;
        }

        /// <summary>
        /// Default constructor, no device driver, no message.
        /// No configured state message.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="deviceDescription"></param>
        /// <param name="driverInfo"></param>
        public Device(string deviceName, string deviceDescription, DriverInfo driverInfo)
            : base(deviceName, deviceDescription)
        {
            if (driverInfo == null)
            {
                throw new ArgumentNullException("driverInfo");
            }
            DriverInfo = driverInfo;
        }

        /// <summary>
        /// Constructor, Device driver and configuration.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="deviceDescription"></param>
        /// <param name="driverInfo"></param>
        /// <param name="deviceConfiguration"></param>
        public Device(string deviceName, string deviceDescription, DriverInfo driverInfo,
                        string deviceConfiguration)
            : this(deviceName, deviceDescription, driverInfo)
        {
            DeviceConfig.Configuration = deviceConfiguration;
        }

        /// <summary>
        /// Copy constructor for device.
        /// Copy constructor does not cause EntityCreated event, because this event is only for new info in project.
        /// Copy constructor does not need to set the Project of the copy, as it is the project that asks for a copy, 
        /// and it sets itself when adding the copy to its list.
        /// </summary>
        /// <param name="from"></param>
        public Device(Device from)
            : base(from)
        {
            // DriverInfo is set first because the derived DeviceConfig is expected to depend on
            // it; the configuration and name are then pushed into that driver config.
            DriverInfo = new DriverInfo(from.driverInfo);
            Configuration = from.Configuration;
            demoMode = from.demoMode;
            documentation = from.documentation;
            DeviceConfig.Name = from.name;
            // Clears any messages the new driver config already holds, so the copied messages
            // below are the only ones and no key is added twice.
            RemoveAllConfiguredMessages();
            Siemens.Automation.PMC.Base.DOM.Framework.ReadOnlyDictionary<int, IRawMessageConfig> rawMessages = this.DeviceConfig.RawMessages;
            Message message;
            foreach (Message rawMessage in from.configuredStateMessages.Values)
            {
                // Each copied message is paired with the raw message of the same IDFromProvider in
                // this device's driver config; a missing key throws KeyNotFoundException.
                message = new Message(rawMessage, rawMessages[rawMessage.IDFromProvider], this);
                AddConfiguredMessage(message);
            }
        }

        /// <summary>
        /// configure messages received from device driver
        /// based on raw messages. configuredStateMessages should be empty.
        /// it should be called at load of the devices, when the driver contains messages.
        /// </summary>
        protected void CreateMessagesFromRawMessages()
        {
            // Expects configuredStateMessages to be empty: an existing message with the same ID
            // makes the Add in AddConfiguredMessage throw.
            Siemens.Automation.PMC.Base.DOM.Framework.ReadOnlyDictionary<int, IRawMessageConfig> rawMessages = this.DeviceConfig.RawMessages;
            Message message;

            foreach (IRawMessageConfig msgConfig in rawMessages.Values)
            {
                message = new Message(this, msgConfig);
                message.UpdateProjectRef(this.Project);
                AddConfiguredMessage(message);
            }
        }

        #region Properties
        /// <summary>
        /// Gets the name of the device driver.
        /// </summary>
        public string DeviceDriverName
        {
            get { return driverInfo.Name; }
        }

        /// <summary>
        /// Gets or sets the device documentation.
        /// </summary>
        public string Documentation
        {
            get
            {
                return documentation;
            }
            set
            {
                object oldtValue = Documentation;
                documentation = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Documentation.ToString(), oldtValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the device's activation in this project.
        /// </summary>
        public bool Active
        {
            get
            {
                return DeviceConfig.Active;
            }
            set
            {
                bool oldValue = DeviceConfig.Active;
                DeviceConfig.Active = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Active.ToString(), oldValue, value);
            }
        }

        public Siemens.Automation.PMC.Base.DOM.Framework.ReadOnlyDictionary<int, MeasuringPoint> AssignedMeasuringPoints
        {
            get
            {
                return Siemens.Automation.PMC.Base.DOM.Framework.ReadOnlyDictionary<int, MeasuringPoint>.ReadOnly(this.assignedMeasuringPoints);
            }
        }

        public Siemens.Automation.PMC.Base.DOM.Framework.ReadOnlyDictionary<int, DeviceModule> AssignedDeviceModules
        {
            get
            {
                return Siemens.Automation.PMC.Base.DOM.Framework.ReadOnlyDictionary<int, DeviceModule>.ReadOnly(this.assignedDeviceModules);
            }
        }

        /// <summary>
        /// Assigns a measuring point to the device and to its driver.
        /// If assignment is not possible, it throws an exception.
        /// It triggers a check of the measuring point assignability to its associated device driver, using the
        /// ability provided by the IDeviceConfig, set into DeviceConfig member.
        /// This method is often wrapped by the command manager in a command.
        /// </summary>
        /// <param name="mp"></param>
        public void AssignMeasuringPoint(MeasuringPoint mp)
        {
            if (mp == null)
            {
                throw new ArgumentNullException("mp");
            }
            if (AssignedMeasuringPoints.ContainsKey(mp.ID))
            {
                throw new MeasuringPointAlreadyAssignedException();
            }
            if (DeviceConfig == null)
            {
                throw new NotSupportedException("DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).");
            }

            // verify if assignment is possible and get a new fresh id, from device config:
            // temporary string for using ResourceText, don't move it into block
            ResourceText rt;
            // The ResourceText is declared outside the if block, as the comment above asks; the
            // exception text uses the current UI culture.
            if (!DeviceConfig.isNewMeasuringPointAssignable())
            {
                rt = new ResourceText("ExceptionMeasuringPointAssignment");
                throw new MeasuringPointAssignmentException(rt.GetText(Thread.CurrentThread.CurrentUICulture));
            }
            else
            {
                // The driver hands out the provider ID; it must be set on mp before the driver's
                // AssignedMeasuringPoints lookup below, which uses IDFromConsumer.
                mp.IDFromProvider = DeviceConfig.AssignNewMeasuringPoint(mp);

                // assign the measuring point to this device:
                assignedMeasuringPoints.Add(mp.ID, mp);

                // assign the device:
                mp.Device = this;

                // assign the measuring point to the driver:
                IMeasuringPointConfig mpConfig = DeviceConfig.AssignedMeasuringPoints[mp.IDFromConsumer];
                mp.AssignMeasuringPointFromDeviceDriver(mpConfig);

                // check for slot restriction:
                if (mp.Slot != MeasuringPointSlotEnum.None && IsSlotUsedByOtherMeasuringPoint(mp))
                {
                    logger.Debug("Slot: " + mp.Slot + " of " + this.ToString()
                        + " is already occupied. Slot of the " + mp.ToString() + " is reset.");
                    mp.Slot = MeasuringPointSlotEnum.None;
                }
                Modified = true;
                // License points are checked before the derived hook runs; the hook may throw, and
                // the assignment is already complete at that point.
                this.Project.CheckLicensePoints();

                OnMeasuringPointAssigned(mp);
            }
        }

        private bool IsSlotUsedByOtherMeasuringPoint(MeasuringPoint mp)
        {
            foreach (MeasuringPoint other in this.assignedMeasuringPoints.Values)
            {
                if (!object.ReferenceEquals(other, mp) && other.Slot == mp.Slot)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unassigns a measuring point from this device and from its driver.
        /// If the measuring point is not assigned to this device, throws an exception.
        /// This office is often wrapped by the command manager in a command.
        /// </summary>
        /// <param name="mp"></param>
        public void UnassignMeasuringPoint(MeasuringPoint mp)
        {
            if (mp == null)
            {
                throw new ArgumentNullException("mp");
            }
            if (!AssignedMeasuringPoints.ContainsKey(mp.ID))
            {
                throw new MeasuringPointAlreadyUnassignedException();
            }
            if (DeviceConfig != null)
            {
                // unassign from device driver
                IMeasuringPointConfig mpConfig = DeviceConfig.AssignedMeasuringPoints[mp.IDFromConsumer];
                mp.UnassignMeasuringPointFromDeviceDriver(mpConfig);

                // unassign from this device:
                assignedMeasuringPoints.Remove(mp.ID);
                // unassing device from mp:
                mp.Device = null;
                DeviceConfig.RemoveMeasuringPoint(mp.IDFromProvider);

                Modified = true;
                this.Project.CheckLicensePoints();

                // Update configurator on this device
                OnMeasuringPointUnAssigned(mp);

                return;
            }
            throw new NotSupportedException("DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).");
        }

        /// <summary>
        /// Assigns a device module to the device and to its driver.
        /// If assignment is not possible, it throws an exception.
        /// It triggers a check of the device module assignability to its associated device driver, using the
        /// ability provided by the IDeviceConfig, set into DeviceConfig member.
        /// This method is often wrapped by the command manager in a command.
        /// </summary>
        /// <param name="dm"></param>
        public void AssignDeviceModule(DeviceModule dm)
        {
            if (dm == null)
            {
                throw new ArgumentNullException("dm");
            }
            if (AssignedDeviceModules.ContainsKey(dm.ID))
            {
                throw new DeviceModuleAlreadyAssignedException();
            }
            if (DeviceConfig == null)
            {
                throw new NotSupportedException("DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).");
            }

            // verify if assignment is possible and get a new fresh id, from device config:
            // Manage a good process if the assignmwent is not possible.
            // we need to know what id the device driver uses, so we can't provide directly an uint.
            uint idFromProvider = 0;
            // temporary string for using ResourceText, don't move it into block
            // Manage a good process if the assignmwent is not possible.
            ResourceText rt;
            if (!DeviceConfig.isNewDeviceModuleAssignable(dm.DeviceModuleConfig, out idFromProvider))
            {
                rt = new ResourceText("ExceptionDeviceModuleAssignment");
                throw new DeviceModuleAssignmentException(rt.GetText(Thread.CurrentThread.CurrentUICulture));
            }

            // SlotNr must be set before the module is added, because UnassignDeviceModule and
            // OnLoad use it as the driver key.
            dm.SlotNr = idFromProvider;

            {
                // assign the new device module here to the configuration so the UCM-driver knows about this module:
                DeviceConfig.AssignNewDeviceModule(idFromProvider, dm.DeviceModuleConfig);

                // assign the device module to this device:
                assignedDeviceModules.Add(dm.ID, dm);

                // assign the device:
                dm.Device = this;

                Modified = true;
                this.Project.CheckLicensePoints();

                // Update configurator on this device
                OnDeviceModuleAssigned(dm);
            }
        }

        /// <summary>
        /// Unassigns a DeviceModule from this device and from its driver.
        /// If the measuring point is not assigned to this device, throws an exception.
        /// This office is often wrapped by the command manager in a command.
        /// </summary>
        /// <param name="dm"></param>
        public void UnassignDeviceModule(DeviceModule dm)
        {
            if (dm == null)
            {
                throw new ArgumentNullException("dm");
            }
            if (!AssignedDeviceModules.ContainsKey(dm.ID))
            {
                throw new DeviceModuleAlreadyUnassignedException();
            }
            // The config isn't available => Nothing about driver => Nothing to assign.
            if (dm.DeviceModuleConfig != null)
            {
                // remove from this device:
                assignedDeviceModules.Remove(dm.ID);

                // set device of dm to null
                dm.Device = null;

                // Note: Device Module reference in config must be removed!
                DeviceConfig.RemoveDeviceModule(dm.SlotNr);

                Modified = true;
                this.Project.CheckLicensePoints();

                // Update configurator on this device
                OnDeviceModuleUnAssigned(dm);

                return;
            }
            throw new NotSupportedException("DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).");
        }

        /// <summary>
        /// Gets the device configuration, which is stored into the Siemens.Automation.PMC.Base.DOM dll.
        /// </summary>
        public virtual string Configuration
        {
            // Reads straight from DeviceConfig, which throws NullReferenceException if it is null.
            get
            {
                // configuration should be synchronized if we have assigned another driver configurator
                return DeviceConfig.Configuration;
            }
            set
            {
                string oldValue = DeviceConfig.Configuration;
                DeviceConfig.Configuration = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Configuration.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Gets DemoMode of the drive.
        /// </summary>
        public DeviceDemoModeEnum DemoMode
        {
            get
            {
                // With no driver config the local field answers; the setter writes both, so they
                // agree once a config exists.
                if (DeviceConfig != null)
                {
                    return DeviceConfig.DemoMode;
                }
                return demoMode;
            }
            set
            {
                // The old value is read through the getter, so it comes from the driver config
                // when one is present.
                DeviceDemoModeEnum oldValue = DemoMode;
                demoMode = value;
                if (DeviceConfig != null)
                {
                    DeviceConfig.DemoMode = demoMode;
                }
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.DemoMode.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Gets the device driver.
        /// It makes it from the cache.
        /// </summary>
        public IDeviceDriver DeviceDriver
        {
            get
            {
                // The driver is looked up in the factory each time, using the current DriverInfo.
                return DeviceDriverFactory.Instance[driverInfo];
            }
        }

        public virtual DriverInfo DriverInfo
        {
            get
            {
                return driverInfo;
            }
            set
            {
                DriverInfo oldValue = driverInfo;
                driverInfo = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.DriverInfo.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// Gets the configured state messages in this device.
        /// </summary>
        public override Siemens.Automation.PMC.Base.DOM.Framework.ReadOnlyDictionary<int, Message> Messages
        {
            get { return Siemens.Automation.PMC.Base.DOM.Framework.ReadOnlyDictionary<int, Message>.ReadOnly(this.configuredStateMessages); }
        }

        /// <summary>
        /// Gets the picture of driver, which is in the driver assembly into mounted into memory.
        /// </summary>
        override public Image Image
        {
            get
            {
                return this.DeviceDriver.GetImage(DriverInfo);
            }
        }

        /// <summary>
        /// Gets the imageIndex. 
        /// </summary>
        override public int ImageIndex
        {
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// Tries to set the slot to the given measuring point.
        /// The slot must not be assigned to another measuring point and this measuring point must be assigned to this device.
        /// Otherwise, exceptionis thrown.
        /// </summary>
        /// <param name="mpToBeAssigned"></param>
        /// <param name="slot"></param>
        public void SetMeasuringPointInSlot(MeasuringPoint mpToBeAssigned, MeasuringPointSlotEnum slot)
        {
            if (mpToBeAssigned == null)
            {
                throw new ArgumentNullException("mpToBeUsed");
            }
            // Slot None is never checked for conflicts, so any number of measuring points can have
            // no slot.
            if (slot != MeasuringPointSlotEnum.None)
            {
                foreach (MeasuringPoint mp in this.AssignedMeasuringPoints.Values)
                {
                    // This also throws when mpToBeAssigned already sits in the requested slot.
                    if (slot == mp.Slot)
                    {
                        throw new MeasuringPointSlotAlreadyOccupiedException(this.Name, slot.ToString());
                    }
                }
            }

            bool wasInList = false;
            foreach (MeasuringPoint mp in this.AssignedMeasuringPoints.Values)
            {
                // Checked by reference, not by ID, so an equal copy of an assigned measuring point
                // is rejected.
                if (object.ReferenceEquals(mpToBeAssigned, mp))
                {
                    wasInList = true;
                    break;
                }
            }
            if (!wasInList)
            {
                throw new MeasuringPointAlreadyUnassignedException();
            }

            mpToBeAssigned.Slot = slot;

            this.Modified = true;
            // Fired with null values; listeners must read the slots again instead of relying on
            // the event values.
            FirePropertyChangeEvent("MeasuringPointSlot", null, null);
        }

        /// <summary>
        /// Gets the measuring point in a provided slot. If none, null is returned.
        /// </summary>
        /// <param name="slot"></param>
        /// <returns></returns>
        public MeasuringPoint GetMeasuringPointInSlot(MeasuringPointSlotEnum slot)
        {
            // Returns the first match in dictionary order; with slot None that is any unslotted
            // measuring point.
            foreach (MeasuringPoint mp in this.AssignedMeasuringPoints.Values)
            {
                if (slot == mp.Slot)
                {
                    return mp;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the id of measuring point in a provided slot. If none, IDGenerator.Empty is returned.
        /// </summary>
        /// <param name="slot"></param>
        /// <returns></returns>
        public int GetMeasuringPointIDInSlot(MeasuringPointSlotEnum slot)
        {
            MeasuringPoint mp = this.GetMeasuringPointInSlot(slot);
            if (mp != null)
            {
                return mp.ID;
            }
            return IDGenerator.Empty;
        }

        /// <summary>
        /// Gets the dictionary of MeasuringPoint IDs, assigned to slots.
        /// </summary>
        public IDictionary<MeasuringPointSlotEnum, MeasuringPoint> MeasuringPointsInSlots
        {
            get
            {
                IDictionary<MeasuringPointSlotEnum, MeasuringPoint> d =
                    new Dictionary<MeasuringPointSlotEnum, MeasuringPoint>();
                foreach (MeasuringPoint mp in this.AssignedMeasuringPoints.Values)
                {
                    // Unslotted points are skipped; if two points held one slot, the last one read
                    // would win.
                    if (mp.Slot != MeasuringPointSlotEnum.None)
                    {
                        d[mp.Slot] = mp;
                    }
                }
                return d;
            }
        }

        /// <summary>
        /// Gets the measuring point objects, which are not assigned to any slot.
        /// </summary>
        public ReadOnlyCollection<MeasuringPoint> MeasuringPointsNotInSlots
        {
            get
            {
                List<MeasuringPoint> l = new List<MeasuringPoint>();
                foreach (MeasuringPoint mp in this.AssignedMeasuringPoints.Values)
                {
                    if (mp.Slot == MeasuringPointSlotEnum.None)
                    {
                        l.Add(mp);
                    }
                }
                return l.AsReadOnly();
            }
        }
        #endregion

        #region GettingConfigurationControls
        /// <summary>
        /// Gets the configuration controls, capable to configure the device.
        /// </summary>
        /// <returns></returns>
        public IConfigurationControl[] GetConfigurationControlList()
        {
            if (DeviceConfig == null)
            {
                string errorMessage = "Device " + ToString() + " hasn't been assigned to a driver";
                logger.Error(errorMessage);
                throw new System.NullReferenceException(errorMessage);
            }
            return this.DeviceConfig.GetDeviceConfigurationControl();
        }

        /// <summary>
        /// Gets the configuration controls, capable to configure the measuring point assigned to a device.
        /// Throws exception, if the measuring point passed is not assigned to the device.
        /// </summary>
        /// <param name="measuringPoint"></param>
        /// <returns></returns>
        public IConfigurationControl[] GetMeasuringPointConfigurationControlList(MeasuringPoint measuringPoint)
        {
            if (DeviceConfig == null)
            {
                string errorMessage = "Device hasn't been assigned to a driver";
                logger.Error(errorMessage);
                throw new System.NullReferenceException(errorMessage);
            }
            return this.DeviceConfig.GetMeasuringPointConfigurationControls(measuringPoint.IDFromProvider);
        }
        #endregion

        /// <summary>
        /// Returns the MeasuringPoint Object which has the idFromProvider, if it is assigned to this device.
        /// </summary>
        /// <param name="idFromProvider"></param>
        public MeasuringPoint GetAssignedMeasuringPointWithIDFromProvider(int idFromProvider)
        {
            if (this.AssignedMeasuringPoints.Count == 0)
            {
                return null;
            }
            MeasuringPoint mp = null;
            foreach (MeasuringPoint measuringPoint in this.AssignedMeasuringPoints.Values)
            {
                if (measuringPoint.IDFromProvider == idFromProvider)
                {
                    mp = measuringPoint;
                    break;
                }
            }
            return mp;
        }

        /// <summary>
        /// Returns the DeviceModule Object which has the idFromProvider, if it is assigned to this device.
        /// </summary>
        /// <param name="idFromProvider"></param>

        public DeviceModule GetAssignedDeviceModuleWithID(int idFromProvider)
        {
            if (this.AssignedDeviceModules.Count == 0)
            {
                return null;
            }
            DeviceModule dm = null;
            foreach (DeviceModule deviceModule in this.AssignedDeviceModules.Values)
            {
                // Matches on the module's ID, not on a provider ID, despite the parameter name.
                if (deviceModule.ID == idFromProvider)
                {
                    dm = deviceModule;
                    break;
                }
            }
            return dm;
        }

        internal override void UpdateProjectRef(ProjectBase prj)
        {
            base.UpdateProjectRef(prj);
            if (DeviceConfig != null)
            {
                // The driver config keeps the device's ID, so its ID follows this device whenever
                // the project changes.
                DeviceConfig.ID = ID;
            }
            // Messages are copied to a list first because RemoveAllConfiguredMessages clears the
            // dictionary that is being read.
            IList<Message> ms = new List<Message>(this.configuredStateMessages.Values);
            this.RemoveAllConfiguredMessages();
            foreach (Message m in ms)
            {
                // Each message updates its project before it is added again, since its ID key or
                // broken rules may depend on the project.
                m.UpdateProjectRef(prj);
                AddConfiguredMessage(m);
            }
        }

        #region ConfiguredMessages
        private void AddConfiguredMessage(Message message)
        {
            // Both dictionaries throw on a duplicate key, so one message must not be added twice.
            this.configuredStateMessages.Add(message.ID, message);
            DeviceConfig.ConfiguredMessages.Add(message.IDFromConsumer, message as IMessageConfig);
            BrokenRules.AddMemberBrokenRules(message);
        }

        private void RemoveAllConfiguredMessages()
        {
            foreach (Message msg in configuredStateMessages.Values)
            {
                BrokenRules.RemoveMemberBrokenRules(msg);
            }
            // Clears every configured message in the driver, not only those this device added.
            this.DeviceConfig.ConfiguredMessages.Clear();
            this.configuredStateMessages.Clear();
        }
        #endregion

        #region RuleChecks
        private static void CreateRules()
        {
            typeRulesList.Add(new DelegateRule("CalibrationMode", "ExceptionCalibrationMode",
                new DelegateValidate(Device.CheckCalibrationModeParameter), "", RuleSeverity.Error));
        }

        /// <summary>
        /// Rule check for the measured voltage parameter of a device.
        /// Return true, if the device has no positive ID || measured voltage param is null
        ///                  || measured voltage is <= the max value of the range. 
        /// Return false otherwise.   
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private static bool CheckCalibrationModeParameter(object entity)
        {
            Device d = entity as Device;
            // Only devices with a positive ID are checked; others always pass.
            if (d.ID > 0)
            {
                IDeviceParameter param = d.DeviceConfig.ParameterProvider.GetParameter("ParamMeasuredVoltage");
                if (param != null)
                {
                    object[] range = param.StateProvider.Range;
                    // range[1] is the upper limit; both it and the parameter value must box a
                    // ulong, or the cast throws InvalidCastException. For example, a limit of 24
                    // and a value of 30 break the rule.
                    if (range != null && range[1] != null
                        && (ulong)range[1] < (ulong)param.Value)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }
        #endregion

        protected void SubscribeEvents()
        {
            // Both methods return without doing anything when the proxy or its driver config is
            // missing, such as after a failed deserialization.
            if ((deviceProxy != null) && (deviceProxy.DriverConfig != null))
            {
                deviceProxy.DriverConfig.PropertyChanged += new EventHandler<DeviceConfigurationChangedEventArgs>(OnDevicePropertyChanged);
                if (deviceProxy.DriverConfig.ParameterProvider != null)
                {
                    deviceProxy.DriverConfig.ParameterProvider.NameChanged += new EventHandler<NameChangedEventArgs>(OnChangedName);
                    deviceProxy.DriverConfig.ParameterProvider.NameChanging += new EventHandler<NameChangingEventArgs>(OnChangingName);
                }
            }
        }

        protected void UnsubscribeEvents()
        {
            if ((deviceProxy != null) && (deviceProxy.DriverConfig != null))
            {
                // Removing a new delegate works because delegates to the same method and target
                // compare equal.
                deviceProxy.DriverConfig.PropertyChanged -= new EventHandler<DeviceConfigurationChangedEventArgs>(OnDevicePropertyChanged);
                if (deviceProxy.DriverConfig.ParameterProvider != null)
                {
                    deviceProxy.DriverConfig.ParameterProvider.NameChanged -= new EventHandler<NameChangedEventArgs>(OnChangedName);
                    deviceProxy.DriverConfig.ParameterProvider.NameChanging -= new EventHandler<NameChangingEventArgs>(OnChangingName);
                }
            }
        }

        #region IEquitable<ConfigurableElement> Members

        /// <summary>
        /// Verifies whether the object provided as parameter is PMC-equal to this.
        /// PMC-equality is different from .Equal
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>True if the object is PMC-equal to this device.</returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            if (!(obj is Device))
            {
                return false;
            }
            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }
            Device other = obj as Device;

            // A cheap check first; the configuration strings are compared only when the drivers
            // are equal.
            if (!this.driverInfo.Equals(other.driverInfo))
            {
                return false;
            }
            if (this.DeviceConfig.Configuration != other.DeviceConfig.Configuration)
            {
                return false;
            }
            if (this.demoMode != other.demoMode)
            {
                return false;
            }

            if (!EntityCollectionProperty.CollectionElementsPMCEquals<Message>(this.configuredStateMessages.Values, other.configuredStateMessages.Values))
            {
                return false;
            }
            if (this.documentation != other.documentation)
            {
                return false;
            }

            return base.PMCEquals(obj);
        }

        public override string Name
        {
            get
            {
                return name;
            }
            set
            {
                base.Name = value;
                if (DeviceConfig != null)
                {
                    DeviceConfig.Name = value;
                }
            }
        }

        [field: NonSerialized]
        public event EventHandler<DeviceConfigurationChangedEventArgs> DeviceConfigurationPropertyChanged;

        protected void OnDevicePropertyChanged(object sender, DeviceConfigurationChangedEventArgs e)
        {
            if (DeviceConfigurationPropertyChanged != null)
            {
                DeviceConfigurationPropertyChanged(this, e);
            }
        }

        protected void OnChangingName(object sender, NameChangingEventArgs e)
        {
            // Passes the project's answer back to the driver, so a listener can stop a rename the
            // driver started.
            e.Cancel = FireNameChangingEvent(e.OldName, e.NewName);
        }

        protected void OnChangedName(object sender, NameChangedEventArgs e)
        {
            // Assigning Name writes the name back to DeviceConfig; the command is then executed as
            // well.
            Name = e.NewName;
            CmdUpdateProperty cmd = CmdUpdateProperty.Create(Project, this, EntityPropertyEnum.Name.ToString(),
                e.NewName, e.OldName, null);
            Project.CommandManager.ExecuteCommand(cmd);
        }
        #endregion

        /// <summary>
        /// Executed just after deserialization: restores the IDs of the device configuration and
        /// the device modules, reassigns the modules to the configuration and loads the configured messages.
        /// </summary>
        /// <param name="prj"></param>
        public override void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);

            // After deserialization the driver config and each module config get their IDs again,
            // and the modules are registered with the driver at their saved slot numbers.
            this.DeviceConfig.ID = this.ID;
            foreach (DeviceModule dm in this.assignedDeviceModules.Values)
            {
                dm.DeviceModuleConfig.ID = dm.ID;
                // We do no assign the device here, since the device and the modules are silently tested before glue:
                // The DeviceModules are most likely not assigned so far.
                // As soon as the driver and the tested module correspond, the module is glued.
                this.DeviceConfig.AssignNewDeviceModule(dm.SlotNr, dm.DeviceModuleConfig);
            }
            foreach (Message message in configuredStateMessages.Values)
            {
                message.OnLoad(prj);
                BrokenRules.AddMemberBrokenRules(message);
            }
        }

        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);
            foreach (Message message in this.configuredStateMessages.Values)
            {
                project.AddEntity(message);
            }
        }

        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            base.OnRemovedFromProjectBase(project);
            foreach (Message message in this.configuredStateMessages.Values)
            {
                project.RemoveEntity(message);
            }
        }

        public override int LicensePoints
        {
            get
            {
                if (DeviceConfig != null)
                {
                    return DeviceConfig.LicensePoints;
                }
                // A device with no driver config uses no license points.
                return 0;
            }
        }
    }
}
