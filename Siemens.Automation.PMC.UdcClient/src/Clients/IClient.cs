/*
 * Abstracts the HTTP transport: commands send GET, DELETE, JSON POST, JSON PATCH and raw-byte POST
 * requests to relative URIs through it, and they inspect the returned HttpResponseMessage
 * themselves.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.UdcClient.Clients
{
    public interface IClient : IDisposable
    {
        string HostAddress { get; set; }

        void Init();

        Task<HttpResponseMessage> GetAsync(Uri requestUri);

        Task<HttpResponseMessage> DeleteAsync(Uri requestUri);

        Task<HttpResponseMessage> PostAsJsonAsync<T>(Uri requestUri, T value);

        Task<HttpResponseMessage> PostAsBinAsync(Uri requestUri, byte[] value);

        Task<HttpResponseMessage> PatchAsJsonAsync<T>(Uri requestUri, T value);
    }
}
