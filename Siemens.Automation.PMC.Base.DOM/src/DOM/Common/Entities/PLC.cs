using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM;
using System.ComponentModel;
using System.Reflection;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using log4net;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    /// <summary>
    /// Represents a remote PLC.
    /// </summary>
    [Serializable]
    public class PLC : Device
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region attributes
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName;

        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList;

        /// <summary>
        /// Assignments are not cloned, so a copied PLC starts with no assigned devices.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [MakesTheObjectDirty]
        private IDictionary<int, SwitchingDevice> assignedSwitchingDevices = new Dictionary<int, SwitchingDevice>();

        [CloneBehaviour(CloneBehaviourEnum.None)]
        [MakesTheObjectDirty]
        private IDictionary<int, MeasuringDevice> assignedMeasuringDevices = new Dictionary<int, MeasuringDevice>();
        #endregion




        #region Ctor & Copy Ctor
        /// <summary>
        /// See .ctor of <see cref="Device" />.
        /// </summary>
        public PLC(string deviceName, string deviceDescription, DriverInfo driverInfo) :
            base(deviceName, deviceDescription, driverInfo)

        {
        }

        /// <summary>
        /// See .ctor of <see cref="Device" />.
        /// </summary>
        public PLC(string deviceName, string deviceDescription, DriverInfo driverInfo, string deviceConfiguration) :
            base(deviceName, deviceDescription, driverInfo, deviceConfiguration)
        {
        }
        

        /// <summary>
        /// Copy-Ctor
        /// </summary>
        /// <param name="from">PLC</param>
        public PLC(PLC from) :
            base(from)
        {
        }
        #endregion

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            return new PLC(this);
        }

      
        /// <summary>
        /// Updates the this instance with the given object.
        /// </summary>
        /// <param name="updateFrom">this instance is updated form this object</param>
        /// <exception cref="System.NotSupportedException">Method is not supported for this class.</exception>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        internal PlcConnection PLCConnection
        {
            get
            {
                // Null when the config is not an IPLCConfig or its connection is not a
                // PlcConnection; callers dereference it directly.
                IPLCConfig plcConfig = PLCConfig;
                return plcConfig == null ? null : plcConfig.Connection as PlcConnection;
            }
        }

       /// <summary>
        /// Gets the measuring devices assigned to this PLC.
        /// </summary>
        public ReadOnlyDictionary<int, MeasuringDevice> AssignedMeasuringDevices
        {
            get
            {
                return ReadOnlyDictionary<int, MeasuringDevice>.ReadOnly(assignedMeasuringDevices);
            }
        }

         /// <summary>
        /// Assignes a measuring device to this PLC. Also enriches the Driver configuration.
        /// </summary>
        /// <param name="md">The measuring device to assign.</param>
        /// <exception cref="System.ArgumentNullException">If Argument is null.</exception>
        /// <exception cref="System.NotSupportedException">If DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).</exception>
        public void AssignMeasuringDevice(MeasuringDevice md)
        {
            if (md == null)
            {
                throw new ArgumentNullException("md");
            }

            // Keyed by device ID, so a second device with the same ID is rejected as already
            // assigned.
            if (assignedMeasuringDevices.ContainsKey(md.ID))
            {
                throw new MeasuringDeviceAlreadyAssignedException();
            }

            // PLCConfig is used right after this check, so a PLC without a driver config fails
            // before any state changes.
            if (DeviceConfig == null)
            {
                throw new NotSupportedException("DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).");
            }

            // The driver config is extended first; if it throws, the dictionary and md.PLC are
            // left untouched.
            PLCConfig.AddSubMeasuringDeviceConfig(md.MeasuringDeviceConfig);

            // The device shares the PLC's connection object instead of holding its own.
            md.DeviceConfig.Connection = PLCConfig.Connection;

            assignedMeasuringDevices.Add(md.ID, md);

            md.PLC = this;

            Modified = true;
        }

        /// <summary>
        /// Breaks the connection between this PLC and the measuring device md. Also enriches the Driver configuration.
        /// </summary>
        /// <param name="md">The measuring device to unassign.</param>
        /// <exception cref="System.ArgumentNullException">If Argument is null.</exception>
        /// <exception cref="System.NotSupportedException">If DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).</exception>
        public void UnassignMeasuringDevice(MeasuringDevice md)
        {
            if (md == null)
            {
                throw new ArgumentNullException("md");
            }

            if (!assignedMeasuringDevices.ContainsKey(md.ID))
            {
                throw new MeasuringDeviceAlreadyUnassignedException();
            }

            if (DeviceConfig == null)
            {
                throw new NotSupportedException("DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).");
            }

            PLCConfig.RemoveSubMeasuringDeviceConfig(md.MeasuringDeviceConfig);

            assignedMeasuringDevices.Remove(md.ID);

            // The device's connection is not reset here and still refers to the PLC connection
            // after unassigning.
            md.PLC = null;

            Modified = true;
        }


        /// <summary>
        /// Gets the switching devices, assigned to this PLC.
        /// </summary>
        public ReadOnlyDictionary<int, SwitchingDevice> AssignedSwitchingDevices
        {
            get
            {
                return ReadOnlyDictionary<int, SwitchingDevice>.ReadOnly(assignedSwitchingDevices);
            }
        }

      
        /// <summary>
        /// Assignes a switching Device to this PLC. Also enriches the Driver configuration.
        /// </summary>
        /// <param name="sd">The switching device to assign.</param>
        /// <exception cref="System.ArgumentNullException">If Argument is null.</exception>
        /// <exception cref="System.NotSupportedException">If DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).</exception>
        public void AssignSwitchingDevice(SwitchingDevice sd)
        {
            if (sd == null)
            {
                throw new ArgumentNullException("sd");
            }
            if (assignedSwitchingDevices.ContainsKey(sd.ID))
            {
                throw new SwitchingDeviceAlreadyAssignedException();
            }

            if (DeviceConfig == null)
            {
                throw new NotSupportedException("DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).");
            }

            // Same order as for measuring devices: driver config, then shared connection, then the
            // local map and back-reference.
            PLCConfig.AddSubSwitchingDeviceConfig(sd.SwitchingDeviceConfig);

            sd.DeviceConfig.Connection = PLCConfig.Connection;

            assignedSwitchingDevices.Add(sd.ID, sd);

            sd.PLC = this;

            Modified = true;
        }

        /// <summary>
        /// Breaks the connection between this PLC and the switchingDevice SD. Also enriches the Driver configuration.
        /// </summary>
        /// <param name="sd">The switching device to unassign.</param>
        /// <exception cref="System.ArgumentNullException">If Argument is null.</exception>
        /// <exception cref="System.NotSupportedException">If DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).</exception>
        public void UnassignSwitchingDevice(SwitchingDevice sd)
        {
            if (sd == null)
            {
                throw new ArgumentNullException("sd");
            }
            if (!assignedSwitchingDevices.ContainsKey(sd.ID))
            {
                throw new SwitchingDeviceAlreadyUnassignedException();
            }

            if (DeviceConfig == null)
            {
                throw new NotSupportedException("DeviceDriver of this device hasn't been set (Device.DeviceConfig is null).");
            }

            PLCConfig.RemoveSubSwitchingDeviceConfig(sd.SwitchingDeviceConfig);

            assignedSwitchingDevices.Remove(sd.ID);

            sd.PLC = null;

            Modified = true;
        }

        /// <summary>
        /// Gets the PLC configuration as defined by the assigned driver.
        /// </summary>
        public IPLCConfig PLCConfig
        {
            get
            {
                // Logs and returns null rather than throwing; callers such as
                // AssignMeasuringDevice dereference the result after checking DeviceConfig.
                if (deviceProxy == null || !(deviceProxy.DriverConfig is IPLCConfig))
                {
                    logger.Error("My proxy does not contain a IPLCConfig! FIXME!");
                    return null;
                }
                return deviceProxy.DriverConfig as IPLCConfig;
            }
        }

        /// <summary>
        /// Gets the configuration control list based on the PLCConfig.
        /// </summary>
        /// <param name="switchingDevice">The switching device.</param>
        public IConfigurationControl[] GetSwitchingDeviceConfigurationControlList(SwitchingDevice switchingDevice)
        {
            if (this.DeviceConfig == null)
            {
                string errorMessage = "PLC hasn't been assigned to a driver";
                logger.Error(errorMessage);
                throw new NullReferenceException(errorMessage);
            }

            return DeviceConfig.GetDeviceConfigurationControl();
        }

        /// <summary>
        /// Returns the assigned SwitchingDevice with the id.
        /// </summary>
        /// <param name="id">The id.</param>
        public SwitchingDevice GetAssignedSwitchingDeviceWithID(int id)
        {
            // The dictionary is keyed by ID, yet lookup scans the values; the result is the same,
            // and null means not assigned.
            if (this.AssignedSwitchingDevices.Count == 0)
            {
                return null;
            }

            SwitchingDevice switchingDevice = null;
            foreach (SwitchingDevice sd in this.AssignedSwitchingDevices.Values)
            {
                if (sd.ID == id)
                {
                    switchingDevice = sd;
                    break;
                }
            }

            return switchingDevice;
        }

        /// <summary>
        /// Gets the configuration control list based on the PLCConfig.
        /// </summary>
        /// <param name="measuringDevice">The measuring device.</param>
        public IConfigurationControl[] GetMeasuringDeviceConfigurationControlList(MeasuringDevice measuringDevice)
        {
            if (this.DeviceConfig == null)
            {
                string errorMessage = "PLC hasn't been assigned to a driver";
                logger.Error(errorMessage);
                throw new NullReferenceException(errorMessage);
            }

            return DeviceConfig.GetDeviceConfigurationControl();
        }

        /// <summary>
        /// Returns the assigned MeasuringDevice with the id.
        /// </summary>
        /// <param name="id">The id.</param>
        public MeasuringDevice GetAssignedMeasuringDeviceWithID(int id)
        {
            if (this.AssignedMeasuringDevices.Count == 0)
            {
                return null;
            }

            MeasuringDevice measuringDevice = null;
            foreach (MeasuringDevice md in this.AssignedMeasuringDevices.Values)
            {
                if (md.ID == id)
                {
                    measuringDevice = md;
                    break;
                }
            }

            return measuringDevice;
        }

        /// <summary>
        /// Called when a <see cref="MeasuringPoint"/> has been assigned.
        /// </summary>
        /// <param name="mp">The measuring point.</param>
        protected override void OnMeasuringPointAssigned(MeasuringPoint mp)
        {
        }

        /// <summary>
        /// Called when a <see cref="MeasuringPoint"/> has been unassigned.
        /// </summary>
        /// <param name="mp">The measuring point.</param>
        protected override void OnMeasuringPointUnAssigned(MeasuringPoint mp)
        {
        }


        /// <summary>
        /// Gets or sets the Configuration.
        /// </summary>
        /// <value>The configuration.</value>
        public override string Configuration
        {
            set
            {
                //do the right things
                base.Configuration = value;

                //check if device that are in the project have the same path assigned
                if (this.Project != null)
                {
                    //iterate over plc list
                    //ignore plcList.Current because it is called for each property change at least once (the project is also a PLC, but not part of the plcList)
                    foreach (PLC plc in this.Project.PLCList.Values)
                    {
                        // Changing this PLC's configuration can break uniqueness for the others,
                        // so their rules are rechecked as well.
                        if (!object.ReferenceEquals(this, plc))
                        {
                            plc.CheckRules();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the device config.
        /// </summary>
        /// <value>The device config.</value>
        public override IDeviceConfig DeviceConfig
        {
            get
            {
                return deviceProxy == null ? null : deviceProxy.DriverConfig;
            }
            set
            {
                // Handlers are detached from the old proxy before it is replaced and attached to
                // the new one after, so events are never received twice.
                UnsubscribeEvents();

                deviceProxy = new DriverSerializationProxy(deviceProxy.DriverInfo, value);

                SubscribeEvents();
            }
        }

        /// <summary>
        /// Gets information about itself.
        /// </summary>
        /// <returns>
        /// <see cref="T:System.String"/> containning the type name.
        /// </returns>
        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        /// <summary>
        /// Gets or sets the device driver.
        /// </summary>
        /// <value>The device driver.</value>
        public override DriverInfo DriverInfo
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("DriverInfo must not be null.");
                }

                // Setting the same driver again keeps the existing configuration; any other value
                // discards it.
                if (value.Equals(base.DriverInfo))
                {
                    return;
                }

                //Delete current config
                deviceProxy = null;

                //Update driver info, so as to get configuration from Driver
                base.DriverInfo = value;

                //Get device driver
                if (DeviceDriver == null)
                {
                    logger.Error("Driver not found for: " + base.DriverInfo.ToString());
                    return;
                }

                try
                {
                    UnsubscribeEvents();

                    IDeviceConfig plcConfig = DeviceDriver.GetNewPLCConfig(base.DriverInfo);
                    deviceProxy = new DriverSerializationProxy(base.DriverInfo, plcConfig);

                    SubscribeEvents();

                    BrokenRules.AddMemberBrokenRules(deviceProxy.DriverConfig.GetBusinessObject());

                    CreateMessagesFromRawMessages();

                    //Reassign id
                    this.deviceProxy.DriverConfig.ID = this.ID;

                   
                }
                catch (Exception ex)
                {
                    // Failures are logged and swallowed; the PLC may be left with a partly built
                    // proxy and subscriptions.
                    logger.Error("Driver instantiation not working for: " + base.DriverInfo.ToString() + ": " + ex.Message);
                    logger.Debug(ex);

                    return;
                }
            }
        }


        /// <summary>
        /// Determines whether the specified <see cref="ConfigurableElement"/> is equal to the current <see cref="PLC"/>.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to compare with the current <see cref="PLC" />.</param>
        /// <returns>true if the specified <see cref="Object"/> is equal to the current <see cref="PLC"/>; otherwise, false.</returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            PLC other = obj as PLC;
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Base call at the bottom
            return base.PMCEquals(obj);
        }

        /// <summary>
        /// Called after the project has been completely loaded from the xml file.
        /// </summary>
        /// <param name="prj">The loaded project.</param>
        public override void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);

            // Events are subscribed after base loading, once the proxy has been deserialized.
            this.SubscribeEvents();

            IPLCConfig plcConfig = this.PLCConfig;
            if (plcConfig != null)
            {
                BrokenRules.AddMemberBrokenRules(plcConfig.GetBusinessObject());
            }
        }

        #region new rules
        private static bool CheckConnectionStringMustBeUnique(object entity)
        {
            // Assumes entity is a PLC; a non-PLC would cause a null dereference.
            PLC plcObject = entity as PLC;

            //return OK if not connected with project yet
            if (plcObject.Project != null && plcObject.PLCConnection != null &&
                !string.IsNullOrEmpty(plcObject.PLCConnection.ConnectionString))
            {
                foreach (PLC plc in plcObject.Project.PLCList.Values)
                {
                    // Example: two PLCs in the project with connection string "A" both fail; an
                    // empty string is never checked.
                    if (!object.ReferenceEquals(plcObject, plc) &&
                        plc.PLCConnection != null &&
                        plc.PLCConnection.ConnectionString == plcObject.PLCConnection.ConnectionString)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion

        #region ConfigurableElement imp
        static PLC()
        {
            typeName = new ResourceText("PLCTypeName");
            typeRulesList = new RulesList();

            // The rule is built once per type and shared by all PLC instances.
            typeRulesList.Add(new DelegateRule("ConnectionString",
                "PLCRuleConnectionStringMustBeUnique", CheckConnectionStringMustBeUnique));
        }

        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        /// <summary>
        /// Called when a <see cref="DeviceModule"/> has been assigned.
        /// </summary>
        /// <param name="dm">The device module.</param>
        protected override void OnDeviceModuleAssigned(DeviceModule dm)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Called when a <see cref="DeviceModule"/> has been unassigned.
        /// </summary>
        /// <param name="dm">The device module.</param>
        protected override void OnDeviceModuleUnAssigned(DeviceModule dm)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion ConfigurableElement imp
    }
}
