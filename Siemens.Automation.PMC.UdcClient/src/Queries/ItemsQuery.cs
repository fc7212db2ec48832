/*
 * Lists all items by sending a GET to the fixed ItemsUri, with no uri data or query string. An OK
 * body is converted to ItemsDto. A problem+json reply is stored in Status.Problem and yields null,
 * and any other reply throws NotExpectedMediaTypeException. Context runs this query from its UdcId
 * getter, and this query's path does not depend on UdcId.
 */
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Exceptions;
using Siemens.Automation.PMC.UdcClient.MediaHeaderValues;
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.UdcClient.Models.Responses.Errors;
using Siemens.Automation.PMC.UdcClient.Status;
using System;
using System.Net;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.UdcClient.Queries
{
    internal class ItemsQuery : IQuery<ItemsDto>
    {
        private readonly IContext _context;
        private readonly Uri _baseUri;

        internal ItemsQuery(IContext context)
        {
            _context = context;
            _baseUri = _context.UriProvider.ItemsUri;
            Status = new ExecutableStatus();

        }

        public Uri BaseUri => _baseUri;
        public ExecutableStatus Status { get; }

        public async Task<ItemsDto> ExecuteAsync()
        {
            Status.SetStarted();
            try
            {
                // The body is read before the status check because both the success branch and the
                // problem branch convert it.
                var response = await _context.Client.GetAsync(_baseUri).ConfigureAwait(false);
                string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Status.SetFinishedSuccessfully();
                    return _context.JsonConverter.GetDtoFromResponse<ItemsDto>(content);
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
                // The exception is recorded before the bare throw, so Status matches what the
                // caller catches. throw; keeps the original stack trace.
                Status.SetException(e);
                throw;
            }
        }
    }
}
