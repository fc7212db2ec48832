namespace Siemens.Automation.PMC.Business.Devices.ATC6300
{
    /// <summary>
    /// Available options of operative mode for ATC6300 device.
    /// </summary>
    public enum OperativeModeType
    {
        /// <summary>
        /// off.
        /// </summary>
        Off,
        /// <summary>
        /// man.
        /// </summary>
        Man,
        /// <summary>
        /// auto.
        /// </summary>
        Aut,
    }
}
