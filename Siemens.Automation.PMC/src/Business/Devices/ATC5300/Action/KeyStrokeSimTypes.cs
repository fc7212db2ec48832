namespace Siemens.Automation.PMC.Business.Devices.ATC5300.Action
{
    /// <summary>
    /// Types available for simulating keystroke
    /// </summary>
    public enum KeyStrokeSimTypes
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Line2ManualSwitching
        /// </summary>
        Line2ManualSwitching = 1,

        /// <summary>
        /// OffMode
        /// </summary>
        OffMode = 2,

        /// <summary>
        /// ManMode
        /// </summary>
        ManMode = 4,

        /// <summary>
        /// AutMode
        /// </summary>
        AutMode = 8,

        /// <summary>
        /// OperativeMode_TEST
        /// </summary>
        TestMode = 0x10,

        /// <summary>
        /// Line1ManualSwitching
        /// </summary>
        Line1ManualSwitching = 0x20,

        /// <summary>
        /// Line2MeasureSelection
        /// </summary>
        Line2MeasureSelection = 0x40,

        /// <summary>
        /// Line1MeasureSelection
        /// </summary>
        Line1MeasureSelection = 0x80
    }
}
