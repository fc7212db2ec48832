using System.Net;
using Siemens.Automation.PMC.Utils.Network;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Address of a TCP device: an IP address or a host name. The storage and display forms are
    /// the dotted address or the name as given; Empty holds neither.
    /// </summary>
    public sealed class HostAddress
    {
        private readonly string m_Value;

        private HostAddress(string value)
        {
            m_Value = value ?? string.Empty;
        }

        public static readonly HostAddress Empty = new HostAddress(string.Empty);

        /// <summary>
        /// False when empty or the default IP 0.0.0.0, which stands for an address not given.
        /// </summary>
        public bool IsSet
        {
            get { return m_Value.Length != 0 && m_Value != IPAddress.Any.ToString(); }
        }

        /// <summary>
        /// The address when the value is an IP address, IPAddress.Any (the default IP) when empty,
        /// otherwise IPAddress.None.
        /// </summary>
        public IPAddress IpAddress
        {
            get
            {
                IPAddress ipAddress;
                return IPAddress.TryParse(m_Value, out ipAddress) ? ipAddress : IsSet ? IPAddress.None : IPAddress.Any;
            }
        }

        public static HostAddress FromIpAddress(IPAddress ipAddress)
        {
            return ipAddress == null ? Empty : new HostAddress(ipAddress.ToString());
        }

        public static HostAddress FromStorageString(string value)
        {
            return string.IsNullOrEmpty(value) ? Empty : new HostAddress(value.Trim());
        }

        /// <summary>
        /// A host name is resolved through DNS; an unknown name gives IPAddress.None.
        /// </summary>
        public IPAddress GetIpAddress()
        {
            IPAddress ipAddress;
            if (IPAddress.TryParse(m_Value, out ipAddress))
            {
                return ipAddress;
            }

            return IsSet ? new DnsResolver().ResolveToIpAddress(m_Value) : IPAddress.None;
        }

        public string ToStorageString()
        {
            return m_Value;
        }

        public string ToDisplayString()
        {
            return m_Value;
        }

        public override string ToString()
        {
            return m_Value;
        }

        public static bool operator ==(HostAddress left, HostAddress right)
        {
            if (ReferenceEquals(left, null))
            {
                return ReferenceEquals(right, null);
            }

            return left.Equals(right);
        }

        public static bool operator !=(HostAddress left, HostAddress right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            HostAddress other = obj as HostAddress;
            return !ReferenceEquals(other, null) && string.Equals(m_Value, other.m_Value, System.StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return m_Value.ToUpperInvariant().GetHashCode();
        }
    }
}
