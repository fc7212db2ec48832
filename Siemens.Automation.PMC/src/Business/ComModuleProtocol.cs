namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// The module configured in a slot of a device (Slot1, Slot2 communication parameters).
    /// </summary>
    public enum ComModuleProtocol
    {
        NotConfigured = 0,
        RS485 = 1,
        Profinet = 4,
        DisplayInterface = 6
    }
}
