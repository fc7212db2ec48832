/*
 * Describes one request: a settable state, its request type and the requestable source.
 */
namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface IRequestInfo
    {
        RequestStateEnum RequestState { get; set; }

        RequestTypeEnum RequestType { get; }

        IRequestable RequestSource { get; }
    }
}
