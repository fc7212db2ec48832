namespace Siemens.Automation.PMC.Protocols.Profibus
{
    /// <summary>
    /// Where a fieldbus request failed; CommunicationError is detailed by ProfibusCommunicationErrorType,
    /// ErrorCode by the code the device returned.
    /// </summary>
    public enum ProfibusErrorType
    {
        NoError,
        InitError,
        ApiFailed,
        CommunicationError,
        ErrorCode,
        Internal,
        S7DosError
    }
}
