/*
 * Read-only byte value with an address and transport value, described by a property byte format
 * type.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using Siemens.Automation.PMC.Protocols;

    public interface IPropertyByte : IParameterSetItem, IAddressWithTransportValue
    {
        bool CanReceive { get; }

        PropertyByteFormatType PropertyByteFormatType { get; }

        byte Value { get; }
    }
}
