namespace Siemens.Automation.PMC.Business.Devices.ATC6300
{
    /// <summary>
    /// Available communication modules.
    /// </summary>
    public enum CommunicationModules : byte
    {
        /// <summary>
        /// RS485 communication module.
        /// </summary>
        RS485 = 0xC1,
        /// <summary>
        /// ethernet communication module.
        /// </summary>
        Ethernet = 0x61,
        /// <summary>
        /// invalid communication module.
        /// </summary>
        InvalidModule = 0x0,
    }
}
