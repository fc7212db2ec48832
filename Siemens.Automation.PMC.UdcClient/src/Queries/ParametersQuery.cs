/*
 * Reads values of an item through a path whose last segment the caller chooses. The constructor
 * leaves a {0} placeholder for the item segment. UriProvider fills it from the uri data's
 * UriParameter properties and then adds any query parameters. An OK body becomes ValuesDto, and a
 * problem+json reply stores the problem in Status and returns null. Anything else throws
 * NotExpectedMediaTypeException, which is recorded in Status before it propagates.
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
    internal class ParametersQuery : IQuery<ValuesDto>
    {
        private readonly IContext _context;
        private readonly ParametersQueryUriData _uriData;

        internal ParametersQuery(IContext context, ParametersQueryUriData uriData, string queryPropertyReader)
        {
            _context = context;
            _uriData = uriData;
            _uriData.Query = this;
            // The doubled braces survive interpolation as a literal {0}. With queryPropertyReader
            // "values" the template is /api/v1/items/{0}/values, and the first UriParameter value
            // by Order replaces {0}. With none, the template is used as is.
            BaseUri = new Uri($"{_context.UriProvider.ItemsUri}/{{0}}/{queryPropertyReader}", UriKind.Relative);
            Status = new ExecutableStatus();
        }

        public async Task<ValuesDto> ExecuteAsync()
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
                    return _context.JsonConverter.GetDtoFromResponse<ValuesDto>(content);
                }
                if (response.Content.Headers.ContentType.IsProblemJson())
                {
                    Status.SetProblem(_context.JsonConverter.GetDtoFromResponse<Models.Responses.Errors.ProblemDto>(content));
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
