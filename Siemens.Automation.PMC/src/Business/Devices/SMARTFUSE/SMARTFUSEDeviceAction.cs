using System;
using System.Windows.Forms;

using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.SMARTFUSE
{
    /// <summary>
    /// Defines an action for the CDC devices.
    /// </summary>
    public class SMARTFUSEDeviceAction : PacDeviceAction
    {
        /// <summary>
        /// Creates a new instance of <see cref="SMARTFUSEDeviceAction" />.
        /// </summary>
        /// <param name="device">Device to which the action refers.</param>
        /// <param name="text">Action text.</param>
        public SMARTFUSEDeviceAction(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// Subclasses supply the question text; an empty string means the action runs without
        /// asking.
        /// </summary>
        protected virtual string ConfirmationText
        {
            get;
        }

        /// <summary>
        /// Checks if the device is still accessible and unchanged.
        /// </summary>
        /// <returns>True if device is returning valid data, otherwise false.</returns>
        public override bool DeviceValidation()
        {
            IMData im0Data = this.GetDeviceIM0Data();
            var variantList = this.Device.ParameterSet.GetDropDownCollection("VariantList");

            // The device counts as unchanged only when the identity read finished and its order ID
            // matches an entry in the variant list.
            if (im0Data.CallState == CallStateEnum.Finished &&
                variantList.FindItemByValueMember(im0Data.OrderID) != null)
            {
                return true;
            }

            this.Status.SetError<Devices.DeviceActionError.DeviceChangedError>();
            return false;
        }

        /// <summary>
        /// Creates the modbus tcp master for the device.
        /// </summary>
        /// <param name="modbusAddress">Address to be configured in master.</param>
        /// <param name="transport">Modbus Transport object.</param>
        /// <returns>The communication master.</returns>
        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // The modbusAddress argument is ignored; the address always comes from the device's
            // own communication settings.
            return new Business.Devices.CDC.Modbus.CDCModbusTcpMaster((byte)this.Device.Handle.Communication.ModbusAddress, transport, this.Device);
        }

        /// <summary>
        /// Shows a confirmation dialog.
        /// </summary>
        /// <returns>Indicates if the confirmation dialog was skipped or not.</returns>
        protected bool ConfirmationDialog()
        {
            string message = ConfirmationText;

            // Returns false with IsCancelled untouched, so callers can tell a skipped dialog from
            // a refused one.
            if (message == string.Empty)
            {
                return false;
            }

            var result = FeedbackHandler.Show(message, this.Text, PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question);
            if (result != DialogResult.Yes)
            {
                // Any answer other than Yes, including closing the box, marks the action as
                // cancelled.
                this.Status.IsCancelled = true;
            }

            // True only when the user explicitly confirmed.
            return result == DialogResult.Yes;
        }
    }
}
