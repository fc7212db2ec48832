using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Siemens.Automation.PMC.UdcClient.Clients;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Exceptions;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse;
using Siemens.Automation.PMC.UdcClient.Queries;
using Siemens.Automation.PMC.UdcClient.Queries.UriData;
using Siemens.Automation.PMC.UdcClient.Status;
using Siemens.Automation.PMC.UdcClient.UriProviding;
using UdcDeviceStandIn;
using Xunit;

namespace PowerConfig.Tests
{
    public class UdcClientTests : IDisposable
    {
        private const string UdcId = "5b1e0c3a-7d2f-4a8e-9c61-0f3b2d4e6a71";
        private readonly UdcDevice m_Device;
        private readonly IContext m_Context;

        public UdcClientTests()
        {
            var data = JObject.Parse(@"{ 'items': [ { 'id': '" + UdcId + @"', 'type_name': 'powercenter3000', 'name': 'UDC' } ],
                'parameters': { '" + UdcId + @"': [ { 'id': '8', 'internal_name': 'OrderNumber', 'value': '7KN1030-0MC00-0AA8' },
                                                   { 'id': '17', 'internal_name': 'Firmware', 'value': '2.1.0' } ] },
                'job_states': [ 'running', 'finished' ] }");
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            m_Device = new UdcDevice(data, ((IPEndPoint)port.LocalEndpoint).Port);
            port.Stop();
            m_Device.Start();

            // Joined as 009's UDCDeviceAction.CreateContext joins it.
            var client = new Client { HostAddress = m_Device.BaseAddress.ToString().TrimEnd('/') };
            client.Init();
            var jsonToDtoConverter = new JsonToDtoConverter(new IJsonToSpecificDto[]
            {
                new JsonToItemConverter(), new JsonToItemsConverter(), new JsonToProblemConverter(), new JsonToInvalidParameterConverter(),
                new JsonToValuesConverter(), new JsonToDtoMessagesConverter(), new JsonToJobsConverter()
            });
            m_Context = new Context(client, new UriProvider(), jsonToDtoConverter);
        }

        public void Dispose()
        {
            m_Context.Client.Dispose();
            m_Device.Dispose();
        }

        private ValueDto ReadParameter(string id)
        {
            var query = new ParametersQuery(m_Context, new ParametersQueryUriData { ItemId = m_Context.UdcId, Id = new[] { id }, Select = new[] { "internal_name", "id", "value" } }, "parameters");
            return query.ExecuteAsync().Result.Values.Single();
        }

        [Fact]
        public void ItemsAreListedAndParametersOfTheDeviceRead()
        {
            Assert.Equal(new Guid(UdcId), m_Context.UdcId);
            Assert.Equal("7KN1030-0MC00-0AA8", ReadParameter("8").Value);
        }

        [Fact]
        public void PatchedParametersAreReadBack()
        {
            var command = new PatchActionCommand(m_Context, new SetParametersPayload { ItemId = m_Context.UdcId, Parameters = new[] { new ValueDto { Id = "17", Value = "3.0.0" } } });
            command.ExecuteAsync().Wait();

            Assert.Equal(State.FinishedSuccessfully, command.Status.State);
            Assert.Equal("3.0.0", ReadParameter("17").Value);
        }

        [Fact]
        public void PostedJobIsPolledToItsEnd()
        {
            var post = new PostActionCommand<JobPayload>(m_Context, new JobPayload(), new Uri($"{m_Context.UriProvider.ItemsUri}/{m_Context.UdcId}/jobs", UriKind.Relative));
            post.ExecuteAsync().Wait();
            Assert.Equal(State.FinishedSuccessfully, post.Status.State);

            JobItem job = null;
            for (int poll = 0; poll < 5 && job?.StatusProperty.State != "finished"; poll++)
            {
                job = new JobsQuery(m_Context, new JobsQueryData()).ExecuteAsync().Result.Item.Single();
            }
            Assert.Equal("finished", job.StatusProperty.State);

            var delete = new JobsProcessQuery(m_Context, new JobsQueryData(), job.Id, true);
            delete.ExecuteAsync().Wait();
            Assert.Equal(HttpStatusCode.NoContent, delete.ResponseData.StatusCode);
            Assert.Empty(new JobsQuery(m_Context, new JobsQueryData()).ExecuteAsync().Result.Item);
        }

