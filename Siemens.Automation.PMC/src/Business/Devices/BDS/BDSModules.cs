namespace Siemens.Automation.PMC.Business.Devices.BDS
{
    /// <summary>
    /// The modules a BDS holds in slot 1, as the module types the slot occupancy reports.
    /// </summary>
    internal static class BDSModules
    {
        public const PacDeviceAction.ModuleTypeEnum None = PacDeviceAction.ModuleTypeEnum.None;

        /// <summary>
        /// The PROFINET module: with it plugged the BDS is reached over PROFINET.
        /// </summary>
        public const PacDeviceAction.ModuleTypeEnum ARECON_COM = PacDeviceAction.ModuleTypeEnum.ProfinetModule;
    }
}
