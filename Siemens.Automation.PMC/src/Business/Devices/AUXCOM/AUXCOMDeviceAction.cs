using Siemens.Automation.PMC.Business.Devices.CDC.Modbus;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.AUXCOM
{
    /// <summary>
    /// This class provides all General Device Actions specific behavior
    /// </summary>
    public class AUXCOMDeviceAction : PacDeviceAction
    {
        /// <summary>
        /// Text to be used in the Confirmation Dialog
        /// </summary>
        virtual protected string ConfirmationText { get; }

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="device">Device the Action belongs to</param>
        /// <param name="text">Text to display in context menu</param>
        public AUXCOMDeviceAction(Device device, string text) : base(device, text)
        { }

        /// <summary>
        /// Check before execution if the connected device reports a known variant
        /// </summary>        
        /// <returns></returns>
        public override bool DeviceValidation()
        {
            // IM0 identification data is read first so the reported order ID can be matched
            // against the variants this device type knows.
            IMData im0 = GetDeviceIM0Data();
            Properties.DropDownCollection variantListList = Device.ParameterSet.GetDropDownCollection("VariantList");

            // Both conditions must hold: a read that did not finish leaves the order ID unusable,
            // and an unknown order ID means a different device is connected.
            if (im0.CallState == CallStateEnum.Finished && 
                variantListList.FindItemByValueMember(im0.OrderID) != null)
            {
                return true;
            }

            // A failed read and an unknown variant report the same error, so callers cannot tell
            // them apart from the status alone.
            Status.SetError<DeviceChangedError>();
            return false;
        }

        /// <summary>
        /// Create a CDC-specific Modbus TCP master
        /// </summary>
        /// <param name="modbusAddress"></param>
        /// <param name="transport"></param>
        /// <returns></returns>
        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // The modbusAddress argument is ignored; the address always comes from the device's
            // communication settings and is narrowed to a byte.
            return new CDCModbusTcpMaster((byte)Device.Handle.Communication.ModbusAddress, transport, Device);
        }

        /// <summary>
        /// Create a confirmation dialog only if ConfirmationText != string.Empty
        /// </summary>
        /// <returns>Returns true if user confirmed dialog, false if user aborted</returns>
        protected bool ConfirmationDialog()
        {
            var confirmationText = ConfirmationText;
            // An empty text counts as not confirmed, so an action without confirmation text never
            // proceeds past this check.
            if (confirmationText == string.Empty)
            {
                return false;
            }

            var dr = FeedbackHandler.Show(confirmationText,
                this.Text,
                PmcFeedbackBoxButton.YesNo,
                PmcFeedbackBoxIcon.Question,
                PmcFeedbackBoxAcceptButton.OK);          

            // Any answer other than Yes, including closing the dialog, marks the action as
            // cancelled rather than failed.
            if (dr != DialogResult.Yes) Status.IsCancelled = true;

            return (dr == DialogResult.Yes);
        }
    }
}
