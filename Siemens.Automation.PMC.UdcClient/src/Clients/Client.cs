/*
 * Wraps one HttpClient that sends GET, DELETE, POST and PATCH requests to a host and hands the raw
 * responses back to callers. HostAddress must be set and Init called before any request, because
 * every request method uses the shared _client that Init creates. Dispose releases that client.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.UdcClient.Clients
{
    internal class Client : IClient, IDisposable
    {
        #region 成员变量

        /// <summary>
        /// Stays null until Init runs, so calling a request method earlier throws
        /// NullReferenceException.
        /// </summary>
        private HttpClient _client;

        #endregion 成员变量

        #region 属性

        /// <summary>
        /// 主机地址
        /// </summary>
        public string HostAddress { get; set; }

        #endregion 属性
        #region 公共方法

        /// <summary>
        /// 初始化客户端
        /// </summary>
        public void Init()
        {
            // Relative request URIs resolve against this base address. A null or malformed
            // HostAddress makes the Uri constructor throw.
            _client = new HttpClient { BaseAddress = new Uri(HostAddress) };

            _client.DefaultRequestHeaders.Accept.Clear();
            // Every request asks for JSON by default. PatchAsJsonAsync also sets its own Accept
            // value on its request.
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// Get请求异步版本
        /// </summary>
        public async Task<HttpResponseMessage> GetAsync(Uri requestUri)
        {
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            return await _client.GetAsync(requestUri).ConfigureAwait(false);
        }

        /// <summary>
        /// Delete请求异步版本
        /// </summary>
        public async Task<HttpResponseMessage> DeleteAsync(Uri requestUri)
        {
            return await _client.DeleteAsync(requestUri).ConfigureAwait(false);
        }
        /// <summary>
        /// Post请求（使用Json数据）异步版本
        /// </summary>
        public async Task<HttpResponseMessage> PostAsJsonAsync<T>(Uri requestUri, T value)
        {
            return await _client.PostAsJsonAsync<T>(requestUri, value).ConfigureAwait(false);
        }

        /// <summary>
        /// Post请求（使用Bin数据）异步版本
        /// </summary>
        public async Task<HttpResponseMessage> PostAsBinAsync(Uri requestUri, byte[] value)
        {
            // The byte array becomes the stream body. The using blocks dispose the content and the
            // request only after the awaited send has completed.
            using (var content = new StreamContent(new System.IO.MemoryStream(value)))
            {
                // Removing the header before adding it leaves exactly one Content-Type value,
                // which marks the body as raw binary.
                content.Headers.Remove("Content-Type");
                content.Headers.Add("Content-Type", "application/octet-stream");
                using (var req = new HttpRequestMessage(HttpMethod.Post, requestUri))
                {
                    req.Content = content;
                    return await _client.SendAsync(req).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Patch请求（使用Json数据）异步版本
        /// </summary>
        public async Task<HttpResponseMessage> PatchAsJsonAsync<T>(Uri requestUri, T value)
        {
            // The value is serialized with Newtonsoft.Json and sent as UTF-8 under the JSON Patch
            // media type.
            StringContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(value), UTF8Encoding.UTF8, "application/json-patch+json");

            HttpRequestMessage req = new HttpRequestMessage(new HttpMethod("PATCH"), requestUri) { Content = content, Headers = { Accept = { new MediaTypeWithQualityHeaderValue("application/hal+json") } } };
            return await _client.SendAsync(req).ConfigureAwait(false);
        }

        public void Dispose()
        {
            // The null-conditional call makes Dispose do nothing if Init never ran.
            _client?.Dispose();
        }

        #endregion 公共方法
    }
}
