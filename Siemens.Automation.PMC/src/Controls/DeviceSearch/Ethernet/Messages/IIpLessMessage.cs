namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    /// <summary>
    /// Identity and network settings that a device reports in reply to an IP-less discovery.
    /// </summary>
    public interface IIpLessDeviceInfo
    {
        byte[] MacAddress { get; }

        /// <summary>
        /// Device MacAddress in string format (FC-7F-2A-A2-44-AE)
        /// </summary>
        string MacAddressString { get; }

        System.Net.IPAddress IpAddress { get; }

        System.Net.IPAddress Netmask { get; }

        System.Net.IPAddress Gateway { get; }

        /// <summary>
        /// Order number like shown on device front in form: 7KM PAC4200-2PS70-0EW1
        /// </summary>
        string OrderNumber { get; }

        /// <summary>
        /// Plant Identifier like shown on device front (768)
        /// </summary>
        string PlantIdentifier { get; }

        /// <summary>
        /// Flag, if the subnet is the same as PCs subnet or not
        /// </summary>
        bool SubnetSameAsPC { get; set; }

        /// <summary>
        /// The role number is given exactly as the device reports it.
        /// </summary>
        int Role { get; }
    }

    /// <summary>
    /// A message that can be turned into its exact wire bytes.
    /// </summary>
    internal interface IIpLessMessage
    {
        byte[] GetBinary();
    }

    /// <summary>
    /// Request codes are one byte on the wire; the values are fixed by the protocol, so never
    /// renumber them.
    /// </summary>
    public enum RequestCode : byte
    {
        QueryRequest = 53,
        DiscoverRequest = 49,
        ConfigureRequest = 66,
        RebootRequest = 68,
        IdentifyRequest = 73
    }

    /// <summary>
    /// Response codes, each paired with a request code above; these values are also fixed by the
    /// protocol.
    /// </summary>
    public enum ResponseCode : byte
    {
        QueryResponse = 54,
        DiscoverResponse = 50,
        ConfigureResponse = 67,
        IdentifyResponse = 105
    }
}
