/*
 * Hosts one child view in a pager under two Janus command bars: a menu bar whose Edit menu holds
 * copy, cut, paste and delete, and a locked toolbar owned by a second command manager. Clicks from
 * both command managers are passed on unchanged through CommandManager_CommandClickEvent to
 * whoever subscribes. AddView puts a control into the pager and, for a TreePadView, hooks its
 * context-menu popup so this panel shows ContextMenuCustView; RemoveView undoes both steps.
 * EnableUICommands switches edit commands on or off by key, and the MenuCmd constants are the keys
 * shared by the manager's commands, the Edit menu entries and the context menu entries.
 */
namespace Siemens.Automation.PMC.Powerconfig.Base
{
    #region Using Directives
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Siemens.Automation.PMC.Client.Base;
    using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
    using Janus.Windows.UI.CommandBars;
    using Janus.Windows.UI.Dock;
    #endregion

    /// <summary>
    /// This class combines all viewscontrols to one tab.
    /// </summary>
    public class PconfPanelView : BaseViewControl
    {
        #region Constants
        /// <summary>
        /// string constant for copy command
        /// </summary>
        public const string MenuCmdCopy = "cmdCopy";

        /// <summary>
        /// string constant for cut command
        /// </summary>
        public const string MenuCmdCut = "cmdCut";

        /// <summary>
        /// string constant for  paste command 
        /// </summary>
        public const string MenuCmdPaste = "cmdPaste";

        /// <summary>
        /// string constant for  delete command 
        /// </summary>
        public const string MenuCmdDelete = "cmdDelete";
        #endregion

        #region Cmd delegates definition
        /// <summary>
        /// CommandClick event.
        /// </summary>
        public delegate void CommandManager_CommandClickEventHandler(object sender, CommandEventArgs e);

        /// <summary>
        /// ContextMenu popup event.
        /// </summary>
        public delegate void ContextMenuPopupEventHandler(object sender, System.EventArgs e);
        #endregion

        #region Events
        /// <summary>
        /// CommandClick Eventhandler instance.
        /// </summary>
        public event CommandManager_CommandClickEventHandler CommandManager_CommandClickEvent;
        #endregion

        #region Windows forms controls
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Bottom rebar.
        /// </summary>
        private UIRebar BottomRebar1;

        /// <summary>
        /// Command manager of the edit commands and the context menu.
        /// </summary>
        protected UICommandManager mainCommandManager;

        /// <summary>
        /// Main menu command bar of <see cref="mainCommandManager"/>
        /// </summary>
        private UICommandBar uiCommandBar1;

        /// <summary>
        /// Top rebar.
        /// </summary>
        private UIRebar TopRebar1;

        /// <summary>
        /// Left rebar.
        /// </summary>
        private UIRebar LeftRebar1;

        /// <summary>
        /// Right rebar.
        /// </summary>
        private UIRebar RightRebar1;

        /// <summary>
        /// Image list.
        /// </summary>
        internal ImageList tempImageList;

        /// <summary>
        /// Command copy.
        /// </summary>
        private UICommand cmdCopy;

        /// <summary>
        /// Command cut.
        /// </summary>
        private UICommand cmdCut;

        /// <summary>
        /// Command Paste.
        /// </summary>
        private UICommand cmdPaste;

        /// <summary>
        /// Command delete.
        /// </summary>
        private UICommand cmdDelete;

        /// <summary>
        /// Command show edit menu.
        /// </summary>
        private UICommand cmdEdit;

        /// <summary>
        /// Command show edit menu (copy).
        /// </summary>
        private UICommand cmdEdit1;

        /// <summary>
        /// Command copy.
        /// </summary>
        private UICommand cmdCopy1;

        /// <summary>
        /// Command cut.
        /// </summary>
        private UICommand cmdCut1;

        /// <summary>
        /// Command paste.
        /// </summary>
        private UICommand cmdPaste1;

        /// <summary>
        /// Command delete.
        /// </summary>
        private UICommand cmdDelete1;

        /// <summary>
        /// Command manager
        /// </summary>
        private UICommandManager commandManager;

        /// <summary>
        /// Bottom rebar of CommandManager
        /// </summary>
        private UIRebar BottomRebar2;

        /// <summary>
        /// Top rebar of command manager
        /// </summary>
        private UIRebar TopRebar2;

