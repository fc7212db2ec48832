/*
 * Builds a panel that hosts one tree view in a pager and gives it an Edit menu and a right-click
 * menu of report, export and clipboard commands. InitializeComponent creates two command managers
 * that share one image list. The main manager registers nine top-level commands, and its menu bar
 * and context menu hold items that point back to those commands by Key. A TreePadView passed to
 * AddView gets its popup event wired to open the context menu, and RemoveView unwires it. Clicks
 * from either manager are relayed unchanged through CommandManager_CommandClickEvent, and
 * EnableUICommands and ShowUICommands switch a registered command's state by key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Base.DOM;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
  /// <summary>
  /// Overrides ControlCommandManager so code that works through BaseViewControl reaches
  /// mainCommandManager. All other state lives in the designer fields at the end of the class.
  /// </summary>
  public class ReportView : BaseViewControl
  {

    /// <summary>
    /// These keys are not registered in mainCommandManager, so EnableUICommands and ShowUICommands
    /// have no effect on them.
    /// </summary>
    public const string ButtonUsers = "cmdUsers";
    public const string ButtonArchives = "cmdArchives";

    /// <summary>
    /// These values must stay equal to the Key strings given to the commands in
    /// InitializeComponent, or enabling and showing by key stops working.
    /// </summary>
    public const string MenuCmdCopy = "cmdCopy";
    public const string MenuCmdCut = "cmdCut";
    public const string MenuCmdPaste = "cmdPaste";
    /// <summary>
    /// The report and export commands below have items only in the context menu, while the Edit
    /// menu holds copy, cut, paste and delete. cmdDelete is registered but has no constant here, so
    /// it can only be addressed by its literal key.
    /// </summary>
    public const string MenuCmdConfigReport = "cmdConfigReport";
    public const string MenuCmdConfigExport = "cmdConfigExport";
    public const string MenuCmdExecuteReport = "cmdExecuteReport";
    public const string MenuCmdExecuteExport = "cmdExecuteExport";

    /// <summary>
    /// Inside this class, this nested type hides the namespace-level ContextMenuPopupEventHandler.
    /// That is why AddView and RemoveView spell out the full namespace when they build the handler
    /// for the TreePadView event.
    /// </summary>
    public delegate void ContextMenuPopupEventHandler(Object sender, EventArgs e);
    public delegate void RBtnEDTBar_ClickEventHandler(Object sender, EventArgs e);
    public delegate void CommandManager_CommandClickEventHandler(Object sender, CommandEventArgs e);

    /// <summary>
    /// Raised for clicks from both command managers. This is the only path by which command clicks
    /// reach the owner.
    /// </summary>
    public event CommandManager_CommandClickEventHandler CommandManager_CommandClickEvent;    

    public ReportView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Exposes the manager that owns the edit, report and export commands and the context menu. The
    /// secondary commandManager is not exposed here.
    /// </summary>
    public override UICommandManager ControlCommandManager
    {
        get
        {
            return this.mainCommandManager;
        }            
    }
    #region BaseControlMembers
    /// <summary>
    /// The base load runs first. Visual style registration is skipped when no workbench view exists
    /// yet, so the panel then keeps default styling.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

            // Register visual style manager     
            if (WorkbenchSingleton.Instance.WorkbenchView != null)
            {
                WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this, true);
            }
    }
    #endregion

    #region HardwareConfigView - Base Interface

    /// <summary>
    /// Only one tree view is hosted at a time, since assigning ChildControl replaces the previous
    /// child. The previous view's popup handler is not detached here, so callers should call
    /// RemoveView on it first.
    /// </summary>
    public void AddView(Control control)
    {
      // ChildControl is assigned before the type test, so any control is shown in the pager, but
      // only a TreePadView gets the context menu wired to it.
      uiPager.ChildControl = control;
      TreePadView list = control as TreePadView;
      if (list != null)
      {
        // Detaching before attaching keeps one subscription even if the same view is added again.
        // Without it, each repeat call would open the context menu one more time per right-click.
        list.ContextMenuPopupEvent -= new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(this.treePadView_ContextMenuPopupEvent);
        list.ContextMenuPopupEvent += new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(this.treePadView_ContextMenuPopupEvent);
      }
    }

    /// <summary>
    /// Detaches the popup handler so a removed view no longer opens this panel's context menu. A
    /// control that is not a TreePadView is only removed from Controls.
    /// </summary>
    public void RemoveView(Control control)
    {
      this.Controls.Remove(control);
      TreePadView list = control as TreePadView;
      if (list != null)
      {
        // A fresh delegate instance still removes the earlier subscription, because delegates
        // compare equal when their target and method match.
        list.ContextMenuPopupEvent -= new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(this.treePadView_ContextMenuPopupEvent);
      }
    }

    /// <summary>
    /// Opens the report context menu whenever the hosted tree view raises its popup event. It does
    /// not check which view sent the event.
    /// </summary>
    private void treePadView_ContextMenuPopupEvent(object sender, EventArgs e)
    {
      ContextMenuReportView.Show();
    }


    /// <summary>
    /// Clicks from the secondary commandManager are forwarded with their original sender, so
    /// subscribers can tell the two managers apart. With no subscriber, the click is dropped.
    /// </summary>
    private void commandManager_CommandClick(object sender, CommandEventArgs e)
    {
        if (CommandManager_CommandClickEvent != null)
            CommandManager_CommandClickEvent(sender, e);
    }


    /// <summary>
    /// The key must match a command Key registered in mainCommandManager, such as the MenuCmd
    /// constants. Unknown keys, including ButtonUsers and ButtonArchives, are ignored without
    /// error. The state is always set explicitly to True or False, never back to inherited.
    /// </summary>
    public void EnableUICommands(string key, bool enable)
    {
        // The Contains check keeps the indexer from being reached with a key that is not
        // registered.
        if (mainCommandManager.Commands.Contains(key))
        {
            UICommand cmd = mainCommandManager.Commands[key];
            if (cmd != null)
            {
                // For example, EnableUICommands(MenuCmdPaste, false) finds cmdPaste and sets
                // Enabled to False. EnableUICommands(ButtonUsers, true) fails the Contains check,
                // and nothing changes.
                if (enable)
                    cmd.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                else
                    cmd.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
        }
    }

    /// <summary>
    /// Same key rules as EnableUICommands. A hidden command stays hidden in both the Edit menu and
    /// the context menu, because their items share its key.
    /// </summary>
    public void ShowUICommands(string key, bool show)
    {
        if (mainCommandManager.Commands.Contains(key))
        {
            UICommand cmd = mainCommandManager.Commands[key];
            if (cmd != null)
            {
                // For example, ShowUICommands("cmdDelete", false) hides the delete command even
                // though no constant names that key. Calling it again with true sets Visible to
                // True rather than restoring the inherited value.
                if (show)
                    cmd.Visible = Janus.Windows.UI.InheritableBoolean.True;
                else
                    cmd.Visible = Janus.Windows.UI.InheritableBoolean.False;
            }
        }
    }

    /// <summary>
    /// Forwards clicks from the menu and context-menu commands. Handlers receive the clicked
    /// command through the event args and compare its key with the MenuCmd constants.
    /// </summary>
    private void mainCommandManager_CommandClick(object sender, CommandEventArgs e)
    {
      if (CommandManager_CommandClickEvent != null)
        CommandManager_CommandClickEvent(sender, e);
    }
    #endregion

    /// <summary>
    /// Disposing components also disposes both command managers and the image list, because they
    /// were created with it as their container.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // When disposing is false, the call comes from finalization, and managed components must not
      // be touched, so only the base call runs.
      if (disposing && (components != null))
      {
        components.Dispose();            
      }
      // Runs on both paths so the base control releases its own resources after the components are
      // gone.
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Command items in menus and the context menu refer to the top-level commands through matching
    /// Key values. Renaming a Key in one place only would disconnect that item from its command.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportView));
      this.mainCommandManager = new UICommandManager(this.components);
      this.BottomRebar1 = new UIRebar();
      this.uiCommandBar1 = new UICommandBar();
      this.cmdEdit1 = new UICommand("cmdEdit");
      this.cmdEdit = new UICommand("cmdEdit");
      this.cmdCopy1 = new UICommand("cmdCopy");
      this.cmdCut1 = new UICommand("cmdCut");
      this.cmdPaste1 = new UICommand("cmdPaste");
      this.Separator1 = new UICommand("Separator");
      this.cmdDelete1 = new UICommand("cmdDelete");
      this.cmdCopy = new UICommand("cmdCopy");
      this.cmdCut = new UICommand("cmdCut");
      this.cmdPaste = new UICommand("cmdPaste");
      this.cmdDelete = new UICommand("cmdDelete");
      this.cmdConfigReport = new UICommand("cmdConfigReport");
      this.cmdConfigExport = new UICommand("cmdConfigExport");
      this.cmdExecuteReport = new UICommand("cmdExecuteReport");
      this.ContextMenuReportView = new UIContextMenu();
      this.cmdConfigExport1 = new UICommand("cmdConfigExport");
      this.cmdConfigReport1 = new UICommand("cmdConfigReport");
      this.cmdExecuteReport1 = new UICommand("cmdExecuteReport");
      this.Separator3 = new UICommand("Separator");
      this.cmdCut2 = new UICommand("cmdCut");
      this.cmdCopy2 = new UICommand("cmdCopy");
      this.cmdPaste2 = new UICommand("cmdPaste");
      this.Separator2 = new UICommand("Separator");
      this.cmdDelete2 = new UICommand("cmdDelete");
      this.tempImageList = new System.Windows.Forms.ImageList(this.components);
      this.LeftRebar1 = new UIRebar();
      this.RightRebar1 = new UIRebar();
      this.TopRebar1 = new UIRebar();
      this.commandManager = new UICommandManager(this.components);
      this.BottomRebar2 = new UIRebar();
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
      this.cmdExecuteExport = new UICommand("cmdExecuteExport");
      this.cmdExecuteExport1 = new UICommand("cmdExecuteExport");
      ((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ContextMenuReportView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
      this.TopRebar1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.BottomRebar2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.LeftRebar2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RightRebar2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uipEDTGroup)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uiPanel1)).BeginInit();
      this.uiPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiPanel2)).BeginInit();
      this.uiPanel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiPanel3)).BeginInit();
      this.uiPanel3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uipCC)).BeginInit();
      this.uipCC.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uipUsers)).BeginInit();
      this.uipUsers.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uipLibraryGroup)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uipLibToolbar)).BeginInit();
      this.uipLibToolbar.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uipLib)).BeginInit();
      this.uipLib.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uipPropertie)).BeginInit();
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
            this.cmdConfigReport,
            this.cmdConfigExport,
            this.cmdExecuteReport,
            this.cmdExecuteExport});
      this.mainCommandManager.ContainerControl = this;
      this.mainCommandManager.ContextMenus.AddRange(new UIContextMenu[] {
            this.ContextMenuReportView});
      this.mainCommandManager.Id = new System.Guid("959cee9e-f28d-4dc5-85ee-f356432e570b");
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
      this.cmdEdit.Key = "cmdEdit";
      resources.ApplyResources(this.cmdEdit, "cmdEdit");
      this.cmdEdit.MergeType = CommandMergeType.MergeItems;
      this.cmdEdit.Name = "cmdEdit";
      // 
      // cmdCopy1
      // 
      this.cmdCopy1.Key = "cmdCopy";
      this.cmdCopy1.Name = "cmdCopy1";
      // 
      // cmdCut1
      // 
      this.cmdCut1.Key = "cmdCut";
      this.cmdCut1.Name = "cmdCut1";
      // 
      // cmdPaste1
      // 
      this.cmdPaste1.Key = "cmdPaste";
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
      this.cmdDelete1.Key = "cmdDelete";
      this.cmdDelete1.Name = "cmdDelete1";
      // 
      // cmdCopy
      // 
      resources.ApplyResources(this.cmdCopy, "cmdCopy");
      this.cmdCopy.Key = "cmdCopy";
      this.cmdCopy.Name = "cmdCopy";
      // 
      // cmdCut
      // 
      resources.ApplyResources(this.cmdCut, "cmdCut");
      this.cmdCut.Key = "cmdCut";
      this.cmdCut.Name = "cmdCut";
      // 
      // cmdPaste
      // 
      resources.ApplyResources(this.cmdPaste, "cmdPaste");
      this.cmdPaste.Key = "cmdPaste";
      this.cmdPaste.Name = "cmdPaste";
      // 
      // cmdDelete
      // 
      resources.ApplyResources(this.cmdDelete, "cmdDelete");
      this.cmdDelete.Key = "cmdDelete";
      this.cmdDelete.Name = "cmdDelete";
      // 
      // cmdConfigReport
      // 
      this.cmdConfigReport.Key = "cmdConfigReport";
      this.cmdConfigReport.Name = "cmdConfigReport";
      resources.ApplyResources(this.cmdConfigReport, "cmdConfigReport");
      // 
      // cmdConfigExport
      // 
      this.cmdConfigExport.Key = "cmdConfigExport";
      this.cmdConfigExport.Name = "cmdConfigExport";
      resources.ApplyResources(this.cmdConfigExport, "cmdConfigExport");
      // 
      // cmdExecuteReport
      // 
      this.cmdExecuteReport.Key = "cmdExecuteReport";
      this.cmdExecuteReport.Name = "cmdExecuteReport";
      resources.ApplyResources(this.cmdExecuteReport, "cmdExecuteReport");
      // 
      // ContextMenuReportView
      // 
      this.ContextMenuReportView.CommandManager = this.mainCommandManager;
      this.ContextMenuReportView.Commands.AddRange(new UICommand[] {
            this.cmdConfigExport1,
            this.cmdConfigReport1,
            this.cmdExecuteReport1,
            this.cmdExecuteExport1,
            this.Separator3,
            this.cmdCut2,
            this.cmdCopy2,
            this.cmdPaste2,
            this.Separator2,
            this.cmdDelete2});
      this.ContextMenuReportView.Key = "cmReportView";
      // 
      // cmdConfigExport1
      // 
      this.cmdConfigExport1.Key = "cmdConfigExport";
      this.cmdConfigExport1.Name = "cmdConfigExport1";
      // 
      // cmdConfigReport1
      // 
      this.cmdConfigReport1.Key = "cmdConfigReport";
      this.cmdConfigReport1.Name = "cmdConfigReport1";
      // 
      // cmdExecuteReport1
      // 
      this.cmdExecuteReport1.Key = "cmdExecuteReport";
      this.cmdExecuteReport1.Name = "cmdExecuteReport1";
      // 
      // Separator3
      // 
      this.Separator3.CommandType = CommandType.Separator;
      this.Separator3.Key = "Separator";
      this.Separator3.Name = "Separator3";
      // 
      // cmdCut2
      // 
      this.cmdCut2.Key = "cmdCut";
      this.cmdCut2.Name = "cmdCut2";
      // 
      // cmdCopy2
      // 
      this.cmdCopy2.Key = "cmdCopy";
      this.cmdCopy2.Name = "cmdCopy2";
      // 
      // cmdPaste2
      // 
      this.cmdPaste2.Key = "cmdPaste";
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
      this.cmdDelete2.Key = "cmdDelete";
      this.cmdDelete2.Name = "cmdDelete2";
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
      this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
      this.commandManager.BottomRebar = this.BottomRebar2;
      this.commandManager.ContainerControl = this;
      this.commandManager.Id = new System.Guid("deb99014-92e4-4dbc-b2ca-598d67fccefe");
      this.commandManager.ImageList = this.tempImageList;
      this.commandManager.LeftRebar = this.LeftRebar2;
      this.commandManager.RightRebar = this.RightRebar2;
      this.commandManager.SettingsKey = "uiCommandManager";
      this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
      this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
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
      this.TopRebar2.CommandManager = this.commandManager;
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
      this.uipEDTGroup.TabDisplay = TabDisplayMode.Never;
      // 
      // uiPanel1
      // 
      this.uiPanel1.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
      this.uiPanel1.InnerAreaStyle = PanelInnerAreaStyle.ContainerPanel;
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
      this.uiPanel2.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
      this.uiPanel2.InnerAreaStyle = PanelInnerAreaStyle.Window;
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
      this.uiPanel3.InnerAreaStyle = PanelInnerAreaStyle.Window;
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
      this.uipUsers.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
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
      this.uipLibToolbar.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
      this.uipLibToolbar.InnerAreaStyle = PanelInnerAreaStyle.ContainerPanel;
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
      this.uipLib.BorderPanel = Janus.Windows.UI.InheritableBoolean.False;
      this.uipLib.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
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
      // cmdExecuteExport
      // 
      this.cmdExecuteExport.Key = "cmdExecuteExport";
      this.cmdExecuteExport.Name = "cmdExecuteExport";
      resources.ApplyResources(this.cmdExecuteExport, "cmdExecuteExport");
      // 
      // cmdExecuteExport1
      // 
      this.cmdExecuteExport1.Key = "cmdExecuteExport";
      this.cmdExecuteExport1.Name = "cmdExecuteExport1";
      // 
      // ReportView
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Controls.Add(this.TopRebar2);
      this.Controls.Add(this.uiPager);
      this.Controls.Add(this.TopRebar1);
      this.Name = "ReportView";
      ((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ContextMenuReportView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
      this.TopRebar1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.BottomRebar2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.LeftRebar2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RightRebar2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uipEDTGroup)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uiPanel1)).EndInit();
      this.uiPanel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uiPanel2)).EndInit();
      this.uiPanel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uiPanel3)).EndInit();
      this.uiPanel3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uipCC)).EndInit();
      this.uipCC.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uipUsers)).EndInit();
      this.uipUsers.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uipLibraryGroup)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uipLibToolbar)).EndInit();
      this.uipLibToolbar.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uipLib)).EndInit();
      this.uipLib.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uipPropertie)).EndInit();
      this.uipPropertie.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Protected, so derived views can reach it directly. It holds the nine top-level commands, the
    /// MainMenu bar and the report context menu, and is the only manager that EnableUICommands and
    /// ShowUICommands search.
    /// </summary>
    protected UICommandManager mainCommandManager;
    private UIRebar BottomRebar1;
    private UIRebar TopRebar1;
    private UIRebar TopRebar2;
    /// <summary>
    /// Customization, the add/remove button and the customize button are all switched off.
    /// InitializeComponent adds no commands or bars to it, but any click it raises still reaches
    /// CommandManager_CommandClickEvent.
    /// </summary>
    protected UICommandManager commandManager;
    private UIRebar BottomRebar2;
    private UIRebar LeftRebar2;
    private UIRebar RightRebar2;
    private UIRebar LeftRebar1;
    private UIRebar RightRebar1;
    /// <summary>
    /// Top-level Edit command whose subcommands are items keyed to cmdCopy, cmdCut, cmdPaste, a
    /// separator and cmdDelete. cmdEdit1 is the entry that places it on the MainMenu bar.
    /// </summary>
    private UICommand cmdEdit;
    private UICommand cmdCopy;
    private UICommand cmdCut;
    private UICommand cmdPaste;
    private UICommand cmdDelete;
    private UICommandBar uiCommandBar1;
    private UICommand cmdEdit1;
    /// <summary>
    /// Fields ending in 1 are items in the Edit menu or, for the report and export keys, in the
    /// context menu. Fields ending in 2 are clipboard and delete items in the context menu. Each
    /// shares its Key with a top-level command.
    /// </summary>
    private UICommand cmdCopy1;
    private UICommand cmdCut1;
    private UICommand cmdPaste1;
    private UICommand Separator1;
    private UICommand cmdDelete1;
    private UICommand cmdProjectTree;
    private UICommand cmdHardwareTree;
    private UICommand cmdMediumTree;
    private UICommand cmdScheduler;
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
    /// <summary>
    /// Shows the single control handed to AddView. Assigning another control replaces the previous
    /// one.
    /// </summary>
    private UIPager uiPager;
    /// <summary>
    /// Registered in mainCommandManager's ContextMenus under the key cmReportView and opened by
    /// treePadView_ContextMenuPopupEvent. Its items run from the report and export commands to cut,
    /// copy, paste and delete, split by two separators.
    /// </summary>
    private UIContextMenu ContextMenuReportView;
    private UICommand cmdCut2;
    private UICommand cmdCopy2;
    private UICommand cmdPaste2;
    private UICommand Separator2;
    private UICommand cmdDelete2;
    private UICommand Separator3;
    /// <summary>
    /// Set as ImageList on both command managers, so both draw images from the same list.
    /// InitializeComponent names its entries by index 0 to 5.
    /// </summary>
    internal System.Windows.Forms.ImageList tempImageList;
    private UICommand cmdConfigReport;
    private UICommand cmdConfigExport;
    private UICommand cmdExecuteReport;
    private UICommand cmdConfigExport1;
    private UICommand cmdConfigReport1;
    private UICommand cmdExecuteReport1;
    private UICommand cmdExecuteExport;
    private UICommand cmdExecuteExport1;
    
  }
}
