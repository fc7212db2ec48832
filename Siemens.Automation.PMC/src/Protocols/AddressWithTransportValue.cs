/*
 * Adds a serialized register value array and a selector id to Address. One constructor copies
 * another address in full. The other sets the register range together with the preselector and
 * source values.
 */
namespace Siemens.Automation.PMC.Protocols
{
    using System.Runtime.Serialization;

    [DataContract]
    public class AddressWithTransportValue : Address, IAddressWithTransportValue
    {
        public AddressWithTransportValue(IAddress address)
            : base(address)
        { }

        /// <summary>
        /// Goes through the address-and-count base constructor, then overwrites the protected
        /// preselector and source fields that it left at their defaults.
        /// </summary>
        public AddressWithTransportValue(ushort address, ushort count, ushort preselectorAddress, ushort preselectorId, int sourceId)
            : base(address, count)
        {
            m_PreSelectorAddress = preselectorAddress;
            m_PreSelectorId = preselectorId;
            m_SourceId = sourceId;
        }

        [DataMember]
        public ushort[] TransportValue { get; set; }

        [DataMember]
        public ushort SelectorId { get; set; }
    }
}
