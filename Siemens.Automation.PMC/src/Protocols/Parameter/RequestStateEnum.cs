namespace Siemens.Automation.PMC.Protocols.Parameter
{
    public enum RequestStateEnum
    {
        NotStarted,
        Processing,
        Finished,
        CommunicationFailed,
        ConvertionFailed,
        NotSupported,
        ProtocolError,
        Timeout,
        CancelledByUser
    }
}
