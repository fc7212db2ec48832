/*
 * Flags breakers under a TD500 or TD400 gateway whose firmware pair matches the SAR0639TD pattern,
 * with one message per breaker attached to the gateway. The message text joins the category text
 * with the two formatted firmware values in parentheses.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    [UsedImplicitly]
    class CheckSAR0639TD : CheckMessage
    {
        private readonly string m_Fw1, m_Fw2;

        /// <summary>
        /// See <see cref="CheckMessage.Message"/>
        /// </summary>
        public override string Message
        {
            get
            {
                // Built as the category text, then " (", the gateway firmware in the FirmwareTD500
                // format, ", ", the breaker firmware in the FirmwareETU format, and finally ")".
                return Siemens.Automation.PMC.Properties.Resource.ErrorMsgIncompatibilitySAR0639TD_CAT_MESSAGE + " (" + string.Format(Siemens.Automation.PMC.Properties.Resource.FirmwareTD500, m_Fw1) + ", " + string.Format(Siemens.Automation.PMC.Properties.Resource.FirmwareETU, m_Fw2) + ")";
            }
        }

        CheckSAR0639TD(IProjectItemHandle handle)
        {
            SetHandles(handle.GetGatewayParent());
            m_Fw1 = handle.GetGatewayParent().Communication.Firmware;
            m_Fw2 = handle.Communication.Firmware;
        }

        [UsedImplicitly]
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            return handles
            .Select(handle => new {handle, gatewayHandle = handle.GetGatewayParent().ToNotNull()})
            .Where(a => IsTdWithRelevantBreaker(a.gatewayHandle, a.handle) && ConsistencyProblem.SAR0639TD.Match(a.gatewayHandle.Communication.Firmware, a.handle.Communication.Firmware))
            .Select(a => new CheckSAR0639TD(a.handle));
        }

        private static bool IsTdWithRelevantBreaker(IProjectItemHandle gatewayHandle, IProjectItemHandle handle)
        {
            // && binds tighter than ||, so TD500 accepts only 3VA breakers while TD400 accepts 3VA
            // or 3WL.
            return gatewayHandle.TypeId == TypeId.TD500 && handle.TypeId == TypeId.Sentron3VA || 
                   gatewayHandle.TypeId == TypeId.TD400 && (handle.TypeId == TypeId.Sentron3VA || handle.TypeId == TypeId.Sentron3WL);
        }
    }
}
