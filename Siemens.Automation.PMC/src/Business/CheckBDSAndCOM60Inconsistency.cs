/*
 * Flags each Sentron 3VA breaker under a COM100 or COM800 gateway when the gateway's "Firmware"
 * parameter and the breaker's "FirmwareCom" parameter do not read the same. Check filters the
 * handles lazily and builds one message per mismatch. The constructor reads both values again from
 * the raw bodies so that Message can show them.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    class CheckBDSAndCOM60Inconsistency : CheckMessage
    {
        /// <summary>
        /// Display strings captured at construction: the gateway's "Firmware" and the breaker's
        /// "FirmwareCom", in the order Message formats them.
        /// </summary>
        private readonly string m_BdsFW, m_Com60FW;

        public override string Message
        {
            get
            {
                return Siemens.Automation.PMC.Properties.Resource.ErrMsgInconsistantCOM60AndBdsFW_CAT_MESSAGE.FormatString(m_BdsFW, m_Com60FW);
            }
        }

        CheckBDSAndCOM60Inconsistency(IProjectItemHandle handle)
        {
            // The message points at both the breaker and its gateway, with the breaker first.
            SetHandles(handle, handle.GetGatewayParent());
            m_BdsFW = GetPropertyValueDisplayString(handle.GetGatewayParent().GetRawBody(), "Firmware");
            m_Com60FW = GetPropertyValueDisplayString(handle.GetRawBody(), "FirmwareCom");
        }

        [UsedImplicitly]
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            return handles
            .Select(handle => new {handle, gatewayHandle = handle.GetGatewayParent().ToNotNull()})
            .Where(a =>
            {
                // Other breaker types and breakers under other gateways are dropped here without
                // any firmware being read.
                if (a.handle.TypeId == TypeId.Sentron3VA)
                {
                    if (a.gatewayHandle.TypeId == TypeId.COM100 || a.gatewayHandle.TypeId == TypeId.COM800)
                    {
                        return !AreCom60AndBdsFirmwaresOnSameVersion(a.handle, a.gatewayHandle);
                    }
                }
                return false;
            })
            .Select(a => new CheckBDSAndCOM60Inconsistency(a.handle));
        }

        private static bool AreCom60AndBdsFirmwaresOnSameVersion(IProjectItemHandle breakerHandle, IProjectItemHandle gatewayHandle)
        {
            // Compares the display strings exactly, so "3.1" and "3.1.0" count as different and
            // raise a message.
            return GetPropertyValueDisplayString(gatewayHandle.GetRawBody(), "Firmware") == GetPropertyValueDisplayString(breakerHandle.GetRawBody(), "FirmwareCom");
        }

        private static string GetPropertyValueDisplayString(ProjectItem projectItem, string propertyName)
        {
            return projectItem.ParameterSetProperties.Get<IProperty>(propertyName).Value.ToDisplayString();
        }
    }
}
