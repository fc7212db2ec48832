/*
 * Names device communication interfaces and PC port types.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    public enum ComInterfaceEnum
    {
        Undefined = 0,

        Ethernet = 1,

        /// <summary>
        /// Implicit values continue from Ethernet, so SerialRS485 is 2 and UDC is 9.
        /// </summary>
        SerialRS485,

        Step7,
        S7Dos,
        SerialRS232,
        Http,

        Cx01IrUsb,

        RFCOMMProtocolTDI,
        UDC,
    }

    public enum CommPortType
    {
        COM,
        USB,
        Cx01InfraRed
    }
}
