/*
 * Processes requests either as a whole list in one call or one at a time.
 */
using System.Collections.Generic;


namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface IRequestProcessor
    {
        void ProcessRequests(IList<IRequestInfo> requests);

        void ProcessSingleRequest(IRequestInfo request);
    }
}
