namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// This enumeration defines all supported communication protocolls
    /// </summary>
    /// <remarks>Note : The aenumeration is also used in frameware due to this the constants have to be defined in the same way as in frameware</remarks>
    public enum SerialProtocolType
    {
        /// <summary>
        /// This Protocol is availible on the serial interface.
        /// </summary>
        ModbusRTU,

        /// <summary>
        /// This Protocol is availible on the Ethernet and on the serial interface
        /// </summary>
        SeabusSerial,

        /// <summary>
        /// This Protocol is available on all serial interfaces
        /// </summary>
        GatewaySerial,
    }
}
