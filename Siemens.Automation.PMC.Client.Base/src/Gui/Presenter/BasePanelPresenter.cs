/*
 * Base presenter for a navigation panel that holds several tree pads, one per toolbar button, and
 * shows one at a time. Subclasses fill presenterDict and the enabled and visible dictionaries, and
 * supply the view operations. SelectButton checks the button, swaps the shown pad in SetView,
 * raises ButtonClickEvent and passes the tree selection on. The enable state of eight edit
 * commands follows the active TreePresenter, and is refreshed on focus-related events, tree
 * selection, runtime mode changes, connection changes and clipboard changes. Project creation and
 * closing show or hide the whole panel and attach or detach the clipboard listener.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Janus.Windows.UI.CommandBars;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Communication;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
    public abstract class BasePanelPresenter : IPresenter
    {
        /// <summary>
        /// One static logger shared by every subclass, named after this declaring type (found
        /// through reflection), not after the subclass.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Meant for a using block: the constructor shows the wait cursor and Dispose sets the
        /// default cursor, whatever cursor was shown before.
        /// </summary>
        protected class ShowWaitCursor : IDisposable
        {
            public ShowWaitCursor()
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            public void Dispose()
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Meant for a using block around code that selects buttons from code. While it is alive,
        /// FireButtonEvent raises no ButtonClickEvent. Dispose sets the flag to false rather than
        /// to its earlier value.
        /// </summary>
        protected class SuspendButtonEvents : IDisposable
        {
            private BasePanelPresenter presenterInstance;
            public SuspendButtonEvents(BasePanelPresenter presenter)
            {
                presenterInstance = presenter;
                presenterInstance.isButtonEventSuspended = true;
            }
            public void Dispose()
            {
                presenterInstance.isButtonEventSuspended = false;
            }
        }

        #region events

        /// <summary>
        /// The System.ButtonClickEventHandler delegate type.
        /// </summary>
        public delegate void ButtonClickEventHandler(object sender, EventArgs e);

        /// <summary>
        /// The click event.
        /// </summary>
        public event ButtonClickEventHandler ButtonClickEvent;

        /// <summary>
        /// The System.ContextMenuClickEventHandler delegate type.
        /// </summary>
        public delegate void CommandClickEventHandler(object sender, CommandEventArgs e);

        /// <summary>
        /// The command click event.
        /// </summary>
        public event CommandClickEventHandler CommandClickEvent;

        /// <summary>
        /// Raised from treeView_AfterSelect with this presenter as sender, so listeners get the
        /// panel rather than the inner TreeView.
        /// </summary>
        public event TreeViewEventHandler SelectionChanged;

        #endregion

        #region keys
        /// <summary>
        /// These keys are matched against the view's command keys in CheckMenuCommands, which sets
        /// their enable state, and in view_CommandClick, which dispatches on them. Renaming one
        /// means renaming the view command with it.
        /// </summary>
        public const string MenuCmdCopy = "cmdCopy";
        public const string MenuCmdCut = "cmdCut";
        public const string MenuCmdPaste = "cmdPaste";
        public const string MenuCmdDelete = "cmdDelete";
        public const string MenuCmdUp = "cmdUp";
        public const string MenuCmdDown = "cmdDown";
        public const string MenuCmdExpandAll = "cmdExpandAll";
        public const string MenuCmdCollapsAll = "cmdCollapsAll";
        #endregion

        #region fields
        /// <summary>
        /// The view instance.
        /// </summary>
        protected Control view;

        /// <summary>
        /// The source container for this presenter.
        /// </summary>
        protected ProjectContainer activeProjectContainer = null;

        /// <summary>
        /// Maps a button name to the TreePresenter whose pad it shows. Only names in this map can
        /// be selected, and a null value counts as not selectable.
        /// </summary>
        protected Dictionary<string, TreePresenter> presenterDict = new Dictionary<string, TreePresenter>();
        /// <summary>
        /// Together with visibleButtonDict, this decides IsButtonEnabled. A name missing from
        /// either map counts as disabled.
        /// </summary>
        protected Dictionary<string, bool> enabledButtonDict = new Dictionary<string, bool>();
        protected Dictionary<string, bool> visibleButtonDict = new Dictionary<string, bool>();

        /// <summary>
        /// Name of the last button that passed SelectButton. It is not cleared when SetView(null)
        /// runs on project close.
        /// </summary>
        protected string currentSelectedButton;
        /// <summary>
        /// The pad now added to the view. It is set and cleared together with currentTreePresenter
        /// in SetView, so when one is non-null the other is too.
        /// </summary>
        protected TreePadView currentTreePadView;
        protected TreePresenter currentTreePresenter;
        /// <summary>
        /// Set and cleared only through SuspendButtonEvents and read by FireButtonEvent.
        /// </summary>
        protected bool isButtonEventSuspended;

        #endregion

        /// <summary>
        /// The current navigation panel.
        /// </summary>
        protected NavigationPanels currentNavigationPanel = NavigationPanels.Unknown;

        /// <summary>
        /// Field initializers run before the constructor body, so RegisterAll in the constructor
        /// already sees this form. The value is read once, so a later change of the workbench view
        /// is not picked up.
        /// </summary>
        protected MainForm mainForm = WorkbenchSingleton.Instance.WorkbenchView;

        /// <summary>
        /// The selector that is selected (only when one of the 
        /// toolboxbuttons is selected)
        /// </summary>
        protected string currentSelectedSelector;

        #region construction
        /// <summary>
        /// Public constructor.
        /// </summary>
        public BasePanelPresenter(ProjectContainer activeProjectContainer)
        {
            // view is still null here, because only this class assigns it. The CommandStateChanged
            // subscription in RegisterAll therefore waits until RegisterAll or Refresh runs again
            // after the subclass has set view.
            this.activeProjectContainer = activeProjectContainer;

            RegisterAll();
        }


        /// <summary>
        /// Public desstructor.
        /// </summary>
        ~BasePanelPresenter()
        {
        }
        #endregion

        #region MVP members

        /// <summary>
        /// The panel control that the subclass creates. It is null until the subclass assigns it.
        /// </summary>
        public Control View
        {
            get
            {
                return this.view;
            }
        }

        public TreePadView TreePadView
        {
            get
            {
                return this.currentTreePadView;
            }
        }

        /// <summary>
        /// Null whenever no pad is shown, for example before the first selection or after a project
        /// is closed.
        /// </summary>
        public TreeModel TreeModel
        {
            get
            {
                if (currentTreePresenter != null)
                    return currentTreePresenter.TreeModel;
                else
                    return null;
            }
        }


        public TreePresenter TreePresenter
        {
            get
            {
                return currentTreePresenter;
            }
        }
        #endregion

        /// <summary>
        /// Unregisters before swapping, so the old container stops calling into this presenter.
        /// RegisterAll then subscribes to the new container.
        /// </summary>
        public virtual void Refresh(ProjectContainer projectContainer)
        {
            UnregisterAll();
            activeProjectContainer = projectContainer;
            RegisterAll();
        }

        /// <summary>
        /// Registers all events.
        /// </summary>
        public virtual void RegisterAll(bool register)
        {
            // Each handler is removed before it is added, so repeated calls never subscribe twice.
            // Removing a handler that is not attached does nothing, which is how the same method
            // also serves unregistering when register is false.
            if (activeProjectContainer != null)
            {
                activeProjectContainer.ProjectCreated -= new ProjectCreatedHandler(ProjectContainer_ProjectCreated);
                if (register)
                    activeProjectContainer.ProjectCreated += new ProjectCreatedHandler(ProjectContainer_ProjectCreated);

                activeProjectContainer.ProjectClosed -= new ProjectCloseHandler(ProjectContainer_ProjectClosed);
                if (register)
                    activeProjectContainer.ProjectClosed += new ProjectCloseHandler(ProjectContainer_ProjectClosed);

                activeProjectContainer.ServerConnectorMng.ServerConnectionChanged -= new ServerConnectorManager.ServerConnectionChangedHandler(ProjectContainer_ServerConnectionChanged);
                if (register)
                    activeProjectContainer.ServerConnectorMng.ServerConnectionChanged += new ServerConnectorManager.ServerConnectionChangedHandler(ProjectContainer_ServerConnectionChanged);
            }

            // Only a view of type BaseViewControl raises CommandStateChanged. Any other view, or a
            // null one, is skipped without error.
            BaseViewControl viewControl = this.view as BaseViewControl;
            if (viewControl != null)
            {
                viewControl.CommandStateChanged -= new CommandStateChangedHandler(panelViewControl_CommandStateChanged);
                if (register)
                    viewControl.CommandStateChanged += new CommandStateChangedHandler(panelViewControl_CommandStateChanged);
            }

            // Online value display is toggled on the main form, and CheckMenuCommands disables all
            // edit commands while it is on. This subscription keeps the commands in step with it.
            if (mainForm != null)
            {
                mainForm.RuntimeModeChanged -= new EventHandler(mainForm_RuntimeModeChanged);
                if (register)
                    mainForm.RuntimeModeChanged += new EventHandler(mainForm_RuntimeModeChanged);
            }
        }

        /// <summary>
        /// Registers all events.
        /// </summary>
        public void RegisterAll()
        {
            RegisterAll(true);
        }

        /// <summary>
        /// Unregisters all events.
        /// </summary>
        public void UnregisterAll()
        {
            RegisterAll(false);
        }

        /// <summary>
        /// The mainForm_RuntimeModeChanged.
        /// </summary>
        private void mainForm_RuntimeModeChanged(object sender, EventArgs e)
        {
            CheckMenuCommands();
        }

        private void panelViewControl_CommandStateChanged(object sender, EventArgs e)
        {
            CheckMenuCommands();
        }

        #region button stuff
        /// <summary>
        /// The currently selected button.
        /// </summary>
        public string SelectedButton()
        {
            return currentSelectedButton;
        }

        /// <summary>
        /// Selects a button.
        /// </summary>
        /// <param name="name">The name of the button.</param>
        public bool SelectButton(string name)
        {
            return SelectButton(name, true);
        }


        /// <summary>
        /// Tries the buttons in the order the dictionary enumerates them, which the class does not
        /// define. It selects the first one that is enabled and visible, and returns false when
        /// none is or the map is empty.
        /// </summary>
        public bool SelectFirstButton()
        {
            foreach (string buttonName in presenterDict.Keys)
            {
                if (IsButtonEnabled(buttonName))
                {
                    return SelectButton(buttonName);
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if a button is selected.
        /// </summary>
        /// <param name="name">The name of the button.</param>
        /// <returns>True, if selected false if not.</returns>
        public bool IsButtonSelected(string name)
        {
            if (currentSelectedButton == name)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Checks if a button is enabled.
        /// </summary>
        /// <param name="name">The name of the button.</param>
        /// <returns>True, if enabled false if not.</returns>
        public bool IsButtonEnabled(string name)
        {
            // A button counts as enabled only when both maps have an entry for it and both entries
            // are true. For example, enabled=true and visible=false gives false.
            if (enabledButtonDict.ContainsKey(name) && visibleButtonDict.ContainsKey(name))
            {
                return enabledButtonDict[name] && visibleButtonDict[name];
            }
            else
                return false;
        }
        #endregion


        #region tree stuff

        /// <summary>
        /// Triggers the SelectionChanged event.
        /// </summary>
        public virtual void TriggerSelectionChanged()
        {
            // Lets the active tree presenter raise its own selection event first. The navigation
            // manager is told about this view even when no pad is active.
            if (currentTreePresenter != null)
                currentTreePresenter.TriggerSelectionChanged();

            WorkbenchSingleton.Instance.WorkbenchView.NavigationManager.ViewChanged(view);
        }

        /// <summary>
        /// Selects node in treeview.
        /// </summary>
        public void ShowSelectedNode()
        {
            if (currentTreePresenter != null)
                currentTreePresenter.ShowSelectedNode();
        }

        #endregion

        /// <summary>
        /// Detaches everything this presenter attached: container, view and main form events, the
        /// static clipboard event, and AfterSelect of the current pad. Call it before dropping the
        /// presenter, because the static clipboard event would otherwise keep a reference to it.
        /// </summary>
        public virtual void Release()
        {
            this.UnregisterAll();

            TransferContainer.ContainerOfClipboardChanged -= new TransferContainer.ContainerOfClipboardChangedEventHandler(TransferContainer_ContainerOfClipboardChanged);

            if (currentTreePadView != null)
                currentTreePadView.TreeView.AfterSelect -= new TreeViewEventHandler(treeView_AfterSelect);
        }


        /// <summary>
        /// The panel has the focus.
        /// </summary>
        public bool HasPanelFocus()
        {
            // Returns false when no view has been set yet.
            return (view != null) && (view as BaseViewControl).HasFocus;
        }



        #region contextmenu stuff

        /// <summary>
        /// Refreshes the menu.
        /// </summary>
        public virtual void CheckMenuCommands()
        {
            // A panel without focus leaves the command states as they are.
            if (!HasPanelFocus())
                return;

            // Commands follow the active tree's context menu only when a pad is shown and the main
            // form is not displaying online values. In every other case all eight commands are
            // disabled below.
            if ((currentTreePresenter != null) && !mainForm.DisplayOnlineValues)
            {
                // Asks the tree presenter to work out its context menu state before the
                // per-command states are read from it.
                currentTreePresenter.CheckMenuAndTriggerEvent(true);


                ViewEnableUICommands(MenuCmdCut, currentTreePresenter.GetStateOfContextMenu(TreePresenter.ContextMenuOfTreeView.Cut));
                ViewEnableUICommands(MenuCmdCopy, currentTreePresenter.GetStateOfContextMenu(TreePresenter.ContextMenuOfTreeView.Copy));
                ViewEnableUICommands(MenuCmdPaste, currentTreePresenter.GetStateOfContextMenu(TreePresenter.ContextMenuOfTreeView.Paste));
                ViewEnableUICommands(MenuCmdDelete, currentTreePresenter.GetStateOfContextMenu(TreePresenter.ContextMenuOfTreeView.Delete));
                ViewEnableUICommands(MenuCmdUp, currentTreePresenter.GetStateOfContextMenu(TreePresenter.ContextMenuOfTreeView.Up));
                ViewEnableUICommands(MenuCmdDown, currentTreePresenter.GetStateOfContextMenu(TreePresenter.ContextMenuOfTreeView.Down));
                ViewEnableUICommands(MenuCmdExpandAll, currentTreePresenter.GetStateOfContextMenu(TreePresenter.ContextMenuOfTreeView.ExpandAll));
                ViewEnableUICommands(MenuCmdCollapsAll, currentTreePresenter.GetStateOfContextMenu(TreePresenter.ContextMenuOfTreeView.CollapsAll));


            }
            else
            {
                ViewEnableUICommands(MenuCmdCut, false);
                ViewEnableUICommands(MenuCmdCopy, false);
                ViewEnableUICommands(MenuCmdPaste, false);
                ViewEnableUICommands(MenuCmdDelete, false);
                ViewEnableUICommands(MenuCmdUp, false);
                ViewEnableUICommands(MenuCmdDown, false);
                ViewEnableUICommands(MenuCmdExpandAll, false);
                ViewEnableUICommands(MenuCmdCollapsAll, false);
            }
        }
        #endregion

        public void SetNavigationPanel(NavigationPanels navigationPanel)
        {
            currentNavigationPanel = navigationPanel;
        }

        private void TransferContainer_ContainerOfClipboardChanged(object sender, EventArgs e)
        {
            if (currentTreePadView == null)
                return;

            // The clipboard event is static and may be raised on another thread. In that case the
            // handler calls itself again on the pad's UI thread through Invoke, which waits for
            // it, and then stops.
            if (currentTreePadView.InvokeRequired)
            {
                TransferContainer.ContainerOfClipboardChangedEventHandler ccc = new TransferContainer.ContainerOfClipboardChangedEventHandler(TransferContainer_ContainerOfClipboardChanged);
                currentTreePadView.Invoke(ccc, new object[] { sender, e });
                return;
            }

            CheckMenuCommands();
        }


        /// <summary>
        /// The base panel cannot position the UI on an element and always reports failure.
        /// Subclasses that can do so override this.
        /// </summary>
        public virtual bool setUIPosition(ConfigurableElement entity)
        {
            return false;
        }

        /// <summary>
        /// Optional hook that does nothing here. The base class itself never calls it.
        /// </summary>
        protected virtual void ViewShowUICommands(string key, bool enable)
        {
        }

        /// <summary>
        /// Called with each of the MenuCmd keys every time CheckMenuCommands runs. The subclass
        /// maps the key to its own command object.
        /// </summary>
        protected abstract void ViewEnableUICommands(string key, bool enable);

        protected abstract void ViewRemoveView(Control control);

        protected abstract void ViewAddView(Control control);

        protected virtual void ViewSelectButton(string key)
        {
        }

        /// <summary>
        /// Checks run in this order: the name must map to a non-null presenter, then, if asked, the
        /// button must be enabled. If either check fails, nothing changes and the method returns
        /// false.
        /// </summary>
        protected virtual bool SelectButton(string name, bool checkButtonEnabled)
        {
            if (!presenterDict.ContainsKey(name) || (presenterDict[name] == null))
                return false;
            if (checkButtonEnabled && (!IsButtonEnabled(name)))
                return false;

            // The steps below run in a fixed order. The view marks the button, SetView swaps the
            // pad and the menu, and only then do listeners get ButtonClickEvent and the selection
            // change, so they see the new TreePresenter.
            currentSelectedButton = name;

            ViewSelectButton(currentSelectedButton);

            SetView(currentSelectedButton);

            FireButtonEvent();
            TriggerSelectionChanged();

            return true;
        }

        /// <summary>
        /// Does nothing while a SuspendButtonEvents scope is active or when no handler is attached.
        /// </summary>
        protected void FireButtonEvent()
        {
            if (isButtonEventSuspended)
                return;

            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Finds the pad for name. A null name, a name that is not in the map, or a null presenter
        /// gives no pad, so the current pad is removed and none is shown.
        /// </summary>
        protected virtual void SetView(string name)
        {
            TreePadView newPadView = null;
            TreePresenter newPadPresenter = null;

            if ((name != null) && presenterDict.ContainsKey(name))
            {
                newPadPresenter = presenterDict[name];
                if (newPadPresenter != null)
                {
                    newPadView = newPadPresenter.TreePadView;
                }
            }

            // The swap happens only when the pad really changes. Selecting the same button again
            // keeps the pad and its AfterSelect subscription, but SetMenu still runs.
            if (newPadView != currentTreePadView)
            {
                // The old pad is cut off from AfterSelect before it is removed, so it can no
                // longer drive this presenter's menu or selection events. Its presenter is then
                // suspended.
                if (currentTreePadView != null)
                {
                    currentTreePadView.TreeView.AfterSelect -= new TreeViewEventHandler(treeView_AfterSelect);

                    ViewRemoveView(currentTreePadView);
                    currentTreePadView.Visible = false;
                    currentTreePadView = null;

                    currentTreePresenter.SuspendTreePresenter();
                    currentTreePresenter = null;
                }

                // The new pad gets the AfterSelect handler before it is added to the view. Its
                // presenter is resumed only after both current fields point to it.
                if (newPadView != null)
                {
                    newPadView.Visible = true;
                    newPadView.TreeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);

                    ViewAddView(newPadView);

                    currentTreePadView = newPadView;
                    currentTreePresenter = newPadPresenter;

                    currentTreePresenter.ResumeTreePresenter();
                }
            }

            // Called even when name is null or unknown, so subclasses must accept such names.
            SetMenu(name);
        }

        protected virtual void SetMenu(string name)
        {
        }

        /// <summary>
        /// Selects a button an a selector.
        /// </summary>
        /// <param name="name">The name of the button.</param>
        /// <param name="selector">The name of the selector.</param>
        public virtual bool SelectButtonAndSelector(string name, string selector)
        {
            // The same checks are repeated here so that currentSelectedSelector is left unchanged
            // when the button cannot be selected. SelectButton then checks again with the button
            // check turned on.
            if (!presenterDict.ContainsKey(name) || (presenterDict[name] == null))
                return false;
            if (!IsButtonEnabled(name))
                return false;

            currentSelectedSelector = selector;
            return SelectButton(name, true);
        }

        /// <summary>
        /// The currently selected Selector (only when
        /// in Toolboxenvironment
        /// </summary>
        public virtual string SelectedSelector()
        {
            return currentSelectedSelector;
        }



        /// <summary>
        /// Gets called by the ProjectContainer when a project is closed.
        /// </summary>
        protected virtual void ProjectContainer_ProjectClosed(object sender, EventArgs e)
        {
            // The clipboard listener is detached first, so clipboard changes after closing do not
            // refresh commands for a panel that has no project.
            TransferContainer.ContainerOfClipboardChanged -= new TransferContainer.ContainerOfClipboardChangedEventHandler(TransferContainer_ContainerOfClipboardChanged);

            // Calling SetView(null) removes and suspends the active pad and calls SetMenu(null),
            // but currentSelectedButton stays as it was.
            SetView(null);
            this.view.Visible = false;

        }

        /// <summary>
        /// Gets called by the ProjectContainer when a project is created.
        /// </summary>
        protected virtual void ProjectContainer_ProjectCreated(object sender, EventArgs e)
        {
            // The panel is shown before a button is selected, and SelectFirstButton leaves no pad
            // shown when no button is enabled.
            view.Visible = true;

            SelectFirstButton();

            // The handler is subscribed and then called once at once, so the edit commands match
            // the clipboard as it is now rather than waiting for its next change.
            TransferContainer.ContainerOfClipboardChanged += new TransferContainer.ContainerOfClipboardChangedEventHandler(TransferContainer_ContainerOfClipboardChanged);
            TransferContainer_ContainerOfClipboardChanged(this, new EventArgs());
        }

        protected virtual void ProjectContainer_ServerConnectionChanged(object sender, EventArgs e)
        {
            CheckMenuCommands();
        }

        protected virtual void view_CommandClick(object sender, CommandEventArgs e)
        {
            // Every command is ignored while the container has no open project. This check also
            // runs before CommandClickEvent, so listeners get nothing either.
            if (activeProjectContainer.Project == null)
                return;

            if (currentTreePresenter != null)
            {
                // A command the view shows as disabled or hidden is logged and dropped here.
                // Neither the tree action nor CommandClickEvent runs, and focus is not moved back.
                if (!IsCommandClickValid(e))
                    return;

                // Keys that are not among the eight MenuCmd values do nothing here and go only to
                // CommandClickEvent below.
                switch (e.Command.Key)
                {
                    case MenuCmdCopy:
                        currentTreePresenter.ExecuteConextMenu(TreePresenter.ContextMenuOfTreeView.Copy);
                        break;
                    case MenuCmdCut:
                        currentTreePresenter.ExecuteConextMenu(TreePresenter.ContextMenuOfTreeView.Cut);
                        break;
                    case MenuCmdPaste:
                        currentTreePresenter.ExecuteConextMenu(TreePresenter.ContextMenuOfTreeView.Paste);
                        break;
                    case MenuCmdDelete:
                        currentTreePresenter.ExecuteConextMenu(TreePresenter.ContextMenuOfTreeView.Delete);
                        break;
                    case MenuCmdUp:
                        currentTreePresenter.ExecuteConextMenu(TreePresenter.ContextMenuOfTreeView.Up);
                        break;
                    case MenuCmdDown:
                        currentTreePresenter.ExecuteConextMenu(TreePresenter.ContextMenuOfTreeView.Down);
                        break;
                    case MenuCmdExpandAll:
                        currentTreePresenter.ExecuteConextMenu(TreePresenter.ContextMenuOfTreeView.ExpandAll);
                        break;
                    case MenuCmdCollapsAll:
                        currentTreePresenter.ExecuteConextMenu(TreePresenter.ContextMenuOfTreeView.CollapsAll);
                        break;
                }
            }

            // Raised with the view's sender and arguments even when no pad is active, so subclass
            // or outer handlers can react to their own command keys.
            if (CommandClickEvent != null)
            {
                CommandClickEvent(sender, e);
            }

            // Gives focus back to the panel after the command. HasPanelFocus then stays true,
            // which keeps later CheckMenuCommands calls working.
            view.Focus();
        }

        protected bool IsCommandClickValid(CommandEventArgs e)
        {
            // Janus InheritableBoolean values can also be Default, not just True or False. Only an
            // explicit False counts as disabled or hidden, so Default passes.
            if ((e.Command.Enabled != Janus.Windows.UI.InheritableBoolean.False) && (e.Command.Visible != Janus.Windows.UI.InheritableBoolean.False))
            {
                return true;
            }
            logger.Error("IsCommandClickValid() failed: " + e.Command.ToString() + ";" + e.Command.Enabled.ToString() + ";" + e.Command.Visible.ToString());
            return false;
        }


        /// <summary>
        /// Refreshes the enable states just before the context menu opens, so its items match the
        /// current tree selection.
        /// </summary>
        protected void edtView_ContextMenuPopupEvent(object sender, EventArgs e)
        {
            CheckMenuCommands();
        }


        /// <summary>
        /// Gets called when tree node is selected.
        /// </summary>
        protected virtual void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Command states are refreshed before SelectionChanged is raised, so listeners already
            // see menus that match the new node.
            CheckMenuCommands();

            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }

            // Like TriggerSelectionChanged, this tells the workbench navigation manager that this
            // view's selection has moved.
            WorkbenchSingleton.Instance.WorkbenchView.NavigationManager.ViewChanged(view);
        }

        /// <summary>
        /// The current navigation panel.
        /// </summary>
        public enum NavigationPanels
        {
            /// <summary>
            /// Unknown is the default held by currentNavigationPanel until SetNavigationPanel is
            /// called.
            /// </summary>
            Unknown = 0,
            EDT = 1,
            CC = 2,
            Users = 3,
            Reporting = 4,
            Library = 5,
            Property = 6,
            Trace = 7,
            Workspace = 8,
            Pconf = 9,
            /// <summary>
            /// PTView is the same value as Pconf (9), so the two cannot be told apart, and
            /// Enum.ToString for that value may return either name.
            /// </summary>
            PTView = Pconf,
        }
    }
}
