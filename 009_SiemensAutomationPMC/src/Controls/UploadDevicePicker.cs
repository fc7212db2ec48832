using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Check before an upload: the order number read from the device must be one of the variants
    /// the project device offers. Do() returns true when the upload must not go ahead; the reason
    /// is set on the action's status.
    /// </summary>
    public class UploadDevicePicker
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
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
            Item item;
            if (string.IsNullOrEmpty(m_OrderNumber) || !m_DeviceAction.Device.ParameterSet.DictionaryDropDown.TryGetValue("VariantList", out item))
            {
                return false;
            }
            var variant = ((DropDownCollection)item).FindItemByValueMember(m_OrderNumber.Trim());
            if (variant == null)
            {
                s_Logger.ErrorFormat("Upload: unknown MLFB number {0} (serial number {1})", m_OrderNumber, m_SerialNumber);
                m_DeviceAction.Status.SetError<Business.Devices.DeviceActionError.UnknownMlfbError>();
                return true;
            }
            if (variant.Hidden)
            {
                m_DeviceAction.Status.SetError<Business.Devices.DeviceActionError.DeviceChangedError>();
                return true;
            }
            return false;
        }
    }
}
