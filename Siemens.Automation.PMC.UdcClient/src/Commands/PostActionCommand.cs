/*
 * Posts a JSON payload of any type to a URI the caller supplies and records the outcome in Status.
 * Only 204 No Content and 201 Created count as success. A problem-JSON body is parsed into a
 * ProblemDto and stored as a problem. Any other reply, such as 200 OK with a plain JSON body, ends
 * in NotExpectedMediaTypeException. Every failure is stored in Status and then rethrown.
 */
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Exceptions;
using Siemens.Automation.PMC.UdcClient.MediaHeaderValues;
using Siemens.Automation.PMC.UdcClient.Models.Responses.Errors;
using Siemens.Automation.PMC.UdcClient.Status;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.UdcClient.Commands
{
    public class PostActionCommand<T> : ICommand
    {
        private readonly IContext _context;
        private readonly Uri _baseUri;
        private readonly T _payload;
        /// <summary>
        /// When this is true, ExecuteAsync reads no response at all and marks the command finished
        /// successfully once the wait ends.
        /// </summary>
        private readonly bool _isNoResponse;

        public PostActionCommand(IContext context, T payload, Uri uri, bool isNoResponse=false)
        {
            _context = context;
            _baseUri = uri;
            _isNoResponse = isNoResponse;

            _payload = payload;
            Status = new ExecutableStatus();
        }

        public ExecutableStatus Status { get; }
        public async Task ExecuteAsync()
        {
            Status.SetStarted();

            try
            {
                if (_isNoResponse)
                {
                    _context.Client.PostAsJsonAsync(_baseUri, _payload);
                    Thread.Sleep(2000);
                }
                else
                {
                    HttpResponseMessage response = await _context.Client.PostAsJsonAsync(_baseUri, _payload).ConfigureAwait(false);

                    if (response.StatusCode == HttpStatusCode.NoContent)
                    {
                        Status.SetFinishedSuccessfully();
                        return;
                    }

                    if (response.StatusCode == HttpStatusCode.Created)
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
                // Only the no-response branch reaches this line, because every path of the other
                // branch returns or throws first.
                Status.SetFinishedSuccessfully();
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
