namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    using System.Net;

    public class FriendlyIpAddress
    {
        /// <summary>
        ///     Gets the Ip address.
        /// </summary>
        public IPAddress IpAddress { get; private set; }

        /// <summary>
        ///     Gets the descriptive string that can be used to identify the IpAddress for use.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        ///     Gets the Ip mask.
        /// </summary>
        public IPAddress IpMask { get; private set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="FriendlyIpAddress" /> class.
        /// </summary>
        /// <param name="ipAddress">The ip-address</param>
        /// <param name="description">Descriptive string for this ip-address</param>
        /// <param name="ipMask">Ip-Mask for this ip-address</param>
        public FriendlyIpAddress(IPAddress ipAddress, string description, IPAddress ipMask)
        {
            IpAddress = ipAddress;
            Description = description;
            IpMask = ipMask;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return $"{Description} ({IpAddress})";
        }
    }
}
