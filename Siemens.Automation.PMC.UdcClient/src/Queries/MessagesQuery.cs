/*
 * Reads the device's messages. The path is items/{UdcId}/messages, and UriProvider builds the
 * query string from the uri data's QueryParameter properties, such as select and culture. An OK
 * body becomes MessagesDto. A problem+json reply sets Status.Problem and returns null.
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
    /// <summary>
    /// Reads messages; like the other queries, an unexpected reply type throws and sets the
    /// exception on Status.
    /// </summary>
    internal class MessagesQuery : IQuery<MessagesDto>
    {
        private readonly IContext _context;
        private readonly MessagesQueryUriData _uriData;

        internal MessagesQuery(IContext context, MessagesQueryUriData uriData)
        {
            _context = context;
            _uriData = uriData;
            // UriProvider reads BaseUri through this back reference.
            _uriData.Query = this;
            // The path has no {0} placeholder, so the ItemId that UriProvider passes to
            // string.Format does not change it, and the device comes from UdcId instead. With
            // Culture [en, de] the result is /api/v1/items/{UdcId}/messages?culture=en&culture=de.
            BaseUri = new Uri(_context.UriProvider.ItemsUri + "/"+ _context.UdcId + "/messages", UriKind.Relative);
            Status = new ExecutableStatus();
        }

        public async Task<MessagesDto> ExecuteAsync()
        {
            Status.SetStarted();
            try
            {
                var uri = _context.UriProvider.GetUri(_uriData);
                var response = await _context.Client.GetAsync(uri).ConfigureAwait(false);

                string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Success is recorded before conversion. A conversion failure is caught and
                    // replaces it with Exception.
                    Status.SetFinishedSuccessfully();
                    return _context.JsonConverter.GetDtoFromResponse<MessagesDto>(content);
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
