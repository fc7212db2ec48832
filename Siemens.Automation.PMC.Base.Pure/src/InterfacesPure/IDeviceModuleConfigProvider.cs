namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    using Siemens.Automation.PMC.Base.DOMPure.Framework;

    /// <summary>
    /// Provides a common way to access, manage and verify device modules for devices that
    /// hold device modules.
    /// </summary>
    public interface IDeviceModuleConfigProvider
    {
        /// <summary>
        /// Dictionary of all the device modules of the device. The key is the slot, the 
        /// value is the device module itself.
        /// </summary>
        ReadOnlyDictionary<uint, IDeviceModuleConfig> DeviceModules { get; }

        /// <summary>
        /// Assignes a new device module to the specified slot.
        /// Note that not all devices allow a specific assignment. This causes an exception.
        /// </summary>
        /// <param name="slot">slot to use</param>
        /// <param name="dmConfig">new device module</param>
        void AssignNewDeviceModule(uint slot, IDeviceModuleConfig dmConfig);

        /// <summary>
        /// Removes the current assigned device module from that slot.
        /// </summary>
        /// <param name="slot">affected slot</param>
        void RemoveDeviceModule(uint slot);

        /// <summary>
        /// Queries the provider if a specific type of device module can be assigned.
        /// </summary>
        /// <param name="dmConfig">device module to use</param>
        /// <param name="slot">a slot that is suitable</param>
        /// <returns>true, if the new device module can be assigned to any available slot</returns>
        bool isNewDeviceModuleAssignable(IDeviceModuleConfig dmConfig, out uint slot);

        /// <summary>
        /// Queries the provider if a specific type of device module can be assigned to
        /// a slot.
        /// </summary>
        /// <param name="slot">slot to assign the device module to</param>
        /// <param name="dmConfig">device module to use</param>
        /// <returns>true, if the device modules can be assigned to the slot</returns>
        bool isNewDeviceModuleAssignable(uint slot, IDeviceModuleConfig dmConfig);
    }
}
