/*
 * Refreshes the communication cockpit's layout from the selected project item handle and the PC
 * interface. UpdateDeviceInterface builds the interface settings, hides every parameter row, and
 * then shows and fills only the rows that the interface kind and device type call for. The gateway
 * methods show up to three nested gateway groups, each only while the levels above it are visible,
 * and rebuild the splitters between them. The Bluetooth LE methods scan for paired devices, fill a
 * combo box and pick the entry that matches the stored ID or the device address. The change
 * handler writes the chosen ID back to the handle and to its gateway parent.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DevExpress.XtraScheduler;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Resource = Siemens.Automation.PMC.Properties.Resource;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraVerticalGrid;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Bluetooth;
using Siemens.Automation.PMC.UdcClient;
using Siemens.Automation.PMC.Utils;
using System.Linq.Expressions;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public partial class CommunicationDisplayControl : DisplayControl
    {
        #region Interface update

        /// <summary>
        /// Rebuilds the device-parameter area for m_SelectedHandle. It hides every row first, then
        /// lets the switch on the interface kind turn rows back on, so a row stays hidden unless
        /// some branch shows it. The common grid, images and read-only state are refreshed at the
        /// end.
        /// </summary>
        private void UpdateDeviceInterface()
        {
            // Replaced on every call, so the settings always match the current handle and PC
            // interface. Every later read of addresses, ports, lists and properties goes through
            // this object.
            m_DeviceInterfaceSettings = CommunicationDisplayFactory.CreateDeviceInterface(m_SelectedHandle, m_PcInterface);
            
            // Button web admin should be enabled only for PAC3220 and PAC4200
            SetBarButtonItemWebAdminVisibility();
            // Port is readonly for PROFINET
            spinEditDeviceParameterPort.ReadOnly = m_SelectedHandle.Communication.IsProfinet;

            // For these two types the web admin button is enabled only when the stored device
            // interface is Ethernet, and disabled for any other interface.
            if (m_SelectedHandle.TypeId == TypeId.PAC3220 || m_SelectedHandle.TypeId == TypeId.PAC4200)
            {
                barButtonItemWebAdmin.Enabled = m_SelectedHandle.Communication.DeviceInterface == DeviceInterfaceProtocol.Ethernet;
            }

            // hide all first
            AccLayoutControlItemDeviceParameterHostAddress.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemDeviceParameterTcpProtocol.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemDeviceParameterPort.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemDeviceParameterHttpPort.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemDeviceParameterModbusAddress.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemDeviceParameterBaudRate.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemDeviceParameterFormat.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemDeviceParameterProtocol.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemDeviceParameterProfibusAddress.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemDeviceParameterDeviceInterface.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemDeviceParameterExternalIdentifier.Visibility = LayoutVisibility.Never;
            // The BLE search group is hidden here as well. Only the Bluetooth case shows it again.
            AccLayoutControlGroupFindBleDevices.Visibility = LayoutVisibility.Never;

            // The address label reads "breaker address" for a 3VA, and for a 3WL or 3WT behind a
            // TD400 gateway. Every other type gets the Modbus address label, and the check below
            // can still replace that.
            AccLayoutControlItemDeviceParameterModbusAddress.Text = (m_SelectedHandle.TypeId == TypeId.Sentron3VA || ((gatewayParameter.GatewayHandle.TypeId == TypeId.TD400 && m_SelectedHandle.TypeId == TypeId.Sentron3WL) || (gatewayParameter.GatewayHandle.TypeId == TypeId.TD400 && m_SelectedHandle.TypeId == TypeId.Sentron3WT))) ? Resource.BreakerAddress : Resource.CommunicationParameterModbusAddress;
            // The external identifier row depends only on the handle being a UDC gateway, so it
            // shows whatever the interface kind is.
            if (m_SelectedHandle.IsUDCGateway)
            {
                AccLayoutControlItemDeviceParameterExternalIdentifier.Visibility = LayoutVisibility.Always;
                spinEditDeviceParameterExternalIdentifier.EditValue = m_DeviceInterfaceSettings.Handle.Communication.ExternalIdentifier;
            }
            // Set after the label choice above, so for these four types the device address label
            // wins even if a breaker address label was picked.
            if (m_SelectedHandle.TypeId == TypeId.AUXCOM || m_SelectedHandle.TypeId == TypeId.SMARTFUSE || m_SelectedHandle.TypeId == TypeId.MCBAFDDEM || m_SelectedHandle.TypeId == TypeId.MCBEM)
            {
                 AccLayoutControlItemDeviceParameterModbusAddress.Text = Resource.CommunicationParameterDeviceAddress;
            }
           
            // The default case throws for any kind not listed. Step7, SerialTD500 and IrUsbCx01
            // are listed on purpose and show no kind-specific rows. The position of the default
            // label does not change which case matches.
            switch (m_DeviceInterfaceSettings.InterfaceKind)
            {
                case InterfaceKind.Ethernet:
                    AccLayoutControlItemDeviceParameterHostAddress.Visibility = LayoutVisibility.Always;
                    textEditDeviceParameterHostAddress.EditValue = m_DeviceInterfaceSettings.Handle.Communication.Tcp.HostAddress.ToStorageString();

                    // Only the TCP protocol combo is filled here. Its row's visibility is not set
                    // in this method.
                    DisplayHelper.UpdateImageComboBox(AccLayoutControlItemDeviceParameterTcpProtocol, m_DeviceInterfaceSettings.GetAvailableTcpProtocols(false), m_SelectedHandle.Communication.Tcp.Protocol);

                    AccLayoutControlItemDeviceParameterPort.Visibility = LayoutVisibility.Always;
                    spinEditDeviceParameterPort.EditValue = m_DeviceInterfaceSettings.Handle.Communication.Tcp.Port;
                    // For Ethernet, only ATC6x00/ATL types, PAC1600 and third-party devices also
                    // show a Modbus address next to host and port.
                    if (m_SelectedHandle.TypeId.IsATC6x00ATL() || m_SelectedHandle.TypeId == TypeId.PAC1600 || m_SelectedHandle.TypeId == TypeId.ThirdPartyDevice)
                    {
                        AccLayoutControlItemDeviceParameterModbusAddress.Visibility = LayoutVisibility.Always;
                        spinEditDeviceParameterModbusAddress.EditValue = m_DeviceInterfaceSettings.Handle.Communication.ModbusAddress;
                    }
                    // A UDC is reached over its HTTP port, so the TCP port row shown above is
                    // swapped for the HTTP port row.
                    if (m_SelectedHandle.TypeId == TypeId.UDC)
                    {
                        AccLayoutControlItemDeviceParameterPort.Visibility = LayoutVisibility.Never;
                        AccLayoutControlItemDeviceParameterHttpPort.Visibility = LayoutVisibility.Always;
                        spinEditDeviceParameterHttpPort.EditValue = m_DeviceInterfaceSettings.Handle.Communication.Tcp.HttpPort;
                    }
                    // For these four types the Ethernet view ends with only the device address row
                    // visible, and the host and port rows turned on above are hidden again.
                    if (m_SelectedHandle.TypeId == TypeId.AUXCOM || m_SelectedHandle.TypeId == TypeId.SMARTFUSE || m_SelectedHandle.TypeId == TypeId.MCBAFDDEM || m_SelectedHandle.TypeId == TypeId.MCBEM)
                    {
                        AccLayoutControlItemDeviceParameterPort.Visibility = LayoutVisibility.Never;
                        AccLayoutControlItemDeviceParameterHostAddress.Visibility = LayoutVisibility.Never;
                        AccLayoutControlItemDeviceParameterHttpPort.Visibility = LayoutVisibility.Never;
                        AccLayoutControlItemDeviceParameterProfibusAddress.Visibility = LayoutVisibility.Never;
                        AccLayoutControlItemDeviceParameterModbusAddress.Visibility = LayoutVisibility.Always;
                        spinEditDeviceParameterModbusAddress.EditValue = m_DeviceInterfaceSettings.Handle.Communication.ModbusAddress;
                    }
                    break;
                case InterfaceKind.Profibus:
                    AccLayoutControlItemDeviceParameterProfibusAddress.Visibility = LayoutVisibility.Always;
                    spinEditDeviceParameterProfibusAddress.EditValue = m_DeviceInterfaceSettings.Handle.Communication.Profibus.Address;
                    break;
                case InterfaceKind.SerialUndefined:
                // SerialUndefined shares the whole serial branch. The branch tests InterfaceKind
                // to tell the two apart where they differ.
                case InterfaceKind.Serial:
                    // On the front interface this block is skipped, so the address row keeps its
                    // hidden state, except for the 3WL10/3VA27 check below.
                    if (m_SelectedHandle.Communication.DeviceInterface != (int)DeviceIdentifier.FrontInterface)
                    {
                        // The address row is hidden for a 3WA in every serial case, and for a
                        // 3WL10 or 3VA27 only when the kind is SerialUndefined. For example, a
                        // 3VA27 on Serial shows the row and a 3VA27 on SerialUndefined does not.
                        AccLayoutControlItemDeviceParameterModbusAddress.Visibility = ((m_SelectedHandle.TypeId == TypeId.Sentron3WL10 || m_SelectedHandle.TypeId == TypeId.Sentron3VA27) && m_DeviceInterfaceSettings.InterfaceKind == InterfaceKind.SerialUndefined) ||
                                                                                      m_SelectedHandle.TypeId == TypeId.Sentron3WA
                            ? LayoutVisibility.Never
                            : LayoutVisibility.Always;

                        // Because && binds tighter than ||, this reads as (gateway serial protocol
                        // and ATC5300) or ATC6x00/ATL or PAC1600. The gateway protocol only
                        // matters for the ATC5300.
                        if (gatewayParameter.GatewayHandle.Communication.Rs485.Protocol == SerialProtocolType.GatewaySerial && m_SelectedHandle.TypeId == TypeId.ATC5300 ||
                            m_SelectedHandle.TypeId.IsATC6x00ATL() || m_SelectedHandle.TypeId == TypeId.PAC1600)
                        {
                            AccLayoutControlItemDeviceParameterProtocol.Visibility = LayoutVisibility.Always;
                            DisplayHelper.UpdateImageComboBox(AccLayoutControlItemDeviceParameterProtocol, m_DeviceInterfaceSettings.GetProtocols(false), m_SelectedHandle.Communication.Rs485.Protocol);
                        }

                        //update slot2 value with value of @InterfaceKind::SerialUndefined
                        if (m_SelectedHandle.TypeId == TypeId.Sentron3WL10 || m_SelectedHandle.TypeId == TypeId.Sentron3VA27)
                        {
                            // This writes to the handle's communication data itself, not only to
                            // the view, so just displaying a Serial 3WL10 or 3VA27 changes its
                            // stored Slot2.
                            if (m_DeviceInterfaceSettings.InterfaceKind != InterfaceKind.SerialUndefined)
                            {
                                m_SelectedHandle.Communication.Slot2 = 1; //2nd integer to store value of @InterfaceKind::SerialUndefined
                            }
                        }
                    }

                    // Value, maximum and edit mask are set in every serial case, front interface
                    // included, so the spin editor always follows the limits from the interface
                    // settings.
                    spinEditDeviceParameterModbusAddress.EditValue = m_DeviceInterfaceSettings.Handle.Communication.ModbusAddress;
                    spinEditDeviceParameterModbusAddress.Properties.MaxValue = m_DeviceInterfaceSettings.ModbusAddressMaxValue;
                    spinEditDeviceParameterModbusAddress.Properties.Mask.EditMask = m_DeviceInterfaceSettings.ModbusAddressEditMask;
                    if (m_SelectedHandle.TypeId == TypeId.Sentron3WL10 || m_SelectedHandle.TypeId == TypeId.Sentron3VA27)
                    {
                        if (m_DeviceInterfaceSettings.InterfaceKind == InterfaceKind.SerialUndefined)
                        {
                            AccLayoutControlItemDeviceParameterBaudRate.Visibility = LayoutVisibility.Never;
                        }
                    }
                    // When the interface is not the front one, this makes the address row visible
                    // for these two types even after the SerialUndefined rule above hid it.
                    if (m_SelectedHandle.TypeId == TypeId.Sentron3WL10 || m_SelectedHandle.TypeId == TypeId.Sentron3VA27)
                    {
                        if (m_SelectedHandle.Communication.DeviceInterface != (int)DeviceIdentifier.FrontInterface)
                        {
                            AccLayoutControlItemDeviceParameterModbusAddress.Visibility = LayoutVisibility.Always;
                        }
                        else
                        {
                            // For these types on the front interface this leaves the switch early, so
                            // the baud rate, format and protocol steps below never run.
                            break;
                        }
                    }

                    // Baud rate, format and protocol combos are filled only when there is no
                    // gateway (TypeId.Empty). Behind a gateway these rows keep the state the
                    // hide-all step gave them.
                    if (gatewayParameter.GatewayHandle.TypeId == TypeId.Empty)
                    {
                        DisplayHelper.UpdateImageComboBox(AccLayoutControlItemDeviceParameterBaudRate, m_DeviceInterfaceSettings.GetBaudRates(), m_SelectedHandle.Communication.Rs485.BaudRate);
                        DisplayHelper.UpdateImageComboBox(AccLayoutControlItemDeviceParameterFormat, m_DeviceInterfaceSettings.GetFormats(), m_SelectedHandle.Communication.Rs485.Format);
                        DisplayHelper.UpdateImageComboBox(AccLayoutControlItemDeviceParameterProtocol, m_DeviceInterfaceSettings.GetProtocols(false), m_SelectedHandle.Communication.Rs485.Protocol);
                        // Runs after the protocol combo is filled, so for an ATC6x00/ATL on RS485
                        // with 7 data bits it replaces that selection with Modbus ASCII and locks
                        // the combo.
                        SetSerialProtocolDropdown(m_SelectedHandle, m_SelectedHandle.Communication.Rs485.Format);
                    }
                    break;
                // Bluetooth fills the address value but does not show the address row. It shows
                // only the BLE search group.
                case InterfaceKind.Bluetooth:
                    spinEditDeviceParameterModbusAddress.EditValue = m_DeviceInterfaceSettings.Handle.Communication.ModbusAddress;
                    SetSerialProtocolDropdown(m_SelectedHandle, m_SelectedHandle.Communication.Rs485.Format);
                    AccLayoutControlGroupFindBleDevices.Visibility = LayoutVisibility.Always;
                    break;
                // SerialTD400 fills the address value and applies the ATC6x00/ATL protocol rule,
                // and shows no row of its own.
                case InterfaceKind.SerialTD400:
                    spinEditDeviceParameterModbusAddress.EditValue = m_DeviceInterfaceSettings.Handle.Communication.ModbusAddress;
                    SetSerialProtocolDropdown(m_SelectedHandle, m_SelectedHandle.Communication.Rs485.Format);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                case InterfaceKind.Step7:
                case InterfaceKind.SerialTD500:
                case InterfaceKind.IrUsbCx01:
                    break;
            }

            // Runs for every case that did not throw. The device interface combo, property grid
            // and images are refreshed whatever the kind is.
            DisplayHelper.UpdateImageComboBox(AccLayoutControlItemDeviceParameterDeviceInterface,	m_DeviceInterfaceSettings.GetDeviceInterfaceItems(), m_DeviceInterfaceSettings.GetDeviceInterface());
            propertyGridControlDeviceParameter.SetSource(m_DeviceInterfaceSettings.GetProperties());
            DisplayHelper.AdjustPropertyGrid(AccLayoutControlItemDeviceParameterProperties, AccLayoutControlGroupDeviceParameterParameter);
            InitResetParameterFields();
            connectionImages.ImageDevice = m_DeviceInterfaceSettings.GetImage();
            connectionImages.DeviceHandle = m_SelectedHandle;
            // Runs after all rows and values above are set.
            SetVisibility();
            UpdateReadOnlyState();
        }

        /// <summary>
        /// Acts only for ATC6x00/ATL types and is a no-op for any other type. With RS485 and 7 data
        /// bits the protocol is forced to Modbus ASCII and both the layout item and the editor are
        /// disabled. Any other format re-enables them and keeps the current selection. For example,
        /// a DataBits of 8 leaves the chosen protocol editable.
        /// </summary>
        private void SetSerialProtocolDropdown(IProjectItemHandle handle, Format newFormat)
        {
            if (handle.TypeId.IsATC6x00ATL())
            {
                if (handle.Communication.IsRs485 && newFormat.DataBits == 7)
                {
                    DisplayHelper.UpdateImageComboBox(AccLayoutControlItemDeviceParameterProtocol, m_DeviceInterfaceSettings.GetProtocols(false), SerialProtocolType.ModbusAscii);
                    AccLayoutControlItemDeviceParameterProtocol.Enabled = false;
                    imageComboBoxEditDeviceParameterProtocol.Enabled = false;
                }
                else
                {
                    AccLayoutControlItemDeviceParameterProtocol.Enabled = true;
                    imageComboBoxEditDeviceParameterProtocol.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Validates each editor from GetEditors so that typed but uncommitted text reaches its
        /// bound value, then posts the active property-grid editor so grid edits are committed as
        /// well.
        /// </summary>
        private void UpdateEditorValues()
        {
            foreach (var editor in GetEditors())
            {
                editor.DoValidate();
            }
            propertyGridControlDeviceParameter.PostEditor();
        }

        #endregion

        #region Gateway handling

        /// <summary>
        /// Refreshes the first gateway from the PC interface kind and the handle, then shows its
        /// group and the splitter below it only if a gateway is possible for that kind.
        /// </summary>
        private void UpdateFirstLevelGatewaySettings()
        {
            // first check if gateway is possible
            gatewayParameter.RefreshData(m_PcInterface.InterfaceKind, m_SelectedHandle);
            if (CommunicationDisplayFactory.IsGatewayPossible(gatewayParameter.InterfaceKind, m_SelectedHandle))
            {
                AccLayoutControlGroupGatewayParameter.Visibility = LayoutVisibility.Always;
                splitterItemGwGw2.Visibility = LayoutVisibility.Always;
                // The splitter is moved under the group each time it is shown, so it always sits
                // between the first gateway group and the next part of the layout.
                splitterItemGwGw2.Move(AccLayoutControlGroupGatewayParameter, InsertType.Bottom);
            }
            else
            {
                AccLayoutControlGroupGatewayParameter.Visibility = LayoutVisibility.Never;
                splitterItemGwGw2.Visibility = LayoutVisibility.Never;
            }
            connectionImages.ImageGateway = gatewayParameter.GetImage();
            // Called after the visibility changes, so the checks see the current gateway setup.
            // The second and third levels do the same.
            RunOfflineChecks();
        }

        /// <summary>
        /// A second gateway is shown only if the first gateway group is already visible and a
        /// gateway is possible for this level. This method must run after
        /// UpdateFirstLevelGatewaySettings to see the first level's current state.
        /// </summary>
        private void UpdateSecondLevelGatewaySettings()
        {
            // first check if gateway is possible
            gatewayParameter2.RefreshData(m_PcInterface.InterfaceKind, m_SelectedHandle);
            Boolean canBeVisible = CommunicationDisplayFactory.IsGatewayPossible(gatewayParameter2.InterfaceKind, m_SelectedHandle);
            if ((AccLayoutControlGroupGatewayParameter.Visibility == LayoutVisibility.Always) && (canBeVisible))
            {
                AccLayoutControlGroupGatewayParameter2.Visibility = LayoutVisibility.Always;

                // Any earlier splitter is disposed before a new one is added, so repeated calls
                // never leave more than one splitter under the group.
                if (splitterItemGw2Device != null)
                {
                    splitterItemGw2Device.Dispose();
                    splitterItemGw2Device = null;
                }
                splitterItemGw2Device = new SplitterItem();
                AccLayoutControlGroup.AddItem(splitterItemGw2Device, AccLayoutControlGroupGatewayParameter2, InsertType.Bottom);
            }
            else
            {
                if (splitterItemGw2Device != null)
                {
                    splitterItemGw2Device.Dispose();
                    splitterItemGw2Device = null;
                }
                AccLayoutControlGroupGatewayParameter2.Visibility = LayoutVisibility.Never;
            }

            connectionImages.ImageGateway2 = gatewayParameter2.GetImage();
            RunOfflineChecks();
        }

        /// <summary>
        /// The third level needs both upper groups visible, so it depends on the first and second
        /// levels having been updated before it.
        /// </summary>
        private void UpdateThirdLevelGatewaySettings()
        {
            // first check if gateway is possible
            gatewayParameter3.RefreshData(m_PcInterface.InterfaceKind, m_SelectedHandle);
            Boolean canBeVisible = CommunicationDisplayFactory.IsGatewayPossible(gatewayParameter3.InterfaceKind, m_SelectedHandle);
            if ((AccLayoutControlGroupGatewayParameter.Visibility == LayoutVisibility.Always) &&
                (AccLayoutControlGroupGatewayParameter2.Visibility == LayoutVisibility.Always) &&
                (canBeVisible))
            {
                AccLayoutControlGroupGatewayParameter3.Visibility = LayoutVisibility.Always;
                if (splitterItemGw3Device != null)
                {
                    splitterItemGw3Device.Dispose();
                    splitterItemGw3Device = null;
                }
                splitterItemGw3Device = new SplitterItem();
                AccLayoutControlGroup.AddItem(splitterItemGw3Device, AccLayoutControlGroupGatewayParameter3, InsertType.Bottom);
            }
            else
            {
                if (splitterItemGw3Device != null)
                {
                    splitterItemGw3Device.Dispose();
                    splitterItemGw3Device = null;
                }
                AccLayoutControlGroupGatewayParameter3.Visibility = LayoutVisibility.Never;
            }
            connectionImages.ImageGateway3 = gatewayParameter3.GetImage();
            RunOfflineChecks();
        }

        #endregion

        /// <summary>
        /// Clears the list, starts a scan, blocks the calling thread for two seconds while results
        /// arrive, then reads whatever the scanner has collected by then. The scan is stopped only
        /// after the selection is made.
        /// </summary>
        private void UpdateBluetoothLeDevices()
        {
            imageComboBoxEditFindBleDevices.Properties.Items.Clear();
            // The wait cursor is set through Cursor.Current, and afterwards the control's own
            // Cursor is set back to the default.
            Cursor.Current = Cursors.WaitCursor;
            var bleDevices = new BluetoothLeDevicesFounder();
            bleDevices.StartFindingBleDevices();
            System.Threading.Thread.Sleep(2000);
            Cursor = Cursors.Default;
            // IsPaired is compared as a string with "True". The "---" entry is kept even when it
            // is not paired.
            var paredfilteredBleDevices = bleDevices.lstBleDevices.Where(x => x.IsPaired.Equals("True") || x.DeviceName == "---");
            foreach (BleDevice bdItem in paredfilteredBleDevices)
            {
                // Paired devices are shown as the trimmed name with the device ID in parentheses,
                // and carry the device ID as their value. The selection code below matches against
                // that value.
                imageComboBoxEditFindBleDevices.Properties.Items.Add(bdItem.DeviceName == "---" ? new DevExpress.XtraEditors.Controls.ImageComboBoxItem(bdItem.DeviceName) : new DevExpress.XtraEditors.Controls.ImageComboBoxItem(bdItem.DeviceName.TrimEnd(' ') + " (" + bdItem.DeviceID + ")", bdItem.DeviceID));
            }
            // For a device behind a gateway, the stored BLE ID comes from the gateway parent, not
            // from the device itself.
            // The first item is the fallback only when no ID is stored. A stored ID that the scan
            // does not list selects nothing, so the selection handler does not overwrite it.
            var gateWayDevice = m_SelectedHandle.GetGatewayParent().IsNotNull() ? (Device)m_SelectedHandle.GetGatewayParent().GetBody() : null;
            if (m_SelectedHandle.GetGatewayParent().IsNotNull())
            {
                // Matching is by substring of the item's value, so a stored ID that is part of a
                // longer device ID also selects that item.
                imageComboBoxEditFindBleDevices.SelectedItem = imageComboBoxEditFindBleDevices.Properties.Items.FirstOrDefault(x => gateWayDevice != null && x.Value.ToString().Contains(gateWayDevice.Handle.Communication.BluetoothLeDeviceId))
                                                               ?? (string.IsNullOrEmpty(gateWayDevice.Handle.Communication.BluetoothLeDeviceId) ? imageComboBoxEditFindBleDevices.Properties.Items.FirstOrDefault() : null);
            }
            else
            {
                imageComboBoxEditFindBleDevices.SelectedItem = imageComboBoxEditFindBleDevices.Properties.Items.FirstOrDefault(x => x.Value.ToString().Contains(m_SelectedHandle.Communication.BluetoothLeDeviceId))
                                                               ?? (string.IsNullOrEmpty(m_SelectedHandle.Communication.BluetoothLeDeviceId) ? imageComboBoxEditFindBleDevices.Properties.Items.FirstOrDefault() : null);
            }
            // Runs after the ID-based selection and can replace it with a match on the device
            // address. The gateway parent is used when there is one.
            UpdateBluetoothDevice(m_SelectedHandle.GetGatewayParent() ?? m_SelectedHandle);
            bleDevices.StopFindingBleDevices();
            RunOfflineChecks();
        }
        /// <summary>
        /// Reads the "DeviceAddress" property from the handle's raw body and turns its
        /// dash-separated parts into a lower-case, colon-separated, reversed string. For example,
        /// "01-02-03" becomes "03:02:01". A missing or empty address leaves the selection alone.
        /// </summary>
        private void UpdateBluetoothDevice(IProjectItemHandle handle)
        {
            var bleDeviceAddress = handle.GetRawBody().ParameterSetProperties.Get<IProperty>("DeviceAddress");
            if (bleDeviceAddress != null && !string.IsNullOrEmpty(bleDeviceAddress.Value.ToString()))
            {
                var reverseStringArray = bleDeviceAddress.Value.ToString().Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries).Reverse();
                var reversedString = string.Join(":", reverseStringArray).ToLower();
                // An item matches on either the reversed form or the same-order form ("aa:bb:cc").
                // If neither matches, the selection made by the caller stays.
                imageComboBoxEditFindBleDevices.SelectedItem =
                    imageComboBoxEditFindBleDevices.Properties.Items.FirstOrDefault(
                        x => x.Value.ToString().Contains(reversedString) || x.Value.ToString().Contains(bleDeviceAddress.Value.ToString().Replace('-', ':').ToLower()))
                    ?? imageComboBoxEditFindBleDevices.SelectedItem;
            }
        }

        /// <summary>
        /// Stores the selected item's value as the handle's BLE device ID. If the handle has a
        /// gateway parent, the parent's ID is set to the same value, so both stay in step.
        /// </summary>
        private void imageComboBoxEditFindBleDevices_EditValueChanged(object sender, EventArgs e)
        {
            // A null selection, which the scan methods produce when a stored ID is not found,
            // leaves both stored IDs unchanged.
            if (imageComboBoxEditFindBleDevices.SelectedItem != null)
            {
                var selectedItem = (DevExpress.XtraEditors.Controls.ImageComboBoxItem)imageComboBoxEditFindBleDevices.SelectedItem;
                m_SelectedHandle.Communication.BluetoothLeDeviceId = selectedItem.Value.ToString();
                
                if (m_SelectedHandle.GetGatewayParent().IsNotNull())
                {
                    ((Device)m_SelectedHandle.GetGatewayParent().GetBody()).Handle.Communication.BluetoothLeDeviceId = selectedItem.Value.ToString();
                }
            }
        }
    }
}
