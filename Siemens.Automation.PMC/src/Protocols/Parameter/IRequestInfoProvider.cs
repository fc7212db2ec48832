namespace Siemens.Automation.PMC.Protocols.Parameter
{
    public interface IRequestInfoProvider
    {
        IRequestable RequestSource { get; set; }

        IRequestInfo CreateRequestInfo(RequestTypeEnum requestType);
    }
}
