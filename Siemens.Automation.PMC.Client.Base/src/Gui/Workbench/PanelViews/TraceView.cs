/*
 * A panel shows trace entries in a Janus GridEX bound to a DataTable of ID, TypeID, Type,
 * Timestamp, Message and TheObject columns. It lets the user filter the grid by entry type and
 * copy the visible rows to the clipboard. The constructor builds the designer controls, creates
 * the table and then binds and sorts the grid. There are two command managers. commandManager
 * serves the local toolbar and the grid's context menu. mainCommandManager is handed to the host
 * through ControlCommandManager and serves the Edit menu copy. A double-click on the grid raises
 * updatePresenter, and callers supply rows through TableToShow or fill clones from GetEmptyTable.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
	/// <summary>
	/// Zusammenfassung für TraceView.
	/// </summary>
	public class TraceView : BaseViewControl
	{
		#region Komponentendesignervariablen
		/// <summary>
		/// The image list and both command managers are created with this container, so Dispose
		/// releases them together.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		#region constructor and destructor

		/// <summary>
		/// Der Konstruktor initialisiert die Designer-unterstuetzten Variablen, Bilder und Datebaunbindungen.
		/// </summary>
		public TraceView()
		{		
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Update backcolor in filter editor
			FilterEditor1.BackColor = GridEX.GroupByBoxFormatStyle.BackColor;

			// Dock for editor
			this.GridEX.Dock = DockStyle.Fill;

			this.GridEX.ColumnAutoResize = true;

			// The table must exist before SetGridSettings binds it, because that method looks up
			// the "Timestamp" and "TypeID" columns by name.
			createDataTable();
			SetGridSettings();
			
		}

		/// <summary>
		/// Vorhandene Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// disposing is true only on an explicit Dispose call. On that path the container and
			// the components it owns are released, and the base class cleanup always runs.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region local enumeration
		/// <summary>
		/// The declaration order sets the values stored in the TypeID column: Enforce=0, Error=1,
		/// Ignore=2, Warn=3. Reordering these members changes which rows get icons and which rows
		/// the filters match.
		/// </summary>
		private enum States
		{
			Enforce,
			Error,
			Ignore,
			Warn
		}
		#endregion

		#region Code, der vom Windows Form-Designer generiert wird

		/// <summary>
		/// The editor's SourceControl is GridEX and AutoApply is set, so conditions the user builds
		/// filter the grid as they are edited. The cmdTraceCustom command shows or hides it.
		/// </summary>
		protected Janus.Windows.FilterEditor.FilterEditor FilterEditor1;
		protected Janus.Windows.GridEX.GridEX GridEX;
		protected Janus.Windows.UI.CommandBars.UICommandManager commandManager;
		protected Janus.Windows.UI.CommandBars.UIContextMenu cmHeader;
		protected Janus.Windows.UI.CommandBars.UIContextMenu cmTraceGrid;
		protected Janus.Windows.GridEX.GridEXPrintDocument printDocument;
		protected Janus.Windows.UI.CommandBars.UICommandBar uiToolBar;
		protected Janus.Windows.UI.CommandBars.UIRebar uiRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
		/// <summary>
		/// The cmdTrace* fields are command definitions registered in commandManager. cmdError1,
		/// cmdWarning1, cmdCustom1 and cmdCopy1 are their placements on the toolbar or context
		/// menu, created with the same keys, so a click on either reports the same e.Command.Key.
		/// </summary>
		private Janus.Windows.UI.CommandBars.UICommand cmdTraceError;
		private Janus.Windows.UI.CommandBars.UICommand cmdTraceWarning;
		private Janus.Windows.UI.CommandBars.UICommand cmdTraceInformation;
		private Janus.Windows.UI.CommandBars.UICommand cmdError1;
		private Janus.Windows.UI.CommandBars.UICommand cmdWarning1;
		private Janus.Windows.UI.CommandBars.UICommand cmdTraceCustom;
		private Janus.Windows.UI.CommandBars.UICommand Separator1;
		private Janus.Windows.UI.CommandBars.UICommand cmdCustom1;
		private Janus.Windows.UI.CommandBars.UICommand cmdTraceCopy;
		private Janus.Windows.UI.CommandBars.UICommand cmdCopy1;
		private Janus.Windows.UI.CommandBars.UICommand cmdCopyClip1;
		private Janus.Windows.UI.CommandBars.UIRebar BottomRebar2;
		private Janus.Windows.UI.CommandBars.UIRebar LeftRebar2;
		private Janus.Windows.UI.CommandBars.UIRebar RightRebar2;
		private Janus.Windows.UI.CommandBars.UIRebar MainMenuBar;
		private Janus.Windows.UI.CommandBars.UICommand cmdEdit;
		private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar1;
		/// <summary>
		/// This manager owns the Edit menu bar, the cmdCopyClip entry and cmdCopySelClip. Its
		/// clicks go to mainCommandManager_CommandClick, separate from the toolbar handler.
		/// </summary>
		protected Janus.Windows.UI.CommandBars.UICommandManager mainCommandManager;
		private Janus.Windows.UI.CommandBars.UICommand cmdEdit1;
		private Janus.Windows.UI.CommandBars.UICommand cmdCopyClip;
		private Janus.Windows.UI.CommandBars.UICommand cmdCopySelClip;
		/// <summary>
		/// The image keys are blank at 0, Filter.bmp at 1, Message_Error.bmp at 2 and
		/// Message_Warning.bmp at 3. The grid and commandManager share this list, and
		/// GridEX_FormattingRow picks images by these indices.
		/// </summary>
		internal System.Windows.Forms.ImageList tempImageList;

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceView));
			Janus.Windows.GridEX.GridEXLayout GridEX_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			this.FilterEditor1 = new Janus.Windows.FilterEditor.FilterEditor();
			this.GridEX = new Janus.Windows.GridEX.GridEX();
			this.tempImageList = new System.Windows.Forms.ImageList(this.components);
			this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.uiToolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
			this.cmdError1 = new Janus.Windows.UI.CommandBars.UICommand("cmdTraceError");
			this.cmdWarning1 = new Janus.Windows.UI.CommandBars.UICommand("cmdTraceWarning");
			this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.cmdCustom1 = new Janus.Windows.UI.CommandBars.UICommand("cmdTraceCustom");
			this.cmdTraceError = new Janus.Windows.UI.CommandBars.UICommand("cmdTraceError");
			this.cmdTraceWarning = new Janus.Windows.UI.CommandBars.UICommand("cmdTraceWarning");
			this.cmdTraceInformation = new Janus.Windows.UI.CommandBars.UICommand("cmdTraceInformation");
			this.cmdTraceCustom = new Janus.Windows.UI.CommandBars.UICommand("cmdTraceCustom");
			this.cmdTraceCopy = new Janus.Windows.UI.CommandBars.UICommand("cmdTraceCopy");
			this.cmHeader = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.cmTraceGrid = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.cmdCopy1 = new Janus.Windows.UI.CommandBars.UICommand("cmdTraceCopy");
			this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.printDocument = new Janus.Windows.GridEX.GridEXPrintDocument();
			this.uiRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.mainCommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.BottomRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.uiCommandBar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
			this.cmdEdit1 = new Janus.Windows.UI.CommandBars.UICommand("cmdEdit");
			this.cmdEdit = new Janus.Windows.UI.CommandBars.UICommand("cmdEdit");
			this.cmdCopyClip1 = new Janus.Windows.UI.CommandBars.UICommand("cmdCopyClip");
			this.cmdCopyClip = new Janus.Windows.UI.CommandBars.UICommand("cmdCopyClip");
			this.cmdCopySelClip = new Janus.Windows.UI.CommandBars.UICommand("cmdCopySelClip");
			this.LeftRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.RightRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.MainMenuBar = new Janus.Windows.UI.CommandBars.UIRebar();
			((System.ComponentModel.ISupportInitialize)(this.GridEX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmTraceGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
			this.TopRebar1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MainMenuBar)).BeginInit();
			this.MainMenuBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// FilterEditor1
			// 
			this.FilterEditor1.AutoApply = true;
			this.FilterEditor1.AutomaticHeightResize = true;
			this.FilterEditor1.BackColor = System.Drawing.SystemColors.ControlDark;
			resources.ApplyResources(this.FilterEditor1, "FilterEditor1");
			this.FilterEditor1.EditControlWidth = 250;
			this.FilterEditor1.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ControlClientArea;
			this.FilterEditor1.MinSize = new System.Drawing.Size(16, 45);
			this.FilterEditor1.Name = "FilterEditor1";
			this.FilterEditor1.ScrollMode = Janus.Windows.UI.Dock.ScrollMode.Continuous;
			this.FilterEditor1.ScrollStep = 15;
			this.FilterEditor1.SourceControl = this.GridEX;
			this.FilterEditor1.VisualStyle = Janus.Windows.Common.VisualStyle.Office2003;
			this.FilterEditor1.Click += new System.EventHandler(this.FilterEditor1_Click);
			// 
			// GridEX
			// 
			this.GridEX.AllowCardSizing = false;
			this.GridEX.AllowColumnDrag = false;
			this.GridEX.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			this.GridEX.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
			resources.ApplyResources(this.GridEX, "GridEX");
			resources.ApplyResources(GridEX_DesignTimeLayout, "GridEX_DesignTimeLayout");
			this.GridEX.DesignTimeLayout = GridEX_DesignTimeLayout;
			this.GridEX.GroupByBoxVisible = false;
			this.GridEX.ImageList = this.tempImageList;
			this.GridEX.Name = "GridEX";
			this.GridEX.ScrollBarWidth = 17;
			this.GridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.GridEX.DoubleClick += new System.EventHandler(this.GridEX_DoubleClick);
			this.GridEX.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GridEX_MouseUp);
			this.GridEX.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.GridEX_FormattingRow);
			// 
			// tempImageList
			// 
			this.tempImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tempImageList.ImageStream")));
			this.tempImageList.TransparentColor = System.Drawing.Color.Magenta;
			this.tempImageList.Images.SetKeyName(0, "");
			this.tempImageList.Images.SetKeyName(1, "Filter.bmp");
			this.tempImageList.Images.SetKeyName(2, "Message_Error.bmp");
			this.tempImageList.Images.SetKeyName(3, "Message_Warning.bmp");
			// 
			// commandManager
			// 
			this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
			this.commandManager.BottomRebar = this.BottomRebar1;
			this.commandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
																										 this.uiToolBar});
			this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
																								   this.cmdTraceError,
																								   this.cmdTraceWarning,
																								   this.cmdTraceInformation,
																								   this.cmdTraceCustom,
																								   this.cmdTraceCopy});
			this.commandManager.ContainerControl = this;
			this.commandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
																											this.cmHeader,
																											this.cmTraceGrid});
			this.commandManager.EditContextMenu.SetUseJanusEditMenu(this.GridEX, true);
			this.commandManager.Id = new System.Guid("deb99014-92e4-4dbc-b2ca-598d67fccefe");
			this.commandManager.ImageList = this.tempImageList;
			this.commandManager.LeftRebar = this.LeftRebar1;
			this.commandManager.RightRebar = this.RightRebar1;
			this.commandManager.SettingsKey = "uiCommandManager";
			this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
			this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
			resources.ApplyResources(this.commandManager, "commandManager");
			this.commandManager.TopRebar = this.TopRebar1;
			this.commandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManager_CommandClick);
			// 
			// BottomRebar1
			// 
			this.BottomRebar1.CommandManager = this.commandManager;
			resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
			this.BottomRebar1.Name = "BottomRebar1";
			// 
			// uiToolBar
			// 
			this.uiToolBar.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
			this.uiToolBar.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
			this.uiToolBar.CommandManager = this.commandManager;
			this.uiToolBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
																							  this.cmdError1,
																							  this.cmdWarning1,
																							  this.Separator1,
																							  this.cmdCustom1});
			this.uiToolBar.FullRow = true;
			this.uiToolBar.Key = "ToolBar";
			resources.ApplyResources(this.uiToolBar, "uiToolBar");
			this.uiToolBar.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
			this.uiToolBar.Name = "uiToolBar";
			this.uiToolBar.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
			this.uiToolBar.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
			// 
			// cmdError1
			// 
			this.cmdError1.Key = "cmdTraceError";
			this.cmdError1.Name = "cmdError1";
			// 
			// cmdWarning1
			// 
			this.cmdWarning1.Key = "cmdTraceWarning";
			this.cmdWarning1.Name = "cmdWarning1";
			// 
			// Separator1
			// 
			this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			this.Separator1.Key = "Separator";
			this.Separator1.Name = "Separator1";
			// 
			// cmdCustom1
			// 
			this.cmdCustom1.Key = "cmdTraceCustom";
			this.cmdCustom1.Name = "cmdCustom1";
			// 
			// cmdTraceError
			// 
			this.cmdTraceError.Checked = Janus.Windows.UI.InheritableBoolean.False;
			this.cmdTraceError.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.ImageAndText;
			this.cmdTraceError.CommandType = Janus.Windows.UI.CommandBars.CommandType.Check;
			resources.ApplyResources(this.cmdTraceError, "cmdTraceError");
			this.cmdTraceError.Key = "cmdTraceError";
			this.cmdTraceError.Name = "cmdTraceError";
			// 
			// cmdTraceWarning
			// 
			this.cmdTraceWarning.Checked = Janus.Windows.UI.InheritableBoolean.False;
			this.cmdTraceWarning.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.ImageAndText;
			this.cmdTraceWarning.CommandType = Janus.Windows.UI.CommandBars.CommandType.Check;
			resources.ApplyResources(this.cmdTraceWarning, "cmdTraceWarning");
			this.cmdTraceWarning.Key = "cmdTraceWarning";
			this.cmdTraceWarning.Name = "cmdTraceWarning";
			// 
			// cmdTraceInformation
			// 
			this.cmdTraceInformation.Checked = Janus.Windows.UI.InheritableBoolean.False;
			this.cmdTraceInformation.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.ImageAndText;
			this.cmdTraceInformation.CommandType = Janus.Windows.UI.CommandBars.CommandType.Check;
			resources.ApplyResources(this.cmdTraceInformation, "cmdTraceInformation");
			this.cmdTraceInformation.Key = "cmdTraceInformation";
			this.cmdTraceInformation.Name = "cmdTraceInformation";
			// 
			// cmdTraceCustom
			// 
			this.cmdTraceCustom.Checked = Janus.Windows.UI.InheritableBoolean.False;
			this.cmdTraceCustom.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.ImageAndText;
			this.cmdTraceCustom.CommandType = Janus.Windows.UI.CommandBars.CommandType.Check;
			resources.ApplyResources(this.cmdTraceCustom, "cmdTraceCustom");
			this.cmdTraceCustom.Key = "cmdTraceCustom";
			this.cmdTraceCustom.Name = "cmdTraceCustom";
			// 
			// cmdTraceCopy
			// 
			this.cmdTraceCopy.Key = "cmdTraceCopy";
			this.cmdTraceCopy.Name = "cmdTraceCopy";
			resources.ApplyResources(this.cmdTraceCopy, "cmdTraceCopy");
			// 
			// cmHeader
			// 
			this.cmHeader.CommandManager = this.commandManager;
			this.cmHeader.Key = "HeaderMenu";
			// 
			// cmTraceGrid
			// 
			this.cmTraceGrid.CommandManager = this.commandManager;
			this.cmTraceGrid.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
																								this.cmdCopy1});
			this.cmTraceGrid.Key = "GridMenu";
			// 
			// cmdCopy1
			// 
			this.cmdCopy1.Key = "cmdTraceCopy";
			this.cmdCopy1.Name = "cmdCopy1";
			// 
			// LeftRebar1
			// 
			this.LeftRebar1.CommandManager = this.commandManager;
			resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
			this.LeftRebar1.Name = "LeftRebar1";
			// 
			// RightRebar1
			// 
			this.RightRebar1.CommandManager = this.commandManager;
			resources.ApplyResources(this.RightRebar1, "RightRebar1");
			this.RightRebar1.Name = "RightRebar1";
			// 
			// TopRebar1
			// 
			this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
																									this.uiToolBar});
			this.TopRebar1.CommandManager = this.commandManager;
			this.TopRebar1.Controls.Add(this.uiToolBar);
			resources.ApplyResources(this.TopRebar1, "TopRebar1");
			this.TopRebar1.Name = "TopRebar1";
			// 
			// printDocument
			// 
			this.printDocument.PrintCellBackground = false;
			// 
			// uiRebar1
			// 
			this.uiRebar1.CommandManager = this.commandManager;
			resources.ApplyResources(this.uiRebar1, "uiRebar1");
			this.uiRebar1.Name = "uiRebar1";
			// 
			// mainCommandManager
			// 
			this.mainCommandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
			this.mainCommandManager.BottomRebar = this.BottomRebar2;
			this.mainCommandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
																											 this.uiCommandBar1});
			this.mainCommandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
																									   this.cmdEdit,
																									   this.cmdCopyClip,
																									   this.cmdCopySelClip});
			this.mainCommandManager.ContainerControl = this;
			this.mainCommandManager.Id = new System.Guid("959cee9e-f28d-4dc5-85ee-f356432e570b");
			this.mainCommandManager.LeftRebar = this.LeftRebar2;
			this.mainCommandManager.RightRebar = this.RightRebar2;
			this.mainCommandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
			this.mainCommandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
			this.mainCommandManager.TopRebar = this.MainMenuBar;
			this.mainCommandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mainCommandManager_CommandClick);
			// 
			// BottomRebar2
			// 
			this.BottomRebar2.CommandManager = this.mainCommandManager;
			resources.ApplyResources(this.BottomRebar2, "BottomRebar2");
			this.BottomRebar2.Name = "BottomRebar2";
			// 
			// uiCommandBar1
			// 
			this.uiCommandBar1.CommandBarType = Janus.Windows.UI.CommandBars.CommandBarType.MenuBar;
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
																							this.cmdCopyClip1});
			this.cmdEdit.Key = "cmdEdit";
			resources.ApplyResources(this.cmdEdit, "cmdEdit");
			this.cmdEdit.MergeType = Janus.Windows.UI.CommandBars.CommandMergeType.AppendNewMenu;
			this.cmdEdit.Name = "cmdEdit";
			// 
			// cmdCopyClip1
			// 
			this.cmdCopyClip1.Key = "cmdCopyClip";
			this.cmdCopyClip1.Name = "cmdCopyClip1";
			// 
			// cmdCopyClip
			// 
			resources.ApplyResources(this.cmdCopyClip, "cmdCopyClip");
			this.cmdCopyClip.Key = "cmdCopyClip";
			this.cmdCopyClip.Name = "cmdCopyClip";
			// 
			// cmdCopySelClip
			// 
			this.cmdCopySelClip.Key = "cmdCopySelClip";
			this.cmdCopySelClip.Name = "cmdCopySelClip";
			resources.ApplyResources(this.cmdCopySelClip, "cmdCopySelClip");
			// 
			// LeftRebar2
			// 
			this.LeftRebar2.CommandManager = this.mainCommandManager;
			resources.ApplyResources(this.LeftRebar2, "LeftRebar2");
			this.LeftRebar2.Name = "LeftRebar2";
			// 
			// RightRebar2
			// 
			this.RightRebar2.CommandManager = this.mainCommandManager;
			resources.ApplyResources(this.RightRebar2, "RightRebar2");
			this.RightRebar2.Name = "RightRebar2";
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
			// TraceView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.GridEX);
			this.Controls.Add(this.FilterEditor1);
			this.Controls.Add(this.TopRebar1);
			this.Controls.Add(this.MainMenuBar);
			this.Name = "TraceView";
			this.Load += new System.EventHandler(this.TraceView_Load);
			((System.ComponentModel.ISupportInitialize)(this.GridEX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmTraceGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
			this.TopRebar1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainCommandManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MainMenuBar)).EndInit();
			this.MainMenuBar.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region event handling

		/// <summary>
		/// Subscribers get the grid as sender and the original EventArgs from the double-click.
		/// </summary>
		public delegate void UpdatePresenterHandler(object sender, EventArgs e);

		/// <summary>
		/// This event is null until someone subscribes. GridEX_DoubleClick checks for that before
		/// raising it.
		/// </summary>
		public event UpdatePresenterHandler updatePresenter;
		
		#endregion

		#region methods getter setter

		/// <summary>
		/// Subscribers to updatePresenter use this to reach the grid and read the current row or
		/// selection.
		/// </summary>
		public Janus.Windows.GridEX.GridEX GridEx
		{
			get
			{
				return GridEX;			
			}
		}

		/// <summary>
		/// The host receives mainCommandManager, whose Edit menu is set to AppendNewMenu when
		/// merged. The toolbar manager, commandManager, stays local to this view.
		/// </summary>
		public override Janus.Windows.UI.CommandBars.UICommandManager ControlCommandManager
		{
			get
			{
				return mainCommandManager;
			}
		}

		#region overridden member functions

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);

			// The workbench view may not exist yet when this panel loads. Without it, visual
			// styles are not registered.
			if(WorkbenchSingleton.Instance.WorkbenchView != null)
			{
				// Registering with the workbench's visual style manager makes this panel follow
				// the style set for the rest of the workbench.
				WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this,true);
			}
		}

		#endregion

		#endregion

		#region own methods

		/// <summary>
		/// createDataTable sets this table and the TableToShow setter replaces it. GetEmptyTable,
		/// SetGridSettings and filldemodata all work on whichever table is current.
		/// </summary>
		protected DataTable gridDataTable;

		/// <summary>
		/// Gibt die Trace-Tabellenstruktur zurück - Bitte unbedingt in die gewünschte Rückgabe clonen!
		/// </summary>
		public DataTable GetEmptyTable
		{
			get 
			{
				// Side effect: this getter removes every row from the live table bound to the
				// grid, so the view empties. It returns a copy that has the schema but no rows.
				this.gridDataTable.Clear();
				return gridDataTable.Clone();
			}
		}

		/// <summary>
		/// Die Tabelle zum Anzeigen in der Gridansicht.
		/// </summary>
		public DataTable TableToShow
		{
			get
			{
				return this.gridDataTable;
			}
			set
			{
				// The stored table and the grid's source change together, so the getter returns
				// the displayed table.
				this.gridDataTable = value;
				// A replacement table must still have TypeID, Type, Timestamp and Message columns.
				// GridEX_FormattingRow and both copy handlers read those cells by name.
				GridEX.DataSource = value;
			}
		}
		
		/// <summary>
		/// TypeID holds the int values of States, and Type holds the text shown next to the type
		/// icon. The constructor ignores the return value, because the assignment to gridDataTable
		/// is what binding relies on.
		/// </summary>
		private DataTable createDataTable()
		{
			DataTable dataTable = new DataTable("TraceData");

			dataTable.Columns.Add("ID",typeof(int));
			dataTable.Columns.Add("TypeID",typeof(int));
			dataTable.Columns.Add("Type",typeof(string));
			dataTable.Columns.Add("Timestamp",typeof(DateTime));
			dataTable.Columns.Add("Message",typeof(string));
			dataTable.Columns.Add("TheObject",typeof(Object));
			this.gridDataTable = dataTable;
			return dataTable;
		}

		/// <summary>
		/// This only works after createDataTable has run. It binds the grid, allows multiple row
		/// selection and sets a single descending sort on Timestamp.
		/// </summary>
		private void SetGridSettings()
		{
			// Clearing the source first makes the grid rebind and rebuild its RootTable columns
			// from the table. The column loop and the sort key below depend on those columns
			// existing.
			this.GridEX.DataSource = null;
			GridEX.DataSource = this.gridDataTable;

			GridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;

			// Alle Spalten nicht selektierbar machen
			this.GridEX.TreeLines = true;
			this.GridEX.HideSelection = Janus.Windows.GridEX.HideSelection.WithoutFocus;
			this.GridEX.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
			// Every column in the rebuilt RootTable is made non-selectable.
			foreach ( Janus.Windows.GridEX.GridEXColumn gridColumn in this.GridEX.RootTable.Columns ) 
			{
				gridColumn.Selectable=false;
			}
			this.GridEX.RootTable.SortKeys.Clear();
			// Newest entries come first. Clipboard copies follow this order, because they read
			// rows as the grid shows them.
			this.GridEX.RootTable.SortKeys.Add(this.GridEX.RootTable.Columns["Timestamp"],Janus.Windows.GridEX.SortOrder.Descending);
		}


		/// <summary>
		/// Each row passes five values for six columns, so TheObject stays empty, and the States
		/// values are stored in the int TypeID column. With the Timestamp sort the grid lists these
		/// rows as ID 2 (1.33 minutes before today's midnight), 5, 3, 4 and then 1 (about 2.1 days
		/// earlier).
		/// </summary>
		private void filldemodata ()
		{
			gridDataTable.Rows.
				Add  (new object[] { 1, States.Error, "Error", DateTime.Today.AddDays(-2.12345), 
										 "Konfigurator wurde unsachgemäß behandelt"});
			gridDataTable.Rows.
				Add  (new object[] { 2, States.Error, "Error", DateTime.Today.AddMinutes(-1.33), 
										 "Bereichsgrenze der Messstelle wurde überschritten"});
			gridDataTable.Rows.
				Add  (new object[] { 3, States.Warn, "Warning", DateTime.Today.AddHours(-10.1443), 
										 "Das gewählte Filterkriterium ist nicht sinnvoll"});
			gridDataTable.Rows.
				Add  (new object[] { 4, States.Warn, "Warning", DateTime.Today.AddHours(-11.7822), 
										 "Messstelle wurde unzureichend konfiguriert"});
			gridDataTable.Rows.
				Add  (new object[] { 5, States.Warn, "Warning", DateTime.Today.AddHours(-4.822), 
										 "Die Verbindung zum EDI-Server ist erfolgreich hergestellt worden"});
		}

		#endregion 
		#region event handler


		private void FilterEditor1_Click(object sender, System.EventArgs e)
		{
			
		}

		private void GridEX_DoubleClick(object sender, System.EventArgs e)
		{
			// The grid is passed as sender. Subscribers can read the clicked row from GridEx.
			if(updatePresenter != null)
				updatePresenter(sender,e);			
		}

		private void GridEX_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// rechte Maustaste gedrückt
			if( e.Button == MouseButtons.Right )
			{
				// nur im Datenbereich
				if (GridEX.HitTest(e.X,e.Y) == Janus.Windows.GridEX.GridArea.Data)
				{
					// The menu opens only when the right click lands on a column inside the data
					// area. Clicks on headers or empty space are ignored.
					Janus.Windows.GridEX.GridEXColumn col = GridEX.ColumnFromPoint(e.X,e.Y);
					if (col != null) 
					{
						ShowGridMenu(col);
					}
				}
			}
		}

		private void ShowGridMenu(Janus.Windows.GridEX.GridEXColumn column)
		{
			cmTraceGrid.Show(GridEX);
		}

		/// <summary>
		/// This repeats the constructor's color assignment when Load fires, so the editor takes the
		/// group-by box color as it is at load time.
		/// </summary>
		private void TraceView_Load(object sender, System.EventArgs e)
		{
			// Update backcolor in filter editor
			FilterEditor1.BackColor = GridEX.GroupByBoxFormatStyle.BackColor;
		}

		private void GridEX_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
		{
			// Only data records get an icon; other row types are left as they are. For example,
			// TypeID 1 (Error) gets image 2 and TypeID 3 (Warn) gets image 3. TypeID 0 (Enforce)
			// and TypeID 2 (Ignore) both get image 0.
			if (e.Row.RowType == RowType.Record)
			{				
				// The cast assumes TypeID holds a boxed int. A DBNull or a value of another type
				// would throw here. Image indices 2 and 3 are the error and warning bitmaps in
				// tempImageList; any other type gets image 0.
				if ((int)e.Row.Cells["TypeID"].Value == (int)States.Error)
					e.Row.Cells["Type"].ImageIndex = 2;
				else
					if ((int)e.Row.Cells["TypeID"].Value == (int)States.Warn)
						e.Row.Cells["Type"].ImageIndex = 3;
				else
					// Fehlermeldung keine zugeordnete Message bekannt
					e.Row.Cells["Type"].ImageIndex = 0;					
			}	
		}

		#region command handler

		/// <summary>
		/// This handles toolbar and context-menu clicks. The type filter in force is replaced, or
		/// removed, according to which command was clicked and its check state.
		/// </summary>
		private void commandManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			// Paired with ResumeLayout in the finally block, so layout resumes even if a filter
			// call throws.
			SuspendLayout();
			
			// A new, empty group is built on every click and gets at most one condition. So an
			// Error or Warning filter replaces any earlier filter instead of adding to it.
			GridEXFilterCondition condGroup = new GridEXFilterCondition();
			GridEXColumn colFtype = GridEX.RootTable.Columns["TypeID"];
			// The filter values are the enum members, compared with the int values in TypeID, for
			// example Error against 1 and Warn against 3.
			GridEXFilterCondition firstTypeCondition = new GridEXFilterCondition(colFtype,ConditionOperator.Equal,States.Error);
			GridEXFilterCondition lastTypeCondition = new GridEXFilterCondition(colFtype,ConditionOperator.Equal,States.Warn);

			try 
			{ 
				// each created command has optional a unique identifier 
				// -> we are serving the cliked button here
				switch (e.Command.Key)
				{
					// Checking Custom clears both type buttons and opens the editor on an empty
					// condition. Unchecking it hides the editor and clears whatever filter it had
					// applied.
					case "cmdTraceCustom":
						// This reads the toolbar instance cmdCustom1, while the Error and Warning
						// branches read the command objects themselves.
						if (cmdCustom1.Checked == Janus.Windows.UI.InheritableBoolean.True)
						{
							cmdError1.Checked = Janus.Windows.UI.InheritableBoolean.False;
							cmdWarning1.Checked = Janus.Windows.UI.InheritableBoolean.False;

							// Any type filter is dropped before an empty condition is handed to
							// the editor. The editor has AutoApply set and targets GridEX, so its
							// edits filter the grid directly.
							GridEX.RootTable.RemoveFilter();	// recall previous edits

							// custom button checked
							GridEXFilterCondition cond = new GridEXFilterCondition();
							FilterEditor1.FilterCondition = cond;
							FilterEditor1.Visible =true;
						}
						else
						{
							FilterEditor1.Visible =false;
							GridEX.RootTable.RemoveFilter();
						}

						break;

					// Error and Warning both hide the filter editor and uncheck Custom, so the
					// custom filter and the type filters never show at the same time.
					case "cmdTraceError":
					{
						// update workbench menu
						cmdCustom1.Checked = Janus.Windows.UI.InheritableBoolean.False;
						FilterEditor1.Visible =false;

						// Error and Warning act as exclusive choices. Unchecking either one
						// removes every filter, not just its own.
						cmdWarning1.Checked = Janus.Windows.UI.InheritableBoolean.False;
						if (cmdTraceError.Checked == Janus.Windows.UI.InheritableBoolean.True)
						{
							condGroup.AddCondition(LogicalOperator.Or,firstTypeCondition);
							GridEX.RootTable.FilterCondition = condGroup;
						}
						else 
							GridEX.RootTable.RemoveFilter();

						break;
					}
					// This mirrors the Error branch, with Warn (TypeID 3) as the only accepted
					// type.
					case "cmdTraceWarning":
					{
						// update workbench menu
						cmdCustom1.Checked = Janus.Windows.UI.InheritableBoolean.False;
						FilterEditor1.Visible =false;

						cmdError1.Checked = Janus.Windows.UI.InheritableBoolean.False;
						if (cmdTraceWarning.Checked == Janus.Windows.UI.InheritableBoolean.True)
						{
							condGroup.AddCondition(LogicalOperator.Or,lastTypeCondition);
							GridEX.RootTable.FilterCondition = condGroup;
						}
						else 
							GridEX.RootTable.RemoveFilter();
						break;
					}	
					
					case "cmdTraceCopy":
					{
						// GetRows reflects the current filter and sort, so only visible rows are
						// copied. An empty grid puts an empty string on the clipboard.
						GridEXRow[] gridRows = GridEX.GetRows();
						string data = "";
						// For example, a row of type Warning with the message "Messstelle wurde
						// unzureichend konfiguriert" adds its timestamp text, a tab, Warning, a
						// tab, that message and a newline.
						foreach (GridEXRow gridRow in gridRows)
						{
							// Each row is written as timestamp, type and message, separated by
							// tabs, with one line per entry, using the cell display text.
							data+=  gridRow.Cells["Timestamp"].Text + "\t"
									+ gridRow.Cells["Type"].Text + "\t"
									+ gridRow.Cells["Message"].Text + "\n";
						}
						// Passing true keeps the data on the clipboard after the application
						// exits.
						Clipboard.SetDataObject(data, true);
						break;						
					}

					// Any key without its own case shows only a message box and leaves the filter
					// unchanged. The finally block still restores layout and the cursor.
					default:
					{
						MessageBox.Show("The function or method is not yet implemented!");
						break;
					}
				}	
			}
			finally 
			{ 
				// Resume drawing the control.
				this.ResumeLayout(); 
				// Reset the cursor.
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Unlike the toolbar handler, this one does not suspend layout or change the cursor.
		/// </summary>
		private void mainCommandManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// each created command has optional a unique identifier 
			// -> we are serving the cliked button here
			switch (e.Command.Key)
			{
				case "cmdCopyClip":
				{
					// This is the same copy as cmdTraceCopy, but reached from the merged Edit
					// menu. Keep the two copies in step.
					GridEXRow[] gridRows = GridEX.GetRows();
					string data = "";
					foreach (GridEXRow gridRow in gridRows)
					{
						data+=  gridRow.Cells["Timestamp"].Text + "\t"
							+ gridRow.Cells["Type"].Text + "\t"
							+ gridRow.Cells["Message"].Text + "\n";
					}
					Clipboard.SetDataObject(data, true);
					break;						
				}

				// Keys from this manager that have no case, such as cmdCopySelClip, end here with
				// a message box and do nothing else.
				default:
				{
					MessageBox.Show("The function or method is not yet implemented!");
					break;
				}
			}	
		}

		#endregion

		#endregion
	}
}
