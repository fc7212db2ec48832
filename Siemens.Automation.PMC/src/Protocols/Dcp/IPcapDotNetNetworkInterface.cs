namespace Siemens.Automation.PMC.Protocols.Dcp
{
    public interface IPcapDotNetNetworkInterface
    {
        string Description { get; }

        string Id { get; }
    }
}
