/*
 * An address that also carries its register values as a ushort array.
 */
namespace Siemens.Automation.PMC.Protocols
{
    public interface IAddressWithTransportValue : IAddress
    {
        ushort[] TransportValue { get; set; }
    }
}
