/*
 * Posts an ExportPayload as JSON and, on a 200 OK reply, reads the whole response body into
 * ResponseData as bytes. A problem-JSON reply is parsed into a ProblemDto and stored in Status,
 * and ResponseData is left unset. Any other reply, including 204, ends in
 * NotExpectedMediaTypeException. Every failure is recorded in Status and then rethrown.
 */
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Exceptions;
using Siemens.Automation.PMC.UdcClient.MediaHeaderValues;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;
using Siemens.Automation.PMC.UdcClient.Models.Responses.Errors;
using Siemens.Automation.PMC.UdcClient.Queries;
using Siemens.Automation.PMC.UdcClient.Status;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.UdcClient.Commands
{
    internal class PostActionWithResponseCommand : ICommandWithResponseData<byte[]>
    {
        private readonly IContext _context;
        private readonly Uri _baseUri;

        internal PostActionWithResponseCommand(IContext context, ExportPayload payload, Uri uri)
        {
            _context = context;
            _baseUri = uri;

            Payload = payload;
            Status = new ExecutableStatus();
        }
        public ExecutableStatus Status { get; }
        /// <summary>
        /// Stays null until a 200 OK body has been read in full, so Status tells whether it holds
        /// data.
        /// </summary>
        public byte[] ResponseData { get; private set; }
        internal ExportPayload Payload { get; }
        public async Task ExecuteAsync()
        {
            Status.SetStarted();

            try
            {
                HttpResponseMessage response = await _context.Client.PostAsJsonAsync(_baseUri, Payload).ConfigureAwait(false);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // ResponseData is assigned before the status turns successful, so a caller
                    // that sees success finds the bytes already in place.
                    byte[] responseData = await GetProjectFromResponse(response).ConfigureAwait(false);
                    ResponseData = responseData;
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
                Status.SetException(exception);
                throw;
            }
        }
        /// <summary>
        /// Buffers the whole body in memory and returns it as an array through ToArray. Both
        /// streams are disposed when it returns, and a read failure propagates to the catch in
        /// ExecuteAsync.
        /// </summary>
        private async Task<byte[]> GetProjectFromResponse(HttpResponseMessage response)
        {
            using (var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
            using (var memStream = new MemoryStream())
            {
                await stream.CopyToAsync(memStream).ConfigureAwait(false);
                return memStream.ToArray();
            }
        }
    }
}
