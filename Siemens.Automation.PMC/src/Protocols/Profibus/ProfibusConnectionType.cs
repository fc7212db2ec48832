namespace Siemens.Automation.PMC.Protocols.Profibus
{
    /// <summary>
    /// How a master reaches the fieldbus when it is created from the device's Guid and bus address
    /// (the S7DOS path); the masters pass it on without reading it, and no caller names a member.
    /// </summary>
    public enum ProfibusConnectionType
    {
    }
}
