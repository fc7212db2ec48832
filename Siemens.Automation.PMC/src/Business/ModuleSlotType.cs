namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// What a device slot (or the interface a breaker is reached through) holds; the shared values
    /// are those of <see cref="ComModuleProtocol"/> and <see cref="ModuleSlot"/>.
    /// </summary>
    public enum ModuleSlotType
    {
        SlotNotPresent = 0,
        SlotRS485 = 1,
        SlotProfinet = 3,
        SlotEthernet = 5,
        SlotRS485TD400 = 6,
        SlotTD500CB = 7,
        SlotCEM = 8,
        SlotBDS = 9,
        SlotUDC = 10
    }
}
