namespace Siemens.Automation.PMC.Protocols.Step7
{
    /// <summary>
    /// Kind of a reply from the communication server, as ResponseXml.Parse finds it.
    /// </summary>
    public enum ResponseType
    {
        NoResponse,
        Connect,
        Disconnect,
        Write,
        Read,
        Error,
        Invalid
    }
}
