namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    /// <summary>
    /// Errors that can occur on SeabusIp level.
    /// </summary>
    public enum CallStateEnum
    {
        /// <summary>
        /// Initialization state.
        /// </summary>
        Initiated,
        /// <summary>
        /// One-way call is sent.
        /// </summary>
        Sent,
        /// <summary>
        /// One-way call
        /// </summary>
        OneWayCall,
        /// <summary>
        /// Request is received. Verification is done (slave id and address verification)
        /// </summary>
        Received,
        /// <summary>
        /// Response is received and parsed.
        /// </summary>
        Finished,
        /// <summary>
        /// User sent bad input to the modbus protocol.
        /// </summary>
        ModbusException,
        /// <summary>
        /// Bad data received
        /// </summary>
        CorruptedDataReceived,
        /// <summary>
        /// The network has been broken.
        /// </summary>
        NetworkBroken,
        /// <summary>
        /// There was a timout waiting for a response.
        /// </summary>
        Timeout,
        /// <summary>
        /// This is not a modbus error code.
        /// Password was rejected by PLC (this is,PLC isn't ready to make write operations)
        /// </summary>
        PasswordRejected,

        /// <summary>
        /// The states from here on are not Modbus errors; they report driver or device conditions.
        /// </summary>
        DeviceChanged,//The device's mlfb was changed, need user to acknowledge

        CancelByUser,//cancel by user

        ComPortAccessDenied,

        WrongHardwareConfiguration,

        WrongUpdatePackage,

        WrongDeviceIdentification,//the device is not the type configured

        ErrorInConfigurationCheck,//the modules plugged can't be told apart

        UserLetDeviceConfigurationUntouched,//the user kept the configuration that differs from the device

        WrongDataLength,//the device answered another number of registers than asked for
    }
}
