using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Parameter
{
    public interface IRequestProcessor
    {
        void ProcessRequests(IList<IRequestInfo> requests);

        void ProcessSingleRequest(IRequestInfo request);
    }
}
