/*
 * Combines device configuration with the measuring point, message and device module provider
 * roles, and adds lists of child devices. Sub measuring devices and sub switching devices are
 * exposed as ReadOnlyCollections, so adding or removing one goes through the matching Add or
 * Remove method instead of the collection. Both take the config object itself, not an id. Two
 * get-only counts give the number of digital and analog measuring points.
 */
using System.Collections.ObjectModel;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// Represents a PLC
    /// </summary>
    public interface IPLCConfig : IDeviceConfig, IMeasuringPointConfigProvider, IMessageConfigProvider, IDeviceModuleConfigProvider, IProjectElement
    {
        // flow measuring devices stuff
        #region flowMeasuringDevices
        ReadOnlyCollection<IMeasuringDeviceConfig> SubMeasuringDeviceConfigs { get; }
        void AddSubMeasuringDeviceConfig(IMeasuringDeviceConfig measuringDeviceConfig);
        void RemoveSubMeasuringDeviceConfig(IMeasuringDeviceConfig measuringDeviceConfig);
        #endregion

        //switching devices stuff
        #region switches
        ReadOnlyCollection<ISwitchingDeviceConfig> SubSwitchingDeviceConfigs { get; }
        void AddSubSwitchingDeviceConfig(ISwitchingDeviceConfig switchingDeviceConfig);
        void RemoveSubSwitchingDeviceConfig(ISwitchingDeviceConfig switchingDeviceConfig);
        #endregion

        //UsageCount stuff
        #region usageCount
        int CountDigitalMeasuringPoints { get; }
        int CountAnalogMeasuringPoints { get; }
        #endregion
    }
}
