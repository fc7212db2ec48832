/*
 * Uploads a byte array, the project, to a URI the caller supplies through the client's binary
 * POST, and records the outcome in Status. A null project is rejected before any request is sent,
 * and the ArgumentException is recorded and rethrown like any other failure. Only 204 No Content
 * counts as success. A problem-JSON reply is stored as a ProblemDto, and anything else throws.
 */
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Exceptions;
using Siemens.Automation.PMC.UdcClient.MediaHeaderValues;
using Siemens.Automation.PMC.UdcClient.Models.Responses.Errors;
using Siemens.Automation.PMC.UdcClient.Status;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.UdcClient.Commands
{
    internal class PostAsBinCommand : ICommand
    {
        private readonly IContext _context;
        private readonly Uri _baseUri;

        internal PostAsBinCommand(IContext context, byte[] project, Uri uri)
        {
            _context = context;
            _baseUri = uri;

            Project = project;
            Status = new ExecutableStatus();
        }
        internal byte[] Project { get; }
        public ExecutableStatus Status { get; }
        public async Task ExecuteAsync()
        {
            Status.SetStarted();
            try
            {
                // The throw sits inside the try, so the ArgumentException passes through the catch
                // and Status records it through SetException instead of staying at started.
                if (Project == null)
                {
                    throw new ArgumentException();
                }

                HttpResponseMessage response = await _context.Client.PostAsBinAsync(_baseUri, Project).ConfigureAwait(false);

                // A 200 or 201 reply is not accepted here. It falls through to the problem-JSON
                // check and throws unless its body is problem JSON.
                if (response.StatusCode == HttpStatusCode.NoContent)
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
                Status.SetException(exception);
                throw;
            }
        }
    }
}
