namespace Siemens.Automation.PMC.Protocols.Profibus
{
    /// <summary>
    /// What a ProfibusRequest asks of the dispatcher: open or close the connection, or one dataset
    /// transaction.
    /// </summary>
    public enum RequestType
    {
        Connect,
        Disconnect,
        Transaction_Read,
        Transaction_Write,
        Transaction_WriteRead
    }
}
