/*
 * Hosts caller-supplied controls in a docked main panel, with a menu bar, a toolbar and a bottom
 * panel holding two radio buttons. Callers address buttons and commands by the string constants
 * below: ShowButton, EnableButton, SelectButton and SelectSelector map a key to one toolbar
 * command or radio button, and an unmatched key shows a message box. Clicks from both command
 * managers are forwarded through CommandManager_CommandClickEvent, and radio button clicks through
 * RBtnCCBar_ClickEvent. TreePadView children added with AddView have their context-menu popup
 * routed to this view's context menu until RemoveView is called.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using Janus.Windows.UI.Tab;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews {
	public class CCView : BaseViewControl {
		/// <summary>
		/// ButtonCostCenter and ButtonTariff are the keys of the two toolbar commands in
		/// commandManager; ButtonMessages and ButtonObjects are the Name values of the two radio
		/// buttons.
		/// </summary>
		public const string ButtonCostCenter = "cmdCCView";
		public const string ButtonTariff = "cmdTariffView";
		public const string ButtonMessages = "uiRBMode2";
		public const string ButtonObjects = "uiRBMode1";
		/// <summary>
		/// These keys are shared by the edit menu items, the main commands and the context menu
		/// items, so every item with the same key refers to one command.
		/// </summary>
		public const string MenuCmdCopy = "cmdCopy";
		public const string MenuCmdCut = "cmdCut";
		public const string MenuCmdPaste = "cmdPaste";
		public const string MenuCmdDelete = "cmdDelete";
		public const string MenuCmdAssignMP = "cmdAssignMP";

		#region Eventhandler
		/// <summary>
		/// Raised with the clicked radio button as sender, so subscribers can compare its Name with
		/// ButtonObjects or ButtonMessages.
		/// </summary>
		public delegate void RBtnCCBar_ClickEventHandler(object sender, EventArgs e);
		private RBtnCCBar_ClickEventHandler OnRBtnCCBar_ClickEvent;
		public event RBtnCCBar_ClickEventHandler RBtnCCBar_ClickEvent {
			add {
				OnRBtnCCBar_ClickEvent += value;
			}
			remove {
				OnRBtnCCBar_ClickEvent -= value;
			}
		}

		/// <summary>
		/// A single event serves both command managers, so subscribers tell commands apart by the
		/// command key in the event arguments.
		/// </summary>
		public delegate void CommandManager_CommandClickEventHandler(object sender, CommandEventArgs e);
		private CommandManager_CommandClickEventHandler OnCommandManager_CommandClick;
		public event CommandManager_CommandClickEventHandler CommandManager_CommandClickEvent {
			add {
				OnCommandManager_CommandClick += value;
			}
			remove {
				OnCommandManager_CommandClick -= value;
			}
		}
		#endregion

		/// <summary>
		/// Shared by both command managers as their image source; images are addressed by the key
		/// names set in InitializeComponent.
		/// </summary>
		internal ImageList tempImageList;

		private IContainer components;
		private UIRebar BottomRebar1;
		private UIRebar MainMenuBar;
		private UIRebar TopRebar2;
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
		private UIPanel uipMain;
		private UIPanelInnerContainer uipBottomContainer;
		private Janus.Windows.EditControls.UIRadioButton uiRBMode2;
		private Janus.Windows.EditControls.UIRadioButton uiRBMode1;
		private UICommand cmdEDView;
		private UICommand cmdHWView;
		private UICommandBar uiCommandBar2;
		private UICommand cmdEDView1;
		private UICommand cmdHWView1;
		private UICommand cmdCut2;
		private UICommand cmdCopy2;
		private UICommand cmdPaste2;
		private UICommand Separator2;
		private UICommand cmdDelete2;
		public UIPanel uipBottom;
		/// <summary>
		/// mainCommandManager owns the edit menu, the context menu and cmdAssignMP, while
		/// commandManager owns only the two view toolbar commands.
		/// </summary>
		public UICommandManager mainCommandManager;
		public UICommandManager commandManager;
		private UIContextMenu ContextMenuCCView;
		protected UIPanelManager uiPanelManager;
		public UIPanelInnerContainer uipMainContainer;
		private UICommand cmdAssignMP;
		private UICommand cmdAssignMP1;
		private UICommand Separator3;

		public CCView() {
			InitializeComponent();
		}

		/// <summary>
		/// assistance obtaining UI command manager for the control
		/// </summary>
		public override UICommandManager ControlCommandManager {
			get {
				return mainCommandManager;
			}
		}

		/// <summary>
		/// Visual styling is applied only if a workbench view already exists when the control
		/// loads; otherwise this control keeps its default look.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			if (WorkbenchSingleton.Instance.WorkbenchView != null) {
				WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this, true);
			}
		}


		/// <summary>
		/// Every call hides the assign command and its separator in the context menu, whatever the
		/// key. Toolbar commands take the tri-state Visible value, and radio buttons take the plain
		/// bool.
		/// </summary>
		public void ShowButton(string key, bool show) {
			cmdAssignMP.Visible = Janus.Windows.UI.InheritableBoolean.False;
			Separator3.Visible = Janus.Windows.UI.InheritableBoolean.False;
			Janus.Windows.UI.InheritableBoolean result = Janus.Windows.UI.InheritableBoolean.False;
			if (show) {
				result = Janus.Windows.UI.InheritableBoolean.True;
			}
			switch (key) {
				case ButtonCostCenter:
					cmdEDView.Visible = result;
					break;
				case ButtonTariff:
					cmdHWView.Visible = result;
					break;
				case ButtonObjects:
                    uiRBMode1.Visible = show;
					break;
				case ButtonMessages:
					uiRBMode2.Visible = show;
					break;
				default:
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}
		}

		/// <summary>
		/// Same key mapping as ShowButton, but without touching the context menu items.
		/// </summary>
		public void EnableButton(string key, bool enable) {
			Janus.Windows.UI.InheritableBoolean result = Janus.Windows.UI.InheritableBoolean.False;
			if (enable) {
				result = Janus.Windows.UI.InheritableBoolean.True;
			}
			switch (key) {
				case ButtonCostCenter:
					cmdEDView.Enabled = result;
					break;
				case ButtonTariff:
					cmdHWView.Enabled = result;
					break;
				case ButtonObjects:
                    uiRBMode1.Enabled = enable;
					break;
				case ButtonMessages:
					uiRBMode2.Enabled = enable;
					break;
				default:
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}
		}

		/// <summary>
		/// All three commands are unchecked first, so at most one of the two view commands is
		/// checked afterwards; cmdScheduler is only ever cleared here. An unmatched key leaves all
		/// three unchecked.
		/// </summary>
		public void SelectButton(string key) {
			cmdEDView.Checked = Janus.Windows.UI.InheritableBoolean.False;
			cmdHWView.Checked = Janus.Windows.UI.InheritableBoolean.False;
			cmdScheduler.Checked = Janus.Windows.UI.InheritableBoolean.False;
			switch (key) {
				case ButtonCostCenter:
					cmdEDView.Checked = Janus.Windows.UI.InheritableBoolean.True;
					break;
				case ButtonTariff:
					cmdHWView.Checked = Janus.Windows.UI.InheritableBoolean.True;
					break;
				default:
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}
		}

		/// <summary>
		/// Only sets the chosen radio button to checked; this method never unchecks the other one.
		/// </summary>
		public void SelectSelector(string key) {
			switch (key) {
				case ButtonObjects:
					uiRBMode1.Checked = true;
					break;
				case ButtonMessages:
					uiRBMode2.Checked = true;
					break;
				default:
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}
		}

		/// <summary>
		/// The handler is removed before it is added, so adding the same TreePadView twice still
		/// leaves one subscription and the menu opens once per popup.
		/// </summary>
		public void AddView(Control control) {
			uipMainContainer.Controls.Add(control);
            TreePadView view = control as TreePadView;
            if (view != null) {
                view.ContextMenuPopupEvent -= treePadView_ContextMenuPopupEvent;
                view.ContextMenuPopupEvent += treePadView_ContextMenuPopupEvent;
            }
		}

        public delegate void ContextMenuPopupEventHandler(Object sender, EventArgs e);

        private void treePadView_ContextMenuPopupEvent(object sender, EventArgs e) {
            ContextMenuCCView.Show();
        }

		/// <summary>
		/// Detaches the popup handler so a removed view no longer opens this view's context menu.
		/// </summary>
		public void RemoveView(Control control) {
			uipMainContainer.Controls.Remove(control);
            TreePadView view = control as TreePadView;
            if (view != null) {
                view.ContextMenuPopupEvent -= treePadView_ContextMenuPopupEvent;
            }
		}


		/// <summary>
		/// Click handler of commandManager, forwarding toolbar command clicks unchanged to
		/// subscribers.
		/// </summary>
		private void commandManager_CommandClick(object sender, CommandEventArgs e) {
			if (OnCommandManager_CommandClick != null) {
				this.OnCommandManager_CommandClick(sender, e);
			}
		}

		private void uiComponentClick(object sender, EventArgs e) {
			if (OnRBtnCCBar_ClickEvent != null) {
				this.OnRBtnCCBar_ClickEvent(sender, e);
			}
		}

		/// <summary>
		/// Looks only in mainCommandManager, so a toolbar key such as ButtonTariff is silently
		/// ignored; use EnableButton for those.
		/// </summary>
		public void EnableUICommands(string key, bool enable) {
			if (this.mainCommandManager.Commands.Contains(key)) {
				UICommand command = this.mainCommandManager.Commands[key];
				if (command != null) {
					if (enable) {
						command.Enabled = Janus.Windows.UI.InheritableBoolean.True;
					} else {
						command.Enabled = Janus.Windows.UI.InheritableBoolean.False;
					}
				}
			}
		}

		/// <summary>
		/// Click handler of mainCommandManager, which covers menu and context menu commands.
		/// </summary>
		private void mainCommandManager_CommandClick(object sender, CommandEventArgs e) {
			if (OnCommandManager_CommandClick != null) {
				this.OnCommandManager_CommandClick(sender, e);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Disposing the container also disposes the components created with it: both command
			// managers, the panel manager and the image list.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Every component is created first, then each one's BeginInit and SuspendLayout runs
		/// before any property is set, and EndInit and ResumeLayout run only after all settings and
		/// child controls are in place. The panel manager records its dock layout by panel Guid, so
		/// a panel's Id must match the Guid used in its dock info.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CCView));
			mainCommandManager = new UICommandManager(this.components);
			BottomRebar1 = new UIRebar();
			uiCommandBar1 = new UICommandBar();
			cmdEdit1 = new UICommand("cmdEdit");
			cmdEdit = new UICommand("cmdEdit");
			cmdCopy1 = new UICommand(CCView.MenuCmdCopy);
			cmdCut1 = new UICommand(CCView.MenuCmdCut);
			cmdPaste1 = new UICommand(CCView.MenuCmdPaste);
			Separator1 = new UICommand("Separator");
			cmdDelete1 = new UICommand(CCView.MenuCmdDelete);
			cmdCopy = new UICommand(CCView.MenuCmdCopy);
			cmdCut = new UICommand(CCView.MenuCmdCut);
			cmdPaste = new UICommand(CCView.MenuCmdPaste);
			cmdDelete = new UICommand(CCView.MenuCmdDelete);
            cmdAssignMP = new UICommand(MenuCmdAssignMP);
            ContextMenuCCView = new UIContextMenu();
            cmdAssignMP1 = new UICommand(MenuCmdAssignMP);
            Separator3 = new UICommand("Separator");
			cmdCut2 = new UICommand(CCView.MenuCmdCut);
			cmdCopy2 = new UICommand(CCView.MenuCmdCopy);
			cmdPaste2 = new UICommand(CCView.MenuCmdPaste);
			Separator2 = new UICommand("Separator");
			cmdDelete2 = new UICommand(CCView.MenuCmdDelete);
			tempImageList = new ImageList(this.components);
			LeftRebar1 = new UIRebar();
			RightRebar1 = new UIRebar();
			MainMenuBar = new UIRebar();
			commandManager = new UICommandManager(this.components);
			BottomRebar2 = new UIRebar();
			uiCommandBar2 = new UICommandBar();
			cmdEDView1 = new UICommand(ButtonCostCenter);
			cmdHWView1 = new UICommand(ButtonTariff);
			cmdEDView = new UICommand(ButtonCostCenter);
			cmdHWView = new UICommand(ButtonTariff);
			LeftRebar2 = new UIRebar();
			RightRebar2 = new UIRebar();
			TopRebar2 = new UIRebar();
			cmdProjectTree = new UICommand("cmdProjectTree");
			cmdHardwareTree = new UICommand("cmdHardwareTree");
			cmdMediumTree = new UICommand("cmdMediumTree");
			cmdScheduler = new UICommand("cmdScheduler");
			uiPanelManager = new UIPanelManager(this.components);
			uipBottom = new UIPanel();
			uipBottomContainer = new UIPanelInnerContainer();
			uiRBMode2 = new Janus.Windows.EditControls.UIRadioButton();
			uiRBMode1 = new Janus.Windows.EditControls.UIRadioButton();
			uipMain = new UIPanel();
			uipMainContainer = new UIPanelInnerContainer();
			uipEDTGroup = new UIPanelGroup();
			uiPanel1 = new UIPanel();
			uiPanelInnerContainer1 = new UIPanelInnerContainer();
			uiPanel2 = new UIPanel();
			uiPanelInnerContainer2 = new UIPanelInnerContainer();
			uiPanel3 = new UIPanel();
			uiPanelInnerContainer3 = new UIPanelInnerContainer();
			uipCC = new UIPanel();
			uipCCContainer = new UIPanelInnerContainer();
			uipUsers = new UIPanel();
			uipUsersContainer = new UIPanelInnerContainer();
			uipLibraryGroup = new UIPanelGroup();
			uipLibToolbar = new UIPanel();
			uipLibToolbarContainer = new UIPanelInnerContainer();
			uipLib = new UIPanel();
			uipLibContainer = new UIPanelInnerContainer();
			uipPropertie = new UIPanel();
			uipPropertieContainer = new UIPanelInnerContainer();
			((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ContextMenuCCView)).BeginInit();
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
																									   this.cmdDelete,
																									   this.cmdAssignMP});
			this.mainCommandManager.ContainerControl = this;
            this.mainCommandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
                                                                                        this.ContextMenuCCView});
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
			this.cmdCopy1.Key = CCView.MenuCmdCopy;
			this.cmdCopy1.Name = "cmdCopy1";
			// 
			// cmdCut1
			// 
			this.cmdCut1.Key = CCView.MenuCmdCut;
			this.cmdCut1.Name = "cmdCut1";
			// 
			// cmdPaste1
			// 
			this.cmdPaste1.Key = CCView.MenuCmdPaste;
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
			this.cmdDelete1.Key = CCView.MenuCmdDelete;
			this.cmdDelete1.Name = "cmdDelete1";
			// 
			// cmdCopy
			// 
			resources.ApplyResources(this.cmdCopy, CCView.MenuCmdCopy);
			this.cmdCopy.Key = CCView.MenuCmdCopy;
			this.cmdCopy.Name = CCView.MenuCmdCopy;
			// 
			// cmdCut
			// 
			resources.ApplyResources(this.cmdCut, CCView.MenuCmdCut);
			this.cmdCut.Key = CCView.MenuCmdCut;
			this.cmdCut.Name = CCView.MenuCmdCut;
			// 
			// cmdPaste
			// 
			resources.ApplyResources(this.cmdPaste, CCView.MenuCmdPaste);
			this.cmdPaste.Key = CCView.MenuCmdPaste;
			this.cmdPaste.Name = CCView.MenuCmdPaste;
			// 
			// cmdDelete
			// 
			resources.ApplyResources(this.cmdDelete, CCView.MenuCmdDelete);
			this.cmdDelete.Key = CCView.MenuCmdDelete;
			this.cmdDelete.Name = CCView.MenuCmdDelete;
			// 
			// cmdAssignMP
			// 
			this.cmdAssignMP.Key = CCView.MenuCmdAssignMP;
			this.cmdAssignMP.Name = CCView.MenuCmdAssignMP;
			resources.ApplyResources(this.cmdAssignMP, CCView.MenuCmdAssignMP);
			// 
			// ContextMenuCCView
			// 
            this.ContextMenuCCView.CommandManager = this.mainCommandManager;
            this.ContextMenuCCView.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
																								this.cmdAssignMP1,
																								this.Separator3,
																								this.cmdCut2,
																								this.cmdCopy2,
																								this.cmdPaste2,
																								this.Separator2,
																								this.cmdDelete2});
            this.ContextMenuCCView.Key = "cmCCView";
            // 
            // cmdAssignMP1
            // 
            this.cmdAssignMP1.Key = CCView.MenuCmdAssignMP;
            this.cmdAssignMP1.Name = "cmdAssignMP1";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator3.Key = "Separator";
            this.Separator3.Name = "Separator3";
            // 
			// cmdCut2
			// 
			this.cmdCut2.Key = CCView.MenuCmdCut;
			this.cmdCut2.Name = "cmdCut2";
			// 
			// cmdCopy2
			// 
			this.cmdCopy2.Key = CCView.MenuCmdCopy;
			this.cmdCopy2.Name = "cmdCopy2";
			// 
			// cmdPaste2
			// 
			this.cmdPaste2.Key = CCView.MenuCmdPaste;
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
			this.cmdDelete2.Key = CCView.MenuCmdDelete;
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
			this.tempImageList.Images.SetKeyName(6, "Cost_Centers_View.bmp");
			this.tempImageList.Images.SetKeyName(7, "Tariffs.bmp");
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
																									this.cmdHWView});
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
																								   this.cmdHWView1});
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
			this.cmdEDView1.Key = CCView.ButtonCostCenter;
			this.cmdEDView1.Name = "cmdEDView1";
			// 
			// cmdHWView1
			// 
			this.cmdHWView1.Key = CCView.ButtonTariff;
			this.cmdHWView1.Name = "cmdHWView1";
			// 
			// cmdEDView
			// 
			this.cmdEDView.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.RadioButton;
			resources.ApplyResources(this.cmdEDView, "cmdEDView");
			this.cmdEDView.Key = CCView.ButtonCostCenter;
			this.cmdEDView.Name = "cmdEDView";
			// 
			// cmdHWView
			// 
			this.cmdHWView.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.RadioButton;
			resources.ApplyResources(this.cmdHWView, "cmdHWView");
			this.cmdHWView.Key = CCView.ButtonTariff;
			this.cmdHWView.Name = "cmdHWView";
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
			this.uiPanelManager.ContainerControl = this;
			this.uiPanelManager.DefaultPanelSettings.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ControlContainerIsVisible;
			this.uiPanelManager.DefaultPanelSettings.TabStateStyles.FormatStyle.FontBold = Janus.Windows.UI.TriState.False;
			resources.ApplyResources(this.uiPanelManager, "uiPanelManager");
			this.uiPanelManager.SplitterSize = 1;
			this.uipBottom.Id = new System.Guid("b0761f11-91b8-4880-b5d9-12d1eee3f9a3");
			this.uiPanelManager.Panels.Add(this.uipBottom);
			this.uipMain.Id = new System.Guid("6102772a-f723-46d6-ac84-2bc67eec60d1");
			this.uiPanelManager.Panels.Add(this.uipMain);
			this.uiPanelManager.BeginPanelInfo();
			this.uiPanelManager.AddDockPanelInfo(new System.Guid("6102772a-f723-46d6-ac84-2bc67eec60d1"), Janus.Windows.UI.Dock.PanelDockStyle.Right, new System.Drawing.Size(264, 371), true);
			this.uiPanelManager.AddDockPanelInfo(new System.Guid("b0761f11-91b8-4880-b5d9-12d1eee3f9a3"), Janus.Windows.UI.Dock.PanelDockStyle.Bottom, new System.Drawing.Size(264, 79), true);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("c64f93e0-1ed1-4c4d-aceb-d1b0f0d73621"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("4a4884f8-b39a-45df-a4e9-3bf63c4dc3f4"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("bb799814-b296-4ef1-8720-474228f2ba2f"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("c9dc631c-6361-4382-a5f4-519a18cfa241"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("0c1b957f-6191-49f2-af8f-4a03405376c5"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("55e48e3a-44ad-4283-8f29-465d26e3060c"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("b4c21137-f490-44a9-8eb2-1d559e45fff2"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("03d444f7-c629-4803-9dc0-50ed2183a976"), Janus.Windows.UI.Dock.PanelGroupStyle.UI30, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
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
			this.uipBottom.ActiveCaptionMode = Janus.Windows.UI.Dock.ActiveCaptionMode.OnlyIfDockActive;
			this.uipBottom.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uipBottom.CaptionDisplayMode = Janus.Windows.UI.Dock.PanelCaptionDisplayMode.ActiveTabOnly;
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
			resources.ApplyResources(this.uiRBMode2, CCView.ButtonMessages);
			this.uiRBMode2.Name = CCView.ButtonMessages;
			this.uiRBMode2.Click += new System.EventHandler(this.uiComponentClick);
			// 
			// uiRBMode1
			// 
			resources.ApplyResources(this.uiRBMode1, CCView.ButtonObjects);
			this.uiRBMode1.Name = CCView.ButtonObjects;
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
			this.uipEDTGroup.TabDisplay = Janus.Windows.UI.Dock.TabDisplayMode.ImageAndText;
			// 
			// uiPanel1
			// 
			this.uiPanel1.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel1.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ControlPanel;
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
			this.uiPanel2.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ControlContainerIsVisible;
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
			this.uiPanel3.ActiveCaptionMode = Janus.Windows.UI.Dock.ActiveCaptionMode.InGroup;
			this.uiPanel3.ContainerCaption = true;
			this.uiPanel3.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ControlContainerIsVisible;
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
			this.uipLibToolbar.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ControlPanel;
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
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.uipMain);
			this.Controls.Add(this.uipBottom);
			this.Controls.Add(this.TopRebar2);
			this.Controls.Add(this.MainMenuBar);
			this.Name = "CCView";
			((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ContextMenuCCView)).EndInit();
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
	}
}
