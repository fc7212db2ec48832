namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Modbus
{
    /// <summary>
    /// Error code (top byte) of the target status register when its state is Error.
    /// </summary>
    public enum FirmwareUpdateTargetStateWarning : uint
    {
        INTEGRITY_CHECK_FAIL = 1,
        KEY_FAIL = 2,
        AUTHENTICATION_FAIL = 3,
        TARGET_UPLOAD_FAIL = 4,
        INSTALLATION_FAIL = 5,
        FINALIZING_FAIL = 6,
        PROCESS_ERROR = 7
    }
}
