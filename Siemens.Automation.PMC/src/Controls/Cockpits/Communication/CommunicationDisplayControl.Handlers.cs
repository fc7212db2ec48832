using System;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    /// <summary>
    /// The event handlers InitializeComponent wires: the device editors write straight into the
    /// selected device's communication parameters, the gateway editors' events refresh this page.
    /// </summary>
    public partial class CommunicationDisplayControl
    {
        private void barButtonItemDeviceParameterPing_ItemClick(object sender, ItemClickEventArgs e)
        {
            var enabled = barButtonItemDeviceParameterPing.Enabled;
            barButtonItemDeviceParameterPing.Enabled = false;
            try
            {
                ShowPingResult(Ping(m_SelectedHandle));
            }
            finally
            {
                barButtonItemDeviceParameterPing.Enabled = enabled;
            }
        }

        private void barButtonItemWebAdmin_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenWebAdministration("http://" + textEditDeviceParameterHostAddress.Text);
        }

        private void spinEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            var spinEdit = (SpinEdit)sender;
            e.NewValue = SpinEditExtensions.HandleEditValueChanging(e.OldValue, e.NewValue, Convert.ToInt32(spinEdit.Properties.MinValue), Convert.ToInt32(spinEdit.Properties.MaxValue));
        }

        private void imageComboBoxEditDeviceParameterTcpProtocol_EditValueChanged(object sender, EventArgs e)
        {
            var editor = (ImageComboBoxEdit)sender;
            DisplayHelper.SetItemValue(sender, m_SelectedHandle.GetNotificationHandler(),
                () => m_SelectedHandle.Communication.Tcp.Protocol = (EthernetProtocol)editor.EditValue, AccLayoutControl);
        }

        private void imageComboBoxEditDeviceParameterBaudRate_EditValueChanged(object sender, EventArgs e)
        {
            var editor = (ImageComboBoxEdit)sender;
            DisplayHelper.SetItemValue(sender, m_SelectedHandle.GetNotificationHandler(),
                () => m_SelectedHandle.Communication.Rs485.BaudRate = (BaudRate)editor.EditValue, AccLayoutControl);
        }

        private void imageComboBoxEditDeviceParameterFormat_EditValueChanged(object sender, EventArgs e)
        {
            var editor = (ImageComboBoxEdit)sender;
            DisplayHelper.SetItemValue(sender, m_SelectedHandle.GetNotificationHandler(), () =>
            {
                m_SelectedHandle.Communication.Rs485.Format = (Format)editor.EditValue;
                SetSerialProtocolDropdown(m_SelectedHandle, (Format)editor.EditValue);
            }, AccLayoutControl);
        }

        private void imageComboBoxEditDeviceParameterProtocol_EditValueChanged(object sender, EventArgs e)
        {
            var editor = (ImageComboBoxEdit)sender;
            DisplayHelper.SetItemValue(sender, m_SelectedHandle.GetNotificationHandler(),
                () => m_SelectedHandle.Communication.Rs485.Protocol = (SerialProtocolType)editor.EditValue, AccLayoutControl);
        }

        /// <summary>
        /// A new PC interface is stored in the device (and its gateway chain) as an undoable edit;
        /// the gateway levels and the device interface page are built again for it, as when the
        /// device is shown.
        /// </summary>
        private void imageComboBoxEditPcInterface_SelectedValueChanged(object sender, EventArgs e)
        {
            var pcInterface = imageComboBoxEditPcInterface.EditValue as PcInterface;
            if (pcInterface == null || pcInterface == m_PcInterface)
            {
                return;
            }
            m_PcInterface = pcInterface;
            DisplayHelper.SetItemValue(sender, m_SelectedHandle.GetNotificationHandler(),
                () => SetPcInterface(m_SelectedHandle.GetGatewayParent() ?? m_SelectedHandle));
            propertyGridControlPcInterface.SetSource(m_PcInterface.GetProperties());
            UpdateFirstLevelGatewaySettings();
            UpdateSecondLevelGatewaySettings();
            UpdateThirdLevelGatewaySettings();
            UpdateDeviceInterface();
            RunOfflineChecks();
        }

        private void CommunicationDisplayControl_Resize(object sender, EventArgs e)
        {
            RefreshImage();
        }

        private void gatewayParameter_BeforePing(object sender, EventArgs e)
        {
            ShowPingResult(PingResult.Hide);
        }

        private void gatewayParameter2_BeforePing(object sender, EventArgs e)
        {
            ShowPingResult(PingResult.Hide);
        }

        private void gatewayParameter3_BeforePing(object sender, EventArgs e)
        {
            ShowPingResult(PingResult.Hide);
        }

        private void gatewayParameter_BeforeSetGateway(object sender, EventArgs e)
        {
            UpdateEditorValues();
        }

        private void gatewayParameter2_BeforeSetGateway(object sender, EventArgs e)
        {
            UpdateEditorValues();
        }

        private void gatewayParameter3_BeforeSetGateway(object sender, EventArgs e)
        {
            UpdateEditorValues();
        }

        private void gatewayParameter_AfterSetGateway(object sender, EventArgs e)
        {
            UpdateFirstLevelGatewaySettings();
            UpdateDeviceInterface();
            RunOfflineChecks();
        }

        private void gatewayParameter2_AfterSetGateway(object sender, EventArgs e)
        {
            UpdateSecondLevelGatewaySettings();
            UpdateDeviceInterface();
            RunOfflineChecks();
        }

        private void gatewayParameter3_AfterSetGateway(object sender, EventArgs e)
        {
            UpdateThirdLevelGatewaySettings();
            UpdateDeviceInterface();
            RunOfflineChecks();
        }

        private void gatewayParameter_RefreshGateway(object sender, EventArgs e)
        {
            RefreshImage();
        }

        private void gatewayParameter2_RefreshGateway(object sender, EventArgs e)
        {
            RefreshImage();
        }

        private void gatewayParameter3_RefreshGateway(object sender, EventArgs e)
        {
            RefreshImage();
        }

        /// <summary>
        /// Which device fields are shown depends on the gateway's serial protocol.
        /// </summary>
        private void gatewayParameter_ProtocolChanged(object sender, EventArgs e)
        {
            UpdateDeviceInterface();
        }

        private void gatewayParameter2_ProtocolChanged(object sender, EventArgs e)
        {
            UpdateDeviceInterface();
        }

        private void gatewayParameter3_ProtocolChanged(object sender, EventArgs e)
        {
            UpdateDeviceInterface();
        }
    }
}
