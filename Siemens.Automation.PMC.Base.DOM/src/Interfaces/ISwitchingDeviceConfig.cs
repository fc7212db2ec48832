/*
 * Switching device configuration with the same provider roles as IPLCConfig, plus the switching
 * device types and assembly techniques it supports, each given as an enum value.
 */
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface ISwitchingDeviceConfig : IDeviceConfig, IMeasuringPointConfigProvider, IMessageConfigProvider,
                                              IDeviceModuleConfigProvider, IProjectElement
    {
        SwitchingDeviceTypeEnum SupportedSwitchingDeviceTypes { get; }
        SwitchingDeviceAssemblyTechniqueEnum SupportedAssemblyTechniques { get; }
    }
}
