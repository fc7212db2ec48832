namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// result states of a request
    /// </summary>
    public enum RequestStateEnum
    {
        /// <summary>
        /// unknown state
        /// </summary>
        NotStarted,
        /// <summary>
        /// there was no result
        /// <remarks>On value puts this means: value not submitted to the controller yet; on value gets this means: value not received from the controller yet</remarks>
        /// </summary>
        Processing,
        /// <summary>
        /// request successful
        /// </summary>
        Finished,
        /// <summary>
        /// failed to access to communicationlink
        /// </summary>
        CommunicationFailed,
        /// <summary>
        /// failed to convert value into the expected type (e.g. incompatible)
        /// </summary>
        ConvertionFailed,
        /// <summary>
        /// value conversion not supported
        /// </summary>
        NotSupported,
        /// <summary>
        /// CRC-/parityerrors, element not found ('illegal address' response), ...
        /// </summary>
        ProtocolError,
        /// <summary>
        /// no response received
        /// </summary>
        /// <remarks>the abort not only takes place when the communication direction is deleted but also when a COM port was removed; driver does not send</remarks>
        Timeout
    }
}
