namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Modbus
{
    /// <summary>
    /// State code (low byte) of the gateway status register during a firmware update, as the
    /// sibling AUXCOM update reads it: 0 handover success, 1 error, 2 host uploading, 3 verifying,
    /// 4 ready for upload, 5 target uploading, 6 self processing, 7 finalizing.
    /// </summary>
    public enum FirmwareUpdateGatewayState : uint
    {
        Success = 0,
        Error = 1,
        GatewayUploadFirmware = 2,
        GatewayVerification = 3,
        GatewayAuthenticate = 4,
        AfddTargetUploadFirmware = 5,
        AfddTargetSelfProcessing = 6,
        GatewayHandover = 7
    }
}
