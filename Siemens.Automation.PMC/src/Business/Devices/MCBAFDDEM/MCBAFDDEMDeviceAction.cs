/*
 * Base action for this device family. Before acting, it checks that the connected device's IM0
 * order ID appears in the parameter set's variant list. It builds its TCP master from the device's
 * own Modbus address. It also offers a yes/no confirmation whose text subclasses supply.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM
{
    public class MCBAFDDEMDeviceAction : PacDeviceAction
    {
        public MCBAFDDEMDeviceAction(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// Subclasses override this; an empty string makes ConfirmationDialog return false without
        /// prompting.
        /// </summary>
        protected virtual string ConfirmationText
        {
            get;
        }

        // In this method we override DeviceValidation function and check whether variant selected in
        // parameter is same variant device returns.

        public override bool DeviceValidation()
        {
            IMData deviceOrderData = this.GetDeviceIM0Data();
            DropDownCollection variantList = Device.ParameterSet.GetDropDownCollection("VariantList");
            // Both must hold: the IM0 read finished, and the reported order ID matches a
            // VariantList value. Otherwise the device counts as changed.
            if ((deviceOrderData.CallState == CallStateEnum.Finished) && (variantList.FindItemByValueMember(deviceOrderData.OrderID) != null))
            {
                return true;
            }
            Status.SetError<DeviceActionError.DeviceChangedError>();
            return false;
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            // The address is taken from the device's communication handle.
            return new Devices.CDC.Modbus.CDCModbusTcpMaster((byte)Device.Handle.Communication.ModbusAddress, transport, Device);
        }
        protected bool ConfirmationDialog()
        {
            string message = ConfirmationText;
            if (message == string.Empty)
            {
                return false;
            }
            DialogResult result = Siemens.Automation.PMC.Utils.FeedbackHandler.Show(message, Text, PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK);
            // Any answer other than Yes sets Status as cancelled as well as returning false.
            if (result != DialogResult.Yes)
            {
                Status.IsCancelled = true;
            }
            return result == DialogResult.Yes;
        }

    }
}
