using System.Text;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Check before an upload: the order number and serial number the project keeps for the device
    /// (its communication parameters, filled from the parameter set or the device search) are
    /// compared with the ones read from the connected device. When a value is set on both sides and
    /// they differ, the user is asked whether to upload anyway. Do() returns true when the upload
    /// must not go ahead.
    /// </summary>
    public class UploadDevicePicker
    {
        private readonly DeviceAction m_DeviceAction;
        private readonly string m_OrderNumber;
        private readonly string m_SerialNumber;

        private UploadDevicePicker(DeviceAction deviceAction, string orderNumber, string serialNumber)
        {
            m_DeviceAction = deviceAction;
            m_OrderNumber = orderNumber;
            m_SerialNumber = serialNumber;
        }

        public static UploadDevicePicker VerifyUpload(DeviceAction deviceAction, string orderNumber, string serialNumber)
        {
            return new UploadDevicePicker(deviceAction, orderNumber, serialNumber);
        }

        public bool Do()
        {
            CommunicationParameters communication = m_DeviceAction.Device.Handle.Communication;
            StringBuilder details = new StringBuilder();
            AppendDifference(details, m_OrderNumber, communication.OrderNumber);
            AppendDifference(details, m_SerialNumber, communication.SerialNumber);
            // Without a difference, or when the configuration is not to be checked (as in
            // AskForConfigUpdate), the upload goes ahead without asking.
            if (details.Length == 0 || !m_DeviceAction.CheckConfiguration)
            {
                return false;
            }
            DialogResult result = DialogResult.No;
            m_DeviceAction.DoInMainThread(() => result = FeedbackHandler.Show(string.Format(Resource.UploadDevicePicker_OtherDeviceQuestion_CAT_MESSAGE, m_DeviceAction.Device.Text, m_DeviceAction.Text),
                                                                                details.ToString(), PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.No));
            return result != DialogResult.Yes;
        }

        /// <summary>
        /// A value missing on either side (never read, or not reported by the device) is no
        /// difference.
        /// </summary>
        private static void AppendDifference(StringBuilder details, string onlineValue, string projectValue)
        {
            if (string.IsNullOrEmpty(onlineValue) || string.IsNullOrEmpty(projectValue) || onlineValue.Trim() == projectValue.Trim())
            {
                return;
            }
            details.AppendFormat(Resource.DifferenceOnline, onlineValue.Trim());
            details.AppendLine();
            details.AppendFormat(Resource.DifferenceOffline, projectValue.Trim());
            details.AppendLine();
        }
    }
}
