/*
 * Flags Sentron 3VA breakers under a COM100 or COM800 gateway when gateway firmware, breaker COM
 * firmware and breaker firmware together match the SAR0639BDS pattern. One message is built per
 * breaker, and it points at the gateway.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    [UsedImplicitly]
    class CheckSAR0639BDS : CheckMessage
    {
        /// <summary>
        /// In order: gateway firmware, breaker COM firmware and breaker firmware, which is the same
        /// order passed to Match and to the message format.
        /// </summary>
        private readonly string m_Fw1, m_Fw2, m_Fw3;

        /// <summary>
        /// See <see cref="CheckMessage.Message"/>
        /// </summary>
        public override string Message
        {
            get
            {
                return Siemens.Automation.PMC.Properties.Resource.ErrorMsgIncompatibilitySAR0639BDS_CAT_MESSAGE.FormatString(m_Fw1, m_Fw2, m_Fw3);
            }
        }

        CheckSAR0639BDS(IProjectItemHandle handle)
        {
            // The message is attached to the gateway alone.
            SetHandles(handle.GetGatewayParent());
            m_Fw1 = handle.GetGatewayParent().Communication.Firmware;
            m_Fw2 = handle.Communication.FirmwareCom;
            m_Fw3 = handle.Communication.Firmware;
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
                   // The gateway is fetched again here with GetGatewayParent rather than taken
                   // from gatewayHandle.
                   return ConsistencyProblem.SAR0639BDS.Match(a.handle.GetGatewayParent().Communication.Firmware, a.handle.Communication.FirmwareCom, a.handle.Communication.Firmware);
               }
           }
           return false;
       })
       .Select(a => new CheckSAR0639BDS(a.handle));
        }
    }
}
