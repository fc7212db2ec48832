namespace Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter
{
    /// <summary>
    /// Enum for DMEC source type
    /// </summary>
    public enum DailyMonthlyEnergyCounterSourceType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// CSV
        /// </summary>
        Csv = 1,
        /// <summary>
        /// Device
        /// </summary>
        Device = 2
    }

    /// <summary>
    /// Enum for DMEC export type
    /// </summary>
    public enum DailyMonthlyEnergyCounterExportType
    {
        /// <summary>
        /// Append
        /// </summary>
        Append = 0,
        /// <summary>
        /// Overwrite
        /// </summary>
        Overwrite = 1,
        /// <summary>
        /// None
        /// </summary>
        None = 2
    }
}
