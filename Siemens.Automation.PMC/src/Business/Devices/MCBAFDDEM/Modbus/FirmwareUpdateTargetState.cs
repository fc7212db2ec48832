namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Modbus
{
    /// <summary>
    /// State code (low byte) of the target status register during a firmware update: 0 success and
    /// 1 error as the sibling AUXCOM update reads them; the other states only mean the update goes on.
    /// </summary>
    public enum FirmwareUpdateTargetState : uint
    {
        Success = 0,
        Error = 1,
        Idle = 2,
        Authenticate = 3,
        TargetUploadFirmware = 4,
        Installation = 5,
        Finalizinging = 6
    }
}
