namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// This enumeration defines all supported communication protocols
    /// </summary>
    /// <remarks>Note : The aenumeration is also used in frameware that means the constants have to be defined in the same way as in frameware</remarks>
    public enum EthernetProtocol
    {
        /// <summary>
        /// This Protocol is available on the Ethernet interface
        /// </summary>
        ModbusTcp,
        /// <summary>
        /// This Protocol is available on the Ethernet interface
        /// </summary>
        SeabusTcp
    }
}
