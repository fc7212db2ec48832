namespace Siemens.Automation.PMC.Protocols.Parameter
{
    public interface IRequestInfo
    {
        RequestStateEnum RequestState { get; set; }

        RequestTypeEnum RequestType { get; }

        IRequestable RequestSource { get; }
    }
}
