namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Used for determining if Device Firmware is suitable for PAC Firmware Cockpit
    /// </summary>
    internal interface IPacFirmwareCheckerProvider
    {
        /// <summary>
        /// Gets a Firmware verification interface instance
        /// </summary>
        PacFirmwareChecker FirmwareChecker { get; }
    }
}
