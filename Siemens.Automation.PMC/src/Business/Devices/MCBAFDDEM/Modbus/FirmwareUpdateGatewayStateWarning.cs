namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Modbus
{
    /// <summary>
    /// Error code (top byte) of the gateway status register when its state is Error.
    /// </summary>
    public enum FirmwareUpdateGatewayStateWarning : uint
    {
        INTEGRITY_CHECK_FAIL = 1,
        KEY_FAIL = 2,
        AUTHENTICATION_FAIL = 3,
        TARGET_UPLOAD_FAIL = 4,
        SELF_PROCESSING_FAIL = 5,
        HOST_UPLOAD_FAIL = 6,
        PROCESS_ERROR = 7
    }
}
