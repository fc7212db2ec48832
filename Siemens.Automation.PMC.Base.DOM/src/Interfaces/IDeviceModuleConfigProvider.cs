/*
 * Holds device modules keyed by unsigned slot number in a read-only dictionary. Modules are
 * assigned to or removed by slot.
 */
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IDeviceModuleConfigProvider
    {
        ReadOnlyDictionary<uint, IDeviceModuleConfig> DeviceModules { get;}

        void AssignNewDeviceModule(uint slot, IDeviceModuleConfig dmConfig);

        void RemoveDeviceModule(uint slot);

        /// <summary>
        /// Checks whether a module can be assigned; this overload returns the chosen slot through
        /// the out parameter.
        /// </summary>
        bool isNewDeviceModuleAssignable(IDeviceModuleConfig dmConfig, out uint slot);
        bool isNewDeviceModuleAssignable(uint slot, IDeviceModuleConfig dmConfig);
    }
}
