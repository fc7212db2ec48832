namespace Siemens.Automation.PMC.Business.Devices
{
    // Do NOT change or add enum members, enum values are also synchronized with PAC!
    public enum DataTransfer
    {
        /// <summary>
        /// Values run 0 to 8 in declaration order, so the order here is part of the value mapping.
        /// </summary>
        ValidData = 0,

        InvalidData,

        InvalidDataNoValue,

        Offline,

        NotSupported,

        CommunicationFault,

        NotInRange,

        NotAvailable,

        /// <summary>
        /// Overflow is the last value, 8.
        /// </summary>
        Overflow
    }
}
