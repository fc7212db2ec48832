/*
 * Reads parameter values from the UDC device through a blocking query and returns them keyed by
 * id. Every overload reduces its input to id strings and calls the string overload. That overload
 * returns null when no device id is known, when the query does not finish successfully, or when
 * any exception occurs, which is logged. The query path defaults to "parameters" and can be set
 * per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using log4net;

using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.UdcClient.Queries;
using Siemens.Automation.PMC.UdcClient.Queries.UriData;



namespace Siemens.Automation.PMC.Business.Devices.UDC
{
    public class UdcValueReader
    {
        private IContext m_Context;

        private string m_queryPropertyReader;
        /// <summary>
        /// The logger is named after the declaring class.
        /// </summary>
        protected static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public UdcValueReader(IContext context, string queryPropertyReader = "parameters") 
        {
            m_Context = context;
            m_queryPropertyReader = queryPropertyReader;
        }

        public IDictionary<string, ValueDto> Read(IEnumerable<string> parametersToRead)
        {
            // Returns before building any request, so with no device id nothing is sent.
            if (m_Context.UdcId == Guid.Empty)
            {
                return null;
            }

            // Only these four fields are requested; the callers shown read Value.
            var uriData = new ParametersQueryUriData
            {
                ItemId = m_Context.UdcId,
                Id = parametersToRead.ToArray(),
                Select = new[] { "internal_name", "id", "value", "display_value" }
            };
            try
            {
                var query = new ParametersQuery(m_Context, uriData, m_queryPropertyReader);
                // Result blocks the calling thread; any exception it raises is caught and logged
                // below.
                var valuesDto = query.ExecuteAsync().Result;

                if (query.Status.State != UdcClient.Status.State.FinishedSuccessfully)
                {
                    return null;
                }

                // Keyed by the id the device returns; a duplicate id throws, is caught below and
                // yields null.
                return valuesDto.Values.ToDictionary(v => v.Id, v => v);
            }catch(Exception e) { logger.Error(e.Message); }

                return null;
        }

        public IDictionary<string, ValueDto> Read(IEnumerable<IParameterSetItem> parametersToRead) 
        {
            return Read(parametersToRead.Select(p => p.SourceId.ToString()));
        }

        public IDictionary<string, ValueDto> Read(IParameterSetItem parametersToRead) 
        {
            return Read(new List<string>() { parametersToRead.SourceId.ToString() });
        }

        /// <summary>
        /// Channels are read by their SourceID, like parameters.
        /// </summary>
        public IDictionary<string, ValueDto> Read(IEnumerable<Channel> channelsToRead)
        {
            return Read(channelsToRead.Select(p => p.SourceID.ToString()));
        }
    }
}
