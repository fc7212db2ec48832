namespace Siemens.Automation.PMC.Protocols.Modbus
{
    /// <summary>
    /// States a Modbus call can end in.
    /// </summary>
    public enum CallStateEnum
    {
        Initiated,
        Sent,
        OneWayCall,
        Received,
        Finished,
        ModbusException,
        CorruptedDataReceived,
        NetworkBroken,
        Timeout,
        PasswordRejected,
        DeviceChanged,
        CancelByUser,
        ComPortAccessDenied,
        WrongHardwareConfiguration,
        WrongUpdatePackage,
        StoppedByUser,
        WriteRejected,
        AccessDenied,
        DeviceIsBusyByOtherClient
    }
}
