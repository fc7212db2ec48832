namespace Siemens.Automation.PMC.Protocols.Profibus
{
    public enum ProfibusCommunicationErrorType
    {
        NoError,
        NoConnection,
        Timeout,
        Abort,
        UnknownError
    }
}
