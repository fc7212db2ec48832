
/*
 * Serializable enumeration naming the device information parameters; members take implicit values
 * counting up from zero in declaration order, so ParamDeviceClass is 0 and ParamIPAddress is 11.
 */
namespace Siemens.Automation.PMC.Driver.PAC3200.Configuration
{
    [System.Serializable]
    public enum PAC3200DeviceInfoParameterEnum
    {
        /// <summary>
        /// Inserting or reordering members shifts every later value, which changes the meaning of
        /// any integer already stored or serialized for them.
        /// </summary>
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
        ParamIM4Signature
    }
}