        [Fact]
        public async Task ProblemAnswerBecomesItsDtoAndOtherMediaTypeThrows()
        {
            var command = new PatchActionCommand(m_Context, new SetParametersPayload { ItemId = m_Context.UdcId, Parameters = new[] { new ValueDto { Id = "999", Value = "1" } } });
            await command.ExecuteAsync();
            Assert.Equal(State.Problem, command.Status.State);
            Assert.Equal("999", command.Status.Problem.ExtInvalidParameters.Single().Name);

            var query = new ParametersQuery(m_Context, new ParametersQueryUriData { ItemId = m_Context.UdcId }, "no_such_resource");
            await Assert.ThrowsAsync<NotExpectedMediaTypeException>(() => query.ExecuteAsync());
            Assert.Equal(State.Exception, query.Status.State);
        }

        [Fact]
        public async Task UnreachableDeviceLeavesTheNetworkErrorInTheMessagesStatus()
        {
            var client = new Client { HostAddress = "http://127.0.0.1:1" };
            client.Init();
            var context = new Context(client, new UriProvider(), m_Context.JsonConverter) { UdcId = Guid.Parse(UdcId) };
            var query = new MessagesQuery(context, new MessagesQueryUriData { ItemId = context.UdcId });
            await Assert.ThrowsAsync<System.Net.Http.HttpRequestException>(() => query.ExecuteAsync());
            Assert.Equal(State.Exception, query.Status.State);
        }

        /// <summary>A gateway in front of the device answers the read of its messages with an error page of its own (502, text/html): the read fails on that media type and its status holds the exception.</summary>
        [Fact]
        public async Task MessagesAnsweredByAnErrorPageEndWithTheException()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            int number = ((IPEndPoint)port.LocalEndpoint).Port;
            port.Stop();
            using (var gateway = new HttpListener())
            {
                gateway.Prefixes.Add($"http://127.0.0.1:{number}/");
                gateway.Start();
                var answer = Task.Run(() =>
                {
                    var call = gateway.GetContext();
                    byte[] page = System.Text.Encoding.UTF8.GetBytes("<html><body>502 Bad Gateway</body></html>");
                    call.Response.StatusCode = 502;
                    call.Response.ContentType = "text/html";
                    call.Response.OutputStream.Write(page, 0, page.Length);
                    call.Response.Close();
                });
                var client = new Client { HostAddress = $"http://127.0.0.1:{number}" };
                client.Init();
                var context = new Context(client, new UriProvider(), m_Context.JsonConverter) { UdcId = Guid.Parse(UdcId) };
                var query = new MessagesQuery(context, new MessagesQueryUriData { ItemId = context.UdcId });

                await Assert.ThrowsAsync<NotExpectedMediaTypeException>(() => query.ExecuteAsync());
                Assert.Equal(State.Exception, query.Status.State);
                await answer;
                client.Dispose();
            }
        }

        [Fact]
        public void ErrorPageThatIsNotJsonCannotBeConverted()
        {
            const string page = "<html><body>502 Bad Gateway</body></html>";
            Assert.Throws<CannotConvertJsonException>(() => m_Context.JsonConverter.GetDtoFromResponse<Siemens.Automation.PMC.UdcClient.Models.Responses.Errors.ProblemDto>(page));
            Assert.Throws<CannotConvertJsonException>(() => m_Context.JsonConverter.GetDtoFromResponse<ItemsDto>(page));
        }

        [Fact]
        public async Task ReadingAnUnknownJobEndsWithItsProblem()
        {
            var query = new JobsProcessQuery(m_Context, new JobsQueryData(), "no_such_job");
            Assert.Null(await query.ExecuteAsync());
            Assert.Equal(State.Problem, query.Status.State);
        }
    }
}
