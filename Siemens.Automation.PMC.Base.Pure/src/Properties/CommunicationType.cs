namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// Transport Layer Protocols
    /// </summary>
    public enum CommunicationType
    {
        /// <summary>
        /// Zero is the default of the enum, so an uninitialized field reads as Undefined rather
        /// than Tcp or Serial.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Ethernet communication
        /// </summary>
        Tcp,
        /// <summary>
        /// Serial communication
        /// </summary>
        Serial,
    }
}
