/*
 * Writes project property values to the device in one patch request. Each property is sent as its
 * source id with its save-string value, and the method throws with the device's problem detail
 * when the command does not finish successfully.
 */
using System.Collections.Generic;
using System.Linq;

using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;
using Siemens.Automation.PMC.UdcClient.Models.Responses;

namespace Siemens.Automation.PMC.Business.Devices.UDC
{
    public class UdcParameterWriter
    {
        private IContext m_Context;

        public UdcParameterWriter(IContext context)
        {
            m_Context = context;
        }

        public void WriteParameters(IEnumerable<IProperty> parametersToWrite)
        {
            // Values are sent in their save-string form, not their display text.
            ValueDto[] paramArray = parametersToWrite.Select(p => new ValueDto { Id = p.SourceId.ToString(), Value = p.Value.ToSaveString() }).ToArray();
            var payload = new SetParametersPayload { ItemId = m_Context.UdcId, Parameters = paramArray };

            var command = new PatchActionCommand(m_Context, payload);
            // Blocks until the patch ends; a failure inside the task surfaces as an
            // AggregateException from Wait.
            command.ExecuteAsync().Wait();

            if(command.Status.State != UdcClient.Status.State.FinishedSuccessfully)
            {
                throw new System.Exception(command.Status.Problem.Detail);
            }
        }
    }
}
