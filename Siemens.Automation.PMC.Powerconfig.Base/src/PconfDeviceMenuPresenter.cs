/*
 * Builds the Device menu and toolbar entries for the device selected in the PTView panel, and
 * keeps their enabled state in step with the connection state and with broken rules. The
 * constructor subscribes to tree-selection, grid-selection, connection-state and project-closed
 * events on the controller. It also fixes a table of positions for named entries. On each
 * selection the device's actions become menu entries, either placed directly under "cmdDevice" at
 * a fixed position or nested under an Online Services submenu, and a toolbar separator plus four
 * buttons are built. Enabling always follows one pattern: enable everything when connected, invert
 * the Connect entries, and allow Download only when the connected device has no error-severity
 * broken rule. The broken-rules subscription on the active project is held as a detach delegate,
 * dropped when the project closes and attached again on the next selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Reporting;

using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;


using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// This class is used to generate the static main menu for the device in the toolStripMenu in the Powerconfig
    /// </summary>
    public class PconfDeviceMenuPresenter : IPresenter
    {
        /// <summary>
        /// The ID of the selected device
        /// </summary>
        public int SelectedDeviceID
        {
            // Returns -1 while no device is selected, so callers must check for -1 before using
            // the value as a device ID.
            get
            {
                return this.selectedDeviceID;
            }
        }
        /// <summary>
        /// -1 is the "no selection" marker. The tree and grid handlers set it, and the
        /// connection-state handler does nothing while it holds -1.
        /// </summary>
        private int selectedDeviceID = -1;

        /// <summary>
        /// Rebuilt from scratch on every call to generateDeviceMainMenu. It is an empty list after
        /// a selection that carries no device.
        /// </summary>
        private List<MenuEntry> deviceMenuEntries;
        /// <summary>
        /// Rebuilt together with deviceMenuEntries. It holds a separator and four buttons for a
        /// device, and is empty otherwise.
        /// </summary>
        private List<ToolbarEntry> toolBarEntries;

        /// <summary>
        /// The pconf controller
        /// </summary>
        PconfController pconfController;

        /// <summary>
        /// Removes the broken rules handler from the project it was attached to, or null when not attached
        /// </summary>
        private Action detachBrokenRulesHandler;

        /// <summary>
        /// Saves the new positions for the device status menu item
        /// </summary>
        private Dictionary<string, string> menuEntriesPositions;

        /// <summary>
        /// Constructor
        /// </summary>
        public PconfDeviceMenuPresenter()
        {
            // The workbench controller must be a PconfController. Otherwise the as-cast yields
            // null and the subscriptions below cannot be made.
            this.pconfController = WorkbenchSingleton.PconfController as PconfController;
            // These four subscriptions drive every later menu update. Tree and grid selection
            // rebuild the menu, connection changes re-enable entries, and project close hides
            // them.
            pconfController.TreeViewSelectionChanged += new TreeViewEventHandler(pconfController_TreeViewSelectionChanged);
            pconfController.ActiveProjectContainer.ProjectClosed += new ProjectCloseHandler(this.ActiveProjectContainer_ProjectClosed);
            pconfController.PconfTreePresenter.ConnectionStateChanged += new PconfTreePresenter_ConnectionStateChangedEventDelegate(PconfTreePresenter_ConnectionStateChanged);
            pconfController.GridEXSelectionChanged += new SelectionChangedHandler(pconfController_GridEXSelectionChanged);
            // The handler is attached to the project open at construction time. It is removed when
            // the project is closed and attached to the next project on the next selection.
            AttachBrokenRulesHandler();

            // Maps an action name, or a separator/submenu name, to a position string under
            // "cmdDevice". For example, an action named "DownloadConfiguration" gets the key
            // "pconfDMDownloadConfiguration" and the position "6". Action names missing from this
            // table are placed in the Online Services submenu instead.
            this.menuEntriesPositions = new Dictionary<string, string>();
            menuEntriesPositions.Add("Connect", "0");
            menuEntriesPositions.Add("Disconnect", "1");
            menuEntriesPositions.Add("Sep1", "2");
            menuEntriesPositions.Add("OnlineServices", "3");
            menuEntriesPositions.Add("Sep2", "4");
            menuEntriesPositions.Add("UploadConfiguration", "5");
            menuEntriesPositions.Add("DownloadConfiguration", "6");
            menuEntriesPositions.Add("Sep3", "7");
            menuEntriesPositions.Add("FirmwareUpdate", "8");
            menuEntriesPositions.Add("BootloaderUpdate", "9");
            menuEntriesPositions.Add("LanguageModuleUpdate", "10");
            menuEntriesPositions.Add("FirmwareUpdateSlot1", "11");
        }

        /// <summary>
        /// This function generates the device-specific entries for the main menu and the toolstrip
        /// </summary>
        /// <param name="device">The currently selected device</param>
        private void generateDeviceMainMenu(Device device)
        {
            // A null device takes the else branch, which empties both entry lists and hides the
            // Device menu and the toolbar buttons.
            if (device != null)
            {
                // Reads the device's own online state. The tree-selection handler later repeats
                // the enabling using the tree presenter's CheckIfConnected, and that second pass
                // decides the final state.
                bool isConnected = (device.DeviceConfig.OnlineDevice.State == DeviceOnlineStateEnum.Connected);

                // The enumerator is consumed once by the while loop below and is not reset, so
                // each call fetches a fresh one.
                IEnumerator<IDeviceAction> deviceActions = device.DeviceConfig.ActionProvider.GetActions();

                this.deviceMenuEntries = new List<MenuEntry>();

                // The Online Services submenu entry is added first, at position "3". Actions
                // without a fixed position name it as their Parent.
                MenuEntry testMenuEntry = new MenuEntry(pconfController);
                testMenuEntry.Key = "pconfDMOnlineServices";
                testMenuEntry.Parent = "cmdDevice";
                testMenuEntry.Position = menuEntriesPositions["OnlineServices"];
                testMenuEntry.Type = MenuEntry.EntryCommandType.Command;
                testMenuEntry.LocalizedText = Resources.PconfOnlineServicesDeviceMenuItemName;
                this.deviceMenuEntries.Add(testMenuEntry);

                // Each action becomes one command entry whose key is "pconfDM" plus its Name. For
                // example, "Connect" gives "pconfDMConnect" at position "0" under "cmdDevice",
                // while a name absent from the table goes under "pconfDMOnlineServices" with no
                // Position set. The SetEnabled calls below rely on this key scheme.
                while (deviceActions.MoveNext())
               {
                   testMenuEntry = new MenuEntry(pconfController);
                   testMenuEntry.Key = "pconfDM" + deviceActions.Current.Name;
                   if (!menuEntriesPositions.ContainsKey(deviceActions.Current.Name))
                   {
                       testMenuEntry.Parent = "pconfDMOnlineServices";
                   }
                   else
                   {
                       testMenuEntry.Parent = "cmdDevice"; 
                       testMenuEntry.Position = menuEntriesPositions[deviceActions.Current.Name];
                   }
                   testMenuEntry.LocalizedText = deviceActions.Current.LocalizedName;
                   testMenuEntry.Type = MenuEntry.EntryCommandType.Command;
                   this.deviceMenuEntries.Add(testMenuEntry);
               }

               // Three separators at positions "2", "4" and "7" divide Connect/Disconnect, Online
               // Services, upload/download, and the update entries from each other.
               testMenuEntry = new MenuEntry(pconfController);
               testMenuEntry.Key = "pconfDMSep1";
               testMenuEntry.Parent = "cmdDevice";
               testMenuEntry.Position = menuEntriesPositions["Sep1"];
               testMenuEntry.Type = MenuEntry.EntryCommandType.Separator;
               this.deviceMenuEntries.Add(testMenuEntry);

               testMenuEntry = new MenuEntry(pconfController);
               testMenuEntry.Key = "pconfDMSep2";
               testMenuEntry.Parent = "cmdDevice";
               testMenuEntry.Position = menuEntriesPositions["Sep2"];
               testMenuEntry.Type = MenuEntry.EntryCommandType.Separator;
               this.deviceMenuEntries.Add(testMenuEntry);

               testMenuEntry = new MenuEntry(pconfController);
               testMenuEntry.Key = "pconfDMSep3";
               testMenuEntry.Parent = "cmdDevice";
               testMenuEntry.Position = menuEntriesPositions["Sep3"];
               testMenuEntry.Type = MenuEntry.EntryCommandType.Separator;
               this.deviceMenuEntries.Add(testMenuEntry);

                // The toolbar list starts with a separator. Every toolbar entry uses an empty
                // Position string and is created enabled, and the enabling calls further down then
                // override that state.
                this.toolBarEntries = new List<ToolbarEntry>();
                ToolbarEntry toolBarEntry = new ToolbarEntry(pconfController);
                toolBarEntry.Key = "pconfToolbarSep";
                toolBarEntry.Position = "";
                toolBarEntry.Enabled = true;
                toolBarEntry.Type = MenuEntry.EntryCommandType.Separator;
                this.toolBarEntries.Add(toolBarEntry);

                toolBarEntry = new ToolbarEntry(pconfController);
                toolBarEntry.Key = "pconfToolbarConnect";
                toolBarEntry.Position = "";
                toolBarEntry.LocalizedText = Resources.PconfConnectActionName;
                toolBarEntry.LocalizedToolTipText = Resources.PconfConnectToolbarEntryTooltip;
                toolBarEntry.ImageIndex = 37;
                toolBarEntry.Enabled = true;
                this.toolBarEntries.Add(toolBarEntry);

                toolBarEntry = new ToolbarEntry(pconfController);
                toolBarEntry.Key = "pconfToolbarDisconnect";
                toolBarEntry.Position = "";
                toolBarEntry.LocalizedText = Resources.PconfDisconnectActionName;
                toolBarEntry.LocalizedToolTipText = Resources.PconfDisconnectToolbarEntryTooltip;
                toolBarEntry.ImageIndex = 38;
                toolBarEntry.Enabled = true;
                this.toolBarEntries.Add(toolBarEntry);

                toolBarEntry = new ToolbarEntry(pconfController);
                toolBarEntry.Key = "pconfToolbarDownloadConfiguration";
                toolBarEntry.Position = "";
                toolBarEntry.LocalizedText = Resources.PconfDownloadConfigurationActionName;
                toolBarEntry.LocalizedToolTipText = Resources.PconfDownloadToolbarEntryTooltip;
                toolBarEntry.ImageIndex = 36;
                toolBarEntry.Enabled = true;
                this.toolBarEntries.Add(toolBarEntry);

                toolBarEntry = new ToolbarEntry(pconfController);
                toolBarEntry.Key = "pconfToolbarUploadConfiguration";
                toolBarEntry.Position = "";
                toolBarEntry.LocalizedText = Resources.PconfUploadConfigurationActionName;
                toolBarEntry.LocalizedToolTipText = Resources.PconfUploadToolbarEntryTooltip;
                toolBarEntry.ImageIndex = 35;
                toolBarEntry.Enabled = true;
                this.toolBarEntries.Add(toolBarEntry);

                // Visibility is switched on before the entry lists are passed to the command
                // controller. The separator has no visibility call of its own.
                this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "cmdDevice", true);
                this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "cmdDevice", true);
                this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarConnect", true);
                this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarDisconnect", true);
                this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarUploadConfiguration", true);
                this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarDownloadConfiguration", true);
                this.pconfController.CommandController.SetToolbarCommands(BasePanelPresenter.NavigationPanels.PTView, toolBarEntries, false);
                this.pconfController.CommandController.SetMenuCommands(BasePanelPresenter.NavigationPanels.PTView, this.deviceMenuEntries, false);

                // Order matters here. SetEnabledAll sets every entry to the connection state
                // first, and only then are the Connect entries inverted. Calling SetEnabledAll
                // last would wipe out that exception.
                this.pconfController.CommandController.SetEnabledAll(BasePanelPresenter.NavigationPanels.PTView, isConnected);
                this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfDMConnect", !isConnected);
                this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarConnect", !isConnected);

                // Download is gated on readiness only when connected. When disconnected,
                // SetEnabledAll has already disabled it.
                if (isConnected)
                {
                    this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfDMDownloadConfiguration", CheckDownloadReadiness());
                    this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarDownloadConfiguration", CheckDownloadReadiness());
                }
            }
            else
            {
                // Empty lists replace the previous device's entries, so no stale entries remain
                // for a later rebuild.
                this.deviceMenuEntries = new List<MenuEntry>();
                this.toolBarEntries = new List<ToolbarEntry>();

                this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "cmdDevice", false);
                this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarConnect", false);
                this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarDisconnect", false);
                this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarUploadConfiguration", false);
                this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarDownloadConfiguration", false);
            }
        }

        /// <summary>
        /// This function checks if the configuration is ready to be downloaded
        /// </summary>
        /// <returns>Whether the device is download ready</returns>
        private bool CheckDownloadReadiness()
        {
            // Returns false when GetConnectedDevice yields null, or as soon as any broken rule has
            // Error severity. Rules of other severities do not block. For example, rules with
            // severities Warning and then Error return false at the second rule. Readiness is
            // judged on the connected device, not on the selected one.
            bool result = false;

            Device devicetoCheck = this.pconfController.PconfTreePresenter.GetConnectedDevice();

            if (devicetoCheck != null)
            {
                IEnumerable<BrokenRule> resultRule = devicetoCheck.BrokenRules.GetBrokenRules();
                foreach (BrokenRule rule in resultRule)
                    if (rule.Rule.Severity == RuleSeverity.Error)
                        return result;

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Eventhandler for treeview selection changed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The TreeViewEventArgs</param>
        private void pconfController_TreeViewSelectionChanged(object sender, TreeViewEventArgs e)
        {
            // Attaching first ensures that a project opened after the last close gets its
            // broken-rules handler before the Download state is computed below.
            AttachBrokenRulesHandler();
            // The node's Tag must be a BaseNode. A node whose Data is not a Device yields null,
            // and that hides the device menu.
            Device selectedDevice = ((e.Node.Tag as BaseNode).Data as Device);

            if (selectedDevice != null)
            {
                this.selectedDeviceID = selectedDevice.ID;
            }
            else
            {
                this.selectedDeviceID = -1;
            }

            this.generateDeviceMainMenu(selectedDevice as Device);

            // The connected state is computed again here from the tree presenter and applied after
            // generateDeviceMainMenu. It therefore replaces the enabling that method set from the
            // device's own state.
            if (selectedDeviceID != -1)
            {
                bool isConnected = this.pconfController.PconfTreePresenter.CheckIfConnected(this.selectedDeviceID);
                this.pconfController.CommandController.SetEnabledAll(BasePanelPresenter.NavigationPanels.PTView, isConnected);
                this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarConnect", !isConnected);
                this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfDMConnect", !isConnected);
                if (isConnected)
                {
                    this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarDownloadConfiguration", CheckDownloadReadiness());
                    this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfDMDownloadConfiguration", CheckDownloadReadiness());
                }
            }
        }

        /// <summary>
        /// This is called when the grid selection of hardware changes
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The SelectionChangedEventArgs</param>
        private void pconfController_GridEXSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // Grid selection also attaches the handler, so a project opened and then browsed
            // through the grid still tracks broken rules.
            AttachBrokenRulesHandler();
            // An empty device name only clears the selected ID. The menu and toolbar built for the
            // previous device stay as they are.
            if (args.DeviceName != string.Empty)
            {
                // The device is looked up by name through the tree presenter. If it is not found,
                // generateDeviceMainMenu receives null and hides the menu.
                Device d = pconfController.PconfTreePresenter.GetDevice(args.DeviceName);
                this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "cmdDevice", true);
                generateDeviceMainMenu(d);
                // The ID is taken from the event arguments after the menu is built.
                // generateDeviceMainMenu does not read selectedDeviceID, so this order has no
                // effect on it.
                this.selectedDeviceID = args.DeviceID;
            }
            else
                this.selectedDeviceID = -1;
        }

        /// <summary>
        /// This function updates the enabled commands when the connection state of the selected device changes
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The PConfConnectionStateChangedEventArgs</param>
        private void PconfTreePresenter_ConnectionStateChanged(object sender, PConfConnectionStateChangedEventArgs e)
        {
            // Connection changes are ignored while nothing is selected, so the enabled state stays
            // as it was left by the last selection or project close.
            if (this.selectedDeviceID != -1)
            {
                bool isConnected = this.pconfController.PconfTreePresenter.CheckIfConnected(this.selectedDeviceID);
                // Slot-1 module presence is only passed to UpdateAvailableCommands, which runs
                // after the enabled states below have been set.
                bool slot1modpresent = this.pconfController.pconfTreePresenter.CheckIfSelectedDeviceSlot1ModulePresent(this.selectedDeviceID);
                this.pconfController.CommandController.SetEnabledAll(BasePanelPresenter.NavigationPanels.PTView, isConnected);
                this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarConnect", !isConnected);
                this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfDMConnect", !isConnected);
                if (isConnected)
                {
                    this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarDownloadConfiguration", CheckDownloadReadiness());
                    this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfDMDownloadConfiguration", CheckDownloadReadiness());
                }
                // This call comes last, so whatever it changes applies on top of the enable and
                // disable calls above.
                this.pconfController.CommandController.UpdateAvailableCommands(BasePanelPresenter.NavigationPanels.PTView,isConnected, slot1modpresent);
            }
        }

        /// <summary>
        /// This is called when the project is closed
        /// It is used to set the menus inactive
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The EventArgs</param>
        public void ActiveProjectContainer_ProjectClosed(object sender, EventArgs e)
        {
            // Detaching here and clearing the delegate lets AttachBrokenRulesHandler subscribe to
            // the next project. The null check makes a second close do nothing.
            if (this.detachBrokenRulesHandler != null)
            {
                this.detachBrokenRulesHandler();
                this.detachBrokenRulesHandler = null;
            }
            // Passing null clears the device menu commands. The four toolbar buttons are hidden,
            // but the toolbar entry list is not replaced here.
            this.pconfController.CommandController.SetMenuCommands(BasePanelPresenter.NavigationPanels.PTView, null, false);
            this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarConnect", false);
            this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarDisconnect", false);
            this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarUploadConfiguration", false);
            this.pconfController.CommandController.SetVisible(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarDownloadConfiguration", false);
        }

        /// <summary>
        /// Attaches the broken rules handler to the active project if it is not attached yet
        /// </summary>
        private void AttachBrokenRulesHandler()
        {
            // This guard keeps at most one subscription at a time. With no open project it returns
            // without subscribing, and the next selection tries again.
            if (this.detachBrokenRulesHandler != null || pconfController.ActiveProjectContainer.Project == null)
                return;
            var collector = pconfController.ActiveProjectContainer.Project.BrokenRulesCollector;
            EventHandler<BrokenRulesChangedEventArgs> handler = new EventHandler<BrokenRulesChangedEventArgs>(BrokenRulesCollector_BrokenRulesChanged);
            collector.BrokenRulesChanged += handler;
            // The delegate captures this collector and this handler instance. Detaching therefore
            // removes exactly this subscription, even after the active project has changed.
            this.detachBrokenRulesHandler = delegate { collector.BrokenRulesChanged -= handler; };
        }

        /// <summary>
        /// Eventhandler for broken rules changing
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The BrokenRulesChangedEventArgs</param>
         private void BrokenRulesCollector_BrokenRulesChanged(object sender, BrokenRulesChangedEventArgs e)
         {
             // Download readiness is recomputed on every broken-rules change, whatever the
             // selection. Because readiness comes from GetConnectedDevice, a null connected device
             // leaves both Download entries disabled.
             this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfToolbarDownloadConfiguration", CheckDownloadReadiness());
             this.pconfController.CommandController.SetEnabled(BasePanelPresenter.NavigationPanels.PTView, "pconfDMDownloadConfiguration", CheckDownloadReadiness());
         }
    }
}
