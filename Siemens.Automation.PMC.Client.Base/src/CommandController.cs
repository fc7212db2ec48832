/*
 * Builds the main menu and toolbar contents for whichever navigation module is active, on top of
 * the Janus command bars. Modules register MenuEntry and ToolbarEntry lists through the set, add
 * and remove methods. Each entry becomes a UICommand cloned from templates made in Init and cached
 * per module and key, while the stored entry lists decide which cached commands appear and where.
 * Refresh takes off the bars the commands it inserted last time and inserts the active module's
 * commands, so changes made for other modules only show once Activate switches to them. State
 * queries and setters work on the cached commands, clicks go to the module controller held in a
 * command's Tag or to the current controller, and Activate and Refresh do nothing until Init has
 * stored the command manager.
 */
using System.Collections.Generic;
using System.Drawing;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.StatusBar;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;

namespace Siemens.Automation.PMC.Client.Base
{
    /// <summary>
    /// One instance keeps every module's entries and commands, but only the current module's
    /// commands sit in the bars at any time.
    /// </summary>
    public class CommandController
    {
        /// <summary>
        /// Stays null until Init runs; Activate and Refresh use that null as the sign that the bars
        /// are not wired yet and return early.
        /// </summary>
        private UICommandManager uiCommandManager;
        /// <summary>
        /// Init picks the menu and toolbar bars by client mode, so every later insert, search and
        /// removal works on that pair only.
        /// </summary>
        private UICommandBar uiMainMenu;
        private UICommandBar uiToolbar;
        private UIStatusBar uiStatusBar;

        private MainForm mainForm;
        private ProjectContainer activeProjectContainer;
        #region Members

        /// <summary>
        /// Template that every non-separator menu command is cloned from; Init builds it from
        /// "cmdUndo" and then clears its key, name, shortcut, image and tooltip.
        /// </summary>
        private UICommand baseMenuCommand;
        private UICommand baseToolbarCommand;
        /// <summary>
        /// Separator templates are not built but looked up in the bars by the key "Separator", so
        /// their Key is "Separator".
        /// </summary>
        private UICommand baseMenuSeparatorCommand;
        private UICommand baseToolbarSeparatorCommand;

        /// <summary>
        /// Per module, the ordered entries that Refresh inserts; the order matters because an
        /// entry's Position may name a command inserted earlier in the same pass.
        /// </summary>
        private Dictionary<BasePanelPresenter.NavigationPanels, List<MenuEntry>> menuDict = 
            new Dictionary<BasePanelPresenter.NavigationPanels, List<MenuEntry>>();
        private Dictionary<BasePanelPresenter.NavigationPanels, List<ToolbarEntry>> toolbarDict = 
            new Dictionary<BasePanelPresenter.NavigationPanels, List<ToolbarEntry>>();

        /// <summary>
        /// Controller of the module now shown; Deactivate and Activate are called on it as modules
        /// switch, and it receives the pre- and post-click calls.
        /// </summary>
        private BaseModulController currentModulController;
        /// <summary>
        /// Holds the enum's default value until the first Activate, so Refresh(modul) for that
        /// value already rebuilds the bars.
        /// </summary>
        private BasePanelPresenter.NavigationPanels currentModul;

        /// <summary>
        /// Set while Activate swaps controllers so that refreshes those controllers trigger are
        /// skipped and the bars are rebuilt once at the end.
        /// </summary>
        private bool suspendRefresh = false;
        #endregion

        #region propertys

        public UIStatusBar StatusBar
        {
            get { return uiStatusBar; }
        }

        /// <summary>
        /// Reads and writes the first status bar panel; before Init has stored a status bar, reads
        /// give an empty string and writes are dropped.
        /// </summary>
        public string LocalizedStatusBarText
        {
            get
            {
                if (StatusBar != null)
                    return StatusBar.Panels[0].Text;
                else
                    return "";
            }
            set 
            {
                if (StatusBar != null)
                    StatusBar.Panels[0].Text = value;
            }
        }

