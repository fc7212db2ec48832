using System.Text;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    /// <summary>
    /// Builds the detail text for a breaker configuration that is not supported, replacing the
    /// default text once filled: the trip unit, communication module and gateway the validation
    /// read.
    /// </summary>
    internal class MCCBDeviceActionFeedbackComposer : DeviceActionFeedbackComposer, IMCCBDeviceActionFeedbackComposer
    {
        private string m_WrongConfigText;

        public MCCBDeviceActionFeedbackComposer(DeviceAction deviceAction) : base(deviceAction)
        {
        }

        public void FillWrongModuleConfig(MCCBDeviceAction.ValidationParams validationParam)
        {
            var sb = new StringBuilder();
            sb.AppendLine(Resource.ErrorMsgDetailsOnlineConfigMismatch_CAT_MESSAGEDETAILS).AppendLine();
            AppendLine(sb, "ETU", validationParam.ImDataETU.OrderID, validationParam.VersionETU);
            AppendLine(sb, "COM", validationParam.ImDataCom.OrderID, validationParam.VersionCom);
            AppendLine(sb, "BDS", null, validationParam.VersionBds);
            AppendLine(sb, "TD", null, string.IsNullOrEmpty(validationParam.VersionTd) ? validationParam.VersionTd400 : validationParam.VersionTd);
            m_WrongConfigText = sb.ToString();
        }

        /// <summary>
        /// A part the breaker is not connected through (no version read) is left out.
        /// </summary>
        private static void AppendLine(StringBuilder sb, string part, string orderNumber, string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                return;
            }
            sb.AppendFormat(string.IsNullOrEmpty(orderNumber) ? "{0}: V{2}" : "{0}: {1} V{2}", part, orderNumber, version);
            sb.AppendLine();
        }

        public override string GetWrongOnlineConfig(string defaultText)
        {
            // Until a text has been composed, the base default applies.
            if (string.IsNullOrEmpty(m_WrongConfigText))
            {
                return base.GetWrongOnlineConfig(defaultText);
            }
            return m_WrongConfigText;
        }
    }
}
