namespace Siemens.Automation.PMC.Business.Devices.ATC5300.Action
{
    /// <summary>
    /// Defines the different PAC Operative modes.
    /// </summary>
    public enum OperativeModeType
    {
        /// <summary>
        /// OFF
        /// </summary>
        Off = 0,

        /// <summary>
        /// MAN
        /// </summary>
        Man = 1,

        /// <summary>
        /// Aut
        /// </summary>

        Aut = 2,

        /// <summary>
        /// Test
        /// </summary>
        Test = 3,

        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 4
    }
}
