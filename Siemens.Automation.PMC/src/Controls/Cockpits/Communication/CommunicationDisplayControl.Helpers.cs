/*
 * Manages the communication settings view for a selected device. Ping runs the device's "Ping"
 * command quietly, and ShowPingResult shows or hides the result in two bar items.
 * HandleParameterChange applies model change notifications to the editors and then calls
 * RunOfflineChecks, which redraws the connection image from the PC interface and up to three
 * gateway levels. SetPcInterface writes the chosen PC interface to the model and picks a default
 * device interface from the device type, its gateway parent and the interface kind.
 * GetVisibleLines collects the filled, visible editor rows and property-grid cells as report
 * lines. The methods share the fields m_SelectedHandle, m_PcInterface, m_DeviceInterfaceSettings,
 * the gateway parameters and connectionImages.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public partial class CommunicationDisplayControl : DisplayControl
    {
        #region members

        // Modbus Protocol are the same as Protocol
        private void SetAtc6x00Pac1600ProtocolRepository(DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs e)
        {
            // Builds a new image combo repository on each request, with input masking off. Its
            // entries come from the "ModbusProtocol" drop-down, limited to the values 0, 1 and 2.
            // Item1 is the caption, and Item2 is stored as its string form, not as an int.
            var repo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox { Mask = { MaskType = DevExpress.XtraEditors.Mask.MaskType.None } };
            repo.Items.AddRange(
                    m_DeviceInterfaceSettings.GetDropDownEntries<int>("ModbusProtocol", new[] { 0, 1, 2 })
                        .Select(x => new DevExpress.XtraEditors.Controls.ImageComboBoxItem(x.Item1, x.Item2.ToString())).ToArray()
                );
            // Assigning the repository to the event args gives only the cell this event was raised
            // for its own editor.
            e.RepositoryItem = repo;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Returns the outcome without showing it, so the caller must pass the result to
        /// ShowPingResult. A null handle returns Hide and runs no command.
        /// </summary>
        private PingResult Ping(IProjectItemHandle handle)
        {
            // force committing latest changes from GUI to model
            UpdateEditorValues();

            // Clears any earlier result first, so an old success or failure is not left on screen
            // while the ping runs or when the handle is null.
            ShowPingResult(PingResult.Hide);

            if (handle.IsNull)
                return PingResult.Hide;

            // The finally block puts the default cursor back even if the command throws; the
            // exception itself still reaches the caller.
            Cursor = Cursors.WaitCursor;
            try
            {
                // The command is looked up by the key "Ping" in the parameter set's command
                // dictionary and cast to Command before it runs.
                var device = handle.GetBody<Device>();

                // internally repeated executions will be halted if one of them succeeds
                device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["Ping"], x =>
            {
                    // These options turn off the configuration check, progress bar, communication
                    // error display and device validation, and run the action quietly. The result
                    // is read afterwards from the device.
                    x.CheckConfiguration = false;
                    x.DisableProgressBar = true;
                    x.DisableCommunicationError = true;
                    x.IsQuiet = true;
                    x.ValidateDevice = false;
                });

                // CmdDeviceActionSucceed is read on the same device after the call has returned,
                // and is mapped to Success or Failed.
                return device.CmdDeviceActionSucceed ? PingResult.Success : PingResult.Failed;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void ShowPingResult(PingResult pingResult)
        {
            // Hide hides the result icon and caption; any other value shows the matching result.
            if (pingResult != PingResult.Hide)
            {
                var formMain = Application.OpenForms["FormMain"];
                var location = new Point(formMain.Left + formMain.Width / 2 - 90, formMain.Top + formMain.Height / 4 * 3 - 20);

                // Success shows the "Apply" image with the PingOkay text. Any other value except
                // Hide, such as Failed, takes the else branch and shows "Cancel" with PingFailed.
                if (pingResult == PingResult.Success)
                {
                    barButtonItem1.ImageUri = new DevExpress.Utils.DxImageUri { Uri = "Apply" };
                    barButtonItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    barStaticItem1.Caption = Properties.Resource.PingOkay;
                    barStaticItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    barButtonItem1.ImageUri = new DevExpress.Utils.DxImageUri { Uri = "Cancel" };
                    barButtonItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    barStaticItem1.Caption = Properties.Resource.PingFailed;
                    barStaticItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
            }
            else
            {
                // Hide sets both bar items to Never, so neither the icon nor the caption stays
                // visible.
                barButtonItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                barStaticItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }

        #endregion

        #region IViewClient Members

        private void HandleParameterChange(IEnumerable<Siemens.Automation.PMC.Business.Notification.ObjectChanges> cs)
        {
            // Each notification goes through two separate checks: the PC interface check, then the
            // checks for the selected device. A change can match both.
            foreach (var change in cs)
            {
                // a PC interface set from elsewhere (undo, redo) is shown as when the device is shown
                if (change.CommunicationValueChanged.Name == "PCInterface" && change.Handle == (m_SelectedHandle.GetGatewayParent() ?? m_SelectedHandle) &&
                    !Equals(change.CommunicationValueChanged.NewValue, m_PcInterface.Value))
                {
                    // Runs only when the change is on the selected device's gateway parent, or on
                    // the device itself if it has none, and the new value differs from
                    // m_PcInterface. A notice that repeats the current choice therefore rebuilds
                    // nothing. The refresh goes from the PC interface through gateway levels one
                    // to three, then the device interface.
                    UpdatePcInterface();
                    UpdateFirstLevelGatewaySettings();
                    UpdateSecondLevelGatewaySettings();
                    UpdateThirdLevelGatewaySettings();
                    UpdateDeviceInterface();
                }
                // A host address change always clears the stored password. A port change clears it
                // too, unless the type is ATC6x00ATL.
                if (change.Handle == m_SelectedHandle)
                {
                    // #780628  reset all users for 4820 ethernet, access point or RS485 change, if the password is already used it will be reset.
                    if (change.CommunicationValueChanged.Name == "Tcp.HostAddress" ||
                        (change.CommunicationValueChanged.Name == "Tcp.Port" && !change.Handle.TypeId.IsATC6x00ATL()))
                        change.Handle.GetBody<Device>().Password = "";

                    // An editor that has focus is skipped, so text the user is typing is not
                    // overwritten. The host address is shown only when the new value really is a
                    // HostAddress.
                    if (change.CommunicationValueChanged.Name == "Tcp.HostAddress" && !textEditDeviceParameterHostAddress.ContainsFocus)
                    {
                        var ha = change.CommunicationValueChanged.NewValue as HostAddress;
                        if (ha != null)
                        {
                            textEditDeviceParameterHostAddress.Text = ha.ToDisplayString();
                        }
                    }
                    // The spin editors get the new value's ToString text, and the same focus rule
                    // applies to each of them.
                    if (change.CommunicationValueChanged.Name == "Tcp.Port" && !spinEditDeviceParameterPort.ContainsFocus)
                        spinEditDeviceParameterPort.Text = change.CommunicationValueChanged.NewValue.ToString();
                    if (change.CommunicationValueChanged.Name == "Tcp.HttpPort" && !spinEditDeviceParameterHttpPort.ContainsFocus)
                        spinEditDeviceParameterHttpPort.Text = change.CommunicationValueChanged.NewValue.ToString();
                    if (change.CommunicationValueChanged.Name == "ModbusAddress" && !spinEditDeviceParameterModbusAddress.ContainsFocus)
                        spinEditDeviceParameterModbusAddress.Text = change.CommunicationValueChanged.NewValue.ToString();
                    if (change.CommunicationValueChanged.Name == "ExternalIdentifier" && !spinEditDeviceParameterExternalIdentifier.ContainsFocus)
                        spinEditDeviceParameterExternalIdentifier.Text = change.CommunicationValueChanged.NewValue.ToString();
                    if (change.CommunicationValueChanged.Name == "Profibus.Address" && !spinEditDeviceParameterProfibusAddress.ContainsFocus)
                        spinEditDeviceParameterProfibusAddress.Text = change.CommunicationValueChanged.NewValue.ToString();

                    // device interface for a selected device
                    if (change.CommunicationValueChanged.Name == "Tcp.Protocol")
                    {
                        // Passes the TCP protocol list and the new value to DisplayHelper for the
                        // TCP protocol layout item. This runs whatever the interface kind is.
                        DisplayHelper.UpdateImageComboBox<EthernetProtocol>(AccLayoutControlItemDeviceParameterTcpProtocol, m_DeviceInterfaceSettings.GetTcpProtocols(false),
                            change.CommunicationValueChanged.NewValue);
                    }

                    // && binds tighter than ||. So this is true for any Serial interface, or for
                    // SerialUndefined when the type is neither 3WL10 nor 3VA27. For example, a
                    // 3WL10 with Serial still enters. The kind comes from the control's current
                    // settings, not from the change.
                    if (m_DeviceInterfaceSettings.InterfaceKind == InterfaceKind.Serial ||
                        m_DeviceInterfaceSettings.InterfaceKind == InterfaceKind.SerialUndefined &&
                        change.Handle.TypeId != TypeId.Sentron3WL10 && change.Handle.TypeId != TypeId.Sentron3VA27)
                    {

                        if (change.CommunicationValueChanged.Name == "Rs485.BaudRate")
                        {
                            DisplayHelper.UpdateImageComboBox<BaudRate>(AccLayoutControlItemDeviceParameterBaudRate, m_DeviceInterfaceSettings.GetBaudRates(),
                                change.CommunicationValueChanged.NewValue);
                        }

                        if (change.CommunicationValueChanged.Name == "Rs485.Format")
                        {
                            // The cast to Format below expects a boxed Format. A format change
                            // also rebuilds the protocol drop-down for that handle.
                            DisplayHelper.UpdateImageComboBox<Format>(AccLayoutControlItemDeviceParameterFormat, m_DeviceInterfaceSettings.GetFormats(),
                                change.CommunicationValueChanged.NewValue);
                            // format and protocol have changed
                            SetSerialProtocolDropdown(change.Handle, (Format)change.CommunicationValueChanged.NewValue);
                        }

                        if (change.CommunicationValueChanged.Name == "Rs485.Protocol")
                        {
                            DisplayHelper.UpdateImageComboBox<SerialProtocolType>(AccLayoutControlItemDeviceParameterProtocol, m_DeviceInterfaceSettings.GetProtocols(false),
                                change.CommunicationValueChanged.NewValue);
                        }
                    }
                }
            }

            // Runs once after the loop, even when the sequence is empty, so the connection image
            // and ping state always match the model.
            RunOfflineChecks();
        }
        #endregion

        /// <summary>
        /// Gets the editors.
        /// </summary>
        /// <returns>List of text edits of the communication dialog</returns>
        private IEnumerable<DevExpress.XtraEditors.BaseEdit> GetEditors()
        {
            // A lazy iterator that yields these eleven editors in this fixed order each time it is
            // enumerated.
            yield return textEditDeviceParameterHostAddress;
            yield return imageComboBoxEditDeviceParameterTcpProtocol;
            yield return spinEditDeviceParameterPort;
            yield return spinEditDeviceParameterHttpPort;
            yield return spinEditDeviceParameterModbusAddress;
            yield return spinEditDeviceParameterExternalIdentifier;
            yield return imageComboBoxEditDeviceParameterBaudRate;
            yield return imageComboBoxEditDeviceParameterFormat;
            yield return imageComboBoxEditDeviceParameterProtocol;
            yield return spinEditDeviceParameterProfibusAddress;
            yield return imageComboBoxEditDeviceParameterDeviceInterface;
        }
        /// <summary>
        /// Runs the offline checks.
        /// </summary>
        private void RunOfflineChecks()
        {
            // Any change to the settings makes an earlier ping result out of date, so it is hidden
            // first.
            ShowPingResult(PingResult.Hide);

            // The checker gets the selected handle, the first gateway level's interface kind and
            // the PC interface. Only IsPcToGwOk is used here.
            var result = new OfflineChecker().Run(m_SelectedHandle, gatewayParameter.InterfaceKind, m_PcInterface);

            // refresh image with settings
            connectionImages.PcInterface = m_PcInterface;
            connectionImages.IsTcp = m_SelectedHandle.Communication.IsTcp;
            connectionImages.IsGatewayPresent = gatewayParameter.GatewayHandle.IsNotNull();
            connectionImages.ConnectionReady = result.IsPcToGwOk;

            // Starts at 0, and each non-empty level overwrites the count, so the highest filled
            // level wins. For example, only gateway 3 set gives 3, while only gateways 1 and 2 set
            // gives 2.
            connectionImages.GatewayCount = 0;
            // Gateway
            if (gatewayParameter.GatewayHandle.TypeId != TypeId.Empty)
            {
                connectionImages.GatewayCount = 1;
            }
            // Gateway 2
            if (gatewayParameter2.GatewayHandle.TypeId != TypeId.Empty)
            {
                connectionImages.GatewayCount = 2;
            }
            // Gateway 3
            if (gatewayParameter3.GatewayHandle.TypeId != TypeId.Empty)
            {
                connectionImages.GatewayCount = 3;
            }
            // All three handles are passed on even when they are empty, so the image always holds
            // the current set.
            connectionImages.GatewayHandle1 = gatewayParameter.GatewayHandle;
            connectionImages.GatewayHandle2 = gatewayParameter2.GatewayHandle;
            connectionImages.GatewayHandle3 = gatewayParameter3.GatewayHandle;

            // Lines up the start of the device image with the vertical position of the device
            // parameter group.
            connectionImages.DeviceImageStart = AccLayoutControlGroupDeviceParameter.Location.Y;
            RefreshImage();
        }

        private void RefreshImage()
        {
            // Invalidates only the rectangle of the connection image, and the true argument
            // includes child controls, so just that area is repainted.
            Invalidate(new Rectangle(connectionImages.Location.X, connectionImages.Location.Y, connectionImages.Width, connectionImages.Height), true);
        }

        private void SetPcInterface(IProjectItemHandle handle)
        {
            // nothing selected
            if (!handle.IsNotNull())
            {
                // With no selection the method returns early, so neither the tags nor the model
                // are changed.
                return;
            }

            // remove specfic default interface from bluetooth
            if (m_SelectedHandle.TypeId == TypeId.Sentron3VA || m_SelectedHandle.TypeId == TypeId.Sentron3WL)
            {
                ((Device)m_SelectedHandle.GetBody()).Tags.Remove("TD400Bluetooth");
                ((Device)m_SelectedHandle.GetBody()).ReadOnlyTags.Remove("TD400Bluetooth");
            }

            // reset default GUI parameter
            ResetDeviceParameters();

            // aktuelle Schnittstelle im Modell setzen
            handle.Communication.PCInterface = m_PcInterface.Value;

            // The gateway parent's type drives several defaults below, and IsEmpty is used on it
            // to tell whether a gateway is there.
            var gw_typeId = handle.GetGatewayParent().ToNotNull().TypeId;
            // The four named PC interfaces set their values and return. Any other value falls
            // through to the type and gateway rules after the switch.
            switch (m_PcInterface.Value)
            {
                // The first matching branch wins. For example, a 3WL whose "COM" property is 3
                // fails the first test and gets 0 from the next branch, while any other COM value
                // gets 1.
                case "Ethernet":
                    // here is the reason: Sentron 3WL connection New: default value 1
                    if (handle.TypeId == TypeId.Sentron3VL || (handle.TypeId == TypeId.Sentron3WL &&
                        handle.GetRawBody().ParameterSetProperties.Get<PMC.Business.Properties.IProperty>("COM").Value.ToInt() != 3) ||
                        handle.TypeId == TypeId.PAC1020 || handle.TypeId == TypeId.PAC3100 || handle.TypeId == TypeId.PAC3120 ||
                        handle.TypeId == TypeId.PAC1500 || handle.TypeId == TypeId.PAC1600 || handle.TypeId == TypeId.ATC5300 ||
                        handle.TypeId == TypeId.Sentron3WT)
                    {
                        // Ethernet
                        handle.Communication.DeviceInterface = 1;
                    }
                    else if (handle.TypeId == TypeId.Sentron3WL)
                    {
                        // Interface 31
                        handle.Communication.DeviceInterface = 0;
                    }
                    else if (handle.TypeId == TypeId.Sentron3VA)
                    {
                        // Interface 33
                        handle.Communication.DeviceInterface = 5;
                    }
                    else if (handle.TypeId == TypeId.COM800 && gw_typeId == TypeId.PAC4200)
                    {
                        handle.Communication.DeviceInterface = 1;
                    }
                    else if (handle.TypeId == TypeId.Sentron3WL10 || handle.TypeId == TypeId.Sentron3VA27)
                    {
                        // Interface USB
                        handle.Communication.DeviceInterface = 0;
                        // For 3WL10 and 3VA27, the Modbus address and Slot1 are set as well as the
                        // interface.
                        handle.Communication.ModbusAddress = 1;
                        handle.Communication.Slot1 = 6;
                    }
                    else if (handle.TypeId.IsATC6x00ATL())
                    {
                        // #825496, if connected with USB to 4820 then use USB connection
                        handle.Communication.DeviceInterface = gw_typeId.IsEmpty() ? 0 : 1; // 0 USB, 1 Ethernet
                    }
                    else if (handle.TypeId != TypeId.PAC2200 && handle.Communication.DeviceInterface != 2)
                    {
                        // The fallback sets 0, except that PAC2200 and devices already set to 2
                        // keep their current value.
                        handle.Communication.DeviceInterface = 0;
                    }
                    return;
                case "S7Dos":
                    // S7Dos gives 3VA the value 5, and every other type gets 3.
                    if (handle.TypeId == TypeId.Sentron3VA)
                    {
                        handle.Communication.DeviceInterface = 5; // Interface33
                    }
                    else
                    {
                        handle.Communication.DeviceInterface = 3; // Interface31
                    }
                    return;
                case "CX01IR":
                    // For CX01IR, ATC6x00ATL types also get Modbus address 1; all other types get
                    // 1.
                    if (handle.TypeId.IsATC6x00ATL())
                    {
                        handle.Communication.DeviceInterface = 7; // Interface31_USB
                        handle.Communication.ModbusAddress = 1;
                    }
                    else
                    {
                        handle.Communication.DeviceInterface = 1; // Ethernet
                    }
                    return;
                case "OverStep7":
                    // OverStep7 leaves the device interface as it is. Only the PCInterface written
                    // above applies.
                    return;
            }
            // && binds tighter than ||, so 3VA enters with any gateway, while 3WL and 3WT enter
            // only under a TD400 gateway.
            if (handle.TypeId == TypeId.Sentron3VA || (handle.TypeId == TypeId.Sentron3WL && gw_typeId == TypeId.TD400 ||
                handle.TypeId == TypeId.Sentron3WT && gw_typeId == TypeId.TD400))
            {
                // Sentron 3VA / TD400
                if (m_PcInterface.InterfaceKind == InterfaceKind.SerialTD500 || m_PcInterface.InterfaceKind == InterfaceKind.SerialTD400 ||
                    m_PcInterface.InterfaceKind == InterfaceKind.SerialUndefined || gw_typeId == TypeId.TD400 || gw_typeId == TypeId.TD500)
                {
                    handle.Communication.DeviceInterface = 4; // Interface33_TD400
                    // These branches overwrite the PCInterface written earlier. TD400 is checked
                    // first, so if both TD400 and TD500 conditions hold, "OverTD400" is used.
                    if (m_PcInterface.InterfaceKind == InterfaceKind.SerialTD400 || gw_typeId == TypeId.TD400)
                    {
                        handle.Communication.PCInterface = "OverTD400";
                    }
                    else if (m_PcInterface.InterfaceKind == InterfaceKind.SerialTD500 || gw_typeId == TypeId.TD500)
                    {
                        handle.Communication.PCInterface = "OverTD";
                    }
                }
                else
                {
                    handle.Communication.DeviceInterface = 5; // Interface33
                }
            }
            else if (handle.TypeId == TypeId.Sentron3WL10 || handle.TypeId == TypeId.Sentron3VA27)
            {
                // 3WL10 and 3VA27 USB or Bluetooth
                if (PCIPort.Instance.IsTD4x0(m_PcInterface.Value))
                {
                    // Used when PCIPort reports the interface value as TD4x0. The Modbus address
                    // is set along with the interface.
                    handle.Communication.DeviceInterface = 4; // Interface_TD400
                    handle.Communication.ModbusAddress = 3; // 7 segment address
                }
                else
                {
                    handle.Communication.DeviceInterface = 1; // Interface31 for both in production
                }
            }
            else
            {
                // The tags removed at the start of the method are added back only on this
                // Bluetooth path, so they do not stay on after another interface is chosen.
                if (m_PcInterface.InterfaceKind == InterfaceKind.Bluetooth)
                {
                    handle.Communication.DeviceInterface = 8; // access point default value
                    if (m_SelectedHandle.TypeId == TypeId.Sentron3VA || m_SelectedHandle.TypeId == TypeId.Sentron3WL)
                    {
                        // Add specific information for bluetooth access point on 3VA and 3WL
                        ((Device)m_SelectedHandle.GetBody()).Tags.Add("TD400Bluetooth");
                        ((Device)m_SelectedHandle.GetBody()).ReadOnlyTags.Add("TD400Bluetooth");
                    }
                }
                else
                {
                    // Outside Bluetooth, a device interface of 1 or 6 is kept, and any other value
                    // becomes 1.
                    handle.Communication.PCInterface = m_PcInterface.Value;
                    if (handle.Communication.DeviceInterface != 1 && handle.Communication.DeviceInterface != 6) // Ethernet for 3VL or Ethernet XML for 4810
                    {
                        // Default Serial
                        handle.Communication.DeviceInterface = 1; // RS485IP
                    }
                }
            }
        }

        private IEnumerable<CockpitCommunicationReportData> GetVisibleLines()
        {
            // VisibleLine accepts only LayoutControlItem instances, so the Cast after the Where
            // cannot fail. Each line takes the item's label and its control's text.
            var res = AccLayoutControlGroupDeviceParameter.Items
                .Where(VisibleLine)
                .Cast<DevExpress.XtraLayout.LayoutControlItem>()
                .Select(x => new CockpitCommunicationReportData
                {
                    Name = x.Text,
                    Value = x.Control.Text
                });

            foreach (var item in res)
                yield return item;

            // The typed foreach casts every top-level row to CategoryRow and every child to
            // PGridEditorRow. A row of another type would throw InvalidCastException.
            foreach (DevExpress.XtraVerticalGrid.Rows.CategoryRow row in propertyGridControlDeviceParameter.Rows)
            {
                foreach (DevExpress.XtraVerticalGrid.Rows.PGridEditorRow r in row.ChildRows)
                {
                    // Grid lines carry the category caption as SubSection. The value is the
                    // display text of record 0, as the grid shows it.
                    yield return new CockpitCommunicationReportData
                    {
                        SubSection = row.Properties.Caption,
                        Name = r.Properties.Caption,
                        Value = propertyGridControlDeviceParameter.GetCellDisplayText(r, 0)
                    };
                }
            }

        }

        private bool VisibleLine(DevExpress.XtraLayout.BaseLayoutItem item)
        {
            // A line is kept only if it is a layout control item that is always visible and has a
            // control. The control must not be a bar dock, and its text must not be empty.
            var current = item as DevExpress.XtraLayout.LayoutControlItem;
            return current != null &&
                   current.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always &&
                   current.Control != null &&
                   !(current.Control is DevExpress.XtraBars.StandaloneBarDockControl) &&
                   !(string.IsNullOrEmpty(current.Control.Text));
        }

    }
}
