/*
 * Property that maps to device registers, with active and send/receive flags, scale, step,
 * register count and source id.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using Siemens.Automation.PMC.Protocols;

    public interface IDeviceProperty : IProperty, IAddressWithTransportValue
    {
        bool Active { get; set; }

        bool CanReceive { get; }

        bool CanSend { get; set; }

        int Scale { get; set; }

        float Step { get; set; }

        ushort RegisterCount { get; }

        int SourceID { get; }
    }
}
