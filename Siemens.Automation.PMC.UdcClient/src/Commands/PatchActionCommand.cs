/*
 * Sends a JSON PATCH with a SetParametersPayload to the parameters of the device named by the
 * context's UdcId, and records the outcome in Status. Any 2xx reply counts as success. A
 * problem-JSON error body is parsed into a ProblemDto and stored as a problem. Any other reply,
 * and any transport or parsing failure, is recorded as an exception and then rethrown.
 */
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Exceptions;
using Siemens.Automation.PMC.UdcClient.MediaHeaderValues;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;
using Siemens.Automation.PMC.UdcClient.Models.Responses.Errors;
using Siemens.Automation.PMC.UdcClient.Queries;
using Siemens.Automation.PMC.UdcClient.Status;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.UdcClient.Commands
{
    public class PatchActionCommand : ICommand
    {
        private readonly IContext _context;
        private readonly Uri _baseUri;
        private readonly SetParametersPayload _payload;

        public PatchActionCommand(IContext context, SetParametersPayload payload)
        {
            _context = context;
            // The URI is built once, in the constructor, from ItemsUri and UdcId, so changing
            // UdcId on the context later does not retarget this command. For example, ItemsUri
            // "items" gives "items/{UdcId}/parameters?select=id,value".
            _baseUri = new Uri($"{_context.UriProvider.ItemsUri}/{context.UdcId}/parameters?select=id,value", UriKind.Relative);

            _payload = payload;
            Status = new ExecutableStatus();
        }
        public ExecutableStatus Status { get; }
        public async Task ExecuteAsync()
        {
            Status.SetStarted();

            try
            {
                HttpResponseMessage response = await _context.Client.PatchAsJsonAsync(_baseUri, _payload).ConfigureAwait(false);

                // IsSuccessStatusCode accepts every 2xx code, unlike the POST commands, which
                // check for specific codes.
                if (response.IsSuccessStatusCode)
                {
                    Status.SetFinishedSuccessfully();
                    return;
                }

                if (response.Content.Headers.ContentType.IsProblemJson())
                {
                    string responseJson = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    Status.SetProblem(_context.JsonConverter.GetDtoFromResponse<ProblemDto>(responseJson));
                    return;
                }

                throw new NotExpectedMediaTypeException(PossibleMediaHeaderValues.ProblemJson, response.Content?.Headers?.ContentType?.MediaType);
            }
            catch (Exception exception)
            {
                // The exception is recorded before it is rethrown, so a caller that keeps only the
                // command can still read the failure from Status.
                Status.SetException(exception);
                throw;
            }
        }
    }
}
