/*
 * Names the 29 device info parameters. Each member's number is its position, from ParamDeviceClass
 * at 0 to ParamIM4Signature at 28.
 */
using System;
using Siemens.Automation.PMC.Base.Properties;

//-----------------------------------------------------------------------------
namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration // namespace unchanged for reasons of compatibility
{
    /// <summary>
    /// Enumeration containing the names of all available device info properties in active state state (inactive)
    /// </summary>
    [Serializable]
    public enum PAC4200DeviceInfoParameterEnum
    {
        ParamDeviceClass,
        ParamMACAddress,
        ParamUserDeviceName,
        ParamInstalledModules,
        ParamInstalledAccessories,
        ParamBootloaderVersion,
        ParamInstalledLanguages,
        ParamManufacturer,
        ParamManufacturerDeviceName,
        ParamManufacturingDateTime,
        ParamCalibrationDate,
        ParamIPAddress,
        ParamNetmask,
        ParamGateway,
        /// <summary>
        /// From here the names carry IM0 to IM4 prefixes, some with a _PMD suffix. No member has an
        /// explicit value, so inserting or reordering members shifts the numbers of all later ones.
        /// </summary>
        ParamIM0ManufacturerID,
        ParamIM0OrderID,
        ParamIM0SerialNumber,
        ParamIM0HardwareRevision,
        ParamIM0SoftwareRevision,
        ParamIM0RevisionCounter_PMD,
        ParamIM0ProfileID_PMD,
        ParamIM0ProfileSpecificType_PMD,
        ParamIMVersion_PMD,
        ParamIMSupported_PMD,
        ParamIM1AKZ,
        ParamIM1OKZ,
        ParamIM2InstallationDate,
        ParamIM3Descriptor,
        ParamIM4Signature,
    }
}
