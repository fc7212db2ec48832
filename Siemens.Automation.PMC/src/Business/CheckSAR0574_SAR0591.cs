/*
 * Flags Sentron 3VA breakers under a COM100 or COM800 gateway when the gateway firmware and the
 * breaker's COM firmware match either the SAR0574 or the SAR0591 consistency pattern. One message
 * is built per breaker even if both patterns match, and the gateway is its only handle.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    [UsedImplicitly]
    class CheckSAR0574_SAR0591 : CheckMessage
    {
        /// <summary>
        /// Gateway firmware and breaker COM firmware, read from the Communication settings for the
        /// message text.
        /// </summary>
        private readonly string m_Fw1, m_Fw2;

        /// <summary>
        /// See <see cref="CheckMessage.Message"/>
        /// </summary>
        public override string Message
        {
            get
            {
                return Siemens.Automation.PMC.Properties.Resource.ErrorMsgIncompatibilitySAR0574SAR0591_CAT_MESSAGE.FormatString(m_Fw1, m_Fw2);
            }
        }

        CheckSAR0574_SAR0591(IProjectItemHandle handle)
        {
            // Only the gateway is attached to the message, not the breaker.
            SetHandles(handle.GetGatewayParent());
            m_Fw1 = handle.GetGatewayParent().Communication.Firmware;
            m_Fw2 = handle.Communication.FirmwareCom;
        }

        [UsedImplicitly]
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            return handles
            .Select(handle => new {handle, gatewayHandle = handle.GetGatewayParent().ToNotNull()})
            .Where(a =>
            {
                if (a.handle.TypeId == TypeId.Sentron3VA)
                {
                    if (a.gatewayHandle.TypeId == TypeId.COM100 || a.gatewayHandle.TypeId == TypeId.COM800)
                    {
                        // The second Match runs only when the first does not match.
                        return ConsistencyProblem.SAR0574.Match(a.gatewayHandle.Communication.Firmware, a.handle.Communication.FirmwareCom) || ConsistencyProblem.SAR0591.Match(a.gatewayHandle.Communication.Firmware, a.handle.Communication.FirmwareCom);
                    }
                }
                return false;
            })
            .Select(a => new CheckSAR0574_SAR0591(a.handle));
        }
    }
}
