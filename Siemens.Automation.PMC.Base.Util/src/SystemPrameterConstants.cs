namespace Siemens.Automation.PMC.Base.Util
{
    /// <summary>
    /// Device system parameters the firmware file checks rest on.
    /// </summary>
    public enum SystemPrameterConstants
    {
        /// <summary>
        /// Bytes in one flash sector, the smallest block the device erases.
        /// </summary>
        FLASH_SECTOR_ERASE_SIZE = 4096
    }
}