        /// <summary>
        /// Forwards to the main form, so it needs Init to have stored the form first.
        /// </summary>
        public ContentViewControl CurrentContentView
        {
            get
            {
                return mainForm.CurrentContentView;
            }
            set
            {
                mainForm.CurrentContentView = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must run before the other members are used: it registers the Pconf controller, chooses
        /// the bars, and builds the templates that the add methods clone from.
        /// </summary>
        internal void Init(MainForm mainForm,
                           UICommandManager uiCommandManager,
                           UIStatusBar uiStatusBar)
        {
            // The Pconf controller is stored before its own Init so that it is reachable through
            // GetModulController when that Init calls back into this controller.
            if (WorkbenchSingleton.PconfController != null)
            {
                BaseModulControllerDict[BasePanelPresenter.NavigationPanels.Pconf]
                    = WorkbenchSingleton.PconfController;
                WorkbenchSingleton.PconfController.Init(this);
            }

            this.uiCommandManager = uiCommandManager;
            // Powerconfig mode uses its own named bars; any other mode uses "MainMenu" and
            // "ToolBar".
            if (WorkbenchSingleton.ClientMode == WorkbenchSingleton.ClientModeEnum.Powerconfig)
            {
                uiMainMenu = uiCommandManager.CommandBars["PconfMainMenu"];
                uiToolbar = uiCommandManager.CommandBars["PconfToolBar"];
            }
            else
            {
                uiMainMenu = uiCommandManager.CommandBars["MainMenu"];
                uiToolbar = uiCommandManager.CommandBars["ToolBar"];
            }
            this.mainForm = mainForm;
            this.uiStatusBar = uiStatusBar;

            // Cloning an existing command gives a template with the manager's settings; the fields
            // that follow are overwritten so no undo key, text, shortcut or image leaks into
            // commands built from it.
            baseMenuCommand = uiCommandManager.Commands["cmdUndo"].Clone();
            baseMenuCommand.Key = "DummyMenu-Key";
            baseMenuCommand.Name = "DummyMenu-Name";
            baseMenuCommand.Shortcut = System.Windows.Forms.Shortcut.None;
            baseMenuCommand.CommandType = CommandType.Action;
            baseMenuCommand.ImageIndex = -1;
            baseMenuCommand.Text = "DummyMenu-Text";
            baseMenuCommand.ToolTipText = null;

            // Same template as the menu one, plus Standard style so toolbar buttons built from it
            // have a common look.
            baseToolbarCommand = uiCommandManager.Commands["cmdUndo"].Clone(); ;
            baseToolbarCommand.CommandStyle = CommandStyle.Standard;
            baseToolbarCommand.Key = "DummyToolbar-Key";
            baseToolbarCommand.Name = "DummyToolbar-Name";
            baseToolbarCommand.Shortcut = System.Windows.Forms.Shortcut.None;
            baseToolbarCommand.CommandType = CommandType.Action;
            baseToolbarCommand.ImageIndex = -1;
            baseToolbarCommand.Text = "DummyToolbar-Text";
            baseToolbarCommand.ToolTipText = null;

            this.baseMenuSeparatorCommand = FindUICommand(this.uiMainMenu, "Separator");
            this.baseToolbarSeparatorCommand = FindUICommand(this.uiToolbar, "Separator");
        }

        /// <summary>
        /// Switches the active module: the old controller is deactivated, the new one looked up and
        /// activated, and the bars rebuilt once in finally even if a controller throws.
        /// </summary>
        internal void Activate(BasePanelPresenter.NavigationPanels modul)
        {
            // Captured before anything changes because Refresh needs the old module to take its
            // commands off the bars.
            BasePanelPresenter.NavigationPanels oldModul = this.currentModul;
            if (this.uiCommandManager == null)
                return;

            try
            {
                // Controllers may add or change commands while being activated; with refresh
                // suspended these only update menuDict and the caches.
                this.suspendRefresh = true;

                if (this.currentModulController != null)
                {
                    this.currentModulController.Deactivate();
                }

                this.currentModulController = this.GetModulController(modul);
                this.currentModul = modul;

                if (this.currentModulController != null)
                {
                    this.currentModulController.Activate();
                }
            }
            finally
            {
                this.suspendRefresh = false;
                // Runs after the flag is cleared, otherwise this Refresh would itself be skipped.
                this.Refresh(this.currentModul, oldModul);
            }
        }

        /// <summary>
        /// Rebuilds the bars only for the module now shown; for any other module the change stays
        /// stored until Activate switches to it.
        /// </summary>
        public void Refresh(BasePanelPresenter.NavigationPanels modul)
        {
            if (modul == this.currentModul)
                Refresh(this.currentModul, this.currentModul);
        }

        /// <summary>
        /// Rebuilds both bars: removes every command the last pass inserted, then inserts the given
        /// module's menu and toolbar commands in entry order.
        /// </summary>
        internal void Refresh(
            BasePanelPresenter.NavigationPanels modul,
            BasePanelPresenter.NavigationPanels oldModul)
        {
            UICommand c;
            UICommand uicommand;
            UICommandCollection uiCommandCollection;

            int pos = -1;

            // True only during Activate, which calls this method again once the flag is cleared.
            if (this.suspendRefresh)
                return;

            if (this.uiCommandManager == null)
                return;

            // BeginInit and EndInit bracket all removals and inserts so the bars are updated in
            // one batch; finally makes sure EndInit runs even if a lookup throws.
            try
            {
                ((System.ComponentModel.ISupportInitialize)uiMainMenu).BeginInit();
                ((System.ComponentModel.ISupportInitialize)uiToolbar).BeginInit();


                // The current dictionaries record what the previous pass inserted, so only those
                // commands are removed and commands built into the bars stay.
                foreach (KeyValuePair<string, Janus.Windows.UI.CommandBars.UICommand> kvp
                    in this.currentMenuUICommandDict)
                {
                    this.RemoveUICommand(
                        oldModul,
                        this.currentMenuCollectionDict[kvp.Key],
                        kvp.Key);
                }

                foreach (KeyValuePair<string, Janus.Windows.UI.CommandBars.UICommand> kvp 
                    in this.currentToolbarUICommandDict)
                {
                    this.RemoveUICommand(
                        oldModul,
                        this.currentToolbarCollectionDict[kvp.Key],
                        kvp.Key);
                }

                // Cleared after the loops because the loops enumerate these dictionaries and
                // RemoveUICommand does not change them.
                this.currentMenuUICommandDict.Clear();
                this.currentMenuCollectionDict.Clear();
                this.currentToolbarUICommandDict.Clear();
                this.currentToolbarCollectionDict.Clear();

                // A module with no stored menu list simply gets no menu commands.
                if(this.menuDict.ContainsKey(modul))
                {
                    foreach (MenuEntry me in this.menuDict[modul])
                    {
                        // An entry without Parent goes into the top menu bar; otherwise into the
                        // sub-collection of the command keyed by Parent, searched at any depth.
                        if (me.Parent == null)
                        {
                            uiCommandCollection = this.uiMainMenu.Commands;
                        }
                        else
                        {
                            uicommand = this.FindUICommand(this.uiMainMenu, me.Parent);
                            uiCommandCollection = uicommand.Commands;
                        }

                        // The command comes from the cache filled by AddMenuCommands, so its state
                        // set through SetChecked, SetEnabled and the like survives being taken off
                        // and put back.
                        c = this.menuUICommandDictCache[modul][me.Key];

                        // An empty Position appends to the end of the collection.
                        if (me.Position.Length == 0)
                        {
                            pos = uiCommandCollection.Count;
                        }
                        else
                        {
                            // Position first names a sibling key and the entry goes right after
                            // it; if no sibling has that key it is read as an index. For [A, B,
                            // C], Position "B" finds index 1 and inserts at 2, between B and C;
                            // "1" with no command keyed "1" inserts at 1; text that is neither
                            // gives 0.
                            pos = this.FindIndexOfUICommand(uiCommandCollection, me.Position);
                            if (pos < 0)
                            {
                                pos = 0;
                                // TryParse writes 0 on failure, so an unparsable Position puts the
                                // entry at the front.
                                int.TryParse(me.Position, out pos);
                            }
                            else
                            {
                                pos ++;
                            }
                        }

                        uiCommandCollection.Insert(
                            pos,
                            c);

                        // Records what was inserted and in which bar, so the next pass can take it
                        // off again.
                        this.currentMenuUICommandDict[c.Key] = c;
                        this.currentMenuCollectionDict[c.Key] = CommandControl.Menu;

                    }
                }

                if (this.toolbarDict.ContainsKey(modul))
                {
                    foreach (ToolbarEntry te in this.toolbarDict[modul])
                    {

                        // Toolbar entries have no Parent and always go into the top level of the
                        // toolbar.
                        uiCommandCollection = this.uiToolbar.Commands;

                        c = this.toolbarUICommandDictCache[modul][te.Key];

                        if (te.Position.Length == 0)
                        {
                            pos = uiCommandCollection.Count;
                        }
                        else
                        {
                            pos = this.FindIndexOfUICommand(uiCommandCollection, te.Position);
                            if (pos < 0)
                            {
                                pos = 0;
                                int.TryParse(te.Position, out pos);
                            }
                            else
                            {
                                pos ++;
                            }
                        }

                        // Besides the toolbar, the command manager gets a clone with the same key,
                        // unless it already has that key or the entry is a separator.
                        if (c.CommandType != CommandType.SeparatorWithBackGround 
                            && !this.uiCommandManager.Commands.Contains(c.Key))
                        {
                            UICommand c2 = c.Clone();
                            c2.Key = c.Key;
                            c2.Name = c.Key;
                            this.uiCommandManager.Commands.Add(c2);
                        }

                        uiCommandCollection.Insert(
                            pos,
                            c);

                        this.currentToolbarUICommandDict[c.Key] = c;
                        this.currentToolbarCollectionDict[c.Key] = CommandControl.Toolbar;
                    }
                }

            }
            finally
            {
                ((System.ComponentModel.ISupportInitialize)this.uiMainMenu).EndInit();
                ((System.ComponentModel.ISupportInitialize)this.uiToolbar).EndInit();
            }
        }

        /// <summary>
        /// Returns null for a module with no registered controller, and Activate then runs with no
        /// current controller.
        /// </summary>
        public BaseModulController GetModulController(
            BasePanelPresenter.NavigationPanels currentModul)
        {
            if (this.baseModulControllerDict.ContainsKey(currentModul))
                return this.baseModulControllerDict[currentModul];
            else
                return null;
        }

        /// <summary>
        /// Replaces the module's menu list with the given entries; cached commands for keys not in
        /// the new list stay cached but are no longer shown.
        /// </summary>
        public void SetMenuCommands(
            BasePanelPresenter.NavigationPanels modul, 
            List<MenuEntry> menuList,
            bool resetCommands)
        {
            this.menuDict[modul] = new List<MenuEntry>();

            this.AddMenuCommands(modul, menuList, resetCommands);
        }

        /// <summary>
        /// Appends entries to the module's menu list and builds cached commands for them, then
        /// refreshes if that module is shown.
        /// </summary>
        public void AddMenuCommands(
            BasePanelPresenter.NavigationPanels modul,
            List<MenuEntry> menuList,
            bool resetCommands)
        {
            UICommand newCommand;
            Dictionary<string, string> keyDict = new Dictionary<string, string>();

            List<MenuEntry> newMenuList = new List<MenuEntry>();

            if (menuList == null)
            {
                // SetMenuCommands with a null list has emptied the module's entries: the bars drop them.
                this.Refresh(modul);
                return;
            }

            // A module seen for the first time starts with an empty menu list, and the rest of
            // this call adds the list to it.
            if (!this.menuDict.ContainsKey(modul))
                this.menuDict[modul] = new List<MenuEntry>();

            // The cache is never emptied by removal, so a key added again later reuses its cached
            // command unless resetCommands is set.
            if (!this.menuUICommandDictCache.ContainsKey(modul))
                this.menuUICommandDictCache[modul] = new Dictionary<string, UICommand>();


            // The stored list is made of Clone results rather than the caller's instances, and the
            // separator key filled in below goes onto these stored copies.
            foreach (MenuEntry me in menuList)
            {
                newMenuList.Add(me.Clone(me.Key));
            }

            // keyDict is filled with the keys already stored, and Dictionary.Add throws on a
            // repeated key, so a key that is already stored or appears twice in the list aborts
            // the call before anything is added to menuDict.
            foreach (MenuEntry me in this.menuDict[modul])
            {
                keyDict.Add(me.Key, me.Key);
            }

            foreach (MenuEntry menuEntry in newMenuList)
            {
                // A new command is built for a key not yet cached, or for every entry when
                // resetCommands is true; otherwise the cached command and its current state are
                // kept and the entry's own settings are not applied to it.
                if (menuEntry.Key == null
                    || !this.menuUICommandDictCache[modul].ContainsKey(menuEntry.Key)
                    || resetCommands )
                {
                    if (menuEntry.CommandType == CommandType.SeparatorWithBackGround)
                    {
                        // A separator without a key gets the template key plus the module name:
                        // for module Pconf that is "SeparatorPconf".
                        if (menuEntry.Key == null || menuEntry.Key.Length == 0)
                            menuEntry.Key = this.baseMenuSeparatorCommand.Key + modul.ToString();

                        newCommand = this.baseMenuSeparatorCommand.Clone();
                        newCommand.Key = menuEntry.Key;
                    }
                    else
                    {
                        // Non-separator commands take key, name, text, image, shortcut and state
                        // from the entry, starting from the cleared template.
                        newCommand = this.baseMenuCommand.Clone();
                        newCommand.Key = menuEntry.Key;
                        newCommand.Name = menuEntry.Key;
                        newCommand.Shortcut = menuEntry.Shortcut;
                        newCommand.CommandType = menuEntry.CommandType;
                        newCommand.ImageIndex = menuEntry.ImageIndex;
                        newCommand.Text = menuEntry.LocalizedText;
                        // The entry's controller is kept in Tag; CommandClick uses it to send a
                        // click on this command to that controller.
                        newCommand.Tag = menuEntry.BaseModulController;
                        newCommand.IsVisible = menuEntry.Visible;
                        newCommand.IsEnabled = menuEntry.Enabled;
                        newCommand.IsChecked = menuEntry.Checked;
                    }

                    this.menuUICommandDictCache[modul][newCommand.Key] = newCommand;
                }
                keyDict.Add(menuEntry.Key, menuEntry.Key);
            }

            // Stored only after every key passed the duplicate check, so a failing call adds
            // nothing to the list.
            menuDict[modul].AddRange(newMenuList);
            this.Refresh(modul);
        }

        /// <summary>
        /// Convenience overload that removes by the keys of the given entries.
        /// </summary>
        public void RemoveMenuCommands(
            BasePanelPresenter.NavigationPanels modul,
            List<MenuEntry> menuList)
        {
            if (menuList == null)
                return;

            List<string> keyList = new List<string>();
            foreach (MenuEntry me in menuList)
            {
                keyList.Add(me.Key);
            }

            this.RemoveMenuCommands(modul, keyList);
        }

        /// <summary>
        /// Removes matching entries from the stored list only; the cached commands stay and keys
        /// that match nothing are ignored.
        /// </summary>
        public void RemoveMenuCommands(
            BasePanelPresenter.NavigationPanels modul,
            List<string> keyList)
        {
            if (keyList == null)
                return;

            if (!this.menuDict.ContainsKey(modul))
                return;

            // For each key only the first matching entry is removed; the break also leaves the
            // inner loop before the list it enumerates is read again after the change.
            foreach (string k in keyList)
            {
                foreach (MenuEntry me in menuDict[modul])
                {
                    if (me.Key == k)
                    {
                        this.menuDict[modul].Remove(me);
                        break;
                    }
                }
            }
            this.Refresh(modul);
        }

        /// <summary>
        /// Replaces the module's toolbar list; cached commands are kept as for the menu.
        /// </summary>
        public void SetToolbarCommands(
            BasePanelPresenter.NavigationPanels modul,
            List<ToolbarEntry> toolbarList,
            bool resetCommands)
        {
            this.toolbarDict[modul] = new List<ToolbarEntry>();

            this.AddToolbarCommands(modul, toolbarList, resetCommands);
        }

        /// <summary>
        /// Toolbar counterpart of AddMenuCommands, with the same duplicate rule, caching and
        /// separator keys; built commands also get the entry's tooltip.
        /// </summary>
        public void AddToolbarCommands(
            BasePanelPresenter.NavigationPanels modul,
            List<ToolbarEntry> toolbarList,
            bool resetCommands)
        {
            UICommand newCommand;
            Dictionary<string, string> keyDict = new Dictionary<string, string>();

            List<ToolbarEntry> newToolbarList = new List<ToolbarEntry>();

            // A null list returns without a refresh, so SetToolbarCommands with null empties the
            // stored list but the bar changes only on the next refresh.
            if (toolbarList == null)
                return;

            // A module seen for the first time starts with an empty toolbar list, and the rest of
            // this call adds the list to it.
            if (!this.toolbarDict.ContainsKey(modul))
                this.toolbarDict[modul] = new List<ToolbarEntry>();

            if (!this.toolbarUICommandDictCache.ContainsKey(modul))
                this.toolbarUICommandDictCache[modul] = new Dictionary<string, UICommand>();

            foreach (ToolbarEntry te in toolbarList)
            {
                newToolbarList.Add(te.Clone(te.Key));
            }

            foreach (ToolbarEntry te in this.toolbarDict[modul])
            {
                keyDict.Add(te.Key, te.Key);
            }

            foreach (ToolbarEntry toolbarEntry in newToolbarList)
            {
                if (toolbarEntry.Key == null
                    || !this.toolbarUICommandDictCache[modul].ContainsKey(toolbarEntry.Key)
                    || resetCommands)
                {
                    if (toolbarEntry.CommandType == CommandType.SeparatorWithBackGround)
                    {
                        if (toolbarEntry.Key == null || toolbarEntry.Key.Length == 0)
                            toolbarEntry.Key = this.baseToolbarSeparatorCommand.Key + modul.ToString();

                        newCommand = this.baseToolbarSeparatorCommand.Clone();
                        newCommand.Key = toolbarEntry.Key;
                    }
                    else
                    {
                        newCommand = this.baseToolbarCommand.Clone();
                        newCommand.Key = toolbarEntry.Key;
                        newCommand.Name = toolbarEntry.Key;
                        newCommand.Shortcut = toolbarEntry.Shortcut;
                        newCommand.CommandType = toolbarEntry.CommandType;
                        newCommand.ImageIndex = toolbarEntry.ImageIndex;
                        newCommand.Text = toolbarEntry.LocalizedText;
                        newCommand.ToolTipText = toolbarEntry.LocalizedToolTipText;
                        newCommand.Tag = toolbarEntry.BaseModulController;
                        newCommand.IsVisible = toolbarEntry.Visible;
                        newCommand.IsEnabled = toolbarEntry.Enabled;
                        newCommand.IsChecked = toolbarEntry.Checked;
                    }
                    
                    this.toolbarUICommandDictCache[modul][newCommand.Key] = newCommand;
                }
                keyDict.Add(toolbarEntry.Key, toolbarEntry.Key);
            }

            // Added after the duplicate check over keyDict has passed for every entry, as on the
            // menu side.
            toolbarDict[modul].AddRange(newToolbarList);
            this.Refresh(modul);
        }

        public void RemoveToolbarCommands(
            BasePanelPresenter.NavigationPanels modul, 
            List<ToolbarEntry> toolbarList)
        {
            if (toolbarList == null)
                return;

            List<string> keyList = new List<string>();
            foreach (ToolbarEntry te in toolbarList)
            {
                keyList.Add(te.Key);
            }

            this.RemoveToolbarCommands(modul, keyList);
        }

        /// <summary>
        /// Removes the first entry per key from the module's toolbar list and refreshes; cached
        /// commands stay.
        /// </summary>
        public void RemoveToolbarCommands(
            BasePanelPresenter.NavigationPanels modul,
            List<string> keyList)
        {
            if (keyList == null)
                return;

            if (!this.toolbarDict.ContainsKey(modul))
                return;

            foreach (string k in keyList)
            {
                foreach (ToolbarEntry te in toolbarDict[modul])
                {
                    if (te.Key == k)
                    {
                        this.toolbarDict[modul].Remove(te);
                        break;
                    }
                }
            }

            this.Refresh(modul);
        }

        /// <summary>
        /// Searches the chosen bar at every depth; Unknown searches the command manager's
        /// collection instead.
        /// </summary>
        public UICommand GenericFindUICommand(
            CommandControl commandControl, string key)
        {
            switch (commandControl)
            {
                case CommandControl.Menu:
                    return this.FindUICommand(this.uiMainMenu.Commands, key);
                case CommandControl.Toolbar:
                    return this.FindUICommand(this.uiToolbar.Commands, key);
                default:
                    return this.GenericFindUICommandOfCommandMannager(key);
            }
        }

        public UICommand GenericFindUICommandOfCommandMannager(string key)
        {
                return this.FindUICommand(this.uiCommandManager.Commands, key);
        }


        /// <summary>
        /// Appends the image to the bar's image list and returns its index for use as an
        /// ImageIndex; Unknown adds nothing and returns -1.
        /// </summary>
        public int AddImage(
            CommandControl commandControl, Image image)
        {
            switch (commandControl)
            {
                case CommandControl.Menu:
                    this.uiMainMenu.ImageList.Images.Add(image);
                    return this.uiMainMenu.ImageList.Images.Count - 1;
                case CommandControl.Toolbar:
                    this.uiToolbar.ImageList.Images.Add(image);
                    return this.uiToolbar.ImageList.Images.Count - 1;
            }
            return -1;
        }

        /// <summary>
        /// Looks only in the chosen cache; Unknown or a missing module or key gives null.
        /// </summary>
        public UICommand FindUICommandInCache(
            BasePanelPresenter.NavigationPanels modul, 
            CommandControl commandControl,
            string key)
        {
            switch (commandControl)
            {
                case CommandControl.Menu:
                    if (this.menuUICommandDictCache.ContainsKey(modul) &&
                        this.menuUICommandDictCache[modul].ContainsKey(key))
                        return this.menuUICommandDictCache[modul][key];
                    break;
                case CommandControl.Toolbar:
                    if (this.toolbarUICommandDictCache.ContainsKey(modul) &&
                        this.toolbarUICommandDictCache[modul].ContainsKey(key))
                        return this.toolbarUICommandDictCache[modul][key];
                    break;
            }

            return null;
        }

        /// <summary>
        /// The menu cache is checked first, so a key cached for both reports Menu.
        /// </summary>
        public CommandControl GetCommandControl(
            BasePanelPresenter.NavigationPanels modul,
            string key)
        {
            if (this.menuUICommandDictCache.ContainsKey(modul) &&
                this.menuUICommandDictCache[modul].ContainsKey(key))
                return CommandControl.Menu;

            if (this.toolbarUICommandDictCache.ContainsKey(modul) &&
                this.toolbarUICommandDictCache[modul].ContainsKey(key))
                return CommandControl.Toolbar;

            return CommandControl.Unknown;
        }

        /// <summary>
        /// True when the key is cached for the module in either cache, whether or not it is on a
        /// bar now.
        /// </summary>
        public bool ExistsInCache(
            BasePanelPresenter.NavigationPanels modul,
            string key)
        {
            if (this.menuUICommandDictCache.ContainsKey(modul) &&
                this.menuUICommandDictCache[modul].ContainsKey(key))
                return true;

            if (this.toolbarUICommandDictCache.ContainsKey(modul) &&
                this.toolbarUICommandDictCache[modul].ContainsKey(key))
                return true;

            return false;
        }

        /// <summary>
        /// Searches the bar itself at every depth, so only commands now inserted count; Unknown
        /// always gives false.
        /// </summary>
        public bool ExistsInControl(
            CommandControl commandControl,
            string key)
        {
            UICommand c = null;
            switch (commandControl)
            {
                case CommandControl.Menu:
                    c = this.FindUICommand(this.uiMainMenu, key);
                    break;
                case CommandControl.Toolbar:
                    c = this.FindUICommand(this.uiToolbar, key);
                    break;
            }

            return c != null;
        }

        /// <summary>
        /// The menu cache wins when the key is cached in both; an unknown key gives false.
        /// </summary>
        public bool IsChecked(
            BasePanelPresenter.NavigationPanels modul,
            string key)
        {
            if (this.menuUICommandDictCache.ContainsKey(modul) &&
                this.menuUICommandDictCache[modul].ContainsKey(key))
                return this.menuUICommandDictCache[modul][key].IsChecked;

            return (this.toolbarUICommandDictCache.ContainsKey(modul) &&
                this.toolbarUICommandDictCache[modul].ContainsKey(key) &&
                this.toolbarUICommandDictCache[modul][key].IsChecked);
        }

        public bool IsEnabled(
            BasePanelPresenter.NavigationPanels modul,
            string key)
        {
            if (this.menuUICommandDictCache.ContainsKey(modul) &&
                this.menuUICommandDictCache[modul].ContainsKey(key))
                return this.menuUICommandDictCache[modul][key].IsEnabled;

            return (this.toolbarUICommandDictCache.ContainsKey(modul) &&
                this.toolbarUICommandDictCache[modul].ContainsKey(key) &&
                this.toolbarUICommandDictCache[modul][key].IsEnabled);
        }

        public bool IsVisible(
            BasePanelPresenter.NavigationPanels modul,
            string key)
        {
            if (this.menuUICommandDictCache.ContainsKey(modul) &&
                this.menuUICommandDictCache[modul].ContainsKey(key))
                return this.menuUICommandDictCache[modul][key].IsVisible;

            return (this.toolbarUICommandDictCache.ContainsKey(modul) &&
                this.toolbarUICommandDictCache[modul].ContainsKey(key) &&
                this.toolbarUICommandDictCache[modul][key].IsVisible);
        }


        /// <summary>
        /// Sets the value in both caches where the key exists and returns whether either had it;
        /// the bars show the change through the cached command objects they contain.
        /// </summary>
        public bool SetChecked(
            BasePanelPresenter.NavigationPanels modul,
            string key, 
            bool value)
        {
            bool retValue = false;

            if (this.menuUICommandDictCache.ContainsKey(modul) &&
                this.menuUICommandDictCache[modul].ContainsKey(key))
            {
                this.menuUICommandDictCache[modul][key].IsChecked = value;
                retValue = true;
            }

            if (this.toolbarUICommandDictCache.ContainsKey(modul) &&
                this.toolbarUICommandDictCache[modul].ContainsKey(key))
            {
                this.toolbarUICommandDictCache[modul][key].IsChecked = value;
                retValue = true;
            }
                

            return retValue;
        }

        /// <summary>
        /// Besides the caches it also sets the command found directly under any top-level menu
        /// command and at the top level of the toolbar, so commands defined in the bars themselves
        /// can be switched too.
        /// </summary>
        public bool SetEnabled(BasePanelPresenter.NavigationPanels modul, string key, bool value)
        {
            bool retValue = false;

            if (this.menuUICommandDictCache.ContainsKey(modul) &&
                this.menuUICommandDictCache[modul].ContainsKey(key))
            {
                this.menuUICommandDictCache[modul][key].IsEnabled = value;
                retValue = true;
            }

            if (this.toolbarUICommandDictCache.ContainsKey(modul) &&
                this.toolbarUICommandDictCache[modul].ContainsKey(key))
            {
                this.toolbarUICommandDictCache[modul][key].IsEnabled = value;
                retValue = true;
            }

            foreach (UICommand uiCommand in this.uiMainMenu.Commands)
            {
                if (uiCommand.Commands.Contains(key))
                {
                    uiCommand.Commands[key].IsEnabled = value;
                    retValue = true;
                }
            }
            if (this.uiToolbar.Commands.Contains(key))
            {
                this.uiToolbar.Commands[key].IsEnabled = value;
                retValue = true;
            }

            return retValue;
        }

        /// <summary>
        /// The module must have entries in both caches; if either is missing the indexer throws.
        /// </summary>
        public void SetEnabledAll(BasePanelPresenter.NavigationPanels modul, bool value)
        {
            foreach (string k in menuUICommandDictCache[modul].Keys)
            {
                if (value)
                    menuUICommandDictCache[modul][k].Enabled = InheritableBoolean.True;
                else
                    menuUICommandDictCache[modul][k].Enabled = InheritableBoolean.False;
            }

            foreach (string k in toolbarUICommandDictCache[modul].Keys)
            {
                if (value)
                    toolbarUICommandDictCache[modul][k].Enabled = InheritableBoolean.True;
                else
                    toolbarUICommandDictCache[modul][k].Enabled = InheritableBoolean.False;
            }
        }

        /// <summary>
        /// Enables each menu command in menuAvailableCmdKeys only when the device is connected and
        /// the manager command it maps to is checked; with no connection all of them are disabled.
        /// </summary>
        public void UpdateAvailableCommands(BasePanelPresenter.NavigationPanels modul,
            bool selectedDeviceIsConnected,
            bool selectedDeviceHasSlot1Module)
        {
            if (selectedDeviceIsConnected)
            {
                bool commandAvailable;
                UICommand uiCommand;

                foreach (string menuCmd in this.menuAvailableCmdKeys.Keys)
                {
                    commandAvailable = false;
                    // For example "pconfDMBootloaderUpdate" is enabled only if the manager's
                    // "cmdShowBootloaderUpdateMenu" exists and its Checked is True.
                    uiCommand = GenericFindUICommandOfCommandMannager(this.menuAvailableCmdKeys[menuCmd]);
                    if (uiCommand != null && uiCommand.Checked == InheritableBoolean.True)
                    {
                        commandAvailable = true;
                    }

                    // die erreichbarkeit ist nicht gegeben, wenn es keine
                    // modul im slot 1 gibt, welches ein firmwareupdate erfordern würde.
                    if (menuCmd == "pconfDMFirmwareUpdateSlot1" && !selectedDeviceHasSlot1Module)
                    {
                        commandAvailable = false;
                    }

                    // SetEnabled also reaches the bars, so the change shows even for commands not
                    // in this module's cache.
                    SetEnabled(modul, menuCmd, commandAvailable);
                }
            }
            else
            {
                foreach (string menuCmd in this.menuAvailableCmdKeys.Keys)
                {
                    SetEnabled(modul, menuCmd, false);
                }
            }
        }

        /// <summary>
        /// Updates both caches, then the top level of the main menu and the first top-level menu
        /// command whose sub-collection holds the key; only cache hits set the return value.
        /// </summary>
        public bool SetVisible(BasePanelPresenter.NavigationPanels modul, string key, bool value)
        {
            bool retValue = false;

            if (this.menuUICommandDictCache.ContainsKey(modul) &&
                this.menuUICommandDictCache[modul].ContainsKey(key))
            {
                this.menuUICommandDictCache[modul][key].IsVisible = value;
                retValue = true;
            }

            if (this.toolbarUICommandDictCache.ContainsKey(modul) &&
                this.toolbarUICommandDictCache[modul].ContainsKey(key))
            {
                this.toolbarUICommandDictCache[modul][key].IsVisible = value;
                retValue = true;
            }

            if (uiMainMenu.Commands.Contains(key))
            {
                if (value)
                    uiMainMenu.Commands[key].Visible = InheritableBoolean.True;
                else
                    uiMainMenu.Commands[key].Visible = InheritableBoolean.False;
            }

            foreach (UICommand uiCommand in this.uiMainMenu.Commands)
            {
                if (uiCommand.Commands.Contains(key))
                {
                    if (value)
                        uiCommand.Commands[key].Visible = InheritableBoolean.True;
                    else
                        uiCommand.Commands[key].Visible = InheritableBoolean.False;
                    break;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Returns -2 when the key is in neither cache, which differs from -1, the no-image value
        /// that the templates carry.
        /// </summary>
        public int GetImageIndex(BasePanelPresenter.NavigationPanels modul, string key)
        {
            if (this.menuUICommandDictCache.ContainsKey(modul) &&
                this.menuUICommandDictCache[modul].ContainsKey(key))
                return this.menuUICommandDictCache[modul][key].ImageIndex;

            if (this.toolbarUICommandDictCache.ContainsKey(modul) &&
                this.toolbarUICommandDictCache[modul].ContainsKey(key))
                return this.toolbarUICommandDictCache[modul][key].ImageIndex;

            return -2;
        }

        public bool SetImageIndex(BasePanelPresenter.NavigationPanels modul, string key, int value)
        {
            bool retValue = false;

            if (this.menuUICommandDictCache.ContainsKey(modul) &&
                this.menuUICommandDictCache[modul].ContainsKey(key))
            {
                this.menuUICommandDictCache[modul][key].ImageIndex = value;
                retValue = true;
            }

            if (this.toolbarUICommandDictCache.ContainsKey(modul) &&
                this.toolbarUICommandDictCache[modul].ContainsKey(key))
            {
                this.toolbarUICommandDictCache[modul][key].ImageIndex = value;
                retValue = true;
            }

            return retValue;
        }

        #endregion

        /// <summary>
        /// Per module, every command built from that module's entries, keyed by entry key; Refresh
        /// inserts from here and all state setters write here.
        /// </summary>
        private Dictionary<BasePanelPresenter.NavigationPanels, Dictionary<string, UICommand>> menuUICommandDictCache
            = new Dictionary<BasePanelPresenter.NavigationPanels, Dictionary<string, UICommand>>();
        private Dictionary<BasePanelPresenter.NavigationPanels, Dictionary<string, UICommand>> toolbarUICommandDictCache
            = new Dictionary<BasePanelPresenter.NavigationPanels, Dictionary<string, UICommand>>();

        /// <summary>
        /// Commands the last Refresh inserted, which the next Refresh removes.
        /// </summary>
        private Dictionary<string, UICommand> currentMenuUICommandDict
            = new Dictionary<string, UICommand>();
        private Dictionary<string, UICommand> currentToolbarUICommandDict
            = new Dictionary<string, UICommand>();

        /// <summary>
        /// Bar that each inserted key went into, which tells RemoveUICommand where to search.
        /// </summary>
        private Dictionary<string, CommandControl> currentMenuCollectionDict
            = new Dictionary<string, CommandControl>();
        private Dictionary<string, CommandControl> currentToolbarCollectionDict
            = new Dictionary<string, CommandControl>();

        /// <summary>
        /// Module controllers by module; Init adds the Pconf controller, and
        /// PresenterInitialization and ClosePresenters reach every one stored here.
        /// </summary>
        private Dictionary<BasePanelPresenter.NavigationPanels, BaseModulController> baseModulControllerDict
            = new Dictionary<BasePanelPresenter.NavigationPanels, BaseModulController>();
        private Dictionary<BasePanelPresenter.NavigationPanels, BaseModulController> BaseModulControllerDict
        {
            get { return this.baseModulControllerDict; }
            set { this.baseModulControllerDict = value; }
        }

        /// <summary>
        /// Maps menu command keys to the command manager keys whose Checked state decides whether
        /// they are available.
        /// </summary>
        private Dictionary<string, string> menuAvailableCmdKeys
            = new Dictionary<string, string>();

        public enum CommandControl
        {
            Unknown = 0,
            Menu = 1,
            Toolbar = 2,
        }

        /// <summary>
        /// Fills the availability table with three menu keys; UpdateAvailableCommands walks exactly
        /// these.
        /// </summary>
        public CommandController()
        {
            this.menuAvailableCmdKeys.Add("pconfDMFirmwareUpdate", "cmdShowFWUpdateDeviceMenu");
            this.menuAvailableCmdKeys.Add("pconfDMBootloaderUpdate", "cmdShowBootloaderUpdateMenu");
            this.menuAvailableCmdKeys.Add("pconfDMFirmwareUpdateSlot1", "cmdShowFWUpdateModuleMenu");
        }


        private UICommandCollection FindUIParentCollection(UICommandBar uiCommandBar, string key)
        {
            return this.FindUIParentCollection(uiCommandBar.Commands, key);
        }

        /// <summary>
        /// Depth-first search that returns the collection directly holding the key, so the command
        /// can be removed from its own parent.
        /// </summary>
        private UICommandCollection FindUIParentCollection(UICommandCollection uiCommandCollection, string key)
        {
            if (uiCommandCollection == null)
                return null;

            UICommandCollection uicc;
            foreach (UICommand uiCommand in uiCommandCollection)
            {
                if (uiCommand.Key == key)
                    return uiCommandCollection;

                uicc = this.FindUIParentCollection(uiCommand.Commands, key);
                if (uicc != null)
                    return uicc;
            }
            return null;
        }

        private UICommand FindUICommand(UICommandBar uiCommandBar, string key)
        {
            return this.FindUICommand(uiCommandBar.Commands, key);
        }

        /// <summary>
        /// Depth-first search over the collection and all nested collections; the first command
        /// with the key wins, and a null collection gives null.
        /// </summary>
        private UICommand FindUICommand(UICommandCollection uiCommandCollection, string key)
        {
            if (uiCommandCollection == null)
                return null;

            UICommand uc;

            foreach (UICommand uiC in uiCommandCollection)
            {
                if (uiC.Key == key)
                    return uiC;

                uc = this.FindUICommand(uiC.Commands, key);
                if (uc != null)
                    return uc;
            }
            return null;
        }

        private int FindIndexOfUICommand(UICommandCollection uiCommandCollection, UICommand uiCommand)
        {
            if (uiCommand == null)
                return -1;

            return this.FindIndexOfUICommand(uiCommandCollection, uiCommand.Key);
        }

        /// <summary>
        /// Searches only the given level; if no key matches the loop ends with i equal to Count,
        /// which is turned into -1.
        /// </summary>
        private int FindIndexOfUICommand(UICommandCollection uiCommandCollection, string key)
        {
            if (uiCommandCollection == null)
                return -1;

            int i = 0;
            foreach (UICommand uiCommand in uiCommandCollection)
            {
                if (uiCommand.Key == key)
                    break;

                i++;
            }
            if (i >= uiCommandCollection.Count)
                return -1;

            return i;
        }

        /// <summary>
        /// Takes a command and all its nested commands off the given bar, children first, and drops
        /// the key from the command manager once it is on neither bar.
        /// </summary>
        private bool RemoveUICommand(BasePanelPresenter.NavigationPanels modul,
            CommandControl commandControl,
            string key)
        {
            bool retValue = false;
            UICommand uiCommand = null;
            InheritableBoolean oldValuIInheritableBoolean = InheritableBoolean.False;

            UICommandCollection uiCommandCollection = null;
            switch (commandControl)
            {
                case CommandControl.Menu:
                    // Unknown finds no collection, so only the manager cleanup below can happen.
                    uiCommandCollection = this.FindUIParentCollection(this.uiMainMenu.Commands, key);
                    break;
                case CommandControl.Toolbar:
                    uiCommandCollection = this.FindUIParentCollection(this.uiToolbar.Commands, key);
                    break;
            }
            if (uiCommandCollection != null)
            {
                // The Checked value is read before removal and written back to the same object
                // afterwards, so the command leaves the bar with the checked state it had.
                uiCommand = uiCommandCollection[key];

                //Workaround:
                oldValuIInheritableBoolean = uiCommand.Checked;

                UICommand uic;

                // Counts down because each recursive call removes an item from the collection
                // being walked.
                for (int i = uiCommand.Commands.Count - 1; i >= 0; i--)
                {
                    uic = uiCommand.Commands[i];
                    RemoveUICommand(modul, commandControl, uic.Key);
                }

                uiCommandCollection.Remove(uiCommand);
                retValue = true;
            }

            // The manager copy is kept while the key is still in either bar.
            if (this.FindUICommand(this.uiMainMenu, key) == null && this.FindUICommand(this.uiToolbar, key) == null)
            {
                if (uiCommandManager.Commands.Contains(key))
                {
                    UICommand c = uiCommandManager.Commands[key];
                    uiCommandManager.Commands.Remove(c);
                }
            }

            //Workaround:
            if (uiCommand != null)
                uiCommand.Checked = oldValuIInheritableBoolean;
            return retValue;
        }

        /// <summary>
        /// Hands the pre-click step to the current module controller; with none, false is returned.
        /// </summary>
        internal bool CommandClickPre(object sender, CommandEventArgs e)
        {
            if (currentModulController != null)
                return currentModulController.GenericCommandClickPre(sender, e);

            return false;
        }

        /// <summary>
        /// A command whose Tag holds a controller, as those built by the add methods do, is handled
        /// by that controller whatever module is shown.
        /// </summary>
        internal bool CommandClick(object sender, CommandEventArgs e)
        {
            if (e.Command.Tag is BaseModulController)
            {
                BaseModulController bmc = e.Command.Tag as BaseModulController;
                return bmc.CommandClick(sender, e);
            }

            // These two keys carry no controller in Tag and are sent to the Pconf controller.
            if (e.Command.Key == "pconfSearchForDevices" ||
                e.Command.Key == "pconfCmdAbout")
            {
                BaseModulController bmc = WorkbenchSingleton.PconfController;
                return bmc.CommandClick(sender, e);
            }

            return false;
        }

        /// <summary>
        /// Post-click step, handed to the current controller as the pre-click step is.
        /// </summary>
        internal bool CommandClickPost(object sender, CommandEventArgs e)
        {
            if (currentModulController != null)
                return currentModulController.GenericCommandClickPost(sender, e);

            return false;
        }

        /// <summary>
        /// Moves the event subscriptions from the old container to the new one and passes the
        /// container to every stored module controller.
        /// </summary>
        internal void PresenterInitialization(ProjectContainer activeProjectContainer)
        {
            if (this.activeProjectContainer != null)
            {
                this.activeProjectContainer.ProjectCreated -= this.activeProjectContainer_ProjectCreated;
                this.activeProjectContainer.ProjectSaved -= this.activeProjectContainer_ProjectSaved;
                this.activeProjectContainer.ProjectClosed -= this.activeProjectContainer_ProjectClosed;
            }
            this.activeProjectContainer = activeProjectContainer;

            if (this.activeProjectContainer != null)
            {
                // Removing before adding keeps each handler registered once, even when the same
                // container is passed again.
                this.activeProjectContainer.ProjectCreated -= this.activeProjectContainer_ProjectCreated;
                this.activeProjectContainer.ProjectCreated += this.activeProjectContainer_ProjectCreated;

                this.activeProjectContainer.ProjectSaved -= this.activeProjectContainer_ProjectSaved;
                this.activeProjectContainer.ProjectSaved += this.activeProjectContainer_ProjectSaved;

                this.activeProjectContainer.ProjectClosed -= this.activeProjectContainer_ProjectClosed;
                this.activeProjectContainer.ProjectClosed += this.activeProjectContainer_ProjectClosed;
            }

            foreach (BaseModulController bmc in this.BaseModulControllerDict.Values)
            {
                bmc.PresenterInitialization(activeProjectContainer);

            }
        }

        /// <summary>
        /// Detaches from the container's events but keeps the reference, then closes every stored
        /// controller's presenters.
        /// </summary>
        internal void ClosePresenters()
        {
            if (this.activeProjectContainer != null)
            {
                this.activeProjectContainer.ProjectCreated -= this.activeProjectContainer_ProjectCreated;
                this.activeProjectContainer.ProjectSaved -= this.activeProjectContainer_ProjectSaved;
                this.activeProjectContainer.ProjectClosed -= this.activeProjectContainer_ProjectClosed;
            }

            foreach (BaseModulController bmc in this.BaseModulControllerDict.Values)
            {
                bmc.ClosePresenters();
            }
        }

        void activeProjectContainer_ProjectClosed(object sender, System.EventArgs e)
        {
        }

        void activeProjectContainer_ProjectSaved(object sender, System.EventArgs e)
        {
        }

        void activeProjectContainer_ProjectCreated(object sender, System.EventArgs e)
        {
        }

    }
}
