/*
 * Fetches a single item. UriProvider.GetUri builds the URI from the given uri data, the GET runs
 * through the context's client, and the outcome is both returned and recorded in Status. An OK
 * body becomes an ItemDto. A problem+json body is stored in Status.Problem and null is returned,
 * and any other reply throws. Every exception is written to Status before it is rethrown.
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
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.UdcClient.Queries
{
    internal class ItemQuery : IQuery<ItemDto>
    {
        private readonly IContext _context;
        private readonly Uri _baseUri;
        private readonly ItemQueryUriData _uriData;

        /// <summary>
        /// Unlike the jobs, messages and parameters queries, this constructor does not set
        /// uriData.Query. UriProvider reads BaseUri through that property, so the caller must
        /// already have assigned it.
        /// </summary>
        internal ItemQuery(IContext context, ItemQueryUriData uriData)
        {
            _context = context;
            _uriData = uriData;
            _baseUri = _context.UriProvider.ItemsUri;
            Status = new ExecutableStatus();
        }

        public Uri BaseUri => _baseUri;
        public ExecutableStatus Status { get; }

        public async Task<ItemDto> ExecuteAsync()
        {
            Status.SetStarted();
            try
            {
                var uri = _context.UriProvider.GetUri(_uriData);
                var response = await _context.Client.GetAsync(uri).ConfigureAwait(false);
                string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Status is marked successful before deserializing. If conversion throws, the
                    // catch overwrites it with Exception.
                    Status.SetFinishedSuccessfully();
                    return _context.JsonConverter.GetDtoFromResponse<ItemDto>(content);
                }
                if (response.Content.Headers.ContentType.IsProblemJson())
                {
                    Status.SetProblem(_context.JsonConverter.GetDtoFromResponse<ProblemDto>(content));
                    return null;
                }
                throw new NotExpectedMediaTypeException(PossibleMediaHeaderValues.ProblemJson,
                    response.Content.Headers.ContentType?.MediaType);
            }
            catch (Exception e)
            {
                Status.SetException(e);
                throw;
            }
        }
    }
}