        /// <summary>
        /// Pager that hosts the view.
        /// </summary>
        private UIPager uiPager;

        /// <summary>
        /// Tool bar of command manager
        /// </summary>
        private UICommandBar uiCommandBar2;

        /// <summary>
        /// Command of the command manager.
        /// </summary>
        private UICommand cmdAnything;

        /// <summary>
        /// Command tariffs command button
        /// </summary>
        private UICommand cmdTariffs1;

        /// <summary>
        /// Command bar: Separator
        /// </summary>
        private UICommand Separator2;

        /// <summary>
        /// Left rebar of command manager
        /// </summary>
        private UIRebar LeftRebar2;

        /// <summary>
        /// Right rebar of command manager
        /// </summary>
        private UIRebar RightRebar2;

        /// <summary>
        /// Command cut.
        /// </summary>
        private UICommand cmdCut2;

        /// <summary>
        /// Command copy.
        /// </summary>
        private UICommand cmdCopy2;

        /// <summary>
        /// Command Paste
        /// </summary>
        private UICommand cmdPaste2;

        /// <summary>
        /// Command delete
        /// </summary>
        private UICommand cmdDelete2;

        /// <summary>
        /// Command bar: Seperator
        /// </summary>
        private UICommand Separator1;

        /// <summary>
        /// Context menu
        /// </summary>
        private UIContextMenu ContextMenuCustView;

        /// <summary>
        /// Leading separator of ContextMenuCustView; the context menu lists it first, then cut,
        /// copy, paste, a second separator and delete.
        /// </summary>
        private UICommand Separator3;

        /// <summary>
        /// Context menu cut entry; its key is MenuCmdCut, the same key as cmdCut in
        /// mainCommandManager's command list, which EnableUICommands looks up.
        /// </summary>
        private UICommand cmdCut3;

        /// <summary>
        /// Context menu copy entry, keyed MenuCmdCopy like cmdCopy in mainCommandManager.
        /// </summary>
        private UICommand cmdCopy3;

        /// <summary>
        /// Context menu paste entry, keyed MenuCmdPaste like cmdPaste in mainCommandManager.
        /// </summary>
        private UICommand cmdPaste3;

        /// <summary>
        /// Separator placed between paste and delete in the context menu.
        /// </summary>
        private UICommand Separator4;

        /// <summary>
        /// Context menu delete entry, keyed MenuCmdDelete like cmdDelete in mainCommandManager.
        /// </summary>
        private UICommand cmdDelete3;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public PconfPanelView()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Retrieve commandmanager.
        /// </summary>
        public override UICommandManager ControlCommandManager
        {
            // Returns mainCommandManager, which holds the edit commands, menu bar and context
            // menu; the toolbar's commandManager is not exposed through this property.
            get
            {
                return this.mainCommandManager;
            }
        }
        #endregion

        #region Overrides of BaseViewControl methods
        /// <summary>
        /// On Load.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Calls the base first so the Load event and base setup run before anything else here.
            base.OnLoad(e);
            Siemens.Automation.PMC.Client.Base.Gui.Workbench.MainForm wv = WorkbenchSingleton.Instance.WorkbenchView;           
        }

        #endregion

        #region Public functions
        /// <summary>
        /// Show the menu.
        /// </summary>
        /// <param name="key">Key of the menu.</param>
        /// <param name="show">visible or invisible</param>
        public void ShowButton(string key, bool show)
        {
            switch (key)
            {
                case "AnyKey":
                    break;
                default:
                    MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }
        }

        /// <summary>
        /// Enable the menu.
        /// </summary>
        /// <param name="key">Key of the menu.</param>
        /// <param name="enable">enabled or disabled</param>
        public void EnableButton(string key, bool enable)
        {
            switch (key)
            {
                case "AnyKey":
                    break;
                default:
                    MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }
        }

        /// <summary>
        /// Select the menu.
        /// </summary>
        /// <param name="key">Key of the menu.</param>
        public void SelectButton(string key)
        {
            switch (key)
            {
                case "AnyKey":
                    break;
                default:
                    MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }
        }
        #endregion

