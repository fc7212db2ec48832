using System;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Interfaces;
using log4net;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    /// <summary>
    /// A device module whose module configuration is created by the driver chosen through
    /// DriverInfo.
    /// </summary>
    [Serializable]
    public class NetworkDeviceModule : DeviceModule
    {
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("NetworkDeviceModuleTypeName");
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 
        /// Initializes a new instance of the NetworkDeviceModule class.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="moduleDescription"></param>
        /// <param name="driverInfo"></param>
        public NetworkDeviceModule(String moduleName, String moduleDescription, DriverInfo driverInfo)
            : base(moduleName, moduleDescription, driverInfo)
        {
        }
        /// <summary>
        /// 
        /// Initializes a new instance of the NetworkDeviceModule class.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="moduleDescription"></param>
        /// <param name="driverInfo"></param>
        /// <param name="moduleConfiguration"></param>
        public NetworkDeviceModule(String moduleName, String moduleDescription, DriverInfo driverInfo, String moduleConfiguration)
            : base(moduleName, moduleDescription, driverInfo, moduleConfiguration)
        {
        }
        public NetworkDeviceModule(NetworkDeviceModule from)
            : base(from)
        {
        }
        public override ConfigurableElement PMCClone()
        {
            return new NetworkDeviceModule(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }
        /// <summary>
        /// 
        /// Gets or sets the Module Configuration 
        /// This pared configuration is for the network device modules.
        /// </summary>
        public override IDeviceModuleConfig DeviceModuleConfig
        {
            get
            {
                return deviceModuleProxy == null ? null : deviceModuleProxy.ModuleConfig;
            }

            // Events are moved off the old proxy before it is replaced and onto the new one
            // afterwards, so handlers are not left on a discarded configuration.
            set
            {
                UnsubscribeEvents();
                deviceModuleProxy = new DriverSerializationProxy(deviceModuleProxy.DriverInfo, value);
                SubscribeEvents();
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
        /// 
        /// Gets or sets DriverInfo.
        /// If driver-info is changed module-config once set is deleted.
        /// If driver-info is changed new module-config is created by driver3.
        /// If the new driver-info is equal to the old, nothing happens.
        /// The new driver-info and module-config are saved in the deviceModuleProxy.
        /// </summary>
        public override DriverInfo DriverInfo
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("DriverInfo must not be null.");
                }
                // Setting an equal driver keeps the existing configuration instead of recreating
                // it.
                if (value.Equals(base.DriverInfo))
                {
                    return;
                }
                // The proxy is dropped before the driver changes, so if no driver is found or
                // creation fails, the module is left with no configuration.
                deviceModuleProxy = null;
                base.DriverInfo = value;
                if (DeviceDriver == null)
                {
                    logger.Error("Driver not found for: " + base.DriverInfo);
                    return;
                }
                try
                {
                    // Unsubscribing runs after the proxy was cleared above, so it must tolerate a
                    // missing proxy.
                    UnsubscribeEvents();
                    IDeviceModuleConfig deviceModuleConfig = DeviceDriver.GetNewDeviceModuleConfig(base.DriverInfo);
                    deviceModuleProxy = new DriverSerializationProxy(base.DriverInfo, deviceModuleConfig);
                    SubscribeEvents();
                    BrokenRules.AddMemberBrokenRules(deviceModuleProxy.ModuleConfig.GetBusinessObject());
                    // The new configuration takes the module's ID so the two stay linked.
                    deviceModuleProxy.ModuleConfig.ID = ID;
                }
                catch (Exception ex)
                {
                    logger.Error("Driver instantiation not working for: " + base.DriverInfo + ": " + ex.Message);
                    logger.Debug(ex);
                }
            }
        }
        #region CompareClasses
        /// <summary>
        /// An equality comparer, which is based on the _id. 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            NetworkDeviceModule networkDeviceModule = obj as NetworkDeviceModule;
            if (networkDeviceModule == null)
            {
                return false;
            }
            if (ReferenceEquals(this, networkDeviceModule))
            {
                return true;
            }
            return base.PMCEquals(obj);
        }
        #endregion
        /// <summary>
        /// Events and rule tracking are not serialized, so they are attached again after loading;
        /// a module without a configuration gets no member rules.
        /// </summary>
        public override void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);
            SubscribeEvents();
            if (DeviceModuleConfig != null)
                BrokenRules.AddMemberBrokenRules(DeviceModuleConfig.GetBusinessObject());
        }
    }
}
