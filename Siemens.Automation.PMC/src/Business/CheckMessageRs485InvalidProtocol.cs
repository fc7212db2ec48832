/*
 * For each gateway set to the gateway Modbus protocol, reports the attached RS485 devices whose
 * own protocol is not Modbus RTU. Check groups the child devices by their gateway, keeps the
 * offending gateway and slave pairs, then regroups them. Each gateway therefore yields at most one
 * message, and that message lists all of its offending slaves.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    [UsedImplicitly]
    class CheckMessageRs485InvalidProtocol : CheckMessage
    {
        /// <summary>
        /// Gateway handle
        /// </summary>
        private readonly IProjectItemHandle m_Gateway;

        /// <summary>
        /// Slave handles
        /// </summary>
        private readonly IProjectItemHandle[] m_Slaves;

        /// <summary>
        /// See <see cref="CheckMessage.Message"/>
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format(Siemens.Automation.PMC.Properties.Resource.CheckMessageRs485InvalidProtocol, m_Gateway.Name, m_Slaves.Select(x => x.Name).ToString(", "));
            }
        }

        CheckMessageRs485InvalidProtocol(IProjectItemHandle gateway, IEnumerable<IProjectItemHandle> slaves)
        {
            m_Gateway = gateway;
            // Slaves are sorted by name so the message lists them in a stable order, and the
            // gateway comes first in the handle array.
            m_Slaves = slaves.OrderBy(x => x.Name).ToArray();
            SetHandles(new []{m_Gateway}.Concat(m_Slaves).ToArray());
        }

        [UsedImplicitly]
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            // Only the children must pass IsRs485; the parent's protocol is read directly from its
            // Rs485 settings. For example, a gateway with slave A on ModbusRTU and slave B on
            // another protocol gives one message naming only B.
            return handles.Where(handle => handle.Communication.IsRs485).Where(handle => handle.GetGatewayParent() != null).GroupBy(handle => handle.GetGatewayParent())
                .SelectMany(groupParents => groupParents, (groupParents, groupParent) => new {groupParents, groupParent}).Where(a => a.groupParents.Key.Communication.Rs485.Protocol == SerialProtocolType.GatewayModbus && a.groupParent.Communication.Rs485.Protocol != SerialProtocolType.ModbusRTU).
                Select(a => new {Parent = a.groupParents.Key, Slave = a.groupParent}).GroupBy(x => x.Parent).Select(x => new CheckMessageRs485InvalidProtocol(x.Key, x.Select(y => y.Slave)));
        }
    }
}
