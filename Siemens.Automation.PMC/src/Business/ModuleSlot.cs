namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// The module a gateway configures into its slave's slot; the values are those of
    /// <see cref="ComModuleProtocol"/>.
    /// </summary>
    public enum ModuleSlot
    {
        ModuleRs485 = 1,
        ModuleProfibus = 2,
        ModuleProfinet = 4,
        ModuleLan = 5
    }
}
