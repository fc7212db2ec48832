namespace Siemens.Automation.PMC.Business.Devices.ATC5300.Action
{
    /// <summary>
    /// Defines different pac key lock types
    /// </summary>
    public enum KeyLockType
    {
        /// <summary>
        /// Activates the PAC-Keystroke
        /// </summary>
        Off = 0,

        /// <summary>
        /// Deactivates the PAC-Keystroke
        /// </summary>
        On = 1
    }
}