        #region View functions
        /// <summary>
        /// Add view control to the look and feel package.
        /// </summary>
        /// <param name="control">view</param>
        public void AddView(Control control)
        {
            // add the new child
            this.uiPager.ChildControl = control;


            // The as cast gives null for any control that is not a TreePadView, so such views are
            // hosted in the pager without a link to the context menu.
            TreePadView treePadView = control as TreePadView;
            if (treePadView != null)
            {
                // prevent multiple handlers
                treePadView.ContextMenuPopupEvent -= new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(this.treePadView_ContextMenuPopupEvent);
                // Because the handler was removed just before, calling AddView twice with the same
                // tree still leaves one subscription, so a right-click shows the menu once rather
                // than twice.
                treePadView.ContextMenuPopupEvent += new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(this.treePadView_ContextMenuPopupEvent);
            }
        }

        /// <summary>
        /// Remove view to control.
        /// </summary>
        /// <param name="control">View</param>
        public void RemoveView(Control control)
        {
            this.Controls.Remove(control);
            // The pager is cleared only when the removed control is the one it shows; removing a
            // view that was already replaced by a later AddView leaves the current view in place.
            if (this.uiPager.ChildControl == control)
            {
                this.uiPager.ChildControl = null;
            }

            // Same cast as in AddView, so only TreePadView instances have a handler to detach.
            TreePadView treePadView = control as TreePadView;
            if (treePadView != null)
            {
                // Detaching stops a removed tree from opening this panel's context menu and drops
                // the reference its event held to this panel.
                treePadView.ContextMenuPopupEvent -= new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(this.treePadView_ContextMenuPopupEvent);
            }
        }

        /// <summary>
        /// ContextMenuPopup event of tree content view
        /// The event serves to show our context menu.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Eventargs</param>
        private void treePadView_ContextMenuPopupEvent(object sender, System.EventArgs e)
        {
            // Shows the menu built in InitializeComponent (separator, cut, copy, paste, separator,
            // delete); sender and event args are not read.
            this.ContextMenuCustView.Show();
        }
        #endregion

        #region Private
        /// <summary>
        /// Clickup event of a command.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Eventargs</param>
        private void commandManager_CommandClick(object sender, CommandEventArgs e)
        {
            // With no subscribers the click is dropped and nothing else happens.
            if (this.CommandManager_CommandClickEvent != null)
            {
                // Sender and args go through untouched, so subscribers compare the clicked
                // command's key with the MenuCmd constants themselves.
                this.CommandManager_CommandClickEvent(sender, e);
            }
        }
        #endregion

        #region Windows controls functions
        /// <summary>
        /// Enbale ui commands.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="enable">enable</param>
        public void EnableUICommands(string key, bool enable)
        {
            // Only mainCommandManager is searched, so keys that exist only under commandManager,
            // such as cmdAnything, and unknown keys are ignored instead of failing at the indexer.
            if (this.mainCommandManager.Commands.Contains(key))
            {
                UICommand cmd = this.mainCommandManager.Commands[key];
                // Guards against the collection returning no command for a key it reports as
                // contained.
                if (cmd != null)
                {
                    // Enabled is an InheritableBoolean, so the bool is mapped to True or False and
                    // never to Default; for example EnableUICommands(MenuCmdPaste, false) sets
                    // cmdPaste to False.
                    if (enable)
                    {
                        cmd.Enabled = (Janus.Windows.UI.InheritableBoolean.True);
                    }
                    else
                    {
                        cmd.Enabled = (Janus.Windows.UI.InheritableBoolean.False);
                    }
                }
            }
        }

