/*
 * Event handlers for the device communication panel: the device-parameter property grid, the
 * edit-mode toggle, single editors for TCP host and port, Modbus address, external identifier and
 * Profibus address, and the toolbar buttons that apply, read or discard connection settings. Every
 * editor commit goes through DisplayHelper.SetItemValue, with the selected handle's notification
 * handler and a lambda that writes one value into m_SelectedHandle; most editors commit both on
 * Validated and on Enter. m_IsEditMode, set by the toggle, decides how value cells are painted.
 * Accept runs the device's "ChangeConnection" command and upload runs "ReadConnectionSettings",
 * both against the grid's property source, and m_ResetValues holds the state that discard and a
 * failed accept fall back to.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using SR=Siemens.Automation.PMC.Properties.Resource;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    partial class CommunicationDisplayControl
    {
        #region Events
        /// <summary>
        /// Picks an outcome from the EditorFormat of the focused row's property. Address-style
        /// formats clear the row's error, station-name formats set the event's error text to the
        /// station-name format message, and any other format, or a property with no EditorFormat,
        /// leaves the event as it is. e.Valid is not changed here.
        /// </summary>
        private void propertyGridControlDeviceParameter_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            PropertyGridControl pgc = sender as PropertyGridControl;
            if (pgc != null)
            {
                BaseRow s = pgc.FocusedRow;
                PropertyGridProperty prop = GetProperty(sender as PropertyGridControl, s);
                if (prop != null && prop.EditorFormat != null)
                {
                    switch (prop.EditorFormat)
                    {
                        case "IPAddress":
                        case "Slot1_PROFINET_IPAddress":
                        case "Slot2_PROFINET_IPAddress":
                        case "Slot1_PROFIBUSAddress":
                        case "Slot2_PROFIBUSAddress":
                        case "Slot1_RS485_Address":
                        case "Slot2_RS485_Address":
                        case "Slot1_RS232_Address":
                        case "ExternalDns":
                        case "ExternalIpAddress":
                        case "ExternalNetmask":
                        case "ExternalGateway":
                        case "InternalDns":
                        case "InternalIpAddress":
                        case "InternalNetmask":
                        case "InternalGateway":
                        case "ComProfinet_0_CONF_COM_IPv4_SUITE_Host_Address":
                        case "ComProfinet_1_CONF_COM_IPv4_SUITE_Host_Address":
                        case "ComProfinet_0_CONF_COM_IPv4_SUITE_Subnet_Mask":
                        case "ComProfinet_1_CONF_COM_IPv4_SUITE_Subnet_Mask":
                        case "ComProfinet_0_CONF_COM_IPv4_SUITE_Gateway_Address":
                        case "ComProfinet_1_CONF_COM_IPv4_SUITE_Gateway_Address":
                            // An empty string clears any error currently shown on this row.
                            pgc.SetRowError(s.Properties, "");
                            break;
                        case "Slot1_PROFINET_StationName":
                        case "Slot2_PROFINET_StationName":
                        case "COM35_StationName":
                        case "ComProfinet_0_CONF_COM_PROFINET_DEVICE_NAME":
                        case "ComProfinet_1_CONF_COM_PROFINET_DEVICE_NAME":
                            e.ErrorText = SR.ErrorMsgDetailsPNModuleStationNameFormatDetails_CAT_MESSAGEDETAILS;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only while a combo box is the active editor, so a new selection is written into the
        /// property right away rather than when the cell is committed. It works on the
        /// propertyGridControlDeviceParameter field, not on sender, and refreshes and refocuses the
        /// grid even when no property matches the row.
        /// </summary>
        private void propertyGridControlDeviceParameter_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (((PropertyGridControl)sender).ActiveEditor is ComboBoxEdit)
            {
                PropertyGridProperty prop = GetProperty(propertyGridControlDeviceParameter, e.Row);
                if (prop != null)
                {
                    // GetSource returns the grid's property collection, and SetValue stores
                    // e.Value into that source.
                    prop.SetValue(propertyGridControlDeviceParameter.GetSource(), e.Value);
                }
                propertyGridControlDeviceParameter.Refresh();
                propertyGridControlDeviceParameter.FocusFirst();
            }
        }

        private void propertyGridControlDeviceParameter_CustomDrawRowValueCell(object sender, CustomDrawRowValueCellEventArgs e)
        {
            // Cells can only be edited when the runtime is not running and the project is not a
            // Step 7 project. This reads m_SelectedHandle.Index.Project, so a handle must be
            // selected before the grid paints.
            bool stepProjects = (!Runtime.Runtime.Instance.Running && !m_SelectedHandle.Index.Project.IsStep7Project);

            // Cells are painted white only when edit mode is on and stepProjects is true.
            // Otherwise Color.Empty keeps the grid's default background.
            if (!m_IsEditMode || !stepProjects)
            {
                e.Appearance.BackColor = Color.Empty;
            }
            else
            {
                e.Appearance.BackColor = Color.White;
            }
        }

        private void imageComboBoxEditDeviceParameterDeviceInterface_EditValueChanged(object sender, EventArgs e)
        {
            DisplayHelper.SetItemValue(
                sender, this.m_SelectedHandle.GetNotificationHandler(), () =>
                {
                    // The edit value is cast straight to string, so the combo items must carry
                    // string values. UpdateDeviceInterface then rebuilds the view for the new
                    // interface.
                    m_DeviceInterfaceSettings.SetDeviceInterface((string)((ImageComboBoxEdit)sender).EditValue);
                    this.UpdateDeviceInterface();
                }, this.AccLayoutControl);
        }

        private void repositoryItemToggleSwitchDeviceParameter_EditValueChanged(object sender, EventArgs e)
        {
            ToggleSwitch ts = (ToggleSwitch)sender;
            // DoValidate commits the switch's pending value, so IsOn reflects the user's new
            // choice.
            ts.DoValidate();
            bool editmode = ts.IsOn;
            m_IsEditMode = editmode;
            // Image index 1 marks read/write and index 0 marks read-only.
            barEditItemDeviceParameterRW.ImageIndex = m_IsEditMode ? 1 : 0;

            UpdateReadOnlyState();

            // The refresh repaints the value cells, so CustomDrawRowValueCell applies the new
            // m_IsEditMode.
            propertyGridControlDeviceParameter.Refresh();
        }

        /// <summary>
        /// Each spin moves the value by 100 instead of the editor's own increment. For example, 500
        /// goes up to 600 or down to 400. When the value already sits at MaxValue (going up) or
        /// MinValue (going down), e.Handled stays false and the editor's default spin handling
        /// applies.
        /// </summary>
        private void repResponse_Spin(object sender, SpinEventArgs e)
        {
            SpinEdit spinner = (SpinEdit)sender;
            if (e.IsSpinUp && spinner.Properties.MaxValue > spinner.Value)
            {
                ((SpinEdit)sender).Value += 100;
                e.Handled = true;

            }
            if (!e.IsSpinUp && spinner.Properties.MinValue < spinner.Value)
            {
                ((SpinEdit)sender).Value -= 100;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Commits the typed host address when the editor loses focus. The KeyPress handler below
        /// does the same write when Enter is pressed.
        /// </summary>
        private void textEditDeviceParameterHostAddress_Validated(object sender, EventArgs e)
        {
            TextEdit edit = (TextEdit)sender;
            DisplayHelper.SetItemValue(
                sender, this.m_SelectedHandle.GetNotificationHandler(), () =>
                {
                    // The text is parsed with HostAddress.FromStorageString, so it must be in that
                    // storage format.
                    this.m_SelectedHandle.Communication.Tcp.HostAddress =
                        HostAddress.FromStorageString((string)edit.EditValue);
                }, this.AccLayoutControl);
        }

        private void textEditDeviceParameterHostAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                TextEdit edit = (TextEdit)sender;
                DisplayHelper.SetItemValue(
                    sender, this.m_SelectedHandle.GetNotificationHandler(), () =>
                    {
                        this.m_SelectedHandle.Communication.Tcp.HostAddress =
                            HostAddress.FromStorageString((string)edit.EditValue);
                    }, this.AccLayoutControl);
            }
        }

        /// <summary>
        /// Commits the port on validation. Convert.ToUInt16 throws OverflowException inside the
        /// lambda for a value below 0 or above 65535.
        /// </summary>
        private void spinEditDeviceParameterPort_Validated(object sender, EventArgs e)
        {
            SpinEdit edit = (SpinEdit)sender;
            DisplayHelper.SetItemValue(
                sender, this.m_SelectedHandle.GetNotificationHandler(), () =>
                {
                    this.m_SelectedHandle.Communication.Tcp.Port =
                        Convert.ToUInt16(edit.EditValue, CultureInfo.CurrentCulture);
                }, this.AccLayoutControl);
        }

        private void spinEditDeviceParameterPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                SpinEdit edit = (SpinEdit)sender;
                DisplayHelper.SetItemValue(
                    sender, this.m_SelectedHandle.GetNotificationHandler(), () =>
                    {
                        this.m_SelectedHandle.Communication.Tcp.Port =
                            Convert.ToUInt16(edit.EditValue, CultureInfo.CurrentCulture);
                    }, this.AccLayoutControl);
            }
        }

        /// <summary>
        /// Stores the spin value as the device's Modbus address. The Enter-key handler further down
        /// writes the same value.
        /// </summary>
        private void spinEditDeviceParameterModbusAddress_Validated(object sender, EventArgs e)
        {
            SpinEdit edit = (SpinEdit)sender;
            DisplayHelper.SetItemValue(
                sender, this.m_SelectedHandle.GetNotificationHandler(), () =>
                {
                    this.m_SelectedHandle.Communication.ModbusAddress = Convert.ToInt32(edit.EditValue);
                }, this.AccLayoutControl);
        }

        /// <summary>
        /// Rejects an external identifier that another device behind the same gateway already uses.
        /// When GetUDCGateway returns null, the check runs against an empty local dictionary, so
        /// every value is accepted.
        /// </summary>
        private void spinEditDeviceParameterExternalIdentifier_Validating(object sender, CancelEventArgs e)
        {
            SpinEdit spinner = (SpinEdit)sender;
            int NewValue = Convert.ToInt32(spinner.EditValue);

            // The dictionary keys are NameAndObjId strings and the values are identifiers.
            Dictionary<string, int> distinctNumber = new Dictionary<string, int>();
            var owner = m_SelectedHandle.GetUDCGateway();
            if (owner != null)
            {
                distinctNumber = owner.Communication.ExtModbusAddressMap;
            }

            // If NewValue is already in the gateway map, a selected device whose NameAndObjId has
            // no entry yet does not own it.
            if (distinctNumber.Values.Contains(NewValue))
            {
                int currentValue;
                if (!distinctNumber.TryGetValue(m_SelectedHandle.NameAndObjId, out currentValue) || currentValue != NewValue)
                {
                    // Example: the map is {"Pump[12]": 5}, the selected device is "Valve[7]" and
                    // the new value is 5. This finds "Pump[12]", and the split keeps "Pump" for
                    // the warning. FirstOrDefault cannot return a null key here because Contains
                    // was true just above.
                    string nameandId = distinctNumber.FirstOrDefault(x => x.Value == NewValue).Key.ToString();
                    string name = nameandId.Split('[')[0];
                    // The warning cancels validation, so the duplicate value is not written by the
                    // Validated handler.
                    FeedbackHandler.Show(
                        string.Format(SR.ErrSetExtModbusAddress, name),
                        "", PmcFeedbackBoxButton.OK,
                        PmcFeedbackBoxIcon.Warning,
                        PmcFeedbackBoxAcceptButton.OK);
                    e.Cancel = true;
                }
            }
            else
            {
                // A free value is recorded right away under this device's key in the dictionary
                // from ExtModbusAddressMap. It replaces any earlier value for the device, so later
                // checks see the new number as taken by this device.
                distinctNumber[m_SelectedHandle.NameAndObjId] = NewValue;
            }
        }

        /// <summary>
        /// Runs only when Validating did not cancel, and writes the accepted identifier to the
        /// device.
        /// </summary>
        private void spinEditDeviceParameterExternalIdentifier_Validated(object sender, EventArgs e)
        {
            SpinEdit edit = (SpinEdit)sender;
            DisplayHelper.SetItemValue(
                sender, this.m_SelectedHandle.GetNotificationHandler(), () =>
                {
                    this.m_SelectedHandle.Communication.ExternalIdentifier = Convert.ToInt32(edit.EditValue);
                }, this.AccLayoutControl);
        }

        private void spinEditDeviceParameterModbusAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                SpinEdit edit = (SpinEdit)sender;
                DisplayHelper.SetItemValue(
                    sender, this.m_SelectedHandle.GetNotificationHandler(), () =>
                    {
                        this.m_SelectedHandle.Communication.ModbusAddress = Convert.ToInt32(edit.EditValue);
                    }, this.AccLayoutControl);
            }
        }

        private void spinEditDeviceParameterExternalIdentifier_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                SpinEdit edit = (SpinEdit)sender;
                var validatingArgs = new CancelEventArgs();
                // Pressing Enter does not raise Validating, so the uniqueness check is called by
                // hand, and a cancelled check skips the write.
                spinEditDeviceParameterExternalIdentifier_Validating(sender, validatingArgs);
                if (validatingArgs.Cancel)
                {
                    return;
                }
                DisplayHelper.SetItemValue(
                    sender, this.m_SelectedHandle.GetNotificationHandler(), () =>
                    {
                        this.m_SelectedHandle.Communication.ExternalIdentifier = Convert.ToInt32(edit.EditValue);
                    }, this.AccLayoutControl);
            }
        }

        /// <summary>
        /// Commits the Profibus address on validation. The Enter-key handler below writes the same
        /// value.
        /// </summary>
        private void spinEditDeviceParameterProfibusAddress_Validated(object sender, EventArgs e)
        {
            SpinEdit edit = (SpinEdit)sender;
            DisplayHelper.SetItemValue(
                sender, this.m_SelectedHandle.GetNotificationHandler(), () =>
                {
                    this.m_SelectedHandle.Communication.Profibus.Address = Convert.ToInt32(edit.EditValue);
                }, this.AccLayoutControl);
        }

        private void spinEditDeviceParameterProfibusAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                SpinEdit edit = (SpinEdit)sender;
                DisplayHelper.SetItemValue(
                    sender, this.m_SelectedHandle.GetNotificationHandler(), () =>
                    {
                        this.m_SelectedHandle.Communication.Profibus.Address = Convert.ToInt32(edit.EditValue);
                    }, this.AccLayoutControl);
            }
        }

        private void textEditDeviceParameterHostAddress_EditValueChanged(object sender, EventArgs e)
        {
            // A ping result shown earlier belonged to the old address, so it is hidden as soon as
            // the text changes.
            ShowPingResult(PingResult.Hide);
        }

        private void barButtonItemDeviceParameterAcceptChanges_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Pushes pending editor text into the grid source before the command reads it.
            UpdateEditorValues();

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Only Sentron 3VA devices get the extra address check. Returning here still runs
                // the finally block, which restores the cursor.
                if (m_SelectedHandle.TypeId == TypeId.Sentron3VA)
                {
                    if (!ValidateDeviceAddresses())
                    {
                        return;
                    }
                }

                // Snapshots m_ResetValues before the command runs, so a failed command restores
                // the reset state it had beforehand.
                Dictionary<string, object> resetValues = m_ResetValues.ToDictionary(entry => entry.Key,
                                           entry => entry.Value);

                var device = m_SelectedHandle.GetBody<Device>();
                device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["ChangeConnection"],
                    x =>
                    {
                        ((IConnectionProperties)x).ConnectionProperties =
                            () => (PropertyGridProperties)propertyGridControlDeviceParameter.GetSource();

                        // Differences found during device validation are not accepted for this
                        // command.
                        x.DeviceValidationDifferenceIsAllowed = false;

                    });
                if (device.CmdDeviceActionSucceed)
                {
                    UpdateDeviceInterface();
                }
                else
                {
                    m_ResetValues = resetValues;
                }
                // Runs after success and after failure, so the modified state matches the outcome.
                CheckModified();
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void barButtonItemUploadDeviceParameter_ItemClick(object sender, ItemClickEventArgs e)
        {
            var device = m_SelectedHandle.GetBody<Device>();

            UpdateEditorValues();

            this.Cursor = Cursors.WaitCursor;

            try
            {
                // The read command is issued only when the grid holds at least one property,
                // because it fills those same properties.
                if (((PropertyGridProperties)propertyGridControlDeviceParameter.GetSource()).Count != 0)
                {
                    device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["ReadConnectionSettings"],
                    x =>
                    {
                        ((IConnectionProperties)x).ConnectionProperties =
                            () => (PropertyGridProperties)propertyGridControlDeviceParameter.GetSource();
                    });
                }

                // Guards against the control having been disposed while the command ran, before
                // the interface view is rebuilt.
                if (!this.IsDisposed)
                {
                    UpdateDeviceInterface();
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        private void barButtonItemDeviceParameterDiscard_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Returns the parameters to the stored reset values without sending anything to the
            // device.
            ResetDeviceParameters();
        }
        #endregion
    }
}
