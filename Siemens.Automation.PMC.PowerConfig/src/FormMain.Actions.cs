/*
 * Handles the main form's menu, toolbar and tree-list events. Most handlers build a command object
 * and run it through the shared CommandProcessor singleton, or hand the click to the active
 * editable tree-list controller, the active workspace control or a menu helper. Handlers that load
 * project data wrap their work in BeginUpdate/EndUpdate and then run the unsupported-firmware
 * check. Printing devices that are not open is split across two events: BeforeAccepted stores the
 * checked handles in m_DevicesToPrint and AfterAccepted reads them, so their order matters. Option
 * toggles write the new value into Settings.Default, and some also into KernelSettings.Default, so
 * both hold the same value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;

using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.PasswordManager;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Ipc;
using Siemens.Automation.PMC.PowerConfig.Commands;
using Siemens.Automation.PMC.PowerConfig.Properties;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.PowerConfig
{
    public partial class FormMain : XtraForm, IApplication, IApplicationCulture, IApplicationTpf, INavigationContext
    {

        #region Events via WorkspaceControl

        /// <summary>
        /// Only notifies the bar state handler; no other form state changes when the workspace area
        /// gets focus.
        /// </summary>
        private void workspaceControl_Enter(object sender, EventArgs e)
        {
            // Inform bar state handler
            m_BarStateHandler.OnWorkspaceControlEnter();
        }

        #endregion Events via WorkspaceControl

        #region Events via menu file

        /// <summary>
        /// The command's result is not checked, so the search-difference display is cancelled after
        /// every click, even when creating the project fails or is cancelled.
        /// </summary>
        private void barButtonItemNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Execute command
            CommandProcessor.Instance.Do(new CommandCreateProject(m_ProjectHandler, new NewProject()));
            
            //Cancel Search 
            searchDevices.CancelShowingDifferences();

        }

        /// <summary>
        /// EndUpdate runs in the finally block, so the update bracket is closed even if the open
        /// command throws.
        /// </summary>
        private void barButtonItemOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Begin update
            BeginUpdate();

            try
            {
                // Execute command
                if (CommandProcessor.Instance.Do(new CommandOpenProject(m_ProjectHandler, string.Empty)).IsSuccess() && m_TreeListProjectController.FocusedNode != null)
                {   //Cancel Sarch
                    searchDevices.CancelShowingDifferences();
                    
                    // Expand all nodes
                    m_TreeListProjectController.FocusedNode.ExpandAll();
                }
            }
            finally
            {
                // Because this sits in finally, the firmware check runs after every open attempt,
                // including failed or cancelled ones, and only once the update bracket has been
                // closed.
                EndUpdate();

                //check project data for old (i.e. unsupported) firmware versions and open the appropriate dialog
                m_ProjectHandler.CheckForUnsupportedFirmware();

            }
        }

        /// <summary>
        /// e.Index is the clicked position in the list, and it is mapped back by position into
        /// GetEntries(). This works only if the menu shows the entries in the order GetEntries
        /// returns them. ElementAt throws if the index is past the end.
        /// </summary>
        private void barListItemRecentProjects_ListItemClick(object sender, ListItemClickEventArgs e)
        {
            // Get selected project
            string fileNameOfProjectToOpen = m_ProjectHandler.RecentProjects.GetEntries().ElementAt(e.Index).Value;

            // Execute command
            CommandProcessor.Instance.Do(new CommandOpenRecentProject(m_ProjectHandler, fileNameOfProjectToOpen));
        }

        /// <summary>
        /// Save and Save As differ only in the query mode passed to the command. Both refresh the
        /// two trees afterwards whatever the result, so anything the save changed is redrawn at
        /// once.
        /// </summary>
        private void barButtonItemSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Execute command
            CommandProcessor.Instance.Do(new CommandSaveProject(m_ProjectHandler, CommandSaveProject.Query.Overwrite));
            
            // refresh tree of PowerConfig
            treeListProject.Refresh();
            treeListGatewayHierarchy.Refresh();
        }

        private void barButtonItemSaveAs_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Execute command
            CommandProcessor.Instance.Do(new CommandSaveProject(m_ProjectHandler, CommandSaveProject.Query.SaveAs));
            
            // refresh tree of PowerConfig
            treeListProject.Refresh();
            treeListGatewayHierarchy.Refresh();
        }

        /// <summary>
        /// Print preview applies only to the active workspace control; with no active control the
        /// click does nothing.
        /// </summary>
        private void barButtonItemPrintPreview_ItemClick(object sender, ItemClickEventArgs e)
        {
            WorkspaceControl workspaceControl = GetWorkspaceControlActive();

            if (workspaceControl != null)
            {
                // The preview window opens with the location, size and maximized state stored from
                // the last preview.
                CommandPrintPreview command = new CommandPrintPreview(workspaceControl, Settings.Default.PrintingFormLocation, Settings.Default.PrintingFormSize, Settings.Default.PrintingFormIsMaximized);
                // Only a Success result copies the window's final geometry back into the settings;
                // any other result keeps the earlier values.
                if (CommandProcessor.Instance.Do(command) == CommandResult.Success)
                {
                    // regular save as in case of clicking red cross bottom right "Close" does not work !!
                    Settings.Default.PrintingFormLocation = command.FormLocationAndSizeHandler.Location;
                    Settings.Default.PrintingFormSize = command.FormLocationAndSizeHandler.Size;
                    Settings.Default.PrintingFormIsMaximized = command.FormLocationAndSizeHandler.IsMaximized;
                }                
            }
        }

        /// <summary>
        /// Prints the active control directly, with no preview window, so no window geometry is
        /// stored.
        /// </summary>
        private void barButtonItemPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            WorkspaceControl workspaceControl = GetWorkspaceControlActive();

            if (workspaceControl != null)
            {
                CommandProcessor.Instance.Do(new CommandPrint(workspaceControl));
            }
        }

        #endregion Events via menu file

        #region Events selecting devices to print which are not opened already

        /// <summary>
        /// due to windows the deviceselector needs to be recreated each time. 
        /// It cant be only an extra event handler, because otherwise the first time the window is 
        /// opened, the settings are not set
        /// </summary>
        private void deviceSelection_BeforeAccepted(object sender, BeforeAcceptedEventArgs e)
        {
            // Snapshots the checked handles into a new list at this point, replacing any list from
            // an earlier selection; AfterAccepted later works on this snapshot.
            m_DevicesToPrint = e.CheckedHandles.ToList();
        }

        private void deviceSelection_AfterAccepted(object sender, EventArgs e)
        {
            // A null or empty list ends the handler here, so no preview opens when nothing was
            // checked or BeforeAccepted has not run yet.
            if (m_DevicesToPrint == null || m_DevicesToPrint.Count == 0) { return; }

            // Unlike the single-device preview, this command gets the form itself and the stored
            // handle list rather than one workspace control.
            var command = new CommandPrintPreviewAll(this
                , m_DevicesToPrint
                , Settings.Default.PrintingFormLocation
                , Settings.Default.PrintingFormSize
                , Settings.Default.PrintingFormIsMaximized);

            // As with the single-device preview, window geometry is stored only when the command
            // returns Success.
            if (CommandProcessor.Instance.Do(command) == CommandResult.Success)
            {
                // window circus: didnt work to set via event so workaround
                Settings.Default.PrintingFormLocation = command.FormLocationAndSizeHandler.Location;
                Settings.Default.PrintingFormSize = command.FormLocationAndSizeHandler.Size;
                Settings.Default.PrintingFormIsMaximized = command.FormLocationAndSizeHandler.IsMaximized;
            }
        }

        private void deviceSelection_QueryHasCheckBox(object sender, QueryHasCheckBoxEventArgs e)
        {
            // Every node in the selection dialog gets a checkbox, whatever kind of item it holds.
            e.HasCheckBox = true;
        }
        #endregion Events selecting devices to print which are not opened already

        #region Events via menu file

        private void barButtonItemExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Close goes through the normal form-closing path, so the form's closing handlers run
            // just as they do for the window's own close button.
            Close();
        }

        #endregion Events via menu file

        #region Events via menu edit

        private void barButtonItemUndo_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Hide workspace controls editors to prevent cell changed events
            HideWorkspaceControlEditors();

            // Execute command
            CommandProcessor.Instance.Do(new CommandUndo());
        }

        private void barButtonItemRedo_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Hide workspace controls editors to prevent cell changed events
            HideWorkspaceControlEditors();

            // Execute command
            CommandProcessor.Instance.Do(new CommandRedo());
        }

        /// <summary>
        /// Cut, copy and paste share one routing rule. If the active workspace control holds focus,
        /// it handles the system command itself; otherwise the active editable tree list controller
        /// acts. If neither applies, the click is ignored.
        /// </summary>
        private void barButtonItemCut_ItemClick(object sender, ItemClickEventArgs e)
        {
            WorkspaceControl workspaceControl = GetWorkspaceControlActive();

            // ContainsFocus is also true when a child of the control, such as an open cell editor,
            // holds focus.
            if (workspaceControl != null && workspaceControl.ContainsFocus)
            {
                // Cut workspace control
                workspaceControl.ProcessSysCommand(SysCommand.Cut);
            }
            else
            {
                // Cut item
                if (ActiveEditableTreeListController != null)
                {
                    ActiveEditableTreeListController.CutItemsToClipboard();
                }
            }
        }

        private void barButtonItemCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            WorkspaceControl workspaceControl = GetWorkspaceControlActive();

            if (workspaceControl != null && workspaceControl.ContainsFocus)
            {
                // Copy from workspace control
                workspaceControl.ProcessSysCommand(SysCommand.Copy);
            }
            else
            {
                // Copy has a third path. With no editable tree list active, the first selected
                // library item is copied through a command that works on the project's object
                // handler.
                if (ActiveEditableTreeListController != null)
                {
                    ActiveEditableTreeListController.CopyItemsToClipboard();
                }
                else
                {
                    CommandProcessor.Instance.Do(new CommandCopyLibraryItemToClipboard(m_ProjectHandler.Project.ObjectHandler, treeListLibrary.GetFirstSelected<LibraryItemTypeId>()));
                }
            }
        }

        private void barButtonItemPaste_ItemClick(object sender, ItemClickEventArgs e)
        {
            WorkspaceControl workspaceControl = GetWorkspaceControlActive();

            if (workspaceControl != null && workspaceControl.ContainsFocus)
            {
                // Paste into workspace control
                workspaceControl.ProcessSysCommand(SysCommand.Paste);
            }
            else
            {
                // Paste into item of active tree list view
                if (ActiveEditableTreeListController != null)
                {
                    // FocusedPopupMenuNode is the paste target. If no node is focused, GetItem gives
                    // null and the controller pastes at the project root.
                    ActiveEditableTreeListController.PasteItemFromClipboard(ActiveEditableTreeListController.FocusedPopupMenuNode.GetItem<IProjectItemHandle>());
                }
            }
        }

        /// <summary>
        /// Delete only ever goes to the tree list controller, even when a workspace control has
        /// focus.
        /// </summary>
        private void barButtonItemDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Delete item
            if (ActiveEditableTreeListController != null)
            {
                ActiveEditableTreeListController.DeleteItems();
            }
        }

        private void barButtonItemRename_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Rename item
            if (ActiveEditableTreeListController != null)
            {
                // Editing is switched on just before the editor opens. treeList_HiddenEditor
                // switches it off again when the editor closes, so the tree is editable only
                // during a rename started here.
                ActiveEditableTreeListController.TreeList.OptionsBehavior.Editable = true;
                ActiveEditableTreeListController.TreeList.ShowEditor();
            }
        }

        #endregion Events via menu edit

        #region Events via menu device

        /// <summary>
        /// Uses the same pattern as opening a project: an update bracket with EndUpdate in finally,
        /// then the firmware check, because an import also brings in device data.
        /// </summary>
        private void barButtonItemImportDevice_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ActiveEditableTreeListController != null)
            {
                BeginUpdate();

                try
                {
                    ActiveEditableTreeListController.ImportItem();
                }
                finally
                {
                    EndUpdate();

                    //check project data for old (i.e. unsupported) firmware versions and open the appropriate dialog
                    m_ProjectHandler.CheckForUnsupportedFirmware();
                }
            }
        }

        /// <summary>
        /// Export runs without the update bracket and without the firmware check that import uses.
        /// </summary>
        private void barButtonItemExportDevice_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ActiveEditableTreeListController != null)
            {
                ActiveEditableTreeListController.ExportItem();
            }
        }

        /// <summary>
        /// The clicked item's Tag, taken as a string, identifies the menu entry. A Tag that is not
        /// a string arrives as null because of the as cast.
        /// </summary>
        private void barButtonItemDevice_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Delegate event
            m_DeviceMenu.OnItemClick(e.Item.Tag as string);
        }

        #endregion Events via menu device

        #region Events via menu view

        /// <summary>
        /// The view menu follows the same Tag-based delegation, with web entries going to a
        /// separate handler.
        /// </summary>
        private void barCheckItemView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Delegate event
            m_ViewsMenu.OnItemClick(e.Item.Tag as string);
        }

        private void barCheckItemView_WebItemClick(object sender, ItemClickEventArgs e)
        {
            // Delegate event
            m_ViewsMenu.OnWebItemClick(e.Item.Tag as string);
        }

        #endregion Events via menu view

        #region Events via menu tools

        /// <summary>
        /// The Tag holds the language key. The direct cast throws if Tag is not a string.
        /// </summary>
        private void barCheckItemLanguage_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Execute command
            CommandProcessor.Instance.Do(new CommandSetCulture(this, Languages.Instance.GetLanguage((string)e.Item.Tag)));
        }

        /// <summary>
        /// The IEC and UL handlers differ only in the phase identifier type; both pass false as the
        /// last argument.
        /// </summary>
        private void barCheckItemIEC_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Execute command
            CommandProcessor.Instance.Do(new CommandSetPhaseIdentifier(this, PhaseIdentifierType.IEC, false));
        }

        private void barCheckItemUL_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Execute command
            CommandProcessor.Instance.Do(new CommandSetPhaseIdentifier(this, PhaseIdentifierType.UL, false));
        }

        /// <summary>
        /// The Celsius and Fahrenheit handlers mirror the phase identifier pair and differ only in
        /// the unit passed.
        /// </summary>
        private void barCheckItemCelsius_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Execute command
            CommandProcessor.Instance.Do(new CommandSetTemperatureUnit(this, TemperatureUnitType.Celsius, false));
        }

        private void barCheckItemFahrenheit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Execute command
            CommandProcessor.Instance.Do(new CommandSetTemperatureUnit(this, TemperatureUnitType.Fahrenheit, false));
        }

        private void barCheckItemOpenLastProject_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Only the setting is stored; the project currently open is not touched here.
            Settings.Default.OpenLastProject = ((BarCheckItem)e.Item).Checked;
        }

        private void barCheckItemShowVersion_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // After storing the setting, the device of every open document has AdjustParameter
            // called, so open views react to the new value at once.
            Settings.Default.ShowVersion = ((BarCheckItem)e.Item).Checked;

            // check all opened devices
            foreach (var openedWorkspaceControl in documentManager.GetAllDocumentControls<WorkspaceControl>())
            {
                // Documents with no selected item are skipped; any selected item is cast directly
                // to Device.
                if (openedWorkspaceControl.SelectedItem != null)
                {
                    ((Device)openedWorkspaceControl.SelectedItem).AdjustParameter();
                }
            }
        }

        //BarCheckItemDeviceFirmwareCheckOnCheckedChanged corresponds to DeviceFwCheck
        private void BarCheckItemDeviceFirmwareCheckOnCheckedChanged(object sender, ItemClickEventArgs e)
        {
            // The chained assignment writes the same checked value into both the kernel settings
            // and the application settings.
            KernelSettings.Default.DeviceFwCheck = Settings.Default.DeviceFwCheck = ((BarCheckItem)e.Item).Checked;

            //retrieve the latest firmwares from offliner file if the checkbox has been switched on
            if (KernelSettings.Default.DeviceFwCheck)
            {
                // Firmware data is queried only when the option is switched on; switching it off
                // clears nothing here.
                Siemens.Automation.PMC.Business.Update.UpdateCheckerPublic.QueryLatestFirmwares();
            }

            //cause a reevaluation of the problems detection
            m_ConsistencyChecker.ForciblyRequestCheck();
		}
		
        /// <summary>
        /// Follows the firmware toggle: both settings get the same value, and work happens only
        /// when the option is switched on.
        /// </summary>
        private void BarCheckItemPowerConfigVersionCheckOnCheckedChanged(object sender, ItemClickEventArgs e)
        {
            KernelSettings.Default.PcfgVersionCheck = Settings.Default.PcfgVersionCheck = ((BarCheckItem)e.Item).Checked;

            //check for newer version of PowerConfig if check has been switched on
            if (KernelSettings.Default.PcfgVersionCheck)
            {
                // The check starts asynchronously, so the click returns without waiting for it to
                // finish.
                Siemens.Automation.PMC.Business.Update.UpdateCheckerPublic.RunUpdateCheckAsync();
            }
        }

        private void barButtonItemManagePasswords_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The password manager works on the open project's index, and the using block disposes
            // the form once the modal dialog closes.
            using (PasswordManager form = new PasswordManager(this.m_ProjectHandler.Project.Index))
                form.ShowDialog();
        }

        private void barButtonItemResetSavedPasswords_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Ask whether saved passwords are to be deleted
            DialogResult result = FeedbackHandler.Show(PMC.Properties.Resource.ResetSavePasswords_CAT_MESSAGE, "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question);

            // Only a Yes answer deletes anything, and only if the file exists; a missing file
            // means there is nothing to reset.
            if (result == DialogResult.Yes) // delete
            {
                if (System.IO.File.Exists(PasswordSafe.DefaultPSafeFile))
                {
                    try
                    {
                        // A failed delete, for example on a locked file, is only logged and not
                        // shown to the user, so the click still returns normally.
                        System.IO.File.Delete(PasswordSafe.DefaultPSafeFile);
                    }
                    catch (Exception ex)
                    {
                        s_Logger.ErrorFormat("Could not delete password safe file {0}: {1}",PasswordSafe.DefaultPSafeFile,ex);
                    }
                }
            }
        }

        private void barButtonItemResetDialogDisplay_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The ignore list is reset in the kernel settings first, then serialized into the
            // application setting and saved, so the reset lasts past a restart.
            KernelSettings.Default.DialogsToIgnore.Reset();
            Settings.Default.DialogsToIgnore = KernelSettings.Default.DialogsToIgnore.ToSaveString();
            SaveSettings();
        }
        #region Events connected with S7PGPCInterface

        private void barButtonItemSetPGPCInterface_ItemClick(object sender, ItemClickEventArgs e)
        {
            // If the S7DOS software is not installed, the click does nothing and shows no message.
            if (S7PGPCInterface.IsS7DosInstalled())
            {
                using (var form = new ProfibusSettings())
                    form.ShowDialog();
            }
        }

        /// <summary>
        /// Runs each time the submenu asks for its items, so the interface list is rebuilt from
        /// scratch every time it opens.
        /// </summary>
        private void barSubItemDcpInterface_GetItemData(object sender, EventArgs e)
        {
            // remove all subitems
            foreach (var barItem in (new List<BarItemLink>(barSubItemDcpInterface.ItemLinks.OfType<BarItemLink>())).Select(x => x.Item))
            {
                barManager.Items.Remove(barItem);
            }

            // first submenu item is checked
            var hashCode = "DcpInterface".GetHashCode();
            var dcpInterfaceInfoTuples = GetDcpInterfaces().ToArray();
            // With no interfaces, one disabled placeholder entry is shown so the submenu never
            // opens empty.
            if (dcpInterfaceInfoTuples.Length == 0)
            {
                var barEmpty = new BarButtonItem(barManager, PMC.Properties.Resource.MenuEntryEmpty);
                barEmpty.Enabled = false;
                barSubItemDcpInterface.AddItem(barEmpty);
            }
            else
            {
                foreach (var tuple in dcpInterfaceInfoTuples)
                {
                    // Each tuple's first item becomes the caption and its second, the identifier,
                    // is kept in Tag and compared with the saved setting.
                    var barItem = new BarCheckItem(barManager)
                    {
                        Caption = tuple.Item1,
                        Tag = tuple.Item2,
                        GroupIndex = hashCode,
                        CheckStyle = BarCheckStyles.Radio
                    };
                    // Every new item gets the same GroupIndex, so its radio style keeps at most
                    // one interface checked. The first interface is checked, plus any one that
                    // matches the saved setting.
                    if (tuple.Equals(dcpInterfaceInfoTuples[0]) || tuple.Item2 == Settings.Default.DcpInterface)
                    {
                        // Example: with interfaces A, B and C and a saved setting of B, A is
                        // checked first, then B is checked, which unchecks A in the radio group
                        // and leaves B selected. If the saved setting matches none of them, A
                        // stays checked.
                        barItem.Checked = true;
                    }

                    // The click handler stores the clicked item's identifier in both the kernel
                    // and the application settings; nothing else happens here.
                    barItem.ItemClick += (s, e1) =>
                    {
                        KernelSettings.Default.DcpInterface = Settings.Default.DcpInterface = e1.Item.Tag.ToString();
                        //------------------------------------------------------------------------
                        // Note:
                        // As of now no further action is needed.
                        //------------------------------------------------------------------------
                    };

                    barSubItemDcpInterface.AddItem(barItem);
                }
            }
        }

        #endregion

        #endregion Events via menu tools

        #region Events via menu online

        private void barCheckItemActivateOnlineView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The argument is the negation of the current state, so one click asks to start a
            // stopped runtime or stop a running one.
            Runtime.Runtime.Instance.StartRuntime(!Runtime.Runtime.Running);

            // No start - Restore unpressed state
            if (!Runtime.Runtime.Running)
            {
                // This also covers a stop: Running is false afterwards, so the check item ends up
                // unchecked in that case too.
                barCheckItemActivateOnlineView.Checked = false;
            }
        }

        #endregion Events via menu online

        #region Events via menu window

        /// <summary>
        /// Every docked panel, grid and bar layout is reset first. The dynamically added menus and
        /// the view menu are updated afterwards, so they are built against the restored layout.
        /// </summary>
        private void barButtonItemRestoreLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Reset layout to defaults
            m_DockPanelHandler.ResetToDefaults();
            m_GridViewQuickSearchResultsController.ResetToDefaults();
            m_GridViewChecksController.ResetToDefaults();
            m_GridViewSystemTraceController.ResetToDefaults();
            m_BarStateHandler.ResetToDefaults();
            PasswordManager.ResetLayout();
            UpdateDynamicallyAddedMenus();
            m_ViewsMenu.Update(null);
        }

        #endregion Events via menu window

        #region Events via menu help

        /// <summary>
        /// The three help handlers differ only in the navigator passed: table of contents, index or
        /// search.
        /// </summary>
        private void barButtonItemHelpContents_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Execute command
            CommandProcessor.Instance.Do(new CommandShowHelp(this, helpProvider, HelpNavigator.TableOfContents));
        }

        private void barButtonItemHelpIndex_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Execute command
            CommandProcessor.Instance.Do(new CommandShowHelp(this, helpProvider, HelpNavigator.Index));
        }

        private void barButtonItemHelpSearch_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Execute command
            CommandProcessor.Instance.Do(new CommandShowHelp(this, helpProvider, HelpNavigator.Find));
        }

        private void barButtonItemHelpSupportService_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The support page opens through a command, like the other menu actions.
            CommandProcessor.Instance.Do(new CommandOpenLink(@"https://support.example/lowvoltage/technical-support"));

        }

        private void barButtonItemCheckForUpdates_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The check runs synchronously, so the UI thread waits for it; the internal update
            // check below uses the same call on the internal checker.
            Business.Update.UpdateCheckerPublic.RunUpdateCheckSync(true);
        }

        private void barButtonItemHelpAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The about box reuses the splash screen, called with true.
            FormAbout.SplashScreen(true);
        }

        private void barButtonItemCheckForInternalUpdates_ItemClick(object sender, ItemClickEventArgs e)
        {
            Business.Update.UpdateCheckerInternal.RunUpdateCheckSync(true);
        }

        private void barButtonItemOSSTexts_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The using block disposes the dialog once it closes.
            using(var dlg = new OSSTextsDialog())
                dlg.ShowDialog();
        }

        #endregion Events via menu help

        #region Events via landing page

        private void barButtonItemOpenDevice_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens at most ten selected items, each through its own command with a one-element
            // array. For example, with 15 selected only the first 10 open. ToArray captures the
            // selection before any command runs, so a selection change caused by opening does not
            // affect the loop.
            foreach (var device in ActiveEditableTreeListController.TreeList.GetSelected<IProjectItemHandle>().Take(10).ToArray())
            {
                CommandProcessor.Instance.Do(new CommandOpenItem(new IProjectItemHandle[] { device }));
            }
        }

        #endregion Events via landing page

        #region Events via tree list

        private void barSubItemAdd_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ActiveEditableTreeListController != null)
            {
                // The new item goes under the node the popup menu was opened on. The clicked
                // item's Tag holds the LibraryItemTypeId whose TypeId picks the type to create.
                IProjectItemHandle parent = ActiveEditableTreeListController.FocusedPopupMenuNode.GetItem<IProjectItemHandle>();

                ActiveEditableTreeListController.CreateProjectItem(((LibraryItemTypeId)e.Item.Tag).TypeId, parent);
            }
        }

        private void barButtonItemBackward_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Backward and forward only delegate to the navigation handler, which keeps the
            // history.
            m_NavigationHandler.NavigateBackward();
        }

        private void barButtonItemForward_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_NavigationHandler.NavigateForward();
        }

        private void treeList_CompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {
            // A new NodeComparer is created for every comparison. Its result follows the IComparer
            // sign convention: negative when Node1 sorts first.
            IComparer comparer = new NodeComparer();
            
            e.Result = comparer.Compare(e.Node1, e.Node2);
        }

        private void treeList_CustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
        {
            // Edit-status images from imageListEditStatus are drawn by the shared controller
            // method, so all tree lists draw them the same way.
            TreeListController.OnCustomDrawNodeImages(e, this.imageListEditStatus);
        }

        private void treeList_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            // The library tree looks up its image by the node's LibraryItem, while the project
            // tree below uses its IProjectItemHandle; both go through the same image index lookup.
            e.NodeImageIndex = TreeListController.GetDeviceImageIndex(e.Node.GetItem<LibraryItem>());
        }

        private void treeList2_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            e.NodeImageIndex = TreeListController.GetDeviceImageIndex(e.Node.GetItem<IProjectItemHandle>());
        }

        private void treeList_HiddenEditor(object sender, EventArgs e)
        {
            // Only a TreeList sender is handled. This ends the editable window that the rename
            // handler opened.
            TreeList treeList = sender as TreeList;

            if (treeList != null)
            {
                treeList.OptionsBehavior.Editable = false;
            }
        }

        private void treeList_SelectionChanged(object sender, EventArgs e)
        {
            // Selection changed
            int projectSelCount = treeListProject.Selection.Count;
            // Both trees are counted and the larger count is shown. For example, 3 selected in the
            // project tree and 0 in the gateway tree gives 3. A null resource string becomes an
            // empty format, which gives an empty caption instead of an exception.
            int gatewaySelCount = treeListGatewayHierarchy.Selection.Count;

            // Display number of selected items
            barStaticItemNumberOfSelItems.Caption = string.Format(Properties.Resources.SelectedItems_CAT_MESSAGE ?? "", Math.Max(projectSelCount, gatewaySelCount));
        }

        /// <summary>
        /// This applies to every node in the library tree, not just the root, so no library node
        /// can be collapsed.
        /// </summary>
        private void treeListLibrary_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            // Prevent collapsing of "library" node
            e.CanCollapse = false;
        }

        private void treeListLibrary_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            // Only nodes carrying a LibraryItemTypeId can be dragged; every other node in the
            // library tree refuses to drag.
            e.CanDrag = e.Node.GetItem<LibraryItemTypeId>() != null;
        }

        #endregion Events via tree list
    }                   
}                       
