namespace Siemens.Automation.PMC.Business.Devices.ATC6300
{
    /// <summary>
    /// Available options for remote variable value.
    /// </summary>
    public enum RemoteVariableValue
    {
        /// <summary>
        /// Zero
        /// </summary>
        Zero = 0xBB,
        /// <summary>
        /// One
        /// </summary>
        One = 0xAA,
    }
}
