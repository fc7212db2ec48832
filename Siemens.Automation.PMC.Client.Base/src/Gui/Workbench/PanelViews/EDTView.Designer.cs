using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
	partial class EDTView
	{
		///<summary>
		///Required designer variable.
		///</summary>
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code
		
		///<summary>
		///Clean up any resources being used.
		///</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		///<summary>
		///This method is required for Windows Forms designer support.
		///Do not change the method contents inside the source code editor. The Forms designer might
		///not be able to load this method if it was changed manually.
		///</summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDTView));
			this.mainCommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.uiCommandBar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
			this.cmdEdit1 = new Janus.Windows.UI.CommandBars.UICommand("cmdEdit");
			this.cmdEdit = new Janus.Windows.UI.CommandBars.UICommand("cmdEdit");
			this.cmdCopy1 = new Janus.Windows.UI.CommandBars.UICommand(EDTView.MenuCmdCopy);
			this.cmdCut1 = new Janus.Windows.UI.CommandBars.UICommand(EDTView.MenuCmdCut);
			this.cmdPaste1 = new Janus.Windows.UI.CommandBars.UICommand(EDTView.MenuCmdPaste);
			this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.cmdDelete1 = new Janus.Windows.UI.CommandBars.UICommand(EDTView.MenuCmdDelete);
			this.cmdCopy = new Janus.Windows.UI.CommandBars.UICommand(EDTView.MenuCmdCopy);
			this.cmdCut = new Janus.Windows.UI.CommandBars.UICommand(EDTView.MenuCmdCut);
			this.cmdPaste = new Janus.Windows.UI.CommandBars.UICommand(EDTView.MenuCmdPaste);
			this.cmdDelete = new Janus.Windows.UI.CommandBars.UICommand(EDTView.MenuCmdDelete);
			this.ContextMenuEDTView = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.cmdCut2 = new Janus.Windows.UI.CommandBars.UICommand(EDTView.MenuCmdCut);
			this.cmdCopy2 = new Janus.Windows.UI.CommandBars.UICommand(EDTView.MenuCmdCopy);
			this.cmdPaste2 = new Janus.Windows.UI.CommandBars.UICommand(EDTView.MenuCmdPaste);
			this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.cmdDelete2 = new Janus.Windows.UI.CommandBars.UICommand(EDTView.MenuCmdDelete);
			this.tempImageList = new ImageList(this.components);
			this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.MainMenuBar = new Janus.Windows.UI.CommandBars.UIRebar();
			this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.BottomRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.uiCommandBar2 = new Janus.Windows.UI.CommandBars.UICommandBar();
			this.cmdEDView1 = new Janus.Windows.UI.CommandBars.UICommand(EDTView.ButtonProject);
			this.cmdHWView1 = new Janus.Windows.UI.CommandBars.UICommand(EDTView.ButtonHardware);
			this.cmdMediumUnit1 = new Janus.Windows.UI.CommandBars.UICommand(EDTView.ButtonMediumsAndUnits);
			this.cmdScheduler1 = new Janus.Windows.UI.CommandBars.UICommand("cmdScheduler");
			this.cmdColorSettings1 = new Janus.Windows.UI.CommandBars.UICommand(EDTView.ButtonMsgCategory);
			this.cmdEDView = new Janus.Windows.UI.CommandBars.UICommand(EDTView.ButtonProject);
			this.cmdHWView = new Janus.Windows.UI.CommandBars.UICommand(EDTView.ButtonHardware);
			this.cmdMediumUnit = new Janus.Windows.UI.CommandBars.UICommand(EDTView.ButtonMediumsAndUnits);
			this.cmdScheduler2 = new Janus.Windows.UI.CommandBars.UICommand("cmdScheduler");
			this.cmdColorSettings = new Janus.Windows.UI.CommandBars.UICommand(EDTView.ButtonMsgCategory);
			this.LeftRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.RightRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.TopRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.cmdProjectTree = new Janus.Windows.UI.CommandBars.UICommand("cmdProjectTree");
			this.cmdHardwareTree = new Janus.Windows.UI.CommandBars.UICommand("cmdHardwareTree");
			this.cmdMediumTree = new Janus.Windows.UI.CommandBars.UICommand("cmdMediumTree");
			this.cmdScheduler = new Janus.Windows.UI.CommandBars.UICommand("cmdScheduler");
			this.uiPanelManager = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
			this.uipBottom = new Janus.Windows.UI.Dock.UIPanel();
			this.uipBottomContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uiRBMode2 = new Janus.Windows.EditControls.UIRadioButton();
			this.uiRBMode1 = new Janus.Windows.EditControls.UIRadioButton();
			this.uipMain = new Janus.Windows.UI.Dock.UIPanel();
			this.uipMainContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uipEDTGroup = new Janus.Windows.UI.Dock.UIPanelGroup();
			this.uiPanel1 = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanelInnerContainer1 = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uiPanel2 = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanelInnerContainer2 = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uiPanel3 = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanelInnerContainer3 = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uipCC = new Janus.Windows.UI.Dock.UIPanel();
			this.uipCCContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uipUsers = new Janus.Windows.UI.Dock.UIPanel();
			this.uipUsersContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uipLibraryGroup = new Janus.Windows.UI.Dock.UIPanelGroup();
			this.uipLibToolbar = new Janus.Windows.UI.Dock.UIPanel();
			this.uipLibToolbarContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uipLib = new Janus.Windows.UI.Dock.UIPanel();
			this.uipLibContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uipPropertie = new Janus.Windows.UI.Dock.UIPanel();
			this.uipPropertieContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ContextMenuEDTView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MainMenuBar)).BeginInit();
			this.MainMenuBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandBar2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).BeginInit();
			this.TopRebar2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uipBottom)).BeginInit();
			this.uipBottom.SuspendLayout();
			this.uipBottomContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uipMain)).BeginInit();
			this.uipMain.SuspendLayout();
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
			this.ContextMenuEDTView});
			this.mainCommandManager.Id = new System.Guid("959cee9e-f28d-4dc5-85ee-f356432e570b");
			this.mainCommandManager.ImageList = this.tempImageList;
			this.mainCommandManager.LeftRebar = this.LeftRebar1;
			this.mainCommandManager.RightRebar = this.RightRebar1;
			this.mainCommandManager.TopRebar = this.MainMenuBar;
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
			this.cmdEdit.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
			this.cmdCopy1,
			this.cmdCut1,
			this.cmdPaste1,
			this.Separator1,
			this.cmdDelete1});
			this.cmdEdit.Key = "cmdEdit";
			resources.ApplyResources(this.cmdEdit, "cmdEdit");
			this.cmdEdit.MergeType = Janus.Windows.UI.CommandBars.CommandMergeType.MergeItems;
			this.cmdEdit.Name = "cmdEdit";
			// 
			// cmdCopy1
			// 
			this.cmdCopy1.Key = EDTView.MenuCmdCopy;
			this.cmdCopy1.Name = "cmdCopy1";
			// 
			// cmdCut1
			// 
			this.cmdCut1.Key = EDTView.MenuCmdCut;
			this.cmdCut1.Name = "cmdCut1";
			// 
			// cmdPaste1
			// 
			this.cmdPaste1.Key = EDTView.MenuCmdPaste;
			this.cmdPaste1.Name = "cmdPaste1";
			// 
			// Separator1
			// 
			this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			this.Separator1.Key = "Separator";
			this.Separator1.Name = "Separator1";
			// 
			// cmdDelete1
			// 
			this.cmdDelete1.Key = EDTView.MenuCmdDelete;
			this.cmdDelete1.Name = "cmdDelete1";
			// 
			// cmdCopy
			// 
			resources.ApplyResources(this.cmdCopy, EDTView.MenuCmdCopy);
			this.cmdCopy.Key = EDTView.MenuCmdCopy;
			this.cmdCopy.Name = EDTView.MenuCmdCopy;
			// 
			// cmdCut
			// 
			resources.ApplyResources(this.cmdCut, EDTView.MenuCmdCut);
			this.cmdCut.Key = EDTView.MenuCmdCut;
			this.cmdCut.Name = EDTView.MenuCmdCut;
			// 
			// cmdPaste
			// 
			resources.ApplyResources(this.cmdPaste, EDTView.MenuCmdPaste);
			this.cmdPaste.Key = EDTView.MenuCmdPaste;
			this.cmdPaste.Name = EDTView.MenuCmdPaste;
			// 
			// cmdDelete
			// 
			resources.ApplyResources(this.cmdDelete, EDTView.MenuCmdDelete);
			this.cmdDelete.Key = EDTView.MenuCmdDelete;
			this.cmdDelete.Name = EDTView.MenuCmdDelete;
			// 
			// ContextMenuEDTView
			// 
			this.ContextMenuEDTView.CommandManager = this.mainCommandManager;
			this.ContextMenuEDTView.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
			this.cmdCut2,
			this.cmdCopy2,
			this.cmdPaste2,
			this.Separator2,
			this.cmdDelete2});
			this.ContextMenuEDTView.Key = "cmEDTView";
			// 
			// cmdCut2
			// 
			this.cmdCut2.Key = EDTView.MenuCmdCut;
			this.cmdCut2.Name = "cmdCut2";
			// 
			// cmdCopy2
			// 
			this.cmdCopy2.Key = EDTView.MenuCmdCopy;
			this.cmdCopy2.Name = "cmdCopy2";
			// 
			// cmdPaste2
			// 
			this.cmdPaste2.Key = EDTView.MenuCmdPaste;
			this.cmdPaste2.Name = "cmdPaste2";
			// 
			// Separator2
			// 
			this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			this.Separator2.Key = "Separator";
			this.Separator2.Name = "Separator2";
			// 
			// cmdDelete2
			// 
			this.cmdDelete2.Key = EDTView.MenuCmdDelete;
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
			this.tempImageList.Images.SetKeyName(6, "Project_View.bmp");
			this.tempImageList.Images.SetKeyName(7, "Hardware_View.bmp");
			this.tempImageList.Images.SetKeyName(8, "Mediums_Units.bmp");
			this.tempImageList.Images.SetKeyName(9, "Message_Categories.bmp");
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
			// MainMenuBar
			// 
			this.MainMenuBar.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
			this.uiCommandBar1});
			this.MainMenuBar.CommandManager = this.mainCommandManager;
			this.MainMenuBar.Controls.Add(this.uiCommandBar1);
			resources.ApplyResources(this.MainMenuBar, "MainMenuBar");
			this.MainMenuBar.Name = "MainMenuBar";
			// 
			// commandManager
			// 
			this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
			this.commandManager.BottomRebar = this.BottomRebar2;
			this.commandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
			this.uiCommandBar2});
			this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
			this.cmdEDView,
			this.cmdHWView,
			this.cmdMediumUnit,
			this.cmdScheduler2,
			this.cmdColorSettings});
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
			this.uiCommandBar2.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
			this.uiCommandBar2.CommandManager = this.commandManager;
			this.uiCommandBar2.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
			this.cmdEDView1,
			this.cmdHWView1,
			this.cmdMediumUnit1,
			this.cmdScheduler1,
			this.cmdColorSettings1});
			this.uiCommandBar2.FullRow = true;
			this.uiCommandBar2.Key = "ToolBar";
			resources.ApplyResources(this.uiCommandBar2, "uiCommandBar2");
			this.uiCommandBar2.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
			this.uiCommandBar2.Name = "uiCommandBar2";
			this.uiCommandBar2.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
			this.uiCommandBar2.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
			// 
			// cmdEDView1
			// 
			this.cmdEDView1.Key = EDTView.ButtonProject;
			this.cmdEDView1.Name = "cmdEDView1";
			// 
			// cmdHWView1
			// 
			this.cmdHWView1.Key = EDTView.ButtonHardware;
			this.cmdHWView1.Name = "cmdHWView1";
			// 
			// cmdMediumUnit1
			// 
			this.cmdMediumUnit1.Key = EDTView.ButtonMediumsAndUnits;
			this.cmdMediumUnit1.Name = "cmdMediumUnit1";
			// 
			// cmdScheduler1
			// 
			this.cmdScheduler1.Key = "cmdScheduler";
			this.cmdScheduler1.Name = "cmdScheduler1";
			this.cmdScheduler1.Visible = Janus.Windows.UI.InheritableBoolean.False;
			// 
			// cmdColorSettings1
			// 
			this.cmdColorSettings1.Key = EDTView.ButtonMsgCategory;
			this.cmdColorSettings1.Name = "cmdColorSettings1";
			// 
			// cmdEDView
			// 
			this.cmdEDView.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Check;
			resources.ApplyResources(this.cmdEDView, EDTView.ButtonProject);
			this.cmdEDView.Key = EDTView.ButtonProject;
			this.cmdEDView.Name = EDTView.ButtonProject;
			// 
			// cmdHWView
			// 
			this.cmdHWView.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Check;
			resources.ApplyResources(this.cmdHWView, EDTView.ButtonHardware);
			this.cmdHWView.Key = EDTView.ButtonHardware;
			this.cmdHWView.Name = EDTView.ButtonHardware;
			// 
			// cmdMediumUnit
			// 
			this.cmdMediumUnit.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Check;
			resources.ApplyResources(this.cmdMediumUnit, "cmdMediumUnit");
			this.cmdMediumUnit.Key = EDTView.ButtonMediumsAndUnits;
			this.cmdMediumUnit.Name = "cmdMediumUnit";
			// 
			// cmdScheduler2
			// 
			this.cmdScheduler2.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Check;
			resources.ApplyResources(this.cmdScheduler2, "cmdScheduler2");
			this.cmdScheduler2.Key = "cmdScheduler";
			this.cmdScheduler2.Name = "cmdScheduler2";
			// 
			// cmdColorSettings
			// 
			this.cmdColorSettings.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Check;
			resources.ApplyResources(this.cmdColorSettings, EDTView.ButtonMsgCategory);
			this.cmdColorSettings.Key = EDTView.ButtonMsgCategory;
			this.cmdColorSettings.Name = EDTView.ButtonMsgCategory;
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
			// uiPanelManager
			// 
			this.uiPanelManager.AllowPanelResize = false;
			this.uiPanelManager.ContainerControl = this;
			this.uiPanelManager.DefaultPanelSettings.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.UseFormatStyle;
			this.uiPanelManager.DefaultPanelSettings.TabStateStyles.FormatStyle.FontBold = Janus.Windows.UI.TriState.True;
			resources.ApplyResources(this.uiPanelManager, "uiPanelManager");
			this.uiPanelManager.SplitterSize = 1;
			this.uipBottom.Id = new System.Guid("b0761f11-91b8-4880-b5d9-12d1eee3f9a3");
			this.uiPanelManager.Panels.Add(this.uipBottom);
			this.uipMain.Id = new System.Guid("6102772a-f723-46d6-ac84-2bc67eec60d1");
			this.uiPanelManager.Panels.Add(this.uipMain);
			this.uiPanelManager.BeginPanelInfo();
			this.uiPanelManager.AddDockPanelInfo(new System.Guid("6102772a-f723-46d6-ac84-2bc67eec60d1"), Janus.Windows.UI.Dock.PanelDockStyle.Fill, new System.Drawing.Size(264, 370), true);
			this.uiPanelManager.AddDockPanelInfo(new System.Guid("b0761f11-91b8-4880-b5d9-12d1eee3f9a3"), Janus.Windows.UI.Dock.PanelDockStyle.Bottom, new System.Drawing.Size(264, 80), true);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("c64f93e0-1ed1-4c4d-aceb-d1b0f0d73621"), Janus.Windows.UI.Dock.PanelGroupStyle.OutlookNavigator, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("4a4884f8-b39a-45df-a4e9-3bf63c4dc3f4"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("bb799814-b296-4ef1-8720-474228f2ba2f"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("c9dc631c-6361-4382-a5f4-519a18cfa241"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("0c1b957f-6191-49f2-af8f-4a03405376c5"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("55e48e3a-44ad-4283-8f29-465d26e3060c"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("b4c21137-f490-44a9-8eb2-1d559e45fff2"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("03d444f7-c629-4803-9dc0-50ed2183a976"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("ff0fedcf-6331-4f01-afef-88378d8d191a"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("c51ea463-d9bf-427b-9d13-2994b1114cdc"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("7a074d46-288f-4770-a033-4adaa303aa6b"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("df54bf17-2d30-4429-a6d8-0fb35859b88c"), new System.Drawing.Point(366, 524), new System.Drawing.Size(200, 200), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("96effdb8-b984-44a6-bb25-21a2dab84428"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("f749b010-d118-42ae-ab63-c20680da022f"), new System.Drawing.Point(957, 460), new System.Drawing.Size(200, 200), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("dacd0012-8f4d-4d69-8979-35f71c85fcea"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("b2eb483b-6ae7-440e-b0be-0afd8422f016"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("c20a3203-c246-4a08-a677-9a53b7c82afa"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("09614779-7fda-436f-9471-8d9c0d3ce495"), Janus.Windows.UI.Dock.PanelGroupStyle.Default, true, new System.Drawing.Point(2048, 427), new System.Drawing.Size(200, 200), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("c99f9459-7b6d-4c69-950c-b05920828ffe"), new System.Guid("09614779-7fda-436f-9471-8d9c0d3ce495"), 21, false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("b00c59e2-6d77-4ea3-be9f-abec00635e78"), new System.Guid("09614779-7fda-436f-9471-8d9c0d3ce495"), 218, false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("b0761f11-91b8-4880-b5d9-12d1eee3f9a3"), new System.Drawing.Point(22, 29), new System.Drawing.Size(200, 70), false);
			this.uiPanelManager.EndPanelInfo();
			// 
			// uipBottom
			// 
			this.uipBottom.ActiveCaptionMode = Janus.Windows.UI.Dock.ActiveCaptionMode.Default;
			this.uipBottom.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uipBottom.CaptionDisplayMode = Janus.Windows.UI.Dock.PanelCaptionDisplayMode.UseFormatStyleCaption;
			this.uipBottom.CaptionDoubleClickAction = Janus.Windows.UI.Dock.CaptionDoubleClickAction.AutoHide;
			this.uipBottom.CaptionVisible = Janus.Windows.UI.InheritableBoolean.True;
			this.uipBottom.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uipBottom.FloatingLocation = new System.Drawing.Point(22, 29);
			this.uipBottom.FloatingSize = new System.Drawing.Size(200, 70);
			this.uipBottom.InnerContainer = this.uipBottomContainer;
			resources.ApplyResources(this.uipBottom, "uipBottom");
			this.uipBottom.Name = "uipBottom";
			// 
			// uipBottomContainer
			// 
			this.uipBottomContainer.Controls.Add(this.uiRBMode2);
			this.uipBottomContainer.Controls.Add(this.uiRBMode1);
			resources.ApplyResources(this.uipBottomContainer, "uipBottomContainer");
			this.uipBottomContainer.Name = "uipBottomContainer";
			// 
			// uiRBMode2
			// 
			resources.ApplyResources(this.uiRBMode2, EDTView.ButtonMessages);
			this.uiRBMode2.Name = EDTView.ButtonMessages;
			this.uiRBMode2.Click += new System.EventHandler(this.uiComponentClick);
			// 
			// uiRBMode1
			// 
			resources.ApplyResources(this.uiRBMode1, EDTView.ButtonObjects);
			this.uiRBMode1.Name = EDTView.ButtonObjects;
			this.uiRBMode1.Click += new System.EventHandler(this.uiComponentClick);
			// 
			// uipMain
			// 
			this.uipMain.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uipMain.InnerContainer = this.uipMainContainer;
			resources.ApplyResources(this.uipMain, "uipMain");
			this.uipMain.Name = "uipMain";
			// 
			// uipMainContainer
			// 
			resources.ApplyResources(this.uipMainContainer, "uipMainContainer");
			this.uipMainContainer.Name = "uipMainContainer";
			// 
			// uipEDTGroup
			// 
			resources.ApplyResources(this.uipEDTGroup, "uipEDTGroup");
			this.uipEDTGroup.ContainerCaption = true;
			this.uipEDTGroup.Name = "uipEDTGroup";
			this.uipEDTGroup.TabDisplay = Janus.Windows.UI.Dock.TabDisplayMode.Icon;
			// 
			// uiPanel1
			// 
			this.uiPanel1.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel1.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Workplace;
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
			this.uiPanel2.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.UseFormatStyle;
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
			this.uiPanel3.ActiveCaptionMode = Janus.Windows.UI.Dock.ActiveCaptionMode.Client;
			this.uiPanel3.ContainerCaption = true;
			this.uiPanel3.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.UseFormatStyle;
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
			this.uipLibToolbar.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Workplace;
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
			// EDTView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.uipMain);
			this.Controls.Add(this.uipBottom);
			this.Controls.Add(this.TopRebar2);
			this.Controls.Add(this.MainMenuBar);
			this.Name = "EDTView";
			((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ContextMenuEDTView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MainMenuBar)).EndInit();
			this.MainMenuBar.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandBar2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).EndInit();
			this.TopRebar2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiPanelManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uipBottom)).EndInit();
			this.uipBottom.ResumeLayout(false);
			this.uipBottomContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uipMain)).EndInit();
			this.uipMain.ResumeLayout(false);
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

		private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar MainMenuBar;
		private Janus.Windows.UI.CommandBars.UIRebar TopRebar2;
		private Janus.Windows.UI.CommandBars.UIRebar BottomRebar2;
		private Janus.Windows.UI.CommandBars.UIRebar LeftRebar2;
		private Janus.Windows.UI.CommandBars.UIRebar RightRebar2;
		private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
		private Janus.Windows.UI.CommandBars.UICommand cmdEdit;
		private Janus.Windows.UI.CommandBars.UICommand cmdCopy;
		private Janus.Windows.UI.CommandBars.UICommand cmdCut;
		private Janus.Windows.UI.CommandBars.UICommand cmdPaste;
		private Janus.Windows.UI.CommandBars.UICommand cmdDelete;
		private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar1;
		private Janus.Windows.UI.CommandBars.UICommand cmdEdit1;
		private Janus.Windows.UI.CommandBars.UICommand cmdCopy1;
		private Janus.Windows.UI.CommandBars.UICommand cmdCut1;
		private Janus.Windows.UI.CommandBars.UICommand cmdPaste1;
		private Janus.Windows.UI.CommandBars.UICommand Separator1;
		private Janus.Windows.UI.CommandBars.UICommand cmdDelete1;
		private Janus.Windows.UI.CommandBars.UICommand cmdProjectTree;
		private Janus.Windows.UI.CommandBars.UICommand cmdHardwareTree;
		private Janus.Windows.UI.CommandBars.UICommand cmdMediumTree;
		private Janus.Windows.UI.CommandBars.UICommand cmdScheduler;
		private Janus.Windows.UI.Dock.UIPanelGroup uipEDTGroup;
		private Janus.Windows.UI.Dock.UIPanel uiPanel1;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelInnerContainer1;
		private Janus.Windows.UI.Dock.UIPanel uiPanel2;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelInnerContainer2;
		private Janus.Windows.UI.Dock.UIPanel uiPanel3;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelInnerContainer3;
		private Janus.Windows.UI.Dock.UIPanel uipCC;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uipCCContainer;
		private Janus.Windows.UI.Dock.UIPanel uipUsers;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uipUsersContainer;
		private Janus.Windows.UI.Dock.UIPanelGroup uipLibraryGroup;
		private Janus.Windows.UI.Dock.UIPanel uipLibToolbar;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uipLibToolbarContainer;
		private Janus.Windows.UI.Dock.UIPanel uipLib;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uipLibContainer;
		private Janus.Windows.UI.Dock.UIPanel uipPropertie;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uipPropertieContainer;
		private Janus.Windows.UI.Dock.UIPanel uipMain;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uipBottomContainer;
		private Janus.Windows.EditControls.UIRadioButton uiRBMode2;
		private Janus.Windows.EditControls.UIRadioButton uiRBMode1;
		private Janus.Windows.UI.CommandBars.UICommand cmdEDView;
		private Janus.Windows.UI.CommandBars.UICommand cmdHWView;
		private Janus.Windows.UI.CommandBars.UICommand cmdMediumUnit;
		private Janus.Windows.UI.CommandBars.UICommand cmdScheduler2;
		private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar2;
		private Janus.Windows.UI.CommandBars.UICommand cmdEDView1;
		private Janus.Windows.UI.CommandBars.UICommand cmdHWView1;
		private Janus.Windows.UI.CommandBars.UICommand cmdMediumUnit1;
		private Janus.Windows.UI.CommandBars.UICommand cmdScheduler1;
		private Janus.Windows.UI.CommandBars.UICommand cmdCut2;
		private Janus.Windows.UI.CommandBars.UICommand cmdCopy2;
		private Janus.Windows.UI.CommandBars.UICommand cmdPaste2;
		private Janus.Windows.UI.CommandBars.UICommand Separator2;
		private Janus.Windows.UI.CommandBars.UICommand cmdDelete2;
		public const string ButtonProject = "cmdEDView";
		public const string ButtonHardware = "cmdHWView";
		public const string ButtonMediumsAndUnits = "cmdMediumsUnits";
		public const string ButtonMsgCategory = "cmdColorSettings";
		public const string ButtonMessages = "uiRBMode2";
		public const string ButtonObjects = "uiRBMode1";
		public Janus.Windows.UI.CommandBars.UICommandManager mainCommandManager;
		public Janus.Windows.UI.CommandBars.UICommandManager commandManager;
		private Janus.Windows.UI.CommandBars.UIContextMenu ContextMenuEDTView;
		public Janus.Windows.UI.Dock.UIPanelInnerContainer uipMainContainer;
		private Janus.Windows.UI.CommandBars.UICommand cmdColorSettings;
		private Janus.Windows.UI.CommandBars.UICommand cmdColorSettings1;
		public Janus.Windows.UI.Dock.UIPanelManager uiPanelManager;
		public Janus.Windows.UI.Dock.UIPanel uipBottom;
		internal ImageList tempImageList;
		public const string MenuCmdCopy = "cmdCopy";
		public const string MenuCmdCut = "cmdCut";
		public const string MenuCmdPaste = "cmdPaste";
		public const string MenuCmdDelete = "cmdDelete";

		#region Events
		
		#region RBtnEDTBar_ClickEvent
		/// <summary addin="Siemens.Automation.PMC.Client.Base.13.DOC">
		/// delegate for RBtnEDTBar_ClickEvent
		/// </summary>
		public delegate void RBtnEDTBar_ClickEventHandler(object sender, System.EventArgs e);
		/// <summary>
		/// RBtnEDTBar_ClickEvent
		/// </summary>
		public event RBtnEDTBar_ClickEventHandler RBtnEDTBar_ClickEvent;
		#endregion

		#region ContextMenuPopupEvent
		/// <summary addin="Siemens.Automation.PMC.Client.Base.13.DOC">
		/// delegate for ContextMenuPopupEvent
		/// </summary>
		public delegate void ContextMenuPopupEventHandler(object sender, System.EventArgs e);
		#endregion

		#region CommandManager_Event
		
		#region CommandManager_CommandClick Event
		/// <summary addin="Siemens.Automation.PMC.Client.Base.13.DOC">
		/// delegate for CommandManager_CommandClick Event
		/// </summary>
		public delegate void CommandManager_CommandClickEventHandler(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e);
		/// <summary>
		/// CommandManager_CommandClick Event
		/// </summary>
		public event CommandManager_CommandClickEventHandler CommandManager_CommandClickEvent;
				
		#endregion
		
		#endregion
		
		#endregion
	}
}
