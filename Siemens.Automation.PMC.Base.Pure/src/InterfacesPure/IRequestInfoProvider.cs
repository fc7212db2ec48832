/*
 * Holds a request source and builds IRequestInfo objects for a given request type.
 */
namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface IRequestInfoProvider
    {
        IRequestable RequestSource
        {
            get;
            set;
        }

        IRequestInfo CreateRequestInfo(RequestTypeEnum requestType);
    }
}
