#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

using log4net;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Util;

using Siemens.Automation.PMC.Driver.SEA.Configuration;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using Siemens.Automation.PMC.Driver.PAC3200;

using Siemens.Automation.PMC.Properties;

#endregion

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// This class describes a PAC3200 unit and its ability to be configured
    /// </summary>
    [Serializable]
    public class PAC3200Config : DeviceConfigBase, IMeasuringDeviceConfig, IDeviceConfig, IMeasuringPointConfigProvider, IMessageConfigProvider, IDeviceModuleConfigProvider, IProjectElement
    {
        private PAC3200ConfigData pac3200ConfigData;
        public PAC3200ConfigData PAC3200ConfigData
        {
            get { return this.pac3200ConfigData; }
            set { this.pac3200ConfigData = value; }
        }

        #region DeviceConfigBase overrides and access

        /// <summary>
        /// Fires the PropertyChanged event.
        /// </summary>
        /// <param name="oldConfig">Old configuration, Old Configuration Data.</param>
        /// <param name="newConfig">New configuration, New Configuration Data.</param>
        public void FireChangedDeviceConfiguration(string oldConfig, string newConfig)
        {
            // Rules are checked before listeners are notified, so handlers run after the rule
            // check.
            CheckRules();

            // Every change asks for a driver reinitialization. A reset of the configuration is
            // only added when default measuring points are to be created.
            DeviceConfigurationChangedFlags flags = DeviceConfigurationChangedFlags.UpdateConfiguration;
            // The constructor never sets pac3200ConfigData, so PAC3200ConfigData must be assigned
            // before this overload is called, or this line throws NullReferenceException.
            if (this.pac3200ConfigData.CreateDefaultMeasuringPoints == true)
            {
                flags |= DeviceConfigurationChangedFlags.CreateDefaultMeasuringPoints;
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(this, 
                    new DeviceConfigurationChangedEventArgs(ChangeTypeEnum.Change, EntityPropertyEnum.Configuration.ToString(), oldConfig, newConfig, null, flags));
            }
        }
        #endregion

        #region DeviceConfigBase implementation

        /// <summary>
        /// The logger is static and shared by all instances of this class.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// User defineable properties of the device and the driver.
        /// </summary>
        private PAC3200SDeviceParameterProvider parameterProvider = null;
        /// <summary>
        /// Device specific actions.
        /// </summary>
        private PAC3200SDeviceActionProvider actionProvider = null;
        /// <summary>
        /// Provides information about this device's measuring points and allows the configuration of measuring point parameters.
        /// </summary>
        public SEAMeasuringPointProvider measuringPointProvider = null;
        /// <summary>
        /// Provides information about the messages and allows the configuration of messages parameters.
        /// </summary>
        private SEAMessageProvider messageProvider = null;
        /// <summary>
        /// Connection related data.
        /// </summary>
        public SEAConnection connection;
        /// <summary>
        /// Access to online data.
        /// </summary>
        private PAC3200S_Online deviceOnline = null;
        /// <summary>
        /// Database identifier. Must be set by project manager.
        /// </summary>
        private int id;


        /// <summary>
        /// Static list of rules for this type of project element (PAC3200). The rules are checked by 
        /// DeviceConfigBase.CheckRules(). <see cref="PAC3200Config.AddTypeRules(RulesList)"/>
        /// </summary>
        [NonSerialized]
        private static RulesList typeRulesList = new RulesList();

        /// <summary>
        /// Adds all rules, that were created in CreateRules. <see cref="PAC3200Config.CreateRules()"/>
        /// </summary>
        /// <param name="rulesToCheck"></param>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            // The base class rules are added before the rules for this type, so they come first in
            // the list that is checked.
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        private static void CreateRules()
        {        
        }

        static PAC3200Config()
        {
            CreateRules();
        }

        /// <summary>
        /// Returns the business object of this project element.
        /// </summary>
        /// <returns>This configuration.</returns>
        public BusinessObject GetBusinessObject()
        {
            return this;
        }

        /// <summary>
        /// The number of slots a PAC3200 device can contain. Fixed to 1.
        /// </summary>
        uint slotCount = 1;

        /// <summary>
        /// The last configuration used by the driver. This string is used to create a 'before' and 'after' layout for
        /// the configuration changed event in OnParameterProviderChanged.
        /// </summary>
        private string lastConfiguration = String.Empty;

        /// <summary>
        /// Creates a new PAC3200 configuration.
        /// </summary>
        public PAC3200Config() : base()
        {
            this.parameterProvider = new PAC3200SDeviceParameterProvider();            
            // The handler is attached to the provider created on the line above, so its change
            // events are relayed as configuration change events from this object.
            this.parameterProvider.ConfigurationChanged += new EventHandler<ParameterProviderChangedEventArgs>(this.OnParameterProviderChanged);

            this.actionProvider = new PAC3200SDeviceActionProvider(this);
            // Actions are generated while measuringPointProvider and messageProvider are still
            // null, because those are created afterwards.
            this.actionProvider.GenerateAllActions();
          
            this.measuringPointProvider = new SEAMeasuringPointProvider();            
            this.messageProvider = new SEAMessageProvider();
            
            // Raw messages are generated once at construction. Raw measuring points, by contrast,
            // are generated each time RawMeasuringPoints is read.
            this.messageProvider.GenerateRawMessages();
        }

        public SEAMeasuringPointProvider MeasuringPoints
        {
            get { return measuringPointProvider; }
        }

        public SEAMessageProvider MessageProvider
        {
            get { return messageProvider; }
        }

        /// <summary>
        /// The number of slots this device has.
        /// </summary>
        public uint SlotCount
        {
            get
            {
                return this.slotCount;
            }  
            protected set { this.slotCount = value; }
        }

        /// <summary>
        /// Fires the PropertyChanged event.
        /// </summary>
        /// <param name="e"></param>
        public void FireChangedDeviceConfiguration(DeviceConfigurationChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Provides access to device specific parameters.
        /// </summary>
        public IDeviceParameterProvider ParameterProvider
        {
            get { return this.parameterProvider; }
        }

        /// <summary>
        /// Provides acces to device specific actions.
        /// </summary>
        public IDeviceActionProvider ActionProvider
        {
            get { return this.actionProvider; }
        }

        /// <summary>
        /// Provides access to online data.
        /// </summary>
        public IOnlineDevice OnlineDevice
        {
            get
            {
                if (this.deviceOnline == null)
                {
                    // The online object is created on first access and the same instance is
                    // returned afterwards.
                    this.deviceOnline = new PAC3200S_Online(this);
                }
                return this.deviceOnline;
            }
        }
        /// <summary>
        /// Provides OnlineHelp for this device config.
        /// </summary>
        /// <returns></returns>
        public OnlineHelpInfo OnlineHelp()
        {
            OnlineHelpInfo onlineinfo = new OnlineHelpInfo();
            onlineinfo.Url = "SENTRON-powerconfig-PAC3200-DE.chm";
            onlineinfo.Keyword = "7210302603/7210303627.htm";
            return onlineinfo;
        }

        /// <summary>
        /// Access to unique database identifier.
        /// </summary>
        public int ID { get { return id; } set { id = value; } }

        /// <summary>
        /// Access to the event that fires when a PAC3200 device configuration change occur.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.DeviceConfigurationChangedEventArgs> PropertyChanged;

        /// <summary>
        /// Access to the device name.
        /// </summary>
        public string Name
        {
            get
            {
                string ret = string.Empty;
                if (this.parameterProvider != null)
                {
                    IDeviceParameter param = null;
                    // If the DisplayName parameter is missing, Name returns an empty string rather
                    // than null.
                    if (this.parameterProvider.TryGetParameter(Siemens.Automation.PMC.Base.Datatypes.Enums.EntityPropertyEnum.Name.ToString(), out param))
                    {
                        ret = param.ValueString;
                    }
                }
                return ret;
            }
            set
            {
                if (this.parameterProvider != null)
                {
                    IDeviceParameter param = null;
                    if (this.parameterProvider.TryGetParameter(Siemens.Automation.PMC.Base.Datatypes.Enums.EntityPropertyEnum.Name.ToString(), out param))
                    {
                        param.Value = value;
                    }
                    else
                    {
                        // A missing Name parameter is created in the "Basic settings" group
                        // instead of being set.
                        this.parameterProvider.CreateDeviceParameter(Siemens.Automation.PMC.Base.Datatypes.Enums.EntityPropertyEnum.Name.ToString(), value, "Basic settings", typeof(System.String), false);
                    }
                    // A change notification is raised whether the parameter was updated or newly
                    // created. It is passed false, while OnParameterProviderChanged forwards only
                    // events whose FireEvent is set.
                    this.parameterProvider.FireChangedConfiguration(new ParameterProviderChangedEventArgs(false));
                }
            }
        }

        /// <summary>
        /// Access the active passive demo mode.
        /// </summary>
        public DeviceDemoModeEnum DemoMode
        {
            get
            {
                // The stored parameter value must be a boxed DeviceDemoModeEnum, or the cast
                // throws InvalidCastException.
                return (DeviceDemoModeEnum)this.ParameterProvider.GetParameter(
                    PAC3200SParameterEnum.ParamDemoMode.ToString()).Value;
            }
            set
            {
                this.ParameterProvider.SetParameter(
                    PAC3200SParameterEnum.ParamDemoMode.ToString(), value);
            }
        }
        /// <summary>
        /// Last known configuration of this device as an XML-string.
        /// </summary>
        public string Configuration
        {
            get
            {
                // Reading this property has a side effect: it re-serializes the parameters and
                // overwrites lastConfiguration. Any code that needs the previous layout must
                // capture lastConfiguration before reading Configuration.
                PAC3200SDevConfigData deviceConfiguration = this.parameterProvider.ToDevConfigData();
                // the connection's TCP port and unit address are saved with the parameters
                if (connection != null)
                {
                    deviceConfiguration.Port = connection.Port;
                    deviceConfiguration.UnitAddress = connection.UnitAddress;
                }
                this.lastConfiguration = SerializerHelpers.SerializeObjectToXML(deviceConfiguration);
                return (this.lastConfiguration);
            }
            set
            {
                // The caller's XML is stored exactly as given, not re-serialized. The next change
                // event therefore reports this text as its 'before' value.
                this.lastConfiguration = value;
                // The XML must deserialize to PAC3200SDevConfigData, or the cast throws. In that
                // case lastConfiguration has already been overwritten with the rejected text.
                PAC3200SDevConfigData deviceConfiguration =
                    (PAC3200SDevConfigData)SerializerHelpers.DeserializeObjectFromXML(typeof(PAC3200SDevConfigData), value);
                this.parameterProvider.FromDevConfigData(deviceConfiguration);
                // a configuration saved without a port keeps the connection's
                if (deviceConfiguration.Port != 0)
                {
                    connection = connection ?? new SEAConnection();
                    connection.Port = deviceConfiguration.Port;
                    connection.UnitAddress = deviceConfiguration.UnitAddress;
                }

                logger.Info("PAC3200 (SEAbus) config data: " + deviceConfiguration.ToString());

                // Rules are checked only after the parameters have been loaded from the new data.
                CheckRules();
            }            
        }

        /// <summary>
        /// Access connection
        /// </summary>
        public Connection Connection
        {
            get
            {
                // An existing PROFINET connection of an S7 configured device is kept as it is
                bool isProfinetMigration = true;
                // The connection type is read from the parameters on every access, so a change to
                // ParamConnection takes effect the next time Connection is read.
                PAC3200ConnectionTypeEnum connectionTypeBeforeRead = (PAC3200ConnectionTypeEnum)this.parameterProvider.GetParameter(PAC3200SParameterEnum.ParamConnection.ToString()).Value;
                if (connection != null)
                {
                    // An existing PROFINET connection is kept only while the configured type is
                    // still S7PLC. In every other case with S7PLC or SEA_BUS configured, the
                    // connection is rebuilt below and the previous instance is discarded.
                    if (connection.Type == ConnectionTypeEnum.plc && connectionTypeBeforeRead == PAC3200ConnectionTypeEnum.S7PLC)
                    {
                        isProfinetMigration = false;
                    }
                }

                // Connection data is not read from the device, it is built from the configured connection type.
                if (isProfinetMigration == true)
                {
                    switch (connectionTypeBeforeRead)
                    {
                        case PAC3200ConnectionTypeEnum.S7PLC:    
                            // An S7PLC device gets a fresh PROFINET connection, so any values held
                            // by the previous connection object are lost.
                            connection = new SEAConnection(ConnectionTypeEnum.plc);
                            connection.Type = ConnectionTypeEnum.plc;
                            break;

                        case PAC3200ConnectionTypeEnum.SEABUSTCP:
                            // Every read with SEA_BUS configured builds a new TCP connection, so
                            // IPServer always follows the current ParamIpAddress value; TCP port and unit address are kept.
                            SEAConnection previous = connection ?? new SEAConnection();
                            connection = new SEAConnection(ConnectionTypeEnum.tcp);
                            connection.Port = previous.Port;
                            connection.UnitAddress = previous.UnitAddress;
                            connection.SEAConnectionType = SEAConnectionTypeEnum.DirectIP;
                            // The cast requires ParamIpAddress to hold a System.Net.IPAddress. Any
                            // other stored type throws InvalidCastException, and a null value
                            // throws on ToString.
                            connection.IPServer = ((System.Net.IPAddress)this.parameterProvider.GetParameter(PAC3200SParameterEnum.ParamIpAddress.ToString()).Value).ToString();
                            connection.Type = ConnectionTypeEnum.tcp;
                            break;

                        // For any other connection type, the field is returned as it is. That is
                        // null if nothing has ever been assigned.
                        default:
                            // Other connection types do not require special handling
                            break;
                    }
                }

                return connection;
            }
            set
            {
                // Convert to type SEAConnection. Nothing else is supported by PAC driver.
                connection = (SEAConnection)value;

                // Copy the connection parameters back to the 'non connection' configuration
                System.Net.IPAddress address = System.Net.IPAddress.Parse(connection.IPServer);
                // The connection field is already replaced before these parses run. If either
                // string is malformed, the exception leaves the new connection in place while the
                // IP and MAC parameters keep their old values. IPAddress.Parse also throws on a
                // null IPServer.
                System.Net.NetworkInformation.PhysicalAddress physicalAddress = System.Net.NetworkInformation.PhysicalAddress.Parse(connection.MacAddress);
                // Both addresses are parsed before either parameter is written, so a parse failure
                // never leaves only one of the two updated.
                this.parameterProvider.GetParameter(PAC3200SParameterEnum.ParamIpAddress.ToString()).Value = address;
                this.parameterProvider.GetParameter(PAC3200SParameterEnum.ParamMacAddress.ToString()).Value = physicalAddress;
            }
        }

        public bool Active
        {
            get
            {
                // Unboxing requires a bool to be stored. A null or differently typed value throws.
                return ((bool)this.ParameterProvider.GetParameter(PAC3200SParameterEnum.ParamActive.ToString()).Value);
            }
            set
            {
                this.ParameterProvider.SetParameter(PAC3200SParameterEnum.ParamActive.ToString(), value);
            }
        }


        /// <summary>
        /// Gets the configuration controls.
        /// </summary>
        /// <returns>The configuration controls.</returns>
        public IConfigurationControl[] GetDeviceConfigurationControl()
        {
            // Each call creates a new control and attaches another handler, and every one of them
            // forwards its changes through FireChangedDeviceConfiguration.
            PAC3200SDeviceConfigControl[] configControls =
              {
                  new PAC3200SDeviceConfigControl(this, this.ParameterProvider)
              };
            configControls[0].ConfigurationPropertyChanged += this.OnConfigurationPropertyChanged;

            return configControls;
        }

        #endregion

        #region Measuring devices
        /// <summary>
        /// Gets the configuration controls of the measuring point.
        /// </summary>
        /// <param name="idFromProvider">The id from the configured measuring point.</param>
        /// <returns>The configuration controls of the measuring point.</returns>
        public IConfigurationControl[] GetMeasuringPointConfigurationControls(int idFromProvider)
        {
            // Only ids that are currently assigned are accepted. Any other id throws
            // ApplicationException before a control is built.
            if (!this.AssignedMeasuringPoints.ContainsKey(idFromProvider))
            {
                throw new System.ApplicationException("Invalid measuring point ID!");
            }
            IConfigurationControl[] mpcontrols = new IConfigurationControl[]
            {
                new PAC3200SMPConfigControl(this, idFromProvider)
            };

            return mpcontrols;

        }

        // Measuring devices are not allowed to have some
        public System.Collections.ObjectModel.ReadOnlyCollection<IMeasuringDeviceConfig> SubMeasuringDeviceConfigs
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public void AddSubMeasuringDeviceConfig(IMeasuringDeviceConfig measuringDeviceConfig)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RemoveSubMeasuringDeviceConfig(IMeasuringDeviceConfig measuringDeviceConfig)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region Switching devices. Not supported by Master-Slave devices
        public System.Collections.ObjectModel.ReadOnlyCollection<ISwitchingDeviceConfig> SubSwitchingDeviceConfigs
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public void AddSubSwitchingDeviceConfig(ISwitchingDeviceConfig switchingDeviceConfig)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RemoveSubSwitchingDeviceConfig(ISwitchingDeviceConfig switchingDeviceConfig)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region License points
        /// <summary>
        /// Number of license points a device uses. Each PAC3200 device uses
        /// one license point.
        /// </summary>
        public int LicensePoints
        {
            // The value is fixed and does not depend on configured measuring points or modules.
            get { return 1; }
        }
        #endregion

        #region measuring points stuff
        private Dictionary<int, IRawMeasuringPointConfig> GenerateRawMeasuringPoints()
        {
            // Each key must equal the first constructor argument of its entry. Dictionary.Add
            // throws ArgumentException on a duplicate key, so every id may appear only once.
            Dictionary<int, IRawMeasuringPointConfig> list = new Dictionary<int, IRawMeasuringPointConfig>();

            list.Add(0, new SEARawMeasuringPoint(0, Resources.strMPNameCurrentL1, Resources.strMPDescCurrentL1, 6u, StandardUnitEnum.A, QuantityPrefixEnum.none));
            list.Add(1, new SEARawMeasuringPoint(1, Resources.strMPNameCurrentL2, Resources.strMPDescCurrentL2, 7u, StandardUnitEnum.A, QuantityPrefixEnum.none));
            list.Add(2, new SEARawMeasuringPoint(2, Resources.strMPNameCurrentL3, Resources.strMPDescCurrentL3, 8u, StandardUnitEnum.A, QuantityPrefixEnum.none));
            // The ids are not contiguous: 3 and 4 are not used. The fourth argument is a separate
            // number and does not follow the id; for example, id 8 uses 0u.
            list.Add(5, new SEARawMeasuringPoint(5, Resources.strMPNameVoltL1L2, Resources.strMPDescVoltL1L2, 3u, StandardUnitEnum.V, QuantityPrefixEnum.none));
            list.Add(6, new SEARawMeasuringPoint(6, Resources.strMPNameVoltL2L3, Resources.strMPDescVoltL2L3, 4u, StandardUnitEnum.V, QuantityPrefixEnum.none));
            list.Add(7, new SEARawMeasuringPoint(7, Resources.strMPNameVoltL3L1, Resources.strMPDescVoltL3L1, 5u, StandardUnitEnum.V, QuantityPrefixEnum.none));
            list.Add(8, new SEARawMeasuringPoint(8, Resources.strMPNameVoltL1, Resources.strMPDescVoltL1, 0u, StandardUnitEnum.V, QuantityPrefixEnum.none));
            list.Add(9, new SEARawMeasuringPoint(9, Resources.strMPNameVoltL2, Resources.strMPDescVoltL2, 1u, StandardUnitEnum.V, QuantityPrefixEnum.none));
            list.Add(10, new SEARawMeasuringPoint(10, Resources.strMPNameVoltL3, Resources.strMPDescVoltL3, 2u, StandardUnitEnum.V, QuantityPrefixEnum.none));

            return list;
        }

        /// <summary>
        /// Access to available raw measuring points. This includes output and input measuring points.
        /// </summary>
        public IDictionary<int, IRawMeasuringPointConfig> RawMeasuringPoints
        {
            get
            {
                // The raw measuring points are only generated when this method is called. So we can make changes to the data source between initialisation
                // and this point.
                this.MeasuringPoints.GenerateRawMeasuringPoints(GenerateRawMeasuringPoints);
                // GenerateRawMeasuringPoints is passed as a delegate and handed to the provider on
                // every read of this property.
                return this.MeasuringPoints.RawMeasuringPoints;
            }
        }

        /// <summary>
        /// Contains all assigned/created output measuring points.
        /// </summary>
        public ReadOnlyDictionary<int, IMeasuringPointConfig> AssignedMeasuringPoints
        {
            get
            {
                return this.MeasuringPoints.AssignedMeasuringPoints;
            }            
        }

        /// <summary>
        /// Creates a new measuring point by assigning a given measuring point configuration
        /// and checks the rules afterwards.
        /// </summary>
        /// <param name="mpConfig">The measuring point configuration to assign.</param>
        /// <returns>Input/output measuring point identifier.</returns>
        public int AssignNewMeasuringPoint(IMeasuringPointConfig mpConfig)
        {
            // The exception below is raised only if isNewMeasuringPointAssignable returns false,
            // which as shown never happens.
            if (isNewMeasuringPointAssignable())
            {
                int id = this.MeasuringPoints.AssignNewMeasuringPoint(mpConfig);

                // Rules are rechecked only after the provider has accepted the new measuring
                // point.
                CheckRules();

                return id;
            }
            throw new MeasuringPointAssignmentException(Resources.MPNotAssignable);
        }

        /// <summary>
        /// Removes a given assigned measuring point from the list of assigned measuring points.
        /// </summary>
        /// <param name="idFromProvider">The id of the measuring point to remove.</param>
        public void RemoveMeasuringPoint(int idFromProvider)
        {
            this.MeasuringPoints.RemoveMeasuringPoint(idFromProvider);
            // Rules are rechecked after every removal.
            CheckRules();
        }

        /// <summary>
        /// The assignable status of a new measuring point. Measuring points are always assignable.
        /// </summary>
        public bool isNewMeasuringPointAssignable()
        {
            return true;
        }
        #endregion

        #region message Stuff

        /// <summary>
        /// Access to available raw messages.
        /// </summary>
        public ReadOnlyDictionary<int, IRawMessageConfig> RawMessages
        {
            get
            {
                return this.messageProvider.RawMessages;
            }
        }

        /// <summary>
        /// Access to configured Messages.
        /// </summary>
        public IDictionary<int, IMessageConfig> ConfiguredMessages
        {
            get
            {
                return this.messageProvider.ConfiguredMessages;
            }
        }

        #endregion

        #region device module support
        /// <summary>
        /// The current DeviceModuleConfigurations asigned to this device.
        /// Key is the slot, value is the IDeviceModuleConfig.
        /// </summary>
        public override ReadOnlyDictionary<uint, IDeviceModuleConfig> DeviceModules
        {
            // Callers get a read-only wrapper and must change modules through
            // AssignNewDeviceModule and RemoveDeviceModule.
            get { return ReadOnlyDictionary<uint, IDeviceModuleConfig>.ReadOnly(this.deviceModules); }
        }

        /// <summary>
        /// Assigns given device module to given slot.
        /// </summary>
        /// <param name="slot">Slot to assign module to.</param>
        /// <param name="dmConfig">Device module configuration to assign.</param>
        public override void AssignNewDeviceModule(uint slot, IDeviceModuleConfig dmConfig)
        {
            // Slots are 1-based. Because slot is unsigned, the first condition catches only 0.
            // With SlotCount 1, slot 1 is the only valid value.
            if (slot <= 0 || slot > this.slotCount)
                throw new System.ArgumentOutOfRangeException("slot", slot, "must be greater than 0 and less or equal to SlotCount");

            // The occupancy check and the Add run under the same lock, so two callers cannot both
            // take the same slot.
            lock (deviceModules)
            {
                if (deviceModules.ContainsKey(slot))
                    throw new System.ArgumentException("Specified slot(" + slot.ToString() + ") already occupied.", "slot");
                else
                    deviceModules.Add(slot, dmConfig);
            }
        }

        /// <summary>
        /// Remove device module from slot.
        /// </summary>
        /// <param name="slot"></param>
        public override void RemoveDeviceModule(uint slot)
        {
            lock (deviceModules)
            {
                // Removing an empty slot throws instead of being ignored.
                if (!deviceModules.ContainsKey(slot))
                    throw new System.ArgumentException("Specified slot(" + slot.ToString() + ") is not occupied.", "slot=" + slot.ToString());
                else
                    deviceModules.Remove(slot);
            }
        }

        /// <summary>
        /// Returns the assignable status of a given device module and the slot number on which it could be assigned.
        /// </summary>
        /// <param name="dmConfig">The device module configuration to check.</param>
        /// <param name="slot">The slot number to check.</param>
        /// <returns></returns>
        public override bool isNewDeviceModuleAssignable(IDeviceModuleConfig dmConfig, out uint slot)
        {
            // Slots are scanned upward from 1, and the first assignable one is returned.
            for (uint i = 1; i <= this.slotCount; i++)
            {
                if (isNewDeviceModuleAssignable(i, dmConfig))
                {
                    slot = i;
                    return true;
                }
            }
            // Slot 0 is never valid, so it is returned here to mean that no slot was found.
            slot = 0;
            return false;
        }

        /// <summary>
        /// Returns the assignable status of a given device module and the slot number on which it could be assigned.
        /// </summary>
        /// <param name="slot">Slot to assign module to.</param>
        /// <param name="dmConfig">Device module configuration to assign.</param>
        /// <returns></returns>
        public override bool isNewDeviceModuleAssignable(uint slot, IDeviceModuleConfig dmConfig)
        {
            // A module is assignable only if no module of the same runtime type is installed and
            // the slot is free. With a single slot, any installed module makes every request fail.
            return (this.CheckDeviceModuleType(dmConfig) && !this.deviceModules.ContainsKey(slot));
        }

        /// <summary>
        /// Checks the device module type, only one device module of one type is allowed
        /// </summary>
        /// <param name="dmConfig"></param>
        /// <returns></returns>
        private bool CheckDeviceModuleType(IDeviceModuleConfig dmConfig)
        {
            lock (deviceModules)
            {
                foreach (IDeviceModuleConfig module in this.deviceModules.Values)
                {
                    // The comparison uses exact runtime types, so a derived module type counts as
                    // different from its base type.
                    if (module.GetType().Equals(dmConfig.GetType()))
                        return false;
                }
            }
            return true;
        }
       
        private void OnConfigurationPropertyChanged(object sender, Siemens.Automation.PMC.Base.Datatypes.Events.DeviceConfigurationChangedEventArgs arg)
        {
            this.FireChangedDeviceConfiguration(arg);
        }
        #endregion

        #region Events handling
        /// <summary>
        /// Handles parameter provider changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnParameterProviderChanged(object sender, ParameterProviderChangedEventArgs e)
        {
            // A parameter provider change reaches PropertyChanged only when its event args have
            // FireEvent set.
            if (e.FireEvent == true)
            {
                // The old layout is captured first because the Configuration getter on the next
                // line overwrites lastConfiguration. If the order were swapped, old and new would
                // be identical in the event.
                string old = this.lastConfiguration;
                // Only ReinitializeDriver is passed here, never ResetConfiguration, unlike the
                // string overload of FireChangedDeviceConfiguration.
                this.FireChangedDeviceConfiguration(new DeviceConfigurationChangedEventArgs(Siemens.Automation.PMC.Base.Datatypes.Enums.ChangeTypeEnum.Change, Siemens.Automation.PMC.Base.Datatypes.Enums.EntityPropertyEnum.Configuration.ToString(), old, this.Configuration, null, Siemens.Automation.PMC.Base.Datatypes.Events.DeviceConfigurationChangedFlags.UpdateConfiguration));
            }
        }
        #endregion

    }
}
