using Siemens.Automation.PMC.Business.Devices.CDC.Modbus;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.CDC
{
    /// <summary>
    /// Base class for CDC device actions tcp/serial
    /// </summary>
    public class CDCDeviceAction : PacDeviceAction
    {
        /// <summary>
        /// CD-Controller 7KN Powercenter 1000 base device
        /// </summary>
        private const string DeviceTypeNameInIm0 = "7KN Powercenter 1000";

        /// <summary>
        /// The ConfirmationText text will be shown for confirmation.
        /// </summary>
        protected virtual string ConfirmationText { get; }

        /// <summary>
        /// CDC device action constructor
        /// </summary>
        /// <param name="device"></param>
        /// <param name="text"></param>
        public CDCDeviceAction(Device device, string text)
            : base(device, text)
        { }

        /// <summary>
        /// Succeeds only when the connected device reports the expected base type name in its IM0
        /// data.
        /// </summary>
        public override bool DeviceValidation()
        {
            // Filled by CheckDeviceType but not used further here.
            IMData displayData;

            // Check base device type
            if (!CheckDeviceType(DeviceTypeNameInIm0, out displayData))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Create modbus master object using tcp transport
        /// </summary>
        /// <param name="modbusAddress"></param>
        /// <param name="transport"></param>
        /// <returns></returns>
        protected override Protocols.Modbus.ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // The address comes from the device's communication settings, not from the
            // modbusAddress parameter, and is narrowed to a byte.
            return new CDCModbusTcpMaster((byte)Device.Handle.Communication.ModbusAddress, transport, Device);
        }

        /// <summary>
        /// Confirmation dialog can be shown by setting ConfirmationText text in child class
        /// </summary>
        protected bool ConfirmationDialog()
        {
            var text = ConfirmationText;
            // An empty ConfirmationText skips the dialog and returns false, so the action counts
            // as not confirmed but is not marked cancelled.
            if(string.IsNullOrEmpty(text))
            {
                return false;
            }

            // Only an explicit Yes counts as confirmation; any other result, including a closed
            // dialog, is treated as declined.
            var decision = FeedbackHandler.Show(text, Text, PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            if (decision != DialogResult.Yes)
            {
                // A declined dialog marks the action cancelled, so callers can tell a user refusal
                // apart from a failed step.
                Status.IsCancelled = true;
            }
            return decision == DialogResult.Yes;
        }
    }
}
