/*
 * Fetches the device's current messages through the UDC HTTP context, in the current UI language,
 * and returns them keyed by object id. Read waits on the async messages query, asks only for the
 * listed fields, and keys each returned message by its Oid as a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Siemens.Automation.PMC.UdcClient;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.UdcClient.Queries;
using Siemens.Automation.PMC.UdcClient.Queries.UriData;

namespace Siemens.Automation.PMC.Business.Devices.UDC
{
    public class UdcMessageValueReader
    {
        private readonly IContext m_Context;
        private readonly DeviceAction m_DeviceAction;

        public UdcMessageValueReader(DeviceAction deviceAction, IContext context) 
        {
            m_DeviceAction = deviceAction;
            m_Context = context;
        }

        /// <summary>
        /// Returns null when no device ID is known or the device answers with a problem; a request
        /// that fails otherwise throws. The progress argument is not used here.
        /// </summary>
        public IDictionary<string, MessageDto> Read(int progressPercentageForAllTheSteps= 80)
        {
            if(m_Context.UdcId == Guid.Empty)
            {
                return null;
            }

            // The UI culture name of the application's current language is sent as the requested
            // message culture.
            var language = Languages.GetCurrentLanguage().CultureInfoUi.ToString();

            var uriData = new MessagesQueryUriData
            {
                ItemId = m_Context.UdcId,
                Culture = new[] { language },
                Select = new[] { "oid", "display_type", "severity", "display_time", "display_timestamp", "display_text", "type_id" }
            };

            var query = new MessagesQuery(m_Context, uriData);

            // Result blocks the calling thread; a failure inside the task surfaces wrapped in an
            // AggregateException.
            var messagesDto = query.ExecuteAsync().Result;

            if (query.Status.State != UdcClient.Status.State.FinishedSuccessfully)
            {
                return null;
            }

            // ToDictionary throws if two messages share an Oid.
            return messagesDto.Messages.ToDictionary(v => v.Oid.ToString(), v => v);
        }
    }
}