        /// <summary>
        /// Clickup event of a command.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Eventargs</param>
        private void mainCommandManager_CommandClick(object sender, CommandEventArgs e)
        {
            // Handles clicks from mainCommandManager; commandManager_CommandClick raises the same
            // event, so subscribers see menu, context menu and toolbar clicks on one event and can
            // tell them apart only by sender.
            if (this.CommandManager_CommandClickEvent != null)
            {
                this.CommandManager_CommandClickEvent(sender, e);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds tempImageList and both command managers, because
            // InitializeComponent created them with this.components; when disposing is false only
            // the base call runs.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            // The base dispose releases the Windows Forms control itself, including the pager and
            // the rebars added to Controls.
            base.Dispose(disposing);
        }
        #endregion

        #region Generated Code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>       
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PconfPanelView));
            this.tempImageList = new System.Windows.Forms.ImageList(this.components);
            this.mainCommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiCommandBar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.cmdEdit1 = new Janus.Windows.UI.CommandBars.UICommand("cmdEdit");
            this.cmdEdit = new Janus.Windows.UI.CommandBars.UICommand("cmdEdit");
            this.cmdCopy1 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCopy);
            this.cmdCut1 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCut);
            this.cmdPaste1 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdPaste);
            this.cmdDelete1 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdDelete);
            this.cmdCopy = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCopy);
            this.cmdCut = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCut);
            this.cmdPaste = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdPaste);
            this.cmdDelete = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdDelete);
            this.ContextMenuCustView = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdCut3 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCut);
            this.cmdCopy3 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCopy);
            this.cmdPaste3 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdPaste);
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdDelete3 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdDelete);
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.cmdCut2 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCut);
            this.cmdCopy2 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdCopy);
            this.cmdPaste2 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdPaste);
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdDelete2 = new Janus.Windows.UI.CommandBars.UICommand(MenuCmdDelete);
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiCommandBar2 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdTariffs1 = new Janus.Windows.UI.CommandBars.UICommand("cmdTariffs");
            this.cmdAnything = new Janus.Windows.UI.CommandBars.UICommand("cmdAnything");
            this.LeftRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiPager = new Janus.Windows.UI.Dock.UIPager();
            ((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuCustView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).BeginInit();
            this.TopRebar2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tempImageList
            // 
            this.tempImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tempImageList.ImageStream")));
            this.tempImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.tempImageList.Images.SetKeyName(0, "");
            this.tempImageList.Images.SetKeyName(1, "Cut.bmp");
            this.tempImageList.Images.SetKeyName(2, "Copy.bmp");
            this.tempImageList.Images.SetKeyName(3, "Paste.bmp");
            this.tempImageList.Images.SetKeyName(4, "Delete.bmp");
            this.tempImageList.Images.SetKeyName(5, "Project_View.bmp");
            this.tempImageList.Images.SetKeyName(6, "Hardware_View.bmp");
            this.tempImageList.Images.SetKeyName(7, "Cost_Centers_View.bmp");
            this.tempImageList.Images.SetKeyName(8, "Help_Contents.bmp");
            this.tempImageList.Images.SetKeyName(9, "");
            this.tempImageList.Images.SetKeyName(10, "Library_Custom.bmp");
            this.tempImageList.Images.SetKeyName(11, "Tariffs.bmp");
            this.tempImageList.Images.SetKeyName(12, "Folder.bmp");
            // 
            // mainCommandManager
            // 
            this.mainCommandManager.BottomRebar = this.BottomRebar1;
            this.mainCommandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar1});
            this.mainCommandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdEdit,
            this.cmdCopy,
            this.cmdCut,
            this.cmdPaste,
            this.cmdDelete});
            this.mainCommandManager.ContainerControl = this;
            this.mainCommandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.ContextMenuCustView});
            this.mainCommandManager.Id = new System.Guid("959cee9e-f28d-4dc5-85ee-f356432e570b");
            this.mainCommandManager.ImageList = this.tempImageList;
            this.mainCommandManager.LeftRebar = this.LeftRebar1;
            this.mainCommandManager.RightRebar = this.RightRebar1;
            this.mainCommandManager.TopRebar = this.TopRebar1;
            this.mainCommandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mainCommandManager_CommandClick);
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.mainCommandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // uiCommandBar1
            // 
            this.uiCommandBar1.CommandBarType = Janus.Windows.UI.CommandBars.CommandBarType.Menu;
            this.uiCommandBar1.CommandManager = this.mainCommandManager;
            this.uiCommandBar1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdEdit1});
            resources.ApplyResources(this.uiCommandBar1, "uiCommandBar1");
            this.uiCommandBar1.Key = "MainMenu";
            this.uiCommandBar1.Name = "uiCommandBar1";
            // 
            // cmdEdit1
            // 
            this.cmdEdit1.Key = "cmdEdit";
            this.cmdEdit1.Name = "cmdEdit1";
            // 
            // cmdEdit
            // 
            this.cmdEdit.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdCopy1,
            this.cmdCut1,
            this.cmdPaste1,
            this.cmdDelete1});
            this.cmdEdit.Key = "cmdEdit";
            resources.ApplyResources(this.cmdEdit, "cmdEdit");
            this.cmdEdit.MergeType = Janus.Windows.UI.CommandBars.CommandMergeType.Replace;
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
            // ContextMenuCustView
            // 
            this.ContextMenuCustView.CommandManager = this.mainCommandManager;
            this.ContextMenuCustView.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Separator3,
            this.cmdCut3,
            this.cmdCopy3,
            this.cmdPaste3,
            this.Separator4,
            this.cmdDelete3});
            this.ContextMenuCustView.Key = "cmCustView";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator3.Key = "Separator";
            this.Separator3.Name = "Separator3";
            // 
            // cmdCut3
            // 
            this.cmdCut3.Key = MenuCmdCut;
            this.cmdCut3.Name = "cmdCut3";
            // 
            // cmdCopy3
            // 
            this.cmdCopy3.Key = MenuCmdCopy;
            this.cmdCopy3.Name = "cmdCopy3";
            // 
            // cmdPaste3
            // 
            this.cmdPaste3.Key = MenuCmdPaste;
            this.cmdPaste3.Name = "cmdPaste3";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator4.Key = "Separator";
            this.Separator4.Name = "Separator4";
            // 
            // cmdDelete3
            // 
            this.cmdDelete3.Key = MenuCmdDelete;
            this.cmdDelete3.Name = "cmdDelete3";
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
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar1});
            this.TopRebar1.CommandManager = this.mainCommandManager;
            this.TopRebar1.Controls.Add(this.uiCommandBar1);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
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
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator1.Key = "Separator";
            this.Separator1.Name = "Separator1";
            // 
            // cmdDelete2
            // 
            this.cmdDelete2.Key = MenuCmdDelete;
            this.cmdDelete2.Name = "cmdDelete2";
            // 
            // commandManager
            // 
            this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.BottomRebar = this.BottomRebar2;
            this.commandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar2});
            this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdAnything});
            this.commandManager.ContainerControl = this;
            this.commandManager.Id = new System.Guid("ca73955c-6cbe-4220-950e-bd82cd57da36");
            this.commandManager.ImageList = this.tempImageList;
            this.commandManager.LeftRebar = this.LeftRebar2;
            this.commandManager.RightRebar = this.RightRebar2;
            this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandManager, "commandManager");
            this.commandManager.TopRebar = this.TopRebar2;
            this.commandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManager_CommandClick);
            // 
            // BottomRebar2
            // 
            this.BottomRebar2.CommandManager = this.commandManager;
            resources.ApplyResources(this.BottomRebar2, "BottomRebar2");
            this.BottomRebar2.Name = "BottomRebar2";
            // 
            // uiCommandBar2
            // 
            this.uiCommandBar2.CommandManager = this.commandManager;
            this.uiCommandBar2.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Separator2,
            this.cmdTariffs1});
            this.uiCommandBar2.FullRow = true;
            this.uiCommandBar2.Key = "ToolBar";
            resources.ApplyResources(this.uiCommandBar2, "uiCommandBar2");
            this.uiCommandBar2.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.uiCommandBar2.Name = "uiCommandBar2";
            this.uiCommandBar2.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandBar2.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator2.Key = "Separator";
            this.Separator2.Name = "Separator2";
            // 
            // cmdTariffs1
            // 
            this.cmdTariffs1.Key = "cmdTariffs";
            this.cmdTariffs1.Name = "cmdTariffs1";
            // 
            // cmdAnything
            // 
            this.cmdAnything.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Text;
            resources.ApplyResources(this.cmdAnything, "cmdAnything");
            this.cmdAnything.Key = "cmdAnything";
            this.cmdAnything.Name = "cmdAnything";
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
            this.TopRebar2.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar2});
            this.TopRebar2.CommandManager = this.commandManager;
            this.TopRebar2.Controls.Add(this.uiCommandBar2);
            resources.ApplyResources(this.TopRebar2, "TopRebar2");
            this.TopRebar2.Name = "TopRebar2";
            // 
            // uiPager
            // 
            resources.ApplyResources(this.uiPager, "uiPager");
            this.uiPager.Name = "uiPager";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.uiPager);
            this.Controls.Add(this.TopRebar2);
            this.Controls.Add(this.TopRebar1);
            this.Name = "PconfPanelView";
            ((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuCustView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).EndInit();
            this.TopRebar2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
