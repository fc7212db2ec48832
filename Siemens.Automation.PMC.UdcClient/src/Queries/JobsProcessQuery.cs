/*
 * Reads or deletes one job of the resolved device, addressed as items/{UdcId}/jobs/{jobID}. A
 * success body is never converted, and both outcomes return null. The raw HttpResponseMessage is
 * kept in ResponseData for callers, while Status tells success from a problem or an exception. The
 * jobs uri data has no URI or query parameters, so UriProvider returns BaseUri unchanged.
 */
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Exceptions;
using Siemens.Automation.PMC.UdcClient.MediaHeaderValues;
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.UdcClient.Queries.UriData;
using Siemens.Automation.PMC.UdcClient.Status;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.UdcClient.Queries
{
    internal class JobsProcessQuery : IQuery<JobItemsDto>
    {
        private readonly IContext _context;
        private readonly JobsQueryData _uriData;
        private readonly bool _isDelete;

        internal JobsProcessQuery(IContext context, JobsQueryData uriData, string jobID, bool isDelete = false)
        {
            _context = context;
            _uriData = uriData;
            // UriProvider reads BaseUri back through this link, so it has to be set before
            // ExecuteAsync runs.
            _uriData.Query = this;
            _isDelete = isDelete;
            // Reading UdcId here can trigger the blocking device lookup in Context. With jobID
            // "42" the path is /api/v1/items/{UdcId}/jobs/42.
            BaseUri = new Uri(_context.UriProvider.ItemsUri+ "/" + _context.UdcId+ "/jobs/" + jobID, UriKind.Relative);
            Status = new ExecutableStatus();
        }
        public HttpResponseMessage ResponseData { get; private set; }

        public async Task<JobItemsDto> ExecuteAsync()
        {
            Status.SetStarted();
            try
            {
                var uri = _context.UriProvider.GetUri(_uriData);
                if (_isDelete)
                { 
                    ResponseData = await _context.Client.DeleteAsync(uri).ConfigureAwait(false);
                    // A delete counts as done only on 204 No Content. Any other status falls
                    // through to the same OK and problem checks as a read.
                    if (ResponseData.StatusCode == HttpStatusCode.NoContent)
                    {
                        Status.SetFinishedSuccessfully();
                        return null;
                    }
                }
                else
                {
                    ResponseData = await _context.Client.GetAsync(uri).ConfigureAwait(false);
                }
                // A 200 reply to either method also succeeds and returns null.
                if (ResponseData.StatusCode == HttpStatusCode.OK)
                {
                    Status.SetFinishedSuccessfully();
                    return null;
                }
                if (ResponseData.Content.Headers.ContentType.IsProblemJson())
                {
                    // The problem body is recorded in Status, which callers check because the
                    // return value is null either way.
                    Status.SetProblem(_context.JsonConverter.GetDtoFromResponse<Models.Responses.Errors.ProblemDto>(await ResponseData.Content.ReadAsStringAsync().ConfigureAwait(false)));
                    return null;
                }
                throw new NotExpectedMediaTypeException(PossibleMediaHeaderValues.ProblemJson, ResponseData.Content.Headers.ContentType?.MediaType);
            }
            catch (Exception e)
            {
                Status.SetException(e);
                throw;
            }
        }
        public Uri BaseUri { get; }
        public ExecutableStatus Status { get; }
    }
}
