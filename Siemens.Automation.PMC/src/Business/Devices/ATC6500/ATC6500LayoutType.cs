namespace Siemens.Automation.PMC.Business.Devices.ATC6500
{
    /// <summary>
    /// Layout of the ATC6500 device
    /// </summary>
    public enum ATC6500LayoutType
    {
        /// <summary>
        /// Represents the context of Type A, B, F and T (default).
        /// </summary>
        Default,
        /// <summary>
        /// Type TB_B
        /// </summary>
        TB_B,
        /// <summary>
        /// Type TB_C
        /// </summary>
        TB_C,
        /// <summary>
        /// Type TB_D
        /// </summary>
        TB_D,
        /// <summary>
        /// Type NPL
        /// </summary>
        NPL,
        /// <summary>
        /// Unsupported Device
        /// </summary>
        Unsupported = -1,
    }
}
