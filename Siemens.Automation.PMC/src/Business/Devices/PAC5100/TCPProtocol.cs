namespace Siemens.Automation.PMC.Business.Devices.PAC5100
{
    /// <summary>
    /// Communication type of the S7-DOS tool; the device itself codes UDP as 1 and TCP as 2
    /// (see <see cref="PAC5100Device.TcpProtocolFromInt"/>).
    /// </summary>
    public enum TCPProtocol
    {
        TCP,
        UDP
    }
}
