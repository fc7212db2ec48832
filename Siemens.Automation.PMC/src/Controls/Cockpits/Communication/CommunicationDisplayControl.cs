/*
 * Builds the communication view for a project item, showing its PC interface, three levels of
 * gateway settings and its device interface in property grids. ShowItem keeps the item's handle,
 * initialises the three gateway parameter controls with the item's project, and subscribes to
 * communication value notifications and to runtime mode changes. It then refreshes each section in
 * a fixed order and runs the offline checks last. Close undoes both subscriptions before handing
 * over to the base class. For each grid row, the custom cell-edit handler chooses a DevExpress
 * editor from the property's EditorFormat and fills drop-down lists from the current device
 * interface settings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public partial class CommunicationDisplayControl: DisplayControl
    {
        /// <summary>
        /// Set by ShowItem from the shown item; the project reached through its Index is the one
        /// used to initialise the gateway controls and to subscribe to notifications.
        /// </summary>
        private IProjectItemHandle m_SelectedHandle;
        /// <summary>
        /// The cell-edit handler calls into this object without a null check for every drop-down,
        /// protocol and address format, so it must be set before the grid asks for those editors.
        /// </summary>
        private DeviceInterfaceSettings m_DeviceInterfaceSettings;
        private PcInterface m_PcInterface;
        private bool m_IsEditMode;
        private Dictionary<string, object> m_ResetValues = new Dictionary<string, object>();
        /// <summary>
        /// Holds the notification subscription made in ShowItem; Close disposes it and clears the
        /// field, so a later Close skips it.
        /// </summary>
        private SubscriptionDisposers m_SubscriptionDisposers;

        /// <summary>
        /// Builds only the designer components; no display or configuration mode reaches the base
        /// class.
        /// </summary>
        public CommunicationDisplayControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base class receives the display and the configuration mode before the designer
        /// components are built.
        /// </summary>
        public CommunicationDisplayControl(Business.Properties.Display display, bool configurationMode)
            : base(display, configurationMode)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the communication settings of the device: its PC interface, the gateways in
        /// between and the device interface; the model's changes come back into the editors.
        /// </summary>
        public override void ShowItem(ProjectItem item)
        {
            m_SelectedHandle = item.Handle;
            Project project = m_SelectedHandle.Index.Project;
            // The three gateway controls get the project before any of the update calls below fill
            // them.
            gatewayParameter.Init(project);
            gatewayParameter2.Init(project);
            gatewayParameter3.Init(project);
            // HandleParameterChange receives every AfterItemCommunicationValueChanged notification
            // from this project until Close disposes the subscription.
            m_SubscriptionDisposers = new SubscriptionDisposers(project.GetNotificationHandler())
                .Subscribe(ObjectNotification.AfterItemCommunicationValueChanged, HandleParameterChange);
            // The runtime object is a process-wide instance, so its event holds a reference to
            // this control until Close removes the handler.
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;
            // The five sections are refreshed in this order: PC interface, gateway levels one to
            // three, then the device interface. The offline checks run only after all of them.
            UpdatePcInterface();
            UpdateFirstLevelGatewaySettings();
            UpdateSecondLevelGatewaySettings();
            UpdateThirdLevelGatewaySettings();
            UpdateDeviceInterface();
            RunOfflineChecks();
        }

        public override void Close()
        {
            // The runtime handler is removed before the base class closes, so no mode change
            // reaches this control afterwards.
            Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
            // The null check covers a Close without a preceding ShowItem and a second Close.
            if (m_SubscriptionDisposers != null)
            {
                m_SubscriptionDisposers.Dispose();
                m_SubscriptionDisposers = null;
            }
            base.Close();
        }

        /// <summary>
        /// Passes the new Running flag to UpdateReadOnlyState, so editability follows the runtime
        /// mode without the item being reloaded.
        /// </summary>
        private void OnAfterRuntimeModeChanged(object sender, Runtime.RuntimeEventArgs e)
        {
            UpdateReadOnlyState(e.Running);
        }

        #region private methods
        /// <summary>
        /// Raised by a property grid for each row that needs an editor. The handler finds the row's
        /// property and chooses a repository item by its EditorFormat. Each call builds a new
        /// repository item; formats that match no case keep the grid's default editor.
        /// </summary>
        private void propertyGridControlDeviceParameter_CustomRecordCellEdit(object sender, GetCustomRowCellEditEventArgs e)
        {
            var prop = GetProperty(sender as PropertyGridControl, e.Row);

            // Rows without a property or without an EditorFormat keep the default editor, and no
            // change handler is attached to them.
            if (prop == null || prop.EditorFormat == null)
                return;

            // The grid can raise this event again for the same row, so the handler is removed
            // before it is added; this keeps the property at one DevicePropertyModified
            // subscription.
            prop.ValueChanged -= DevicePropertyModified;
            prop.ValueChanged += DevicePropertyModified;

            switch (prop.EditorFormat)
            {
                case ("IPAddress"):
                case ("SubnetMask"):
                case ("Gateway"):
                case ("Slot1_PROFINET_IPAddress"):
                case ("Slot1_PROFINET_Subnet"):
                case ("Slot1_PROFINET_Gateway"):
                case ("Slot1_PROFINET_SNTPServer"):
                case ("Slot2_PROFINET_IPAddress"):
                case ("Slot2_PROFINET_Subnet"):
                case ("Slot2_PROFINET_Gateway"):
                case ("Slot2_PROFINET_SNTPServer"):
                case ("SlotModbus_IPAddress"):
                case ("SlotModbus_SubnetMask"):
                case ("SlotModbus_Gateway"):
                case ("COM1_IPAddress"):
                case ("COM1_SubnetMask"):
                case ("COM2_IPAddress"):
                case ("COM2_SubnetMask"):
                case ("COM3_IPAddress"):
                case ("COM3_SubnetMask"):
                case ("ExternalDns"):
                case ("ExternalIpAddress"):
                case ("ExternalNetmask"):
                case ("ExternalGateway"):
                case ("InternalDns"):
                case ("InternalIpAddress"):
                case ("InternalNetmask"):
                case ("InternalGateway"):
                case ("ComProfinet_0_CONF_COM_IPv4_SUITE_Host_Address"):
                case ("ComProfinet_0_CONF_COM_IPv4_SUITE_Subnet_Mask"):
                case ("ComProfinet_0_CONF_COM_IPv4_SUITE_Gateway_Address"):
                case ("ComProfinet_1_CONF_COM_IPv4_SUITE_Host_Address"):
                case ("ComProfinet_1_CONF_COM_IPv4_SUITE_Subnet_Mask"):
                case ("ComProfinet_1_CONF_COM_IPv4_SUITE_Gateway_Address"):
                    // IP address, subnet mask, gateway and DNS fields share one editor. The regex
                    // mask from CreateIpAddress limits what can be typed, and placeholders are
                    // hidden.
                    RepositoryItemTextEdit r = new RepositoryItemTextEdit();
                    r.Mask.MaskType = MaskType.RegEx;
                    r.Mask.EditMask = EditMaskPatterns.CreateIpAddress();
                    r.Mask.ShowPlaceHolders = false;
                    e.RepositoryItem = r;
                    // The mask checks text as it is typed, and IPAddressValidator.ValidIp checks
                    // the complete text; a rejected value cancels validation, so the editor keeps
                    // focus until the text is accepted.
                    r.Validating += (sTmp, eTmp) => { var s = (TextEdit)sTmp; eTmp.Cancel = !IPAddressValidator.ValidIp(s.Text); };
                    break;
                // Each entry shows Item1 and stores Item2 cast to int and turned into a string;
                // for example, an entry whose Item2 has the integer value 3 is stored as "3".
                case ("Protocol"):
                    var rp = new RepositoryItemImageComboBox();
                    rp.Mask.MaskType = MaskType.None;
                    rp.Items.AddRange(m_DeviceInterfaceSettings.GetTcpProtocols(true)
                        .Select(x => new ImageComboBoxItem(x.Item1, ((int)x.Item2).ToString())).ToArray());
                    e.RepositoryItem = rp;
                    break;
                case ("Slot1_PROFINET_Protocol"):
                case ("Slot2_PROFINET_Protocol"):
                    var rp2 = new RepositoryItemImageComboBox();
                    rp2.Mask.MaskType = MaskType.None;

                    // The direct cast throws InvalidCastException if the current settings are not
                    // ProfinetModuleCapableDeviceInterfaceSettings.
                    rp2.Items.AddRange(((ProfinetModuleCapableDeviceInterfaceSettings)m_DeviceInterfaceSettings).GetModuleTcpProtocols()
                        .Select(x => new ImageComboBoxItem(x.Item1, ((int)x.Item2).ToString())).ToArray());

                    e.RepositoryItem = rp2;
                    break;
                case ("DHCP"):
                    var ri4 = new RepositoryItemImageComboBox();
                    ri4.Mask.MaskType = MaskType.None;
                    // The DHCP values are stored as the ToString of Item2, so the cell holds a
                    // string and not the original value.
                    ri4.Items.AddRange(m_DeviceInterfaceSettings.GetDhcpOnOff().Select(x => new ImageComboBoxItem(x.Item1, x.Item2.ToString())).ToArray());
                    e.RepositoryItem = ri4;
                    break;
                case ("SubnetFirewall"):
                    var ri9 = new RepositoryItemImageComboBox();
                    ri9.Mask.MaskType = MaskType.None;
                    ri9.Items.AddRange(m_DeviceInterfaceSettings.GetSubnetFirewallOnOff().Select(x => new ImageComboBoxItem(x.Item1, x.Item2.ToString())).ToArray());
                    e.RepositoryItem = ri9;
                    break;
                case ("ETU_COM_MODBUS_TCP_FLAGS/ETU_COM_MODBUS_TCP_FLAGS_BITFIELD_ETU_COM_MODBUS_TCP_FLAGS_USE_STATIC_IP"):
                    var ri21 = new RepositoryItemImageComboBox();
                    ri21.Mask.MaskType = MaskType.None;
                    // The list key and the integer arguments go to GetDropDownEntries; as in the
                    // other lists, the chosen value is stored as a string.
                    ri21.Items.AddRange(m_DeviceInterfaceSettings.GetDropDownEntries<int>("DHCP_STATUS_ENUM", 0, 1).Select(x => new ImageComboBoxItem(x.Item1, x.Item2.ToString())).ToArray());
                    e.RepositoryItem = ri21;
                    break;
                case ("COM1_Protocol"):
                case ("COM2_Protocol"):
                case ("COM3_Protocol"):
                    // The COM protocol fields use the same helper as the PAC1600 slot protocols
                    // further down.
                    SetAtc6x00Pac1600ProtocolRepository(e);
                    break;
                case ("COM1_DataFormat"):
                case ("COM2_DataFormat"):
                case ("COM3_DataFormat"):
                    var ri5 = new RepositoryItemImageComboBox();
                    ri5.Mask.MaskType = MaskType.None;
                    // DataFormat is the only list here that passes five values, 0 to 4; StopBits,
                    // ChannelFuncion and ClientServer below pass only 0 and 1.
                    ri5.Items.AddRange(m_DeviceInterfaceSettings.GetDropDownEntries<int>("DataFormat", 0, 1, 2, 3, 4).Select(x => new ImageComboBoxItem(x.Item1, x.Item2.ToString())).ToArray());
                    e.RepositoryItem = ri5;
                    break;
                case ("COM1_StopBits"):
                case ("COM2_StopBits"):
                case ("COM3_StopBits"):
                    var ri6 = new RepositoryItemImageComboBox();
                    ri6.Mask.MaskType = MaskType.None;
                    ri6.Items.AddRange(m_DeviceInterfaceSettings.GetDropDownEntries<int>("StopBits", 0, 1).Select(x => new ImageComboBoxItem(x.Item1, x.Item2.ToString())).ToArray());
                    e.RepositoryItem = ri6;
                    break;
                case ("COM1_ChannelFuncion"):
                case ("COM2_ChannelFuncion"):
                case ("COM3_ChannelFuncion"):
                    var ri7 = new RepositoryItemImageComboBox();
                    ri7.Mask.MaskType = MaskType.None;
                    ri7.Items.AddRange(m_DeviceInterfaceSettings.GetDropDownEntries<int>("ChannelFuncion", 0, 1).Select(x => new ImageComboBoxItem(x.Item1, x.Item2.ToString())).ToArray());
                    e.RepositoryItem = ri7;
                    break;
                case ("COM1_ClientServer"):
                case ("COM2_ClientServer"):
                case ("COM3_ClientServer"):
                    var ri8 = new RepositoryItemImageComboBox();
                    ri8.Mask.MaskType = MaskType.None;
                    ri8.Items.AddRange(m_DeviceInterfaceSettings.GetDropDownEntries<int>("ClientServer", 0, 1).Select(x => new ImageComboBoxItem(x.Item1, x.Item2.ToString())).ToArray());
                    e.RepositoryItem = ri8;
                    break;
                case ("MACAddress"):
                case ("Slot1_PROFINET_MACAddress_1"):
                case ("Slot1_PROFINET_MACAddress_2"):
                case ("Slot1_PROFINET_MACAddress_3"):
                case ("Slot2_PROFINET_MACAddress_1"):
                case ("Slot2_PROFINET_MACAddress_2"):
                case ("Slot2_PROFINET_MACAddress_3"):
                case ("SubnetFirewallOn/Off"):
                case ("SlotModbusActual_IPAddress"):
                case ("SlotModbusActual_SubnetMask"):
                case ("SlotModbusActual_Gateway"):
                case ("SlotModbus_SerialNumber"):
                case ("SlotModbus_SWVersion"):
                case ("SlotModbus_BootSWVersion"):
                case ("SlotModbus_HWVersion"):
                case ("SlotModbus_MACAddress"):
                case ("SlotRS485_SerialNumber"):
                case ("SlotRS485_SWVersion"):
                case ("SlotRS485_BootSWVersion"):
                case ("SlotRS485_HWVersion"):
                case ("MACAddressP1"):
                case ("MACAddressP2"):
                case ("COM35_StationName"):
                    // Every format in this group uses the station-name pattern, including the MAC
                    // addresses, serial numbers, version strings and actual Modbus addresses.
                    var r2 = new RepositoryItemTextEdit();
                    // The value is cast to string before matching. An unset (null) EditValue is
                    // left as it is, and a non-string value makes the cast throw.
                    r2.Validating += (sTmp, eTmp) => { var s = (TextEdit)sTmp; eTmp.Cancel = s.EditValue != null && !Regex.IsMatch((string)s.EditValue, EditMaskPatterns.CreateStationName()); };
                    e.RepositoryItem = r2;
                    break;
                case ("Slot1_RS485_Address"):
                case ("Slot2_RS485_Address"):
                case ("Slot1_RS232_Address"):
                case ("ModbusAddress"):
                case ("SlotRS485_SlaveAddress"):
                case ("RS485_Address"):
                case ("RS232_Address"):
                case ("COM1_Address"):
                case ("COM2_Address"):
                case ("COM3_Address"):
                    // Minimum and maximum come from the property and limit the spin buttons, while
                    // every address format listed here takes its regex mask from
                    // ModbusAddressEditMask, whatever the bus.
                    var r3 = new RepositoryItemSpinEdit();
                    r3.MinValue = (int)prop.MinValue;
                    r3.MaxValue = (int)prop.MaxValue;
                    r3.Mask.MaskType = MaskType.RegEx;
                    r3.Mask.ShowPlaceHolders = false;
                    r3.Mask.EditMask = m_DeviceInterfaceSettings.ModbusAddressEditMask;
                    e.RepositoryItem = r3;
                    break;
                case ("RS485_BaudRate"):
                case ("CommunicationBaudRate"):
                case ("Slot1_RS485_BaudRate"):
                case ("RS232_BaudRate"):
                case ("Slot2_RS485_BaudRate"):
                case ("Slot1_RS232_BaudRate"):
                case ("SlotRS485_BaudRate"):
                case ("COM1_BaudRate"):
                case ("COM2_BaudRate"):
                case ("COM3_BaudRate"):
                    var ri = new RepositoryItemImageComboBox();
                    ri.Mask.MaskType = MaskType.None;
                    // Baud rates and the bit settings below store Item2 as it is, with no ToString
                    // conversion, unlike the enum-based lists above.
                    ri.Items.AddRange(m_DeviceInterfaceSettings.GetBaudRates().Select(x => new ImageComboBoxItem(x.Item1, x.Item2)).ToArray());
                    e.RepositoryItem = ri;
                    break;
                case ("RS485_BitSettings"):
                case ("CommunicationBitSettings"):
                case ("Slot1_RS485_BitSettings"):
                case ("Slot2_RS485_BitSettings"):
                case ("RS232_BitSettings"):
                case ("Slot1_RS232_BitSettings"):
                case ("SlotRS485_BitSetting"):
                    var ri2 = new RepositoryItemImageComboBox();
                    ri2.Mask.MaskType = MaskType.None;
                    ri2.Items.AddRange(m_DeviceInterfaceSettings.GetFormats().Select(x => new ImageComboBoxItem(x.Item1, x.Item2)).ToArray());
                    e.RepositoryItem = ri2;
                    break;
                case ("Slot1_RS485_Protocol"):
                case ("Slot2_RS485_Protocol"):
                case ("Slot1_RS232_Protocol"):
                    // For PAC1600 settings the slot protocols use the shared protocol helper; all
                    // other settings get the list from GetProtocols(true).
                    if (m_DeviceInterfaceSettings is DeviceInterfaceSettingsPAC1600)
                    {
                        SetAtc6x00Pac1600ProtocolRepository(e);
                    }
                    else
                    {
                        var ri3 = new RepositoryItemImageComboBox();
                        ri3.Mask.MaskType = MaskType.None;
                        ri3.Items.AddRange(
                            m_DeviceInterfaceSettings.GetProtocols(true)
                                .Select(x => new ImageComboBoxItem(x.Item1, x.Item2)).ToArray());
                        e.RepositoryItem = ri3;
                    }
                    break;
                case ("Slot1_RS485_ResponseTime"):
                case ("Slot2_RS485_ResponseTime"):
                case ("Slot1_PROFIBUSAddress"):
                case ("Slot2_PROFIBUSAddress"):
                case ("SlotProfiBus_Address"):
                case ("ProfibusAddress"):
                case ("KeepAliveTime"):
                case ("CommunicationSupervisionTime"):
                case ("UserPortNumber"):
                case ("Port"):
                    // Times, PROFIBUS addresses and port numbers use a spin editor whose regex
                    // mask comes from CreateFrom with the property's own minimum and maximum, so
                    // typed text and the spin buttons share the same bounds.
                    var r4 = new RepositoryItemSpinEdit();
                    // Only CommunicationSupervisionTime gets the repResponse_Spin handler; for
                    // example, a Port row gets the same bounded spin editor with no Spin handler.
                    if(prop.EditorFormat == "CommunicationSupervisionTime")
                       r4.Spin += repResponse_Spin;
                    r4.MinValue = (int)prop.MinValue;
                    r4.MaxValue = (int)prop.MaxValue;
                    r4.Mask.MaskType = MaskType.RegEx;
                    r4.Mask.ShowPlaceHolders = false;
                    r4.Mask.EditMask = EditMaskPatterns.CreateFrom((int)prop.MinValue, (int)prop.MaxValue);
                    e.RepositoryItem = r4;
                    break;
                case ("Slot1_PROFINET_StationName"):
                case ("Slot2_PROFINET_StationName"):
                case ("ComProfinet_0_CONF_COM_PROFINET_DEVICE_NAME"):
                case ("ComProfinet_1_CONF_COM_PROFINET_DEVICE_NAME"):
                    var r5 = new RepositoryItemTextEdit();
                    // Station and device names use the same name pattern and the same string cast
                    // as the read-only group above; an unset (null) value is left as it is.
                    r5.Validating += (sTmp, eTmp) => { var s = (TextEdit)sTmp; eTmp.Cancel = s.EditValue != null && !Regex.IsMatch((string)s.EditValue, EditMaskPatterns.CreateStationName()); };
                    e.RepositoryItem = r5;
                    break;
                case ("AccessRightsForPort502"):
                case ("AccessRightsForUserPort"):
                    var ri10 = new RepositoryItemImageComboBox();
                    ri10.Mask.MaskType = MaskType.None;
                    // No value arguments are passed here, unlike the other GetDropDownEntries
                    // calls; the list comes from the PortAccessRights key alone.
                    ri10.Items.AddRange(m_DeviceInterfaceSettings.GetDropDownEntries<int>("PortAccessRights")
                            .Select(x => new ImageComboBoxItem(x.Item1, x.Item2.ToString())).ToArray());
                    e.RepositoryItem = ri10;
                    break;
                case ("UseAnUserPortNumber"):
                    var ri11 = new RepositoryItemImageComboBox();
                    ri11.Mask.MaskType = MaskType.None;
                    // The YesNo list stores each value as a string, like the other integer lists.
                    ri11.Items.AddRange(m_DeviceInterfaceSettings.GetDropDownEntries<int>("YesNo")
                        .Select(x => new ImageComboBoxItem(x.Item1, x.Item2.ToString())).ToArray());

                    e.RepositoryItem = ri11;
                    break;
                // Formats that match no case keep the grid's default editor, but they already have
                // the DevicePropertyModified handler from above.
                default:
                    break;
            }
        }
        #endregion
    }
}
