namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    /// <summary>
    /// Breaker state flags decoded by BssStatusStructureFactory.
    /// </summary>
    public class BssStatus
    {
        public bool ReadyToClose { get; set; }
        public bool SpringCharged { get; set; }
        public bool MainContactsAreClosed { get; set; }
        public bool Connected { get; set; }
        public bool Test { get; set; }
        public bool AuxiliaryRelease { get; set; }
        public bool BreakerTripped { get; set; }
        public bool SpringStorageInvalid { get; set; }
        public bool OverTemperature { get; set; }
    }
}
