namespace Siemens.Automation.PMC.Business.Devices.ATC6300
{
    /// <summary>
    /// Available options for starting and stopping line generator.
    /// </summary>
    public enum StartStopLineGenerator
    {
        /// <summary>
        /// starts line generator in the first line.
        /// </summary>
        StartLine1Gen = 0x100,
        /// <summary>
        /// starts line generator in the second line.
        /// </summary>
        StartLine2Gen = 0x200,
        /// <summary>
        /// stops line generator in the first line.
        /// </summary>
        StopLine1Gen = 0x1,
        /// <summary>
        /// stops line generator in the second line.
        /// </summary>
        StopLine2Gen = 0x2,

        /// <summary>
        /// address used for triggering start/stop command.
        /// </summary>
        StartStopAddress = 0x1C02
    }
}
