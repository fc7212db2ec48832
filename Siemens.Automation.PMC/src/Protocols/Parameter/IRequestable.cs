namespace Siemens.Automation.PMC.Protocols.Parameter
{
    public interface IRequestable
    {
        object Tag { get; set; }

        IRequestInfoProvider RequestInfoProvider { get; }

        ushort[] TransportValue { get; set; }
    }
}
