/*
 * Lists the jobs of the device resolved by Context.UdcId by sending a GET to items/{UdcId}/jobs.
 * The constructor links the uri data back to this query so UriProvider can take BaseUri from it.
 * The jobs uri data declares no URI or query parameters, so the request goes to BaseUri exactly.
 * An OK body becomes JobItemsDto. A problem+json reply returns null with the problem in Status,
 * and any other reply throws after the exception is recorded in Status.
 */
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Exceptions;
using Siemens.Automation.PMC.UdcClient.MediaHeaderValues;
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.UdcClient.Models.Responses.Errors;
using Siemens.Automation.PMC.UdcClient.Queries.UriData;
using Siemens.Automation.PMC.UdcClient.Status;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.UdcClient.Queries
{
    internal class JobsQuery : IQuery<JobItemsDto>
    {
        private readonly IContext _context;
        private readonly JobsQueryData _uriData;

        internal JobsQuery(IContext context, JobsQueryData uriData)
        {
            _context = context;
            _uriData = uriData;
            _uriData.Query = this;
            // UdcId is read once here, so the path keeps whatever id Context held at construction,
            // and a later change to UdcId does not reach this query.
            BaseUri = new Uri(_context.UriProvider.ItemsUri + "/"+ _context.UdcId + "/jobs", UriKind.Relative);
            Status = new ExecutableStatus();
        }
               
        public async Task<JobItemsDto> ExecuteAsync()
        {
            Status.SetStarted();
            try
            {
                var uri = _context.UriProvider.GetUri(_uriData);
                var response = await _context.Client.GetAsync(uri).ConfigureAwait(false);
                string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Status.SetFinishedSuccessfully();
                    return _context.JsonConverter.GetDtoFromResponse<JobItemsDto>(content);
                }
                if (response.Content.Headers.ContentType.IsProblemJson())
                {
                    Status.SetProblem(_context.JsonConverter.GetDtoFromResponse<ProblemDto>(content));
                    return null;
                }
                throw new NotExpectedMediaTypeException(PossibleMediaHeaderValues.ProblemJson, response.Content.Headers.ContentType?.MediaType);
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
