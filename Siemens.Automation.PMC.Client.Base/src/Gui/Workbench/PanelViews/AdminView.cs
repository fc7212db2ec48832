/*
 * A user control that hosts one child view in a pager, below a toolbar with a users button and an
 * archives button and an edit menu. The two command managers split the commands. commandManager
 * owns only the two toolbar buttons; mainCommandManager owns the edit, user and archive commands
 * and both context menus. Clicks from either manager go out through the single
 * CommandManager_CommandClickEvent. When a hosted TreePadView raises its context-menu popup, the
 * menu chosen by CurrentTabView is shown, so the host must set that property before the user
 * right-clicks.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;


namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
	/// <summary>
	/// View to administrate users and archives
	/// </summary>
	public class AdminView : BaseViewControl
	{
		/// <summary>
		/// These keys must match the Key values given to the commands in InitializeComponent,
		/// because lookups and switches use them as strings.
		/// </summary>
		public const string ButtonUsers = "cmdUsers";
        public const string ButtonArchives = "cmdArchives";
        public const string MenuCmdCopy = "cmdCopy";
        public const string MenuCmdCut = "cmdCut";
        public const string MenuCmdPaste = "cmdPaste";
        public const string MenuCmdDelete = "cmdDelete";
        public const string MenuCmdNewUser = "cmdNewUser";
        /// <summary>
        /// The same key is given to the command registered in mainCommandManager and to its entry
        /// in the user context menu.
        /// </summary>
        public const string MenuCmdSaveUserManagement = "cmdSaveUserManagement";
        public const string MenuCmdSaveArchiveManagement = "cmdSaveArchiveManagement";
        public const string MenuCmdEmptyArchiveDatabase = "cmdEmptyArchiveDatabase";
        /// <summary>
        /// The archive context menu entry reuses this key, as do the other archive constants, so
        /// one key names both the command and its menu placement.
        /// </summary>
        public const string MenuCmdImportArchive = "cmdImportArchive";

        public delegate void CommandManager_CommandClickEventHandler(object sender, CommandEventArgs e);
        public delegate void RBtnEDTBar_ClickEventHandler(object sender, EventArgs e);
        public delegate void ContextMenuPopupEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Backing delegate for the public event; both click forwarders read it directly.
        /// </summary>
        private CommandManager_CommandClickEventHandler commandClickHandler;
        public event CommandManager_CommandClickEventHandler CommandManager_CommandClickEvent
        {
            // Synchronized locks on the instance, matching the default field-like event behaviour,
            // so subscription changes from several threads do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { commandClickHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { commandClickHandler -= value; }
        }
        /// <summary>
        /// Starts on the user page, so a popup before any assignment shows the user context menu.
        /// </summary>
        private eAdminViewCurrentTab tabView = eAdminViewCurrentTab.User;

        /// <summary>
        /// Both command managers and the image list are created with this container, so Dispose
        /// releases them through it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Holds the edit menu commands, the user and archive commands and both context menus;
        /// EnableUICommands and ShowUICommands search only this manager.
        /// </summary>
        protected UICommandManager mainCommandManager;
        private UIRebar BottomRebar1;
        private UIRebar TopRebar1;
        private UIRebar TopRebar2;
        /// <summary>
        /// Holds only cmdUsers and cmdArchives; customize and add/remove buttons are switched off
        /// on it and on its bar.
        /// </summary>
        protected UICommandManager commandManager;
        private UIRebar BottomRebar2;
        private UIRebar LeftRebar2;
        private UIRebar RightRebar2;
        private UIRebar LeftRebar1;
        private UIRebar RightRebar1;
        private UICommand cmdEdit;
        private UICommand cmdCopy;
        private UICommand cmdCut;
        private UICommand cmdPaste;
        private UICommand cmdDelete;
        private UICommandBar uiCommandBar1;
        /// <summary>
        /// Fields with a numeric suffix are placements of a command inside a bar or menu; each
        /// carries the Key of the unsuffixed command registered in a manager.
        /// </summary>
        private UICommand cmdEdit1;
        private UICommand cmdCopy1;
        private UICommand cmdCut1;
        private UICommand cmdPaste1;
        private UICommand Separator1;
        private UICommand cmdDelete1;
        private UICommand cmdProjectTree;
        private UICommand cmdHardwareTree;
        private UICommand cmdMediumTree;
        private UICommand cmdScheduler;
        /// <summary>
        /// Shared by both command managers as their image source.
        /// </summary>
        internal System.Windows.Forms.ImageList tempImageList;
        private UIPanelGroup uipEDTGroup;
        private UIPanel uiPanel1;
        private UIPanelInnerContainer uiPanelInnerContainer1;
        private UIPanel uiPanel2;
        private UIPanelInnerContainer uiPanelInnerContainer2;
        private UIPanel uiPanel3;
        private UIPanelInnerContainer uiPanelInnerContainer3;
        private UIPanel uipCC;
        private UIPanelInnerContainer uipCCContainer;
        private UIPanel uipUsers;
        private UIPanelInnerContainer uipUsersContainer;
        private UIPanelGroup uipLibraryGroup;
        private UIPanel uipLibToolbar;
        private UIPanelInnerContainer uipLibToolbarContainer;
        private UIPanel uipLib;
        private UIPanelInnerContainer uipLibContainer;
        private UIPanel uipPropertie;
        private UIPanelInnerContainer uipPropertieContainer;
        private UICommandBar uiCommandBar2;
        private UICommand cmdUsers;
        private UICommand cmdArchives;
        private UICommand cmdUsers1;
        private UICommand cmdArchieves1;
        /// <summary>
        /// Shows the single control passed to AddView.
        /// </summary>
        private UIPager uiPager;
        /// <summary>
        /// Menu shown when tabView is User: the new-entity submenu, save, a separator, cut, copy,
        /// paste, another separator and delete.
        /// </summary>
        private UIContextMenu ContextMenuAdminView;
        private UICommand cmdCut2;
        private UICommand cmdCopy2;
        private UICommand cmdPaste2;
        private UICommand Separator2;
        private UICommand cmdDelete2;
        private UICommand cmdNewUser;
        private UICommand cmdSaveUserManagement;
        private UICommand cmdNewEntity;
        private UICommand cmdNewUser1;
        private UICommand cmdNewEntity1;
        private UICommand cmdSaveUserManagement1;
        private UICommand Separator3;
        /// <summary>
        /// Has no public key constant, so EnableUICommands and ShowUICommands reach it only by its
        /// literal key string.
        /// </summary>
        private UICommand cmdEmptyRuntimeDatabase;
        private UICommand cmdEmptyArchiveDatabase;
        private UICommand cmdSaveArchiveManagement;
        private UICommand cmdImportArchive;
        /// <summary>
        /// Menu shown when tabView is Archive: the two empty-database entries, save and import.
        /// </summary>
        private UIContextMenu ContextMenuArchivView;
        private UICommand cmdEmptyRuntimeDatabase1;
        private UICommand cmdEmptyArchiveDatabase1;
        private UICommand cmdSaveArchiveManagement1;
        private UICommand cmdImportArchive1;

		public AdminView()
		{
			// Wires each manager's CommandClick to its forwarder, so the public event works as
			// soon as the constructor returns.
			InitializeComponent();
		}

        /// <summary>
        /// Exposes the edit and context menu manager, not the toolbar manager, to the base view.
        /// </summary>
        public override UICommandManager ControlCommandManager
        {
            get { return mainCommandManager; }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Load subscribers run before the style registration below.
            base.OnLoad(e);
            // The style manager is registered only when the workbench view already exists;
            // otherwise this control keeps its default styling.
            if (WorkbenchSingleton.Instance.WorkbenchView != null)
            {

                WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this, true);
            }
        }

        /// <summary>
        /// Show true maps to True and false to False. For example, ShowButton(ButtonArchives,
        /// false) sets cmdArchives.Visible to False, and the toolbar entry shares that command's
        /// key.
        /// </summary>
        public void ShowButton(string key, bool show)
        {
            InheritableBoolean visible = InheritableBoolean.False;
            if (show)
            {
                visible = InheritableBoolean.True;
            }
            switch (key)
            {
                // Any key other than ButtonUsers or ButtonArchives shows a message box instead of
                // throwing, so a wrong key surfaces only at run time in the UI.
                default:
                    System.Windows.Forms.MessageBox.Show("The function or method is not implemented yet!");
                    break;
                case ButtonUsers:
                    cmdUsers.Visible = visible;
                    break;
                case ButtonArchives:
                    cmdArchives.Visible = visible;
                    break;
            }
        }
		
		/// <summary>
		/// Unlike EnableUICommands, this method targets only the two toolbar buttons, which live in
		/// commandManager.
		/// </summary>
		public void EnableButton(string key, bool enable)
        {
            // Holds the enabled state despite its name; InheritableBoolean is used because the
            // Janus command properties take it, not bool.
            InheritableBoolean visible = InheritableBoolean.False;
            if (enable)
            {
                visible = InheritableBoolean.True;
            }
            switch (key)
            {
                // Same key rule as ShowButton: only the two toolbar keys are handled here, not the
                // context menu command keys.
                default:
                    System.Windows.Forms.MessageBox.Show("The function or method is not implemented yet!");
                    break;
                case ButtonUsers:
                    cmdUsers.Enabled = visible;
                    break;
                case ButtonArchives:
                    cmdArchives.Enabled = visible;
                    break;
            }
        }

        /// <summary>
        /// Example: SelectButton(ButtonArchives) leaves cmdUsers unchecked and cmdArchives checked.
        /// tabView is not touched, so the context menu still follows CurrentTabView.
        /// </summary>
        public void SelectButton(string key)
        {
            // Both toolbar buttons are unchecked first, so at most one stays checked; an unknown
            // key leaves neither checked and shows the message box.
            cmdUsers.Checked = InheritableBoolean.False;
            cmdArchives.Checked = InheritableBoolean.False;
            switch (key)
            {
                default:
                    System.Windows.Forms.MessageBox.Show("The function or method is not implemented yet!");
                    break;
                case ButtonUsers:
                    cmdUsers.Checked = InheritableBoolean.True;
                    break;
                case ButtonArchives:
                    cmdArchives.Checked = InheritableBoolean.True;
                    break;
            }
        }

        public void AddView(System.Windows.Forms.Control control)
        {
            // The pager hosts a single child; assigning a new control replaces the previous one
            // without unsubscribing its popup event.
            uiPager.ChildControl = control;
            // The cast yields null for any other control type, so only TreePadView children get
            // the context-menu hook.
            TreePadView TreeView = control as TreePadView;
            if (TreeView != null)
            {
                // Remove before add, so a control passed to AddView more than once keeps exactly
                // one subscription and the context menu is not shown twice per popup.
                TreeView.ContextMenuPopupEvent -= treePadView_ContextMenuPopupEvent;
                TreeView.ContextMenuPopupEvent += treePadView_ContextMenuPopupEvent;
            }
        }

        public void RemoveView(System.Windows.Forms.Control control)
        {
            // The control is removed from this view's own Controls collection, not from uiPager,
            // which AddView used to host it.
            this.Controls.Remove(control);
            TreePadView TreeView = control as TreePadView;
            if (TreeView != null)
            {
                TreeView.ContextMenuPopupEvent -= treePadView_ContextMenuPopupEvent;
            }
        }
		
        /// <summary>
        /// A value other than User or Archive makes the popup handler show no menu.
        /// </summary>
        public eAdminViewCurrentTab CurrentTabView
        {
            set { tabView = value; }
            get { return tabView; }
        }

        void treePadView_ContextMenuPopupEvent(object sender, EventArgs e)
        {
            // The menu shown depends only on tabView, which the host sets through CurrentTabView;
            // it is not derived from the checked toolbar button, so both must be kept in step by
            // the caller.
            if (tabView == eAdminViewCurrentTab.User)
            {
                ContextMenuAdminView.Show();
            }
            else if (tabView ==eAdminViewCurrentTab.Archive)
            {
                ContextMenuArchivView.Show();
            }
        }
		
        /// <summary>
        /// Clicks from the toolbar command manager and from mainCommandManager are forwarded to the
        /// same event, so subscribers tell them apart by the command key in CommandEventArgs.
        /// </summary>
        void commandManager_CommandClick(object sender, CommandEventArgs e)
        {
            // The delegate is read and invoked without taking the lock used by add and remove, so
            // a handler removed concurrently may still be called once.
            if (commandClickHandler != null)
                commandClickHandler(sender, e);
        }

        public void EnableUICommands(string key, bool enable)
        {
            // Only keys registered in mainCommandManager are affected, i.e. the edit, user and
            // archive commands; the toolbar keys cmdUsers and cmdArchives belong to commandManager
            // and are silently ignored here, as are unknown keys.
            if (mainCommandManager.Commands.Contains(key))
            {
                // Contains has already matched the key, so the null check only guards the
                // indexer's result.
                UICommand command = mainCommandManager.Commands[key];
                if (command != null)
                {
                    // Example: EnableUICommands(MenuCmdDelete, false) sets cmdDelete.Enabled to
                    // False in mainCommandManager.
                    if (enable)
                    {
                        command.Enabled = InheritableBoolean.True;
                    }
                    else
                    {
                        command.Enabled = InheritableBoolean.False;
                    }
                }
            }
        }

        public void ShowUICommands(string key, bool show)
        {
            // Same lookup rule as EnableUICommands: an unknown key or a toolbar key is ignored
            // without any message.
            if (mainCommandManager.Commands.Contains(key))
            {
                UICommand command = mainCommandManager.Commands[key];
                if (command != null)
                {
                    if (show)
                    {
                        command.Visible = InheritableBoolean.True;
                    }
                    else
                    {
                        command.Visible = InheritableBoolean.False;
                    }
                }
            }
        }
		
        /// <summary>
        /// Subscribed to mainCommandManager.CommandClick, so edit-menu and context-menu clicks
        /// reach the same subscribers as toolbar clicks. Nothing is raised when no handler is
        /// attached.
        /// </summary>
        private void mainCommandManager_CommandClick(object sender, CommandEventArgs e)
        {
            if (commandClickHandler != null)
                commandClickHandler(sender, e);
        }

        /// <summary>
        /// Only the container's components are disposed here; the controls added to Controls are
        /// left to base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every component gets BeginInit, and panels get SuspendLayout, before any property is
        /// set. The matching EndInit and ResumeLayout calls run at the end, so each component
        /// applies its settings once. Captions and images come from the resource manager under each
        /// component's name. Commands are registered in their manager before bars and menus place
        /// them by key. Only uiPager, TopRebar2 and TopRebar1 are added to this control's Controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AdminView));
            this.mainCommandManager = new UICommandManager(this.components);
            this.BottomRebar1 = new UIRebar();
            this.uiCommandBar1 = new UICommandBar();
            this.cmdEdit1 = new UICommand("cmdEdit");
            this.cmdEdit = new UICommand("cmdEdit");
            this.cmdCopy1 = new UICommand(MenuCmdCopy);
            this.cmdCut1 = new UICommand(MenuCmdCut);
            this.cmdPaste1 = new UICommand(MenuCmdPaste);
            this.Separator1 = new UICommand("Separator");
            this.cmdDelete1 = new UICommand(MenuCmdDelete);
            this.cmdCopy = new UICommand(MenuCmdCopy);
            this.cmdCut = new UICommand(MenuCmdCut);
            this.cmdPaste = new UICommand(MenuCmdPaste);
            this.cmdDelete = new UICommand(MenuCmdDelete);
            this.cmdNewUser = new UICommand(MenuCmdNewUser);
            this.cmdSaveUserManagement = new UICommand(MenuCmdSaveUserManagement);
            this.cmdNewEntity = new UICommand("cmdNewEntity");
            this.cmdNewUser1 = new UICommand(MenuCmdNewUser);
            this.cmdEmptyRuntimeDatabase = new UICommand("cmdEmptyRuntimeDatabase");
            this.cmdEmptyArchiveDatabase = new UICommand(MenuCmdEmptyArchiveDatabase);
            this.cmdSaveArchiveManagement = new UICommand(MenuCmdSaveArchiveManagement);
            this.cmdImportArchive = new UICommand(MenuCmdImportArchive);
            this.ContextMenuAdminView = new UIContextMenu();
            this.cmdNewEntity1 = new UICommand("cmdNewEntity");
            this.cmdSaveUserManagement1 = new UICommand(MenuCmdSaveUserManagement);
            this.Separator3 = new UICommand("Separator");
            this.cmdCut2 = new UICommand(MenuCmdCut);
            this.cmdCopy2 = new UICommand(MenuCmdCopy);
            this.cmdPaste2 = new UICommand(MenuCmdPaste);
            this.Separator2 = new UICommand("Separator");
            this.cmdDelete2 = new UICommand(MenuCmdDelete);
            this.ContextMenuArchivView = new UIContextMenu();
            this.cmdEmptyRuntimeDatabase1 = new UICommand("cmdEmptyRuntimeDatabase");
            this.cmdEmptyArchiveDatabase1 = new UICommand(MenuCmdEmptyArchiveDatabase);
            this.cmdSaveArchiveManagement1 = new UICommand(MenuCmdSaveArchiveManagement);
            this.cmdImportArchive1 = new UICommand(MenuCmdImportArchive);
            this.tempImageList = new System.Windows.Forms.ImageList(this.components);
            this.LeftRebar1 = new UIRebar();
            this.RightRebar1 = new UIRebar();
            this.TopRebar1 = new UIRebar();
            this.commandManager = new UICommandManager(this.components);
            this.BottomRebar2 = new UIRebar();
            this.uiCommandBar2 = new UICommandBar();
            this.cmdUsers1 = new UICommand(ButtonUsers);
            this.cmdArchieves1 = new UICommand(ButtonArchives);
            this.cmdUsers = new UICommand(ButtonUsers);
            this.cmdArchives = new UICommand(ButtonArchives);
            this.LeftRebar2 = new UIRebar();
            this.RightRebar2 = new UIRebar();
            this.TopRebar2 = new UIRebar();
            this.cmdProjectTree = new UICommand("cmdProjectTree");
            this.cmdHardwareTree = new UICommand("cmdHardwareTree");
            this.cmdMediumTree = new UICommand("cmdMediumTree");
            this.cmdScheduler = new UICommand("cmdScheduler");
            this.uipEDTGroup = new UIPanelGroup();
            this.uiPanel1 = new UIPanel();
            this.uiPanelInnerContainer1 = new UIPanelInnerContainer();
            this.uiPanel2 = new UIPanel();
            this.uiPanelInnerContainer2 = new UIPanelInnerContainer();
            this.uiPanel3 = new UIPanel();
            this.uiPanelInnerContainer3 = new UIPanelInnerContainer();
            this.uipCC = new UIPanel();
            this.uipCCContainer = new UIPanelInnerContainer();
            this.uipUsers = new UIPanel();
            this.uipUsersContainer = new UIPanelInnerContainer();
            this.uipLibraryGroup = new UIPanelGroup();
            this.uipLibToolbar = new UIPanel();
            this.uipLibToolbarContainer = new UIPanelInnerContainer();
            this.uipLib = new UIPanel();
            this.uipLibContainer = new UIPanelInnerContainer();
            this.uipPropertie = new UIPanel();
            this.uipPropertieContainer = new UIPanelInnerContainer();
            this.uiPager = new UIPager();
            ((ISupportInitialize)(this.mainCommandManager)).BeginInit();
            ((ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((ISupportInitialize)(this.uiCommandBar1)).BeginInit();
            ((ISupportInitialize)(this.ContextMenuAdminView)).BeginInit();
            ((ISupportInitialize)(this.ContextMenuArchivView)).BeginInit();
            ((ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((ISupportInitialize)(this.commandManager)).BeginInit();
            ((ISupportInitialize)(this.BottomRebar2)).BeginInit();
            ((ISupportInitialize)(this.uiCommandBar2)).BeginInit();
            ((ISupportInitialize)(this.LeftRebar2)).BeginInit();
            ((ISupportInitialize)(this.RightRebar2)).BeginInit();
            ((ISupportInitialize)(this.TopRebar2)).BeginInit();
            this.TopRebar2.SuspendLayout();
            ((ISupportInitialize)(this.uipEDTGroup)).BeginInit();
            ((ISupportInitialize)(this.uiPanel1)).BeginInit();
            this.uiPanel1.SuspendLayout();
            ((ISupportInitialize)(this.uiPanel2)).BeginInit();
            this.uiPanel2.SuspendLayout();
            ((ISupportInitialize)(this.uiPanel3)).BeginInit();
            this.uiPanel3.SuspendLayout();
            ((ISupportInitialize)(this.uipCC)).BeginInit();
            this.uipCC.SuspendLayout();
            ((ISupportInitialize)(this.uipUsers)).BeginInit();
            this.uipUsers.SuspendLayout();
            ((ISupportInitialize)(this.uipLibraryGroup)).BeginInit();
            ((ISupportInitialize)(this.uipLibToolbar)).BeginInit();
            this.uipLibToolbar.SuspendLayout();
            ((ISupportInitialize)(this.uipLib)).BeginInit();
            this.uipLib.SuspendLayout();
            ((ISupportInitialize)(this.uipPropertie)).BeginInit();
            this.uipPropertie.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainCommandManager
            // 
            this.mainCommandManager.BottomRebar = this.BottomRebar1;
            this.mainCommandManager.CommandBars.AddRange(new UICommandBar[] {
            this.uiCommandBar1});
            this.mainCommandManager.Commands.AddRange(new UICommand[] {
            this.cmdEdit,
            this.cmdCopy,
            this.cmdCut,
            this.cmdPaste,
            this.cmdDelete,
            this.cmdNewUser,
            this.cmdSaveUserManagement,
            this.cmdNewEntity,
            this.cmdEmptyRuntimeDatabase,
            this.cmdEmptyArchiveDatabase,
            this.cmdSaveArchiveManagement,
            this.cmdImportArchive});
            this.mainCommandManager.ContainerControl = this;
            this.mainCommandManager.ContextMenus.AddRange(new UIContextMenu[] {
            this.ContextMenuAdminView,
            this.ContextMenuArchivView});
            this.mainCommandManager.Id = new Guid("959cee9e-f28d-4dc5-85ee-f356432e570b");
            this.mainCommandManager.ImageList = this.tempImageList;
            this.mainCommandManager.LeftRebar = this.LeftRebar1;
            this.mainCommandManager.RightRebar = this.RightRebar1;
            this.mainCommandManager.TopRebar = this.TopRebar1;
            this.mainCommandManager.CommandClick += new CommandEventHandler(this.mainCommandManager_CommandClick);
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.mainCommandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // uiCommandBar1
            // 
            this.uiCommandBar1.CommandBarType = CommandBarType.Menu;
            this.uiCommandBar1.CommandManager = this.mainCommandManager;
            this.uiCommandBar1.Commands.AddRange(new UICommand[] {
            this.cmdEdit1});
            this.uiCommandBar1.Key = "MainMenu";
            resources.ApplyResources(this.uiCommandBar1, "uiCommandBar1");
            this.uiCommandBar1.Name = "uiCommandBar1";
            // 
            // cmdEdit1
            // 
            this.cmdEdit1.Key = "cmdEdit";
            this.cmdEdit1.Name = "cmdEdit1";
            // 
            // cmdEdit
            // 
            this.cmdEdit.Commands.AddRange(new UICommand[] {
            this.cmdCopy1,
            this.cmdCut1,
            this.cmdPaste1,
            this.Separator1,
            this.cmdDelete1});
            resources.ApplyResources(this.cmdEdit, "cmdEdit");
            this.cmdEdit.Key = "cmdEdit";
            this.cmdEdit.MergeType = CommandMergeType.MergeItems;
            this.cmdEdit.Name = "cmdEdit";
            // 
            // cmdCopy1
            // 
            this.cmdCopy1.Key = MenuCmdCopy;
            this.cmdCopy1.Name = "cmdCopy1";
            // 
            // cmdCut1
            // 
            this.cmdCut1.Key = MenuCmdCut;
            this.cmdCut1.Name = "cmdCut1";
            // 
            // cmdPaste1
            // 
            this.cmdPaste1.Key = MenuCmdPaste;
            this.cmdPaste1.Name = "cmdPaste1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = CommandType.Separator;
            this.Separator1.Key = "Separator";
            this.Separator1.Name = "Separator1";
            // 
            // cmdDelete1
            // 
            this.cmdDelete1.Key = MenuCmdDelete;
            this.cmdDelete1.Name = "cmdDelete1";
            // 
            // cmdCopy
            // 
            resources.ApplyResources(this.cmdCopy, MenuCmdCopy);
            this.cmdCopy.Key = MenuCmdCopy;
            this.cmdCopy.Name = MenuCmdCopy;
            // 
            // cmdCut
            // 
            resources.ApplyResources(this.cmdCut, MenuCmdCut);
            this.cmdCut.Key = MenuCmdCut;
            this.cmdCut.Name = MenuCmdCut;
            // 
            // cmdPaste
            // 
            resources.ApplyResources(this.cmdPaste, MenuCmdPaste);
            this.cmdPaste.Key = MenuCmdPaste;
            this.cmdPaste.Name = MenuCmdPaste;
            // 
            // cmdDelete
            // 
            resources.ApplyResources(this.cmdDelete, MenuCmdDelete);
            this.cmdDelete.Key = MenuCmdDelete;
            this.cmdDelete.Name = MenuCmdDelete;
            // 
            // cmdNewUser
            // 
            resources.ApplyResources(this.cmdNewUser, MenuCmdNewUser);
            this.cmdNewUser.Key = MenuCmdNewUser;
            this.cmdNewUser.Name = MenuCmdNewUser;
            // 
            // cmdSaveUserManagement
            // 
            resources.ApplyResources(this.cmdSaveUserManagement, MenuCmdSaveUserManagement);
            this.cmdSaveUserManagement.Key = MenuCmdSaveUserManagement;
            this.cmdSaveUserManagement.Name = MenuCmdSaveUserManagement;
            // 
            // cmdNewEntity
            // 
            this.cmdNewEntity.Commands.AddRange(new UICommand[] {
            this.cmdNewUser1});
            resources.ApplyResources(this.cmdNewEntity, "cmdNewEntity");
            this.cmdNewEntity.Key = "cmdNewEntity";
            this.cmdNewEntity.Name = "cmdNewEntity";
            // 
            // cmdNewUser1
            // 
            resources.ApplyResources(this.cmdNewUser1, "cmdNewUser1");
            this.cmdNewUser1.Key = MenuCmdNewUser;
            this.cmdNewUser1.Name = "cmdNewUser1";
            // 
            // cmdEmptyRuntimeDatabase
            // 
            resources.ApplyResources(this.cmdEmptyRuntimeDatabase, "cmdEmptyRuntimeDatabase");
            this.cmdEmptyRuntimeDatabase.Key = "cmdEmptyRuntimeDatabase";
            this.cmdEmptyRuntimeDatabase.Name = "cmdEmptyRuntimeDatabase";
            this.cmdEmptyRuntimeDatabase.Visible = InheritableBoolean.False;
            // 
            // cmdEmptyArchiveDatabase
            // 
            resources.ApplyResources(this.cmdEmptyArchiveDatabase, MenuCmdEmptyArchiveDatabase);
            this.cmdEmptyArchiveDatabase.Key = MenuCmdEmptyArchiveDatabase;
            this.cmdEmptyArchiveDatabase.Name = MenuCmdEmptyArchiveDatabase;
            // 
            // cmdSaveArchiveManagement
            // 
            resources.ApplyResources(this.cmdSaveArchiveManagement, MenuCmdSaveArchiveManagement);
            this.cmdSaveArchiveManagement.Key = MenuCmdSaveArchiveManagement;
            this.cmdSaveArchiveManagement.Name = MenuCmdSaveArchiveManagement;
            // 
            // cmdImportArchive
            // 
            resources.ApplyResources(this.cmdImportArchive, MenuCmdImportArchive);
            this.cmdImportArchive.Key = MenuCmdImportArchive;
            this.cmdImportArchive.Name = MenuCmdImportArchive;
            // 
            // ContextMenuAdminView
            // 
            this.ContextMenuAdminView.CommandManager = this.mainCommandManager;
            this.ContextMenuAdminView.Commands.AddRange(new UICommand[] {
            this.cmdNewEntity1,
            this.cmdSaveUserManagement1,
            this.Separator3,
            this.cmdCut2,
            this.cmdCopy2,
            this.cmdPaste2,
            this.Separator2,
            this.cmdDelete2});
            this.ContextMenuAdminView.Key = "cmAdminView";
            // 
            // cmdNewEntity1
            // 
            resources.ApplyResources(this.cmdNewEntity1, "cmdNewEntity1");
            this.cmdNewEntity1.Key = "cmdNewEntity";
            this.cmdNewEntity1.Name = "cmdNewEntity1";
            // 
            // cmdSaveUserManagement1
            // 
            resources.ApplyResources(this.cmdSaveUserManagement1, "cmdSaveUserManagement1");
            this.cmdSaveUserManagement1.Key = MenuCmdSaveUserManagement;
            this.cmdSaveUserManagement1.Name = "cmdSaveUserManagement1";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = CommandType.Separator;
            this.Separator3.Key = "Separator";
            this.Separator3.Name = "Separator3";
            // 
            // cmdCut2
            // 
            this.cmdCut2.Key = MenuCmdCut;
            this.cmdCut2.Name = "cmdCut2";
            // 
            // cmdCopy2
            // 
            this.cmdCopy2.Key = MenuCmdCopy;
            this.cmdCopy2.Name = "cmdCopy2";
            // 
            // cmdPaste2
            // 
            this.cmdPaste2.Key = MenuCmdPaste;
            this.cmdPaste2.Name = "cmdPaste2";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = CommandType.Separator;
            this.Separator2.Key = "Separator";
            this.Separator2.Name = "Separator2";
            // 
            // cmdDelete2
            // 
            this.cmdDelete2.Key = MenuCmdDelete;
            this.cmdDelete2.Name = "cmdDelete2";
            // 
            // ContextMenuArchivView
            // 
            this.ContextMenuArchivView.CommandManager = this.mainCommandManager;
            this.ContextMenuArchivView.Commands.AddRange(new UICommand[] {
            this.cmdEmptyRuntimeDatabase1,
            this.cmdEmptyArchiveDatabase1,
            this.cmdSaveArchiveManagement1,
            this.cmdImportArchive1});
            this.ContextMenuArchivView.Key = "cmArchivView";
            // 
            // cmdEmptyRuntimeDatabase1
            // 
            resources.ApplyResources(this.cmdEmptyRuntimeDatabase1, "cmdEmptyRuntimeDatabase1");
            this.cmdEmptyRuntimeDatabase1.Key = "cmdEmptyRuntimeDatabase";
            this.cmdEmptyRuntimeDatabase1.Name = "cmdEmptyRuntimeDatabase1";
            // 
            // cmdEmptyArchiveDatabase1
            // 
            resources.ApplyResources(this.cmdEmptyArchiveDatabase1, "cmdEmptyArchiveDatabase1");
            this.cmdEmptyArchiveDatabase1.Key = MenuCmdEmptyArchiveDatabase;
            this.cmdEmptyArchiveDatabase1.Name = "cmdEmptyArchiveDatabase1";
            // 
            // cmdSaveArchiveManagement1
            // 
            resources.ApplyResources(this.cmdSaveArchiveManagement1, "cmdSaveArchiveManagement1");
            this.cmdSaveArchiveManagement1.Key = MenuCmdSaveArchiveManagement;
            this.cmdSaveArchiveManagement1.Name = "cmdSaveArchiveManagement1";
            // 
            // cmdImportArchive1
            // 
            resources.ApplyResources(this.cmdImportArchive1, "cmdImportArchive1");
            this.cmdImportArchive1.Key = MenuCmdImportArchive;
            this.cmdImportArchive1.Name = "cmdImportArchive1";
            // 
            // tempImageList
            // 
            resources.ApplyResources(this.tempImageList, "tempImageList");
            this.tempImageList.Images.SetKeyName(0, "");
            this.tempImageList.Images.SetKeyName(1, "Copy.bmp");
            this.tempImageList.Images.SetKeyName(2, "Cut.bmp");
            this.tempImageList.Images.SetKeyName(3, "Delete.bmp");
            this.tempImageList.Images.SetKeyName(4, "Paste.bmp");
            this.tempImageList.Images.SetKeyName(5, "Help_Contents.bmp");
            this.tempImageList.Images.SetKeyName(6, "User_Management.bmp");
            this.tempImageList.Images.SetKeyName(7, "Archives.bmp");
            this.tempImageList.Images.SetKeyName(8, "Transparent.bmp");
            this.tempImageList.Images.SetKeyName(9, "User.bmp");
            this.tempImageList.Images.SetKeyName(10, "Update1.bmp");
            this.tempImageList.Images.SetKeyName(11, "New_General.bmp");
            this.tempImageList.Images.SetKeyName(12, "Import_DB.bmp");
            this.tempImageList.Images.SetKeyName(13, "Save_DB.bmp");
            this.tempImageList.Images.SetKeyName(14, "Delete_DB.bmp");
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.mainCommandManager;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.mainCommandManager;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange(new UICommandBar[] {
            this.uiCommandBar1});
            this.TopRebar1.CommandManager = this.mainCommandManager;
            this.TopRebar1.Controls.Add(this.uiCommandBar1);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            // 
            // commandManager
            // 
            this.commandManager.AllowCustomize = InheritableBoolean.False;
            this.commandManager.BottomRebar = this.BottomRebar2;
            this.commandManager.CommandBars.AddRange(new UICommandBar[] {
            this.uiCommandBar2});
            this.commandManager.Commands.AddRange(new UICommand[] {
            this.cmdUsers,
            this.cmdArchives});
            this.commandManager.ContainerControl = this;
            this.commandManager.Id = new Guid("deb99014-92e4-4dbc-b2ca-598d67fccefe");
            this.commandManager.ImageList = this.tempImageList;
            this.commandManager.LeftRebar = this.LeftRebar2;
            this.commandManager.RightRebar = this.RightRebar2;
            this.commandManager.SettingsKey = "uiCommandManager";
            this.commandManager.ShowAddRemoveButton = InheritableBoolean.False;
            this.commandManager.ShowCustomizeButton = InheritableBoolean.False;
            resources.ApplyResources(this.commandManager, "commandManager");
            this.commandManager.TopRebar = this.TopRebar2;
            this.commandManager.CommandClick += new CommandEventHandler(this.commandManager_CommandClick);
            // 
            // BottomRebar2
            // 
            this.BottomRebar2.CommandManager = this.commandManager;
            resources.ApplyResources(this.BottomRebar2, "BottomRebar2");
            this.BottomRebar2.Name = "BottomRebar2";
            // 
            // uiCommandBar2
            // 
            this.uiCommandBar2.AllowCustomize = InheritableBoolean.False;
            this.uiCommandBar2.CommandManager = this.commandManager;
            this.uiCommandBar2.Commands.AddRange(new UICommand[] {
            this.cmdUsers1,
            this.cmdArchieves1});
            this.uiCommandBar2.FullRow = true;
            this.uiCommandBar2.Key = "ToolBar";
            resources.ApplyResources(this.uiCommandBar2, "uiCommandBar2");
            this.uiCommandBar2.LockCommandBar = InheritableBoolean.True;
            this.uiCommandBar2.Name = "uiCommandBar2";
            this.uiCommandBar2.ShowAddRemoveButton = InheritableBoolean.False;
            this.uiCommandBar2.ShowCustomizeButton = InheritableBoolean.False;
            // 
            // cmdUsers1
            // 
            this.cmdUsers1.Key = ButtonUsers;
            this.cmdUsers1.Name = "cmdUsers1";
            // 
            // cmdArchieves1
            // 
            this.cmdArchieves1.Key = ButtonArchives;
            this.cmdArchieves1.Name = "cmdArchieves1";
            // 
            // cmdUsers
            // 
            this.cmdUsers.CommandStyle = CommandStyle.TextImage;
            resources.ApplyResources(this.cmdUsers, ButtonUsers);
            this.cmdUsers.Key = ButtonUsers;
            this.cmdUsers.Name = ButtonUsers;
            // 
            // cmdArchives
            // 
            this.cmdArchives.CommandStyle = CommandStyle.TextImage;
            resources.ApplyResources(this.cmdArchives, ButtonArchives);
            this.cmdArchives.Key = ButtonArchives;
            this.cmdArchives.Name = ButtonArchives;
            // 
            // LeftRebar2
            // 
            this.LeftRebar2.CommandManager = this.commandManager;
            resources.ApplyResources(this.LeftRebar2, "LeftRebar2");
            this.LeftRebar2.Name = "LeftRebar2";
            // 
            // RightRebar2
            // 
            this.RightRebar2.CommandManager = this.commandManager;
            resources.ApplyResources(this.RightRebar2, "RightRebar2");
            this.RightRebar2.Name = "RightRebar2";
            // 
            // TopRebar2
            // 
            this.TopRebar2.CommandBars.AddRange(new UICommandBar[] {
            this.uiCommandBar2});
            this.TopRebar2.CommandManager = this.commandManager;
            this.TopRebar2.Controls.Add(this.uiCommandBar2);
            resources.ApplyResources(this.TopRebar2, "TopRebar2");
            this.TopRebar2.Name = "TopRebar2";
            // 
            // cmdProjectTree
            // 
            this.cmdProjectTree.Key = "cmdProjectTree";
            this.cmdProjectTree.Name = "cmdProjectTree";
            resources.ApplyResources(this.cmdProjectTree, "cmdProjectTree");
            // 
            // cmdHardwareTree
            // 
            this.cmdHardwareTree.Key = "cmdHardwareTree";
            this.cmdHardwareTree.Name = "cmdHardwareTree";
            resources.ApplyResources(this.cmdHardwareTree, "cmdHardwareTree");
            // 
            // cmdMediumTree
            // 
            this.cmdMediumTree.Key = "cmdMediumTree";
            this.cmdMediumTree.Name = "cmdMediumTree";
            resources.ApplyResources(this.cmdMediumTree, "cmdMediumTree");
            // 
            // cmdScheduler
            // 
            this.cmdScheduler.Key = "cmdScheduler";
            this.cmdScheduler.Name = "cmdScheduler";
            resources.ApplyResources(this.cmdScheduler, "cmdScheduler");
            // 
            // uipEDTGroup
            // 
            resources.ApplyResources(this.uipEDTGroup, "uipEDTGroup");
            this.uipEDTGroup.ContainerCaption = true;
            this.uipEDTGroup.Name = "uipEDTGroup";
            this.uipEDTGroup.TabDisplay = TabDisplayMode.HideTabs;
            // 
            // uiPanel1
            // 
            this.uiPanel1.CaptionVisible = InheritableBoolean.False;
            this.uiPanel1.InnerAreaStyle = PanelInnerAreaStyle.Window;
            this.uiPanel1.InnerContainer = this.uiPanelInnerContainer1;
            resources.ApplyResources(this.uiPanel1, "uiPanel1");
            this.uiPanel1.Name = "uiPanel1";
            // 
            // uiPanelInnerContainer1
            // 
            resources.ApplyResources(this.uiPanelInnerContainer1, "uiPanelInnerContainer1");
            this.uiPanelInnerContainer1.Name = "uiPanelInnerContainer1";
            // 
            // uiPanel2
            // 
            this.uiPanel2.CaptionVisible = InheritableBoolean.False;
            this.uiPanel2.InnerAreaStyle = PanelInnerAreaStyle.ContainerPanel;
            this.uiPanel2.InnerContainer = this.uiPanelInnerContainer2;
            resources.ApplyResources(this.uiPanel2, "uiPanel2");
            this.uiPanel2.Name = "uiPanel2";
            // 
            // uiPanelInnerContainer2
            // 
            resources.ApplyResources(this.uiPanelInnerContainer2, "uiPanelInnerContainer2");
            this.uiPanelInnerContainer2.Name = "uiPanelInnerContainer2";
            // 
            // uiPanel3
            // 
            this.uiPanel3.ActiveCaptionMode = ActiveCaptionMode.Never;
            this.uiPanel3.ContainerCaption = true;
            this.uiPanel3.InnerAreaStyle = PanelInnerAreaStyle.ContainerPanel;
            this.uiPanel3.InnerContainer = this.uiPanelInnerContainer3;
            resources.ApplyResources(this.uiPanel3, "uiPanel3");
            this.uiPanel3.Name = "uiPanel3";
            // 
            // uiPanelInnerContainer3
            // 
            resources.ApplyResources(this.uiPanelInnerContainer3, "uiPanelInnerContainer3");
            this.uiPanelInnerContainer3.Name = "uiPanelInnerContainer3";
            // 
            // uipCC
            // 
            resources.ApplyResources(this.uipCC, "uipCC");
            this.uipCC.InnerContainer = this.uipCCContainer;
            this.uipCC.Name = "uipCC";
            // 
            // uipCCContainer
            // 
            resources.ApplyResources(this.uipCCContainer, "uipCCContainer");
            this.uipCCContainer.Name = "uipCCContainer";
            // 
            // uipUsers
            // 
            this.uipUsers.CloseButtonVisible = InheritableBoolean.False;
            resources.ApplyResources(this.uipUsers, "uipUsers");
            this.uipUsers.InnerContainer = this.uipUsersContainer;
            this.uipUsers.Name = "uipUsers";
            // 
            // uipUsersContainer
            // 
            resources.ApplyResources(this.uipUsersContainer, "uipUsersContainer");
            this.uipUsersContainer.Name = "uipUsersContainer";
            // 
            // uipLibraryGroup
            // 
            this.uipLibraryGroup.FloatingLocation = new System.Drawing.Point(2048, 427);
            resources.ApplyResources(this.uipLibraryGroup, "uipLibraryGroup");
            this.uipLibraryGroup.Name = "uipLibraryGroup";
            // 
            // uipLibToolbar
            // 
            this.uipLibToolbar.CaptionVisible = InheritableBoolean.False;
            this.uipLibToolbar.InnerAreaStyle = PanelInnerAreaStyle.Window;
            this.uipLibToolbar.InnerContainer = this.uipLibToolbarContainer;
            resources.ApplyResources(this.uipLibToolbar, "uipLibToolbar");
            this.uipLibToolbar.Name = "uipLibToolbar";
            // 
            // uipLibToolbarContainer
            // 
            resources.ApplyResources(this.uipLibToolbarContainer, "uipLibToolbarContainer");
            this.uipLibToolbarContainer.Name = "uipLibToolbarContainer";
            // 
            // uipLib
            // 
            this.uipLib.BorderPanel = InheritableBoolean.False;
            this.uipLib.CaptionVisible = InheritableBoolean.False;
            this.uipLib.InnerContainer = this.uipLibContainer;
            resources.ApplyResources(this.uipLib, "uipLib");
            this.uipLib.Name = "uipLib";
            // 
            // uipLibContainer
            // 
            resources.ApplyResources(this.uipLibContainer, "uipLibContainer");
            this.uipLibContainer.Name = "uipLibContainer";
            // 
            // uipPropertie
            // 
            resources.ApplyResources(this.uipPropertie, "uipPropertie");
            this.uipPropertie.InnerContainer = this.uipPropertieContainer;
            this.uipPropertie.Name = "uipPropertie";
            // 
            // uipPropertieContainer
            // 
            resources.ApplyResources(this.uipPropertieContainer, "uipPropertieContainer");
            this.uipPropertieContainer.Name = "uipPropertieContainer";
            // 
            // uiPager
            // 
            resources.ApplyResources(this.uiPager, "uiPager");
            this.uiPager.Name = "uiPager";
            // 
            // AdminView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.uiPager);
            this.Controls.Add(this.TopRebar2);
            this.Controls.Add(this.TopRebar1);
            this.Name = "AdminView";
            ((ISupportInitialize)(this.mainCommandManager)).EndInit();
            ((ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((ISupportInitialize)(this.uiCommandBar1)).EndInit();
            ((ISupportInitialize)(this.ContextMenuAdminView)).EndInit();
            ((ISupportInitialize)(this.ContextMenuArchivView)).EndInit();
            ((ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((ISupportInitialize)(this.RightRebar1)).EndInit();
            ((ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((ISupportInitialize)(this.commandManager)).EndInit();
            ((ISupportInitialize)(this.BottomRebar2)).EndInit();
            ((ISupportInitialize)(this.uiCommandBar2)).EndInit();
            ((ISupportInitialize)(this.LeftRebar2)).EndInit();
            ((ISupportInitialize)(this.RightRebar2)).EndInit();
            ((ISupportInitialize)(this.TopRebar2)).EndInit();
            this.TopRebar2.ResumeLayout(false);
            ((ISupportInitialize)(this.uipEDTGroup)).EndInit();
            ((ISupportInitialize)(this.uiPanel1)).EndInit();
            this.uiPanel1.ResumeLayout(false);
            ((ISupportInitialize)(this.uiPanel2)).EndInit();
            this.uiPanel2.ResumeLayout(false);
            ((ISupportInitialize)(this.uiPanel3)).EndInit();
            this.uiPanel3.ResumeLayout(false);
            ((ISupportInitialize)(this.uipCC)).EndInit();
            this.uipCC.ResumeLayout(false);
            ((ISupportInitialize)(this.uipUsers)).EndInit();
            this.uipUsers.ResumeLayout(false);
            ((ISupportInitialize)(this.uipLibraryGroup)).EndInit();
            ((ISupportInitialize)(this.uipLibToolbar)).EndInit();
            this.uipLibToolbar.ResumeLayout(false);
            ((ISupportInitialize)(this.uipLib)).EndInit();
            this.uipLib.ResumeLayout(false);
            ((ISupportInitialize)(this.uipPropertie)).EndInit();
            this.uipPropertie.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
