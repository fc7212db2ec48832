/*
 * Fills the PC-interface combo box with the interfaces built for the selected item and picks the
 * entry that matches the item's stored PC-interface string, then shows that interface's properties
 * in a grid. It also sets which toolbar buttons are visible and enabled, based on the item's
 * gateway parent, its type, edit mode and whether the runtime is running. Before device parameters
 * are accepted, each modified address row is probed on the network: an Ethernet ping, a Profibus
 * connect, or a serial ping through the device's own Ping command, and any answer marks the
 * address as taken. The values kept in m_ResetValues drive both resetting the grid and enabling
 * the Discard button.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using log4net;
using log4net.Core;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Utils;
using DeviceBus = Siemens.Automation.PMC.Business.Devices.Device;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public partial class CommunicationDisplayControl : DisplayControl
    {
        /// <summary>
        /// Rebuilds the combo items on every call, so they are cleared first to avoid duplicates.
        /// The overload called at 46 sets m_PcInterface. If no item's value then equals
        /// m_PcInterface, including when it is null, First at 48 throws.
        /// </summary>
        private void UpdatePcInterface()
        {
            imageComboBoxEditPcInterface.Properties.Items.Clear();

            // Materialized once, so the items added here and the objects searched at 46 come from
            // the same enumeration.
            PcInterface[] pcInterfaces = CommunicationDisplayFactory.CreatePcInterfaces(m_SelectedHandle)
                .ToArray();

            foreach (PcInterface pcInterface in pcInterfaces)
            {
                imageComboBoxEditPcInterface.Properties.Items.Add(new ImageComboBoxItem(pcInterface.Name, pcInterface));
            }

            // The stored interface string is read from the gateway parent when there is one, so an
            // item behind a gateway shows its gateway's interface.
            UpdatePcInterface(m_SelectedHandle.GetGatewayParent() ?? m_SelectedHandle, pcInterfaces);

            imageComboBoxEditPcInterface.SelectedItem = imageComboBoxEditPcInterface.Properties.Items
                .First(x => x.Value.Equals(m_PcInterface));

            // The chosen interface supplies its own property set to the interface grid.
            PropertyGridProperties source = m_PcInterface.GetProperties();

            propertyGridControlPcInterface.SetSource(source);
        }

        /// <summary>
        /// Maps the stored PC-interface string to one offered interface by its kind. Cases using
        /// First require an interface of that kind and throw if none exists. Cases using
        /// FirstOrDefault may leave m_PcInterface null, and the ?? chains fall back to the
        /// SerialUndefined entry. Example: "OverTD400" with no SerialTD400 entry in the list
        /// selects the SerialUndefined entry.
        /// </summary>
        private void UpdatePcInterface(Business.IProjectItemHandle handle, IEnumerable<PcInterface> pcInterfaces)
        {
            string interfaceValue = handle.Communication.PCInterface;

            switch (interfaceValue)
            {
                // Gateway, power-center and plain Ethernet strings all resolve to the single
                // Ethernet interface.
                case "OverGateway":
                case "OverGateway COM1":
                case "OverGateway COM2":
                case "OverPowerCenter1000":
                case "Ethernet":
                    m_PcInterface = pcInterfaces.First(x => x.InterfaceKind == InterfaceKind.Ethernet);
                    break;
                case "S7Dos":
                    m_PcInterface = pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.Profibus);
                    break;
                case "OverStep7":
                    m_PcInterface = pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.Step7);
                    break;
                // Unlike the other cases, "OverBDS" decides by the kind of the interface selected
                // before, so the result depends on the previous m_PcInterface. That value must not
                // be null here, or reading InterfaceKind throws.
                case "OverBDS":
                    switch (m_PcInterface.InterfaceKind)
                    {
                        // No previous choice, or an undefined serial one, maps to the
                        // SerialUndefined entry, which may itself be absent.
                        case InterfaceKind.Undefined:
                        case InterfaceKind.SerialUndefined:
                            m_PcInterface = pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.SerialUndefined);
                            break;
                        case InterfaceKind.Profibus:
                            m_PcInterface = pcInterfaces.First(x => x.InterfaceKind == InterfaceKind.Profibus);
                            break;
                        case InterfaceKind.Step7:
                            m_PcInterface = pcInterfaces.First(x => x.InterfaceKind == InterfaceKind.Step7);
                            break;
                        // A previous serial choice keeps a Serial entry if one is offered,
                        // otherwise it falls back to SerialUndefined.
                        case InterfaceKind.Serial:
                            m_PcInterface = pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.Serial) ?? 
                                            pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.SerialUndefined);
                            break;
                        // Any other previous kind, for example Ethernet or SerialTD500, becomes
                        // the Ethernet interface.
                        default:
                            m_PcInterface = pcInterfaces.First(x => x.InterfaceKind == InterfaceKind.Ethernet);
                            break;
                    }
                    break;
                case "OverTD":
                    m_PcInterface = pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.SerialTD500) ??
                                    pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.SerialUndefined);
                    break;
                case "OverTD400":
                    m_PcInterface = pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.SerialTD400) ??
                                    pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.SerialUndefined);
                    break;
                case "CX01IR":
                    m_PcInterface = pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.IrUsbCx01) ??
                                    pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.SerialUndefined);
                    break;
                // "---" selects the SerialUndefined entry directly, without looking for a port.
                case "---":
                    m_PcInterface = pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.SerialUndefined);
                    break;
                case "RFCOMM Protocol TDI":
                    m_PcInterface = pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.Bluetooth) ?? 
                                    pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.SerialUndefined);
                    break;
                default:
                    // A "COMn" value, or the value of a port the list offers (e.g. "/dev/ttyS0"),
                    // selects the serial interface whose name contains that port string. Note that
                    // "COM1" also matches a name containing "COM10". Values that match no case
                    // leave m_PcInterface unchanged. A kept port name under Mono ("/dev/...") that
                    // the list lacks falls back to "---", as a kept "COMn" does.
                    if (interfaceValue.StartsWith("COM") || interfaceValue.StartsWith("/dev/") || pcInterfaces.Any(x => x.Value == interfaceValue))
                    {
                        // Only Serial, SerialTD500 and SerialTD400 entries are matched by name.
                        // Bluetooth and IR entries never match here. Example: "COM3" picks the
                        // first such entry whose name contains "COM3". If none does, the
                        // SerialUndefined entry is used.
                        m_PcInterface =  pcInterfaces.FirstOrDefault(x => 
                                        (x.InterfaceKind == InterfaceKind.Serial ||
                                         x.InterfaceKind == InterfaceKind.SerialTD500 ||
                                         x.InterfaceKind == InterfaceKind.SerialTD400) &&
                                         x.Name.Contains(interfaceValue)) ??
                                        pcInterfaces.FirstOrDefault(x => x.InterfaceKind == InterfaceKind.SerialUndefined);
                    }

                    break;
            }
        }

        /// <summary>
        /// Setting the buttons visibility
        /// </summary>
        private void SetVisibility()
        {
            // Only an AUXCOM item whose gateway parent is a CDC gets the pairing button instead of
            // the accept and upload buttons.
            if (m_SelectedHandle.GetGatewayParent().IsNotNull() && m_SelectedHandle.GetGatewayParent().TypeId == TypeId.CDC
                    && m_SelectedHandle.TypeId == TypeId.AUXCOM)
            {
                barButtonItemDeviceParameterAcceptChanges.Visibility = BarItemVisibility.Never;
                barButtonItemUploadDeviceParameter.Visibility = BarItemVisibility.Never;
                barButtonItemPairEndDevice.Visibility = BarItemVisibility.Always;
                // After this line and the next, Pair is enabled only in edit mode, and Unpair and
                // Replace end up disabled.
                barButtonItemPairEndDevice.Enabled = barButtonItemUnPairEndDevice.Enabled = barButtonItemReplaceEndDevice.Enabled = m_IsEditMode;
                barButtonItemUnPairEndDevice.Enabled = barButtonItemReplaceEndDevice.Enabled = false;
            }
            else
            {
                barButtonItemDeviceParameterAcceptChanges.Visibility = BarItemVisibility.Always;
                barButtonItemUploadDeviceParameter.Visibility = BarItemVisibility.Always;

                // Outside that case, all three pairing buttons are hidden.
                barButtonItemPairEndDevice.Visibility = BarItemVisibility.Never;
                barButtonItemUnPairEndDevice.Visibility = BarItemVisibility.Never;
                barButtonItemReplaceEndDevice.Visibility = BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// A caller that already knows the runtime state can pass it in. Null reads the runtime
        /// singleton instead. Editing is allowed only when the runtime is not running and the
        /// project is not a Step7 project. BeginUpdate and EndUpdate sit in try/finally so the
        /// layout is released even if a step throws.
        /// </summary>
        private void UpdateReadOnlyState(bool? isRuntimeRunning = null)
        {
            AccLayoutControl.BeginUpdate();
            try
            {
                bool isEnabled = !(isRuntimeRunning ?? Runtime.Runtime.Instance.Running) && !m_SelectedHandle.Index.Project.IsStep7Project;

                imageComboBoxEditPcInterface.Enabled = isEnabled;

                // The cast requires the parameter grid's source to be a PropertyGridProperties.
                // When it is empty, Accept and Pair stay disabled.
                var source = (PropertyGridProperties)propertyGridControlDeviceParameter.GetSource();

                barButtonItemDeviceParameterAcceptChanges.Enabled = barButtonItemPairEndDevice.Enabled =
                    isEnabled && source.Any() && m_IsEditMode;
                propertyGridControlDeviceParameter.OptionsBehavior.Editable = isEnabled && m_IsEditMode;
                // The read/write item is also disabled when the gateway parent is a TD400.
                barEditItemDeviceParameterRW.Enabled = isEnabled && source.Any()
                    && m_SelectedHandle.GetGatewayParent().ToNotNull().TypeId != TypeId.TD400;
                foreach (BaseEdit editor in GetEditors())
                {
                    editor.Enabled = isEnabled;
                    editor.Enabled = isEnabled;
                }

                // Each row's ReadOnly flag mirrors its property. Unsubscribing before subscribing
                // keeps exactly one handler per property across repeated calls. Any later
                // read-only change calls DevicePropertyReadOnlyStateModified, which runs this
                // method again.
                foreach (PropertyGridProperty property in source)
                {
                    propertyGridControlDeviceParameter.GetRowByFieldName(property.Name).Properties.ReadOnly = property.IsReadOnly;
                    property.IsReadOnlyChanged -= DevicePropertyReadOnlyStateModified;
                    property.IsReadOnlyChanged += DevicePropertyReadOnlyStateModified;
                }

                SetSerialProtocolDropdown(m_SelectedHandle, m_SelectedHandle.Communication.Rs485.Format);
            }
            finally
            {
                AccLayoutControl.EndUpdate();
            }
            // The connection images are refreshed after EndUpdate, outside the batched layout
            // update.
            connectionImages.DoRefresh();
        }

        /// <summary>
        /// Runs an operation over every parameter row with m_ResetValues, which
        /// ResetDeviceParameters and CheckModified later read back.
        /// </summary>
        private void InitResetParameterFields()
        {
            InitDeviceParamterResetFieldsOperation operation =
                new InitDeviceParamterResetFieldsOperation(propertyGridControlDeviceParameter, m_ResetValues);
            propertyGridControlDeviceParameter.RowsIterator.DoOperation(operation);
        }

        /// <summary>
        /// After the rows are reset, error marks left by address validation are cleared and the
        /// grid is redrawn.
        /// </summary>
        private void ResetDeviceParameters()
        {
            propertyGridControlDeviceParameter.RowsIterator.DoOperation(new ResetOperation(propertyGridControlDeviceParameter, m_ResetValues));
            propertyGridControlDeviceParameter.ClearRowErrors();
            propertyGridControlDeviceParameter.Refresh();
        }

        /// <summary>
        /// Validates only the rows reported as modified, and yields true when there are none. The
        /// non-short-circuit &amp; makes every row run its probe, so each taken address gets its
        /// own row error. Example: rows A and B both fail, giving true &amp; false = false, then
        /// false &amp; false = false, and both rows are marked.
        /// </summary>
        private bool ValidateDeviceAddresses()
        {
            GetModifiedRowsOperation getModifiedRowsOperation =
                new GetModifiedRowsOperation(propertyGridControlDeviceParameter);
            propertyGridControlDeviceParameter.RowsIterator.DoOperation(getModifiedRowsOperation);


            bool isAddressValid = getModifiedRowsOperation.ModifiedRows.Aggregate(true,
                                                                    (current, row) => current & ValidateDeviceAddress(row));

            // Focus returns to the first row once all checks have run.
            propertyGridControlDeviceParameter.FocusFirst();

            return isAddressValid;
        }

        /// <summary>
        /// Chooses a probe by the property's EditorFormat and the device's interface, and each
        /// matching case first clears the row error. A row with no property, another format, or a
        /// non-matching interface counts as valid. IPAddress.Parse and Int32.Parse throw
        /// FormatException on a malformed value.
        /// </summary>
        private bool ValidateDeviceAddress(BaseRow row)
        {
            PropertyGridProperty prop = GetProperty(propertyGridControlDeviceParameter, row);

            if (prop != null)
            {
                switch (prop.EditorFormat)
                {
                    case "IPAddress":
                    case "Slot1_PROFINET_IPAddress":
                    case "Slot2_PROFINET_IPAddress":
                        propertyGridControlDeviceParameter.SetRowError(row.Properties, string.Empty, ErrorType.None);
                        if (m_SelectedHandle.Communication.DeviceInterface == DeviceInterface.Ethernet || 
                            m_SelectedHandle.Communication.DeviceInterface == DeviceInterface.IPDriver)
                        {
                            // Ethernet and IPDriver devices both use the ping probe.
                            return ValidateEthernet(row, IPAddress.Parse(prop.Value.ToString()));
                        }
                        break;

                    case "Slot1_PROFIBUSAddress":
                    case "Slot2_PROFIBUSAddress":
                        propertyGridControlDeviceParameter.SetRowError(row.Properties, string.Empty, ErrorType.None);
                        if (m_SelectedHandle.Communication.DeviceInterface == DeviceInterface.Profibus)
                        {
                            return ValidateProfibus(row, Int32.Parse(prop.Value.ToString()));
                        }
                        break;

                    case "RS485_Address":
                    case "Slot1_RS485_Address":
                    case "Slot2_RS485_Address":
                    case "Slot1_RS232_Address":
                    case "ModbusAddress":
                        propertyGridControlDeviceParameter.SetRowError(row.Properties, string.Empty, ErrorType.None);
                        if ((m_SelectedHandle.Communication.DeviceInterface == DeviceInterface.Serial) ||
                            (m_SelectedHandle.Communication.DeviceInterface == DeviceInterface.Serial_STEP7 ||
                             m_SelectedHandle.Communication.DeviceInterface == DeviceInterface.Serial_IRDA))
                        {
                            // Serial, Serial_STEP7 and Serial_IRDA devices all use the
                            // device-command ping.
                            return ValidateSerial(row, Int32.Parse(prop.Value.ToString()));
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// A successful ping reply means some host already answers at the new address, so the row
        /// gets the "already present" error. Any exception or non-success status counts as free.
        /// Send is synchronous, so the call blocks until a reply arrives or the ping times out.
        /// </summary>
        private bool ValidateEthernet(BaseRow row, IPAddress newAddress)
        {
            var pingSender = new Ping();
            PingReply reply = null;
            try
            {
                reply = pingSender.Send(newAddress);
            }
            catch (Exception)
            {
                // Ignore errors while pinging. Default is valid because no error indicates the valid case
            }
            finally
            {
                // Disposed in finally, so the Ping is released even if Send throws.
                pingSender.Dispose();
            }

            if (reply != null && reply.Status == IPStatus.Success)
            {
                propertyGridControlDeviceParameter.SetRowError(row.Properties, Resource.ErrorMsgAddressAlreadyPresentOnTheNetwork_CAT_MESSAGE, ErrorType.Default);
                return false;
            }

            return true;
        }

        private bool ValidateProfibus(BaseRow row, int newAddress)
        {
            // The S7Dos timeout setting is divided by 10 before the ushort cast. For example, 3000
            // gives 300. Settings of 655360 or more wrap in the unchecked cast.
            var connection = new S7DosDirectProfibusConnection(newAddress, (ushort)(KernelSettings.Default.TimeoutForS7Dos / 10));
            
            try
            {
                connection.Connect();
            }
            catch (S7DosException)
            {
                // Ignore errors while connecting. Default is valid because no error indicates the valid case
            }

            // A completed connection means a station already uses that address, so the connection
            // is closed before the error is reported. Only S7DosException is absorbed; other
            // exceptions propagate.
            if(connection.Connected)
            {
                connection.Disconnect();
                propertyGridControlDeviceParameter.SetRowError(row.Properties, Resource.ErrorMsgAddressAlreadyPresentOnTheNetwork_CAT_MESSAGE, ErrorType.Default);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Temporarily writes the new address into the device's communication settings so that the
        /// Ping command targets it, then restores the old address. The configure callback makes the
        /// action silent and keeps a reference to it for the status check. A succeeded ping with a
        /// non-problematic status means another device answers.
        /// </summary>
        private bool ValidateSerial(BaseRow row, int newAddress)
        {
            var bus = (DeviceBus)m_SelectedHandle.GetBody();
            int oldAddress = bus.Handle.Communication.ModbusAddress;

            bus.Handle.Communication.ModbusAddress = newAddress;
            DeviceAction action = null;
            bus.CmdDeviceAction((Command)bus.GetParameterSet().DictionaryCommands["Ping"], x =>
                {
                    x.CheckConfiguration = false;
                    x.DisableProgressBar = true;
                    x.DisableCommunicationError = true;
                    x.IsQuiet = true;
                    x.ValidateDevice = false;
                    action = x;
                });
            bus.Handle.Communication.ModbusAddress = oldAddress;

            if (bus.CmdDeviceActionSucceed && !action.Status.IsProblematic)
            {
                propertyGridControlDeviceParameter.SetRowError(row.Properties, Resource.ErrorMsgAddressAlreadyPresentOnTheNetwork_CAT_MESSAGE, ErrorType.Default);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A value change clears that row's earlier validation error and re-evaluates whether
        /// anything can be discarded.
        /// </summary>
        private void DevicePropertyModified(object sender, PropertyGridProperty.ValueChangedEventArgs e)
        {
            var row = propertyGridControlDeviceParameter.GetRowByFieldName((sender as PropertyGridProperty).Name);
            if (row != null)
            {
                propertyGridControlDeviceParameter.SetRowError(row.Properties, string.Empty, ErrorType.None);
            }
            CheckModified();
        }
        
        /// <summary>
        /// Read-only flags can change at runtime, so every editor and row state is recomputed
        /// rather than just the one row.
        /// </summary>
        private void DevicePropertyReadOnlyStateModified(object sender, EventArgs e)
        {
            UpdateReadOnlyState();
        }

        /// <summary>
        /// Discard is enabled only when at least one row differs from the values kept in
        /// m_ResetValues.
        /// </summary>
        private void CheckModified()
        {
            CheckModifiedOperation checkModifiedOperation =
                new CheckModifiedOperation(propertyGridControlDeviceParameter, m_ResetValues);
            propertyGridControlDeviceParameter.RowsIterator.DoOperation(checkModifiedOperation);


            barButtonItemDeviceParameterDiscard.Enabled = (checkModifiedOperation.ModifiedCount > 0);
        }

        /// <summary>
        /// Maps a grid row to its property by name: the row name without its first three characters
        /// must equal the property name with "/" replaced by "_". Example: property "Port/1"
        /// matches any row named with a three-character prefix followed by "Port_1". A row index
        /// outside the source count returns null, and a row name shorter than three characters
        /// makes Substring throw.
        /// </summary>
        private static PropertyGridProperty GetProperty(PropertyGridControl control, BaseRow row)
        {
            if (control != null)
            {
                var source = control.GetSource() as PropertyGridProperties;
                if (source != null && row.Index >= 0 && source.Count > row.Index)
                {
                    return source.FirstOrDefault(x => x.Name.Replace("/", "_").ToString() == row.Name.Substring(3));
                }
            }
            return null;
        }
        
        /// <summary>
        /// The web admin button is shown only for TCP devices of the listed types, and for PAC4200
        /// only when its Firmware property is 2.2 or higher. Every other case hides it.
        /// </summary>
        private void SetBarButtonItemWebAdminVisibility()
        {
            if (m_SelectedHandle.Communication.IsTcp)
            {
                if (    m_SelectedHandle.TypeId == TypeId.PAC5100 ||
                        m_SelectedHandle.TypeId == TypeId.PAC5200 ||
                        m_SelectedHandle.TypeId == TypeId.UMG ||
                        m_SelectedHandle.TypeId == TypeId.PAC1200 ||
                        m_SelectedHandle.TypeId == TypeId.PAC2200 || 
                        m_SelectedHandle.TypeId == TypeId.PAC3200T ||
                        m_SelectedHandle.TypeId == TypeId.PAC3220 ||
                        m_SelectedHandle.TypeId == TypeId.SEM3 ||
                        m_SelectedHandle.TypeId == TypeId.UDC ||
                        (m_SelectedHandle.TypeId == TypeId.PAC4200 && 
                         m_SelectedHandle.GetRawBody().ParameterSetProperties.Get<IProperty>("Firmware").Value.ToDouble() >= 2.2))
                {
                    barButtonItemWebAdmin.Visibility = BarItemVisibility.Always;
                    return;
                }
            }
            barButtonItemWebAdmin.Visibility = BarItemVisibility.Never;

        }

        /// <summary>
        /// Hides the button and the static item together.
        /// </summary>
        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            barButtonItem1.Visibility = BarItemVisibility.Never;
            barStaticItem1.Visibility = BarItemVisibility.Never;
        }

        void imageComboBoxEditDeviceParameterDeviceInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Convert.ToUInt16 turns a null EditValue into 0 and throws OverflowException outside
        /// 0–65535.
        /// </summary>
        void spinEditDeviceParameterHttpPort_Validated(object sender, EventArgs e)
        {
            var deviceInterface = (SpinEdit)sender;
            DisplayHelper.SetItemValue(sender, m_SelectedHandle.GetNotificationHandler(), () =>
            {
                m_SelectedHandle.Communication.Tcp.HttpPort =
                    Convert.ToUInt16(deviceInterface.EditValue);
            }, AccLayoutControl);
        }

        void spinEditDeviceParameterHttpPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is Enter, so the port can be committed without leaving the editor, through the
            // same path as Validated.
            if (e.KeyChar == '\r')
            {
                var deviceInterface = (SpinEdit)sender;
                DisplayHelper.SetItemValue(sender, m_SelectedHandle.GetNotificationHandler(), () =>
                {
                    m_SelectedHandle.Communication.Tcp.HttpPort =
                        Convert.ToUInt16(deviceInterface.EditValue);
                }, AccLayoutControl);
            }
        }

        /// <summary>
        /// The url is a format string whose {0} receives the parent culture name of the current UI
        /// culture, for example "de" for "de-DE". A Win32Exception is logged as "no default
        /// browser", any other exception is logged generally, and nothing is rethrown.
        /// </summary>
        public static void OpenWebAdministration(String url)
        {
            try
            {
                Process.Start(string.Format(url, CultureInfo.CurrentUICulture.Parent.Name));
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                s_Logger.ErrorFormat("There is no default browser defined, cannot show link {1}, exception = {0}", ex, url);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("There was an error showing location {1} in browser, exception = {0}", ex, url);
            }
        }

        /// <summary>
        /// The refresh button just reloads the Bluetooth LE device list.
        /// </summary>
        private void simpleButtonRefresh_Click(object sender, EventArgs e)
        {
            UpdateBluetoothLeDevices();
        }
    }
}
