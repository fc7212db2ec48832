/*
 * Holds the HTTP client, URI provider and JSON converter that every query reads through IContext,
 * and resolves the device id those queries put into their paths. The id is looked up lazily. The
 * first read of UdcId runs an items query against this same context and keeps the id of the first
 * item whose TypeName is "powercenter3000".
 */
using Siemens.Automation.PMC.UdcClient.Clients;
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse;
using Siemens.Automation.PMC.UdcClient.Queries;
using Siemens.Automation.PMC.UdcClient.UriProviding;
using System;
using System.Linq;

namespace Siemens.Automation.PMC.UdcClient.Contexts
{
    internal class Context : IContext
    {
        private readonly IClient _client;
        private readonly IUriProvider _uriProvider;
        private readonly IJsonToDto _jsonConverter;
        /// <summary>
        /// Guid.Empty doubles as "not resolved yet", so a failed or empty lookup is tried again on
        /// the next read.
        /// </summary>
        private Guid _udcId;

        internal Context(IClient client, IUriProvider uriProvider, IJsonToDto jsonConverter)
        {
            _client = client;
            _uriProvider = uriProvider;
            _jsonConverter = jsonConverter;

        }
        public IClient Client => _client;
        public IUriProvider UriProvider => _uriProvider;

        public IJsonToDto JsonConverter => _jsonConverter;

        public Guid UdcId
        {
            get
            {
                if (_udcId == Guid.Empty)
                {
                    _udcId = GetUdcId();
                }
                return _udcId;
            }
            // Assigning an id skips the lookup, and assigning Guid.Empty makes the next get query
            // again.
            set
            {
                _udcId = value;
            }
        }

        private Guid GetUdcId()
        {
            ItemsDto itemsDto = null;
            try
            { 
            // .Result blocks the caller until the request finishes. Any exception is swallowed,
            // and a problem reply returns null, so both end as Guid.Empty.
            itemsDto = new ItemsQuery(this).ExecuteAsync().Result;
            }
            catch (Exception) { }
            if (itemsDto == null)
            { 
                return Guid.Empty;
            }
            return (itemsDto.Items.FirstOrDefault(i => i.TypeName == "powercenter3000"))?.Id ?? Guid.Empty;
        }
    }
}
