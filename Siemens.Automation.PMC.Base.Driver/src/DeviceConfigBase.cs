using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.DOMPure.Framework;


namespace Siemens.Automation.PMC.Base.Driver
{
    /// <summary>
    /// Base for device configurations. The module provider members are empty defaults that a device
    /// override when it keeps its modules in its own container. Because the class is Serializable,
    /// deviceModules and its entries are serialized with the object.
    /// </summary>
    [Serializable]
    public abstract class DeviceConfigBase : BusinessObject, IDeviceModuleConfigProvider
    {
        /// <summary>
        /// Not read by the defaults below. DeviceModules returns null rather than this dictionary.
        /// </summary>
        protected Dictionary<uint, IDeviceModuleConfig> deviceModules = new Dictionary<uint, IDeviceModuleConfig>();

        /// <summary>
        /// The implementation of IDeviceModuleConfigProvider is done for those devices that do not store the device modules
        /// in DeviceModuleOnSlot container. For example, Domain DevInfo.
        /// If the DeviceModules container is implemented in a device config class, this method should be overwritten
        /// to pass the device modules to IDeviceManager via return value.
        /// </summary>
        public virtual ReadOnlyDictionary<uint, IDeviceModuleConfig> DeviceModules
        {
            get
            {
                // Returns null, not an empty dictionary, so callers must check for null.
                return null;
            }
        }

        /// <summary>
        /// The implementation of IDeviceModuleConfigProvider is done for those devices that do not store the device modules
        /// in DeviceModuleOnSlot container. For example, Domain DevInfo.
        /// If the DeviceModules container is implemented in a device config class, this method should be overwritten
        /// to insert the device modules into DeviceModuleOnSlot container.
        /// </summary>
        /// <param name="slot">The slot that the new device module should be placed in.</param>
        /// <param name="dmConfig">The new device module.</param>
        public virtual void AssignNewDeviceModule(uint slot, IDeviceModuleConfig dmConfig)
        {
        }

        /// <summary>
        /// The implementation of IDeviceModuleConfigProvider is done for those devices that do not store the device modules
        /// in DeviceModuleOnSlot container. For example, Domain DevInfo.
        /// If the DeviceModules container is implemented in a device config class, this method should be overwritten
        /// to remove the device modules out of DeviceModuleOnSlot container.
        /// </summary>
        /// <param name="slot">The slot where the device module should be removed from.</param>
        public virtual void RemoveDeviceModule(uint slot)
        {
        }

        /// <summary>
        /// The implementation of IDeviceModuleConfigProvider is done for those devices that do not store the device modules
        /// in DeviceModuleOnSlot container. For example, Domain DevInfo.
        /// If the DeviceModules container is implemented in a device config class, this method should be overwritten
        /// to check whether the device modules can be applied without create a conflicts.
        /// </summary>
        /// <param name="dmConfig">The device module to be assigned.</param>
        /// <param name="slot">If the given device can be applied, this one will tell us where.</param>
        /// <returns>If the given device module can be applied.</returns>
        public virtual bool isNewDeviceModuleAssignable(IDeviceModuleConfig dmConfig, out uint slot)
        {
            // The default refuses every module. slot is set to 0 only because an out parameter
            // must be assigned.
            slot = 0;
            return false;
        }

        /// <summary>
        /// The implementation of IDeviceModuleConfigProvider is done for those devices that do not store the device modules
        /// in DeviceModule container. For example, Domain DevInfo.
        /// If the DeviceModules container is implemented in a device config class, this method should be overwritten
        /// to check whether the device modules can be applied without create a conflicts.
        /// </summary>
        /// <param name="dmConfig">The device module to be assigned.</param>
        /// <param name="slot">The slot that we want the device module should be placed in.</param>
        /// <returns>If the given device module can be applied to the given slot.</returns>
        public virtual bool isNewDeviceModuleAssignable(uint slot, IDeviceModuleConfig dmConfig)
        {
            // Always false, for any slot and any module.
            return false;
        }
    }
}
