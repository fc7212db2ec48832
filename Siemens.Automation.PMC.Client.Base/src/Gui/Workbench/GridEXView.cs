/*
 * Wraps a GridEX grid as a workbench content view for a DataTable whose rows carry an integer
 * "Guid" and a "TheObject" value. Selection changes flow through processChangeEvent and
 * NotifySelection to SelectionHasChanged subscribers. Cell, checkbox, combo and dialog-button
 * edits flow through updateProperty to UpdateCell subscribers, and a false return from them makes
 * some callers roll the edit back. The toolbar and the header context menu share one command
 * manager, and commandManager_CommandClick dispatches on the command key, using the column
 * captured when the header menu opened. Row expand and collapse states are remembered per GUID and
 * reapplied after rebinding, hiding the group-by box or clearing the filter, while formatingGrid
 * keeps the grid's own row changes from being recorded.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench

{
	
	using System;
	
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Globalization;
	using System.ComponentModel;
	using System.Resources;
	using System.Threading;
	using System.Windows.Forms;
	using Siemens.Automation.PMC.Base.DOM.Framework;
	using Siemens.Automation.PMC.Client.Base.Gui;
	using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
	using Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs;
	using Siemens.Automation.PMC.Base.DOM.CostCenters;
	using Siemens.Automation.PMC.Base.DOM;
	using Siemens.Automation.PMC.Client.Base.Gui.Common;

	/// <summary>
	/// Base content view: derived views can override the protected virtual edit handlers,
	/// TableToShow and EnumTypeList, and reach the grid through the protected fields or the View
	/// property.
	/// </summary>
	public class GridEXView : Siemens.Automation.PMC.Client.Base.Gui.Workbench.ContentViewControl
	{			
		private System.ComponentModel.IContainer components;
        protected Janus.Windows.GridEX.GridEX GridEX;
        protected Janus.Windows.GridEX.GridEXPrintDocument printDocument;
		protected Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        protected Janus.Windows.UI.CommandBars.UIContextMenu cmHeader;
        protected Janus.Windows.UI.CommandBars.UICommandManager uiCommandManager;
        protected Janus.Windows.UI.CommandBars.UICommand cmdGroupByBox;
        protected Janus.Windows.UI.CommandBars.UICommand cmdFieldChooser;
        protected Janus.Windows.UI.CommandBars.UICommand cmdSeparator1;
        protected Janus.Windows.UI.CommandBars.UICommand cmdGroupByBox1;
        protected Janus.Windows.UI.CommandBars.UICommand cmdSeparator2;
        protected Janus.Windows.UI.CommandBars.UICommand cmdFieldChooser1;
        protected Janus.Windows.UI.CommandBars.UICommand cmdSeparator3;
        protected Janus.Windows.UI.CommandBars.UICommandBar uiToolBar;
        protected Janus.Windows.UI.CommandBars.UICommand cmdGroupByBox2;
        protected Janus.Windows.UI.CommandBars.UICommand cmdFieldChooser2;
        internal Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
		internal Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
		internal Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
		internal Janus.Windows.UI.CommandBars.UICommand cmdFilter1;
		internal Janus.Windows.UI.CommandBars.UICommand cmdFilter2;
        protected Janus.Windows.FilterEditor.FilterEditor FilterEditor1;
		private Janus.Windows.UI.CommandBars.UICommand cmdAlignLeft;
		private Janus.Windows.UI.CommandBars.UICommand cmdAlignRight;
		private Janus.Windows.UI.CommandBars.UICommand cmdAlignCenter;
		private Janus.Windows.UI.CommandBars.UICommand cmdRemoveThisColumn;
		private Janus.Windows.UI.CommandBars.UICommand cmdBestFit;
		private Janus.Windows.UI.CommandBars.UICommand cmdSortAscending;
		private Janus.Windows.UI.CommandBars.UICommand cmdSortDescending;
		private Janus.Windows.UI.CommandBars.UICommand cmdSortAscending1;
		private Janus.Windows.UI.CommandBars.UICommand cmdSortDescending1;
		private Janus.Windows.UI.CommandBars.UICommand Separator1;
		private Janus.Windows.UI.CommandBars.UICommand Separator2;
		private Janus.Windows.UI.CommandBars.UICommand cmdRemoveThisColumn1;
		private Janus.Windows.UI.CommandBars.UICommand cmdAlignLeft1;
		private Janus.Windows.UI.CommandBars.UICommand cmdAlignRight1;
		private Janus.Windows.UI.CommandBars.UICommand cmdAlignCenter1;
		private Janus.Windows.UI.CommandBars.UICommand cmdBestFit1;
        protected Janus.Windows.UI.CommandBars.UICommand cmdFilter;
        protected Janus.Windows.GridEX.Export.GridEXExporter gridEXExporter;
        protected System.Windows.Forms.ImageList imgToolbar;
        protected Janus.Windows.UI.CommandBars.UICommand cmdExcelExport;
		/// <summary>
		/// Combined subscribers of UpdateCell; updateProperty invokes it, and its boolean result
		/// decides whether an edit counts as accepted.
		/// </summary>
		private UpdatingCellHandler q;
		/// <summary>
		/// Combined subscribers of SelectionHasChanged; NotifySelection invokes it with the
		/// collected selection.
		/// </summary>
		private SelectionChangedHandler r;
		/// <summary>
		/// Column whose header was right-clicked; ShowHeaderMenu sets it and the column commands in
		/// commandManager_CommandClick dereference it without a null check.
		/// </summary>
		private Janus.Windows.GridEX.GridEXColumn mContextMenuColumn;
		/// <summary>
		/// Read by TableToShow and GetEmptyTable; this class only initializes it to null, so it has
		/// to be assigned elsewhere before GetEmptyTable is read.
		/// </summary>
		protected System.Data.DataTable gridDataTable = null;
		/// <summary>
		/// Only stored and returned through IsMessageGridView; no logic in this class reads it.
		/// </summary>
		protected bool isMessageGridView = false;
		/// <summary>
		/// Set by GridEX_UpdatingCell to true when the last UpdateCell subscriber rejected the
		/// edit.
		/// </summary>
		protected bool cancelUpdate;

        /// <summary>
        /// While true, setCollapseState records nothing, so expand and collapse events caused by
        /// regrouping or by SetRowsToCollapsedStates do not overwrite the saved states.
        /// </summary>
        private bool formatingGrid = false;
        /// <summary>
        /// Maps a row's GUID to whether it was last collapsed (true) or expanded (false); rows with
        /// no entry are treated as expanded when states are reapplied.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, bool> CollapseStates;
        /// <summary>
        /// Row from the latest ExpandingRow or CollapsingRow event, read by setCollapseState.
        /// </summary>
        private Janus.Windows.GridEX.GridEXRow toggledRow;
		
		/// <summary>
		/// The designer container owns the command manager, image list and exporter created with
		/// it, so they are disposed here before the base control disposes its child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
			
		/// <summary>
		/// Designer-Unterstützung - keine Änderung des Inhalts dieser Methode
		/// mit dem Code-Editor möglich.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridEXView));
            this.cmdGroupByBox = new Janus.Windows.UI.CommandBars.UICommand("cmdGroupByBox");
            this.cmdFieldChooser = new Janus.Windows.UI.CommandBars.UICommand("cmdFieldChooser");
            this.cmdSeparator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdGroupByBox1 = new Janus.Windows.UI.CommandBars.UICommand("cmdGroupByBox");
            this.cmdSeparator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdFieldChooser1 = new Janus.Windows.UI.CommandBars.UICommand("cmdFieldChooser");
            this.cmdSeparator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.GridEX = new Janus.Windows.GridEX.GridEX();
            this.printDocument = new Janus.Windows.GridEX.GridEXPrintDocument();
            this.uiCommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiToolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.cmdGroupByBox2 = new Janus.Windows.UI.CommandBars.UICommand("cmdGroupByBox");
            this.cmdFieldChooser2 = new Janus.Windows.UI.CommandBars.UICommand("cmdFieldChooser");
            this.cmdFilter1 = new Janus.Windows.UI.CommandBars.UICommand("cmdFilter");
            this.cmdFilter = new Janus.Windows.UI.CommandBars.UICommand("cmdFilter");
            this.cmdAlignLeft = new Janus.Windows.UI.CommandBars.UICommand("cmdAlignLeft");
            this.cmdAlignRight = new Janus.Windows.UI.CommandBars.UICommand("cmdAlignRight");
            this.cmdAlignCenter = new Janus.Windows.UI.CommandBars.UICommand("cmdAlignCenter");
            this.cmdRemoveThisColumn = new Janus.Windows.UI.CommandBars.UICommand("cmdRemoveThisColumn");
            this.cmdBestFit = new Janus.Windows.UI.CommandBars.UICommand("cmdBestFit");
            this.cmdSortAscending = new Janus.Windows.UI.CommandBars.UICommand("cmdSortAscending");
            this.cmdSortDescending = new Janus.Windows.UI.CommandBars.UICommand("cmdSortDescending");
            this.cmdExcelExport = new Janus.Windows.UI.CommandBars.UICommand("cmdExcelExport");
            this.cmHeader = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.cmdSortAscending1 = new Janus.Windows.UI.CommandBars.UICommand("cmdSortAscending");
            this.cmdSortDescending1 = new Janus.Windows.UI.CommandBars.UICommand("cmdSortDescending");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdFilter2 = new Janus.Windows.UI.CommandBars.UICommand("cmdFilter");
            this.cmdRemoveThisColumn1 = new Janus.Windows.UI.CommandBars.UICommand("cmdRemoveThisColumn");
            this.cmdAlignLeft1 = new Janus.Windows.UI.CommandBars.UICommand("cmdAlignLeft");
            this.cmdAlignRight1 = new Janus.Windows.UI.CommandBars.UICommand("cmdAlignRight");
            this.cmdAlignCenter1 = new Janus.Windows.UI.CommandBars.UICommand("cmdAlignCenter");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdBestFit1 = new Janus.Windows.UI.CommandBars.UICommand("cmdBestFit");
            this.imgToolbar = new System.Windows.Forms.ImageList(this.components);
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.FilterEditor1 = new Janus.Windows.FilterEditor.FilterEditor();
            this.gridEXExporter = new Janus.Windows.GridEX.Export.GridEXExporter(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdGroupByBox
            // 
            this.cmdGroupByBox.Checked = Janus.Windows.UI.InheritableBoolean.False;
            this.cmdGroupByBox.CommandType = Janus.Windows.UI.CommandBars.CommandType.CheckBoxCommand;
            resources.ApplyResources(this.cmdGroupByBox, "cmdGroupByBox");
            this.cmdGroupByBox.Key = "cmdGroupByBox";
            this.cmdGroupByBox.Name = "cmdGroupByBox";
            // 
            // cmdFieldChooser
            // 
            this.cmdFieldChooser.Checked = Janus.Windows.UI.InheritableBoolean.False;
            this.cmdFieldChooser.CommandType = Janus.Windows.UI.CommandBars.CommandType.CheckBoxCommand;
            resources.ApplyResources(this.cmdFieldChooser, "cmdFieldChooser");
            this.cmdFieldChooser.Key = "cmdFieldChooser";
            this.cmdFieldChooser.Name = "cmdFieldChooser";
            // 
            // cmdSeparator1
            // 
            this.cmdSeparator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.cmdSeparator1.Key = "Separator";
            this.cmdSeparator1.Name = "cmdSeparator1";
            // 
            // cmdGroupByBox1
            // 
            this.cmdGroupByBox1.Key = "cmdGroupByBox";
            this.cmdGroupByBox1.Name = "cmdGroupByBox1";
            // 
            // cmdSeparator2
            // 
            this.cmdSeparator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.cmdSeparator2.Key = "Separator";
            this.cmdSeparator2.Name = "cmdSeparator2";
            // 
            // cmdFieldChooser1
            // 
            this.cmdFieldChooser1.Key = "cmdFieldChooser";
            this.cmdFieldChooser1.Name = "cmdFieldChooser1";
            // 
            // cmdSeparator3
            // 
            this.cmdSeparator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.cmdSeparator3.Key = "Separator";
            this.cmdSeparator3.Name = "cmdSeparator3";
            // 
            // GridEX
            // 
            this.GridEX.AllowDrop = true;
            this.GridEX.AutomaticSort = false;
            this.GridEX.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            resources.ApplyResources(this.GridEX, "GridEX");
            this.GridEX.Name = "GridEX";
            this.GridEX.ScrollBarWidth = 17;
            this.GridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GridEX.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.GridEX_EditingCell);
            this.GridEX.DoubleClick += new System.EventHandler(this.GridEX_DoubleClick);
            this.GridEX.UpdatingCell += new Janus.Windows.GridEX.UpdatingCellEventHandler(this.GridEX_UpdatingCell);
            this.GridEX.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GridEX_CellValueChanged);
            this.GridEX.DragOver += new System.Windows.Forms.DragEventHandler(this.GridEX_DragOver);
            this.GridEX.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GridEX_MouseUp);
            this.GridEX.CollapsingRow += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GridEX_CollapsingRow);
            this.GridEX.SelectionChanged += new System.EventHandler(this.GridEX_SelectionChanged);
            this.GridEX.VisibleChanged += new System.EventHandler(this.GridEX_VisibleChanged);
            this.GridEX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridEX_KeyDown);
            this.GridEX.RowDrag += new Janus.Windows.GridEX.RowDragEventHandler(this.GridEX_RowDrag);
            this.GridEX.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GridEX_ColumnButtonClick);
            this.GridEX.DropDownHide += new Janus.Windows.GridEX.DropDownHideEventHandler(this.GridEX_DropDownHide);
            this.GridEX.DragEnter += new System.Windows.Forms.DragEventHandler(this.GridEX_DragEnter);
            this.GridEX.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.GridEX_FormattingRow);
            this.GridEX.FieldChooserClosed += new System.EventHandler(this.GridEX_FieldChooserClosed);
            this.GridEX.DragDrop += new System.Windows.Forms.DragEventHandler(this.GridEX_DragDrop);
            this.GridEX.ExpandingRow += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GridEX_ExpandingRow);
            // 
            // printDocument
            // 
            this.printDocument.CardColumnsPerPage = 1;
            this.printDocument.FitColumns = Janus.Windows.GridEX.FitColumnsMode.SizingColumns;
            this.printDocument.GridEX = this.GridEX;
            this.printDocument.PrintCellBackground = false;
            this.printDocument.PrintHierarchical = true;
            // 
            // uiCommandManager
            // 
            this.uiCommandManager.BottomRebar = this.BottomRebar1;
            this.uiCommandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiToolBar});
            this.uiCommandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdGroupByBox,
            this.cmdFieldChooser,
            this.cmdFilter,
            this.cmdAlignLeft,
            this.cmdAlignRight,
            this.cmdAlignCenter,
            this.cmdRemoveThisColumn,
            this.cmdBestFit,
            this.cmdSortAscending,
            this.cmdSortDescending,
            this.cmdExcelExport});
            this.uiCommandManager.ContainerControl = this;
            this.uiCommandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.cmHeader});
            this.uiCommandManager.EditContextMenu.SetUseJanusEditMenu(this.GridEX, true);
            this.uiCommandManager.Id = new System.Guid("deb99014-92e4-4dbc-b2ca-598d67fccefe");
            this.uiCommandManager.ImageList = this.imgToolbar;
            this.uiCommandManager.LeftRebar = this.LeftRebar1;
            this.uiCommandManager.RightRebar = this.RightRebar1;
            this.uiCommandManager.SettingsKey = "uiCommandManager";
            this.uiCommandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.uiCommandManager, "uiCommandManager");
            this.uiCommandManager.TopRebar = this.TopRebar1;
            this.uiCommandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManager_CommandClick);
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.uiCommandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // uiToolBar
            // 
            this.uiToolBar.CommandManager = this.uiCommandManager;
            this.uiToolBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdGroupByBox2,
            this.cmdFieldChooser2,
            this.cmdFilter1});
            this.uiToolBar.FullRow = true;
            this.uiToolBar.Key = "ToolBarContainer";
            resources.ApplyResources(this.uiToolBar, "uiToolBar");
            this.uiToolBar.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.uiToolBar.MergeRowOrder = 1;
            this.uiToolBar.Name = "uiToolBar";
            this.uiToolBar.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiToolBar.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // cmdGroupByBox2
            // 
            this.cmdGroupByBox2.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.cmdGroupByBox2.Key = "cmdGroupByBox";
            resources.ApplyResources(this.cmdGroupByBox2, "cmdGroupByBox2");
            this.cmdGroupByBox2.Name = "cmdGroupByBox2";
            // 
            // cmdFieldChooser2
            // 
            this.cmdFieldChooser2.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.cmdFieldChooser2.Key = "cmdFieldChooser";
            resources.ApplyResources(this.cmdFieldChooser2, "cmdFieldChooser2");
            this.cmdFieldChooser2.Name = "cmdFieldChooser2";
            // 
            // cmdFilter1
            // 
            this.cmdFilter1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.cmdFilter1.Key = "cmdFilter";
            resources.ApplyResources(this.cmdFilter1, "cmdFilter1");
            this.cmdFilter1.Name = "cmdFilter1";
            // 
            // cmdFilter
            // 
            this.cmdFilter.CommandType = Janus.Windows.UI.CommandBars.CommandType.CheckBoxCommand;
            resources.ApplyResources(this.cmdFilter, "cmdFilter");
            this.cmdFilter.Key = "cmdFilter";
            this.cmdFilter.Name = "cmdFilter";
            // 
            // cmdAlignLeft
            // 
            resources.ApplyResources(this.cmdAlignLeft, "cmdAlignLeft");
            this.cmdAlignLeft.Key = "cmdAlignLeft";
            this.cmdAlignLeft.Name = "cmdAlignLeft";
            // 
            // cmdAlignRight
            // 
            resources.ApplyResources(this.cmdAlignRight, "cmdAlignRight");
            this.cmdAlignRight.Key = "cmdAlignRight";
            this.cmdAlignRight.Name = "cmdAlignRight";
            // 
            // cmdAlignCenter
            // 
            resources.ApplyResources(this.cmdAlignCenter, "cmdAlignCenter");
            this.cmdAlignCenter.Key = "cmdAlignCenter";
            this.cmdAlignCenter.Name = "cmdAlignCenter";
            // 
            // cmdRemoveThisColumn
            // 
            this.cmdRemoveThisColumn.Key = "cmdRemoveThisColumn";
            this.cmdRemoveThisColumn.Name = "cmdRemoveThisColumn";
            resources.ApplyResources(this.cmdRemoveThisColumn, "cmdRemoveThisColumn");
            // 
            // cmdBestFit
            // 
            this.cmdBestFit.Key = "cmdBestFit";
            this.cmdBestFit.Name = "cmdBestFit";
            resources.ApplyResources(this.cmdBestFit, "cmdBestFit");
            // 
            // cmdSortAscending
            // 
            resources.ApplyResources(this.cmdSortAscending, "cmdSortAscending");
            this.cmdSortAscending.Key = "cmdSortAscending";
            this.cmdSortAscending.Name = "cmdSortAscending";
            // 
            // cmdSortDescending
            // 
            resources.ApplyResources(this.cmdSortDescending, "cmdSortDescending");
            this.cmdSortDescending.Key = "cmdSortDescending";
            this.cmdSortDescending.Name = "cmdSortDescending";
            // 
            // cmdExcelExport
            // 
            resources.ApplyResources(this.cmdExcelExport, "cmdExcelExport");
            this.cmdExcelExport.Key = "cmdExcelExport";
            this.cmdExcelExport.Name = "cmdExcelExport";
            // 
            // cmHeader
            // 
            this.cmHeader.CommandManager = this.uiCommandManager;
            this.cmHeader.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdSeparator1,
            this.cmdSortAscending1,
            this.cmdSortDescending1,
            this.Separator1,
            this.cmdGroupByBox1,
            this.cmdFilter2,
            this.cmdSeparator2,
            this.cmdFieldChooser1,
            this.cmdRemoveThisColumn1,
            this.cmdSeparator3,
            this.cmdAlignLeft1,
            this.cmdAlignRight1,
            this.cmdAlignCenter1,
            this.Separator2,
            this.cmdBestFit1});
            this.cmHeader.Key = "HeaderMenu";
            // 
            // cmdSortAscending1
            // 
            this.cmdSortAscending1.Key = "cmdSortAscending";
            this.cmdSortAscending1.Name = "cmdSortAscending1";
            // 
            // cmdSortDescending1
            // 
            this.cmdSortDescending1.Key = "cmdSortDescending";
            this.cmdSortDescending1.Name = "cmdSortDescending1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator1.Key = "Separator";
            this.Separator1.Name = "Separator1";
            // 
            // cmdFilter2
            // 
            this.cmdFilter2.Key = "cmdFilter";
            this.cmdFilter2.Name = "cmdFilter2";
            // 
            // cmdRemoveThisColumn1
            // 
            this.cmdRemoveThisColumn1.Key = "cmdRemoveThisColumn";
            this.cmdRemoveThisColumn1.Name = "cmdRemoveThisColumn1";
            // 
            // cmdAlignLeft1
            // 
            this.cmdAlignLeft1.Key = "cmdAlignLeft";
            this.cmdAlignLeft1.Name = "cmdAlignLeft1";
            // 
            // cmdAlignRight1
            // 
            this.cmdAlignRight1.Key = "cmdAlignRight";
            this.cmdAlignRight1.Name = "cmdAlignRight1";
            // 
            // cmdAlignCenter1
            // 
            this.cmdAlignCenter1.Key = "cmdAlignCenter";
            this.cmdAlignCenter1.Name = "cmdAlignCenter1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator2.Key = "Separator";
            this.Separator2.Name = "Separator2";
            // 
            // cmdBestFit1
            // 
            this.cmdBestFit1.Key = "cmdBestFit";
            this.cmdBestFit1.Name = "cmdBestFit1";
            // 
            // imgToolbar
            // 
            resources.ApplyResources(this.imgToolbar, "imgToolbar");
            this.imgToolbar.Images.SetKeyName(0, "Grid_FieldGroup.bmp");
            this.imgToolbar.Images.SetKeyName(1, "");
            this.imgToolbar.Images.SetKeyName(2, "");
            this.imgToolbar.Images.SetKeyName(3, "");
            this.imgToolbar.Images.SetKeyName(4, "");
            this.imgToolbar.Images.SetKeyName(5, "");
            this.imgToolbar.Images.SetKeyName(6, "");
            this.imgToolbar.Images.SetKeyName(7, "");
            this.imgToolbar.Images.SetKeyName(8, "");
            this.imgToolbar.Images.SetKeyName(9, "Excel_Export.bmp");
            this.imgToolbar.Images.SetKeyName(10, "");
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.uiCommandManager;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.uiCommandManager;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiToolBar});
            this.TopRebar1.CommandManager = this.uiCommandManager;
            this.TopRebar1.Controls.Add(this.uiToolBar);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            // 
            // FilterEditor1
            // 
            this.FilterEditor1.AutoApply = true;
            this.FilterEditor1.AutomaticHeightResize = true;
            this.FilterEditor1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.FilterEditor1, "FilterEditor1");
            this.FilterEditor1.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.FilledWithControlColor;
            this.FilterEditor1.MinSize = new System.Drawing.Size(16, 44);
            this.FilterEditor1.Name = "FilterEditor1";
            this.FilterEditor1.ScrollMode = Janus.Windows.UI.Dock.ScrollMode.Content;
            this.FilterEditor1.ScrollStep = 15;
            this.FilterEditor1.SourceControl = this.GridEX;
            this.FilterEditor1.VisualStyle = Janus.Windows.Common.VisualStyle.Office2007;
            this.FilterEditor1.FilterConditionChanged += new System.EventHandler(this.FilterEditor1_FilterConditionChanged);
            // 
            // gridEXExporter
            // 
            this.gridEXExporter.GridEX = this.GridEX;
            this.gridEXExporter.IncludeChildTables = true;
            // 
            // GridEXView
            // 
            this.Controls.Add(this.GridEX);
            this.Controls.Add(this.FilterEditor1);
            this.Controls.Add(this.TopRebar1);
            resources.ApplyResources(this, "$this");
            this.Name = "GridEXView";
            this.Load += new System.EventHandler(this.GridEXView_Load);
            this.SystemColorsChanged += new System.EventHandler(this.GridEXView_SystemColorsChanged);
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		/// <summary>
		/// Raised by NotifySelection with the selected rows' GUIDs and objects; it is not raised
		/// when nothing is selected or the grid is hidden.
		/// </summary>
		public event SelectionChangedHandler SelectionHasChanged
		{
			add
			{
				r += value;
			}
			remove
			{
				r -= value;
			}
		}

		
		/// <summary>
		/// Lets subscribers veto an edit: they receive the old and new value, the row's GUID and
		/// object, and the column key. With several subscribers, only the last one's return value
		/// reaches updateProperty, as with any multicast delegate.
		/// </summary>
		public event UpdatingCellHandler UpdateCell
		{
			add
			{
				q = (UpdatingCellHandler) System.Delegate.Combine(q, value);
			}
			remove
			{
				q = (UpdatingCellHandler) System.Delegate.Remove(q, value);
			}
		}
		
		/// <summary>
		/// Exposes the grid itself so callers can configure columns or layout directly.
		/// </summary>
		public Janus.Windows.GridEX.GridEX View
		{
			get
			{
				return GridEX;
			}
		}
	
		/// <summary>
		/// Same count that StatusBarInfo shows.
		/// </summary>
		public override int ItemCount
		{
			get
			{
				return GridEX.RecordCount;
			}
		}
		
		/// <summary>
		/// Tells the base view that the current item changed, then publishes the selection;
		/// processChangeEvent skips the second step while the grid is hidden.
		/// </summary>
		private void GridEX_SelectionChanged(object sender, EventArgs e)
		{
            OnCurrentItemChanged(EventArgs.Empty);
			// Perform an extra task when selection has changed (auto row selction)
			processChangeEvent(sender);
		}
		
		/// <summary>
		/// Returns the DataRow behind the current grid row, or null when there is no current row,
		/// when it is a group or other non-record row, or when its data item is not a DataRowView.
		/// </summary>
		[Browsable(true)]
        public override object CurrentItem
		{
			get
			{                
                Janus.Windows.GridEX.GridEXRow currentRow = null;
				currentRow = GridEX.GetRow();
                if ((currentRow != null) && (currentRow.RowType == Janus.Windows.GridEX.RowType.Record))
				{
                    DataRowView view = currentRow.DataRow as DataRowView;
					if (view != null)
					{
						return view.Row;
					}
				}
                return null;
			}
		}
		
		/// <summary>
		/// True only when the grid allows deletion and at least one selected item is a record row
		/// from any table; a selection of group rows alone gives false.
		/// </summary>
		public override bool CanDelete
		{
			get
			{
				// iterate selected items (rows) . . .
                if (GridEX.AllowDelete == Janus.Windows.GridEX.InheritableBoolean.True)
				{
                    foreach (Janus.Windows.GridEX.GridEXSelectedItem si in GridEX.SelectedItems)
					{
                        if (si.RowType == Janus.Windows.GridEX.RowType.Record)
						{
							return true;
						}
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Unlike CanDelete, ignores AllowDelete and counts only records of the root table, so a
		/// selection of child-table rows alone gives false.
		/// </summary>
		public override bool CanEdit
		{
			get
			{
				// iterate selected items (rows) . . .
                foreach (Janus.Windows.GridEX.GridEXSelectedItem si in GridEX.SelectedItems)
				{
					// only record rows and from rootTable and not from childTable
                    if ((si.RowType == Janus.Windows.GridEX.RowType.Record) && (si.Table == GridEX.RootTable))
						return true;
				}

				return false;
			}
		}

    	/// <summary>
    	/// Hands deletion to the grid's own Delete; callers check CanDelete first.
    	/// </summary>
    	public override void Delete()
		{
			GridEX.Delete();
		}

        /// <summary>
        /// Gives the hosting workbench this view's command manager, which holds both the toolbar
        /// and the header menu.
        /// </summary>
        public override Janus.Windows.UI.CommandBars.UICommandManager ControlCommandManager
        {
            get
            {
                return uiCommandManager;
            }
        }

		/// <summary>
		/// Turns a column into a combo of localized enum values: each value from
		/// PropertyDictionary.getLocalizedValues becomes both the stored value and, through
		/// ToString, the shown text. Sorting and grouping then compare that text alphabetically. An
		/// unknown column name leaves the grid unchanged, although the list is still built.
		/// </summary>
		public virtual void EnumTypeList(System.Type enumType, string columnName)
		{
            Janus.Windows.GridEX.GridEXValueListItemCollection valueListItems = new Janus.Windows.GridEX.GridEXValueListItemCollection();
            System.Collections.ArrayList al = (System.Collections.ArrayList)PropertyDictionary.getLocalizedValues(enumType);            
            for(int i=0; i < al.Count; i++)
			{
                valueListItems.Add(al[i], al[i].ToString());
			}                
            Janus.Windows.GridEX.GridEXColumn column = GridEX.RootTable.Columns[columnName];
            if(column != null)
            {
                // Property has a valueList assigned
                column.HasValueList = true;
                column.EditType = Janus.Windows.GridEX.EditType.Combo;
                column.CompareTarget = Janus.Windows.GridEX.ColumnCompareTarget.Text;
                column.EditValueList = valueListItems;
                column.DefaultGroupInterval = Janus.Windows.GridEX.GroupInterval.Alphabetic;
            }
		}

		/// <summary>
		/// Toolbar buttons and menu entries share keys, so both arrive here. Sort, best fit, align
		/// and remove-column act on mContextMenuColumn and assume it is set.
		/// </summary>
		private void commandManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			switch (e.Command.Key)
			{
				case "cmdSortAscending":
					OnSortAscendingCommand();
					break;
				case "cmdSortDescending":
					OnSortDescendingCommand();
					break;
				case "cmdGroupByBox":
					OnGroupByBoxCommand();
					break;
				case "cmdRemoveThisColumn":
					OnRemoveThisColumnCommand();
					break;
				case "cmdFieldChooser":
					OnFieldChooserCommand();
					break;
				case "cmdFilter":
					OnFilterCommand();
					break;
				case "cmdBestFit":
					mContextMenuColumn.AutoSize();
					break;
				case "cmdAlignLeft":
					mContextMenuColumn.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
					break;
				case "cmdAlignRight":
					mContextMenuColumn.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
					break;
				case "cmdAlignCenter":
					mContextMenuColumn.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
					break;
				case "cmdExcelExport":
					OnExcelExport();
					break;
			}
		}

		/// <summary>
		/// Opens the header menu only for a right-click on a column header that resolves to a
		/// column.
		/// </summary>
		private void GridEX_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && GridEX.HitTest(e.X, e.Y) == Janus.Windows.GridEX.GridArea.ColumnHeader)
			{
				Janus.Windows.GridEX.GridEXColumn column = GridEX.ColumnFromPoint(e.X, e.Y);
				if (column != null)
				{
					ShowHeaderMenu(column);
				}
			}
		}

		/// <summary>
		/// Captures the clicked column for the commands, syncs the group-by check state and the
		/// field chooser's enablement and check state with the grid, shows the menu, then clears
		/// the captured column.
		/// </summary>
		private void ShowHeaderMenu(Janus.Windows.GridEX.GridEXColumn column)
		{
			mContextMenuColumn = column;

			cmdGroupByBox.IsChecked = GridEX.GroupByBoxVisible;

			// the field chooser is only available in table view without column sets
			if ((GridEX.View == Janus.Windows.GridEX.View.TableView) && (GridEX.RootTable.CellLayoutMode != Janus.Windows.GridEX.CellLayoutMode.UseColumnSets))
			{
				cmdFieldChooser.IsEnabled = true;
			}
			else
			{
				cmdFieldChooser.IsEnabled = false;
			}

			// The manager's command looked up by this key is the cmdFieldChooser object itself,
			// which the toolbar and menu copies refer to by key.
			if (GridEX.IsFieldChooserVisible())
			{
				uiCommandManager.Commands["cmdFieldChooser"].Checked = Janus.Windows.UI.InheritableBoolean.True;
			}
			else
			{
				uiCommandManager.Commands["cmdFieldChooser"].Checked = Janus.Windows.UI.InheritableBoolean.False;
			}

			cmHeader.Show(GridEX);
			mContextMenuColumn = null;
		}

		private void OnSortAscendingCommand()
		{
			SortContextMenuColumn(Janus.Windows.GridEX.SortOrder.Ascending);
		}

		private void OnSortDescendingCommand()
		{
			SortContextMenuColumn(Janus.Windows.GridEX.SortOrder.Descending);
		}

		/// <summary>
		/// A grouped column changes its group's order, and a column already among the sort keys
		/// changes only its own order. Any other column replaces all sort keys, so a table sorted
		/// by A then B and then sorted by an unsorted C ends up sorted by C alone.
		/// </summary>
		private void SortContextMenuColumn(Janus.Windows.GridEX.SortOrder sortOrder)
		{
			// a grouped column is sorted by its group
			if (mContextMenuColumn.Group != null)
			{
				mContextMenuColumn.Group.SortOrder = sortOrder;
			}
			else if (mContextMenuColumn.SortKey != null)
			{
				mContextMenuColumn.SortKey.SortOrder = sortOrder;
			}
			else
			{
				mContextMenuColumn.Table.SortKeys.Clear();
				mContextMenuColumn.Table.SortKeys.Add(new Janus.Windows.GridEX.GridEXSortKey(mContextMenuColumn, sortOrder));
			}
		}

		/// <summary>
		/// Adds a group for the captured column, or removes that column's group if it already has
		/// one.
		/// </summary>
		private void OnGroupByThisFieldCommand()
		{
			if (mContextMenuColumn.Group == null)
			{
				mContextMenuColumn.Table.Groups.Add(new Janus.Windows.GridEX.GridEXGroup(mContextMenuColumn));
			}
			else
			{
				mContextMenuColumn.Table.Groups.Remove(mContextMenuColumn.Group);
			}
		}

		/// <summary>
		/// Flips the group-by box first, because ToggleHierarchicalMode branches on its new
		/// visibility.
		/// </summary>
		private void OnGroupByBoxCommand()
		{
			GridEX.GroupByBoxVisible = !GridEX.GroupByBoxVisible;
			ToggleHierarchicalMode();
		}

		/// <summary>
		/// Showing the box switches to self-referencing mode and sets formatingGrid, so the
		/// resulting row changes are not saved. Hiding it clears all groups, returns to child
		/// tables, re-enables recording and reapplies the saved expand states.
		/// </summary>
		private void ToggleHierarchicalMode()
		{
			if (GridEX.GroupByBoxVisible)
			{
				formatingGrid = true;
				GridEX.RootTable.HierarchicalMode = Janus.Windows.GridEX.HierarchicalMode.SelfReferencing;
			}
			else
			{
				GridEX.RootTable.Groups.Clear();
				GridEX.RootTable.HierarchicalMode = Janus.Windows.GridEX.HierarchicalMode.UseChildTables;
				formatingGrid = false;
				SetRowsToCollapsedStates();
			}
		}

		private void OnRemoveThisColumnCommand()
		{
			mContextMenuColumn.Visible = false;
		}

		/// <summary>
		/// Toggles the field chooser, owned by this view's form, with a caption looked up in the
		/// view's resources for the current thread culture.
		/// </summary>
		private void OnFieldChooserCommand()
		{
			if (GridEX.IsFieldChooserVisible())
			{
				GridEX.HideFieldChooser();
			}
			else
			{
				CultureInfo culture = Thread.CurrentThread.CurrentCulture;
				ResourceManager resourceManager = new ResourceManager("Siemens.Automation.PMC.Client.Base.Gui.Workbench.GridEXView", System.Reflection.Assembly.GetExecutingAssembly());
				string caption = resourceManager.GetString("FieldChooser.Caption.Text", culture);
				GridEX.ShowFieldChooser(this.FindForm(), caption);
			}
		}

		/// <summary>
		/// Shows the filter editor when the filter command is checked, giving it an empty condition
		/// if it has none. Unchecking only hides the editor and keeps the condition, so IsFiltered
		/// can stay true.
		/// </summary>
		private void OnFilterCommand()
		{
			if (cmdFilter.IsChecked)
			{
				if (FilterEditor1.FilterCondition == null)
				{
					FilterEditor1.FilterCondition = new Janus.Windows.GridEX.GridEXFilterCondition();
				}
				FilterEditor1.Visible = true;
			}
			else
			{
				FilterEditor1.Visible = false;
			}
		}

		/// <summary>
		/// Asks for a target file, exports the grid including child tables and confirms with a
		/// localized message. A cancelled dialog does nothing, and failures to open or export are
		/// shown in message boxes instead of propagating.
		/// </summary>
		private void OnExcelExport()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			ResourceManager resourceManager = new ResourceManager("Siemens.Automation.PMC.Client.Base.Gui.Workbench.GridEXView", System.Reflection.Assembly.GetExecutingAssembly());
			SaveFileDialog saveDialog = new SaveFileDialog();
			saveDialog.Filter = resourceManager.GetString("FileSaveFilter.Text", culture);

			if (saveDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// A null stream means OpenExportStream has already shown the error; a using block
			// accepts null, so the early return inside try is enough.
			using (FileStream stream = OpenExportStream(saveDialog.FileName))
			{
				try
				{
					if (stream == null)
					{
						return;
					}
					gridEXExporter.Export(stream);
					MessageBox.Show(resourceManager.GetString("msgExcelExport.Text", culture), resourceManager.GetString("msgExcelExportCaption.Text", culture));
				}
				catch (System.Exception ex)
				{
					MessageBox.Show(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Creates or overwrites the file; if that fails, it shows the exception and returns null.
		/// </summary>
		private static FileStream OpenExportStream(string fileName)
		{
			try
			{
				return new FileStream(fileName, FileMode.Create);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.ToString());
				return null;
			}
		}

		/// <summary>
		/// Double-clicking a cell, a row selector or a preview row starts the base view's Edit;
		/// double-clicks anywhere else do nothing.
		/// </summary>
		private void GridEX_DoubleClick(object sender, EventArgs e)
		{
			switch (GridEX.HitTest())
			{
				case Janus.Windows.GridEX.GridArea.Cell:
				case Janus.Windows.GridEX.GridArea.RowSelector:
				case Janus.Windows.GridEX.GridArea.PreviewRow:
					Edit();
					break;
			}
		}

		/// <summary>
		/// Becoming visible publishes the current selection, which processChangeEvent skipped while
		/// the grid was hidden.
		/// </summary>
		private void GridEX_VisibleChanged(object sender, EventArgs e)
		{
			processChangeEvent(sender);
		}
		
		/// <summary>
		/// Republishes the current selection to SelectionHasChanged subscribers if the grid is
		/// visible.
		/// </summary>
		public void TriggerSelectionHasChanged()
		{
			processChangeEvent(GridEX);
		}

		/// <summary>
		/// The sender is cast to GridEX, so it must be the grid. Hidden grids publish nothing, and
		/// the finally block restores the cursor even if a subscriber throws.
		/// </summary>
		private void processChangeEvent(object sender)
		{
			if (!((Janus.Windows.GridEX.GridEX)sender).Visible)
			{
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				NotifySelection();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Collects each selected row's Guid and TheObject, skipping rows whose data item is not a
		/// DataRowView. With no selected items the event is not raised at all.
		/// </summary>
		private void NotifySelection()
		{
			Janus.Windows.GridEX.GridEXSelectedItemCollection selectedItems = GridEX.SelectedItems;
			if (selectedItems.Count == 0)
			{
				return;
			}

			// collect the guid and business object of every selected record
			CustomCollection selection = new CustomCollection();
			foreach (Janus.Windows.GridEX.GridEXSelectedItem item in selectedItems)
			{
				// The Guid value is cast straight to int, so a null or non-integer value throws
				// here.
				DataRowView rowView = GridEX.GetRow(item.Position).DataRow as DataRowView;
				if (rowView != null)
				{
					selection.Add((int)rowView.Row["Guid"], rowView.Row["TheObject"]);
				}
			}

			if (r != null)
				r(this, selection);
		}

		/// <summary>
		/// Record count followed by the fixed English word, e.g. "12 Items".
		/// </summary>
		public override string StatusBarInfo
        {
            get
            {
                return GridEX.RecordCount + " Items";
            }
        }

		/// <summary>
		/// The group-by command is enabled and mirrors the box only in table view; otherwise it is
		/// disabled and unchecked. The field chooser follows the same rule as in ShowHeaderMenu.
		/// </summary>
		protected void EnableCommands()
		{
			// Main toolbar
			if (GridEX.View == Janus.Windows.GridEX.View.TableView )
			{
                cmdGroupByBox.IsChecked = GridEX.GroupByBoxVisible;
				cmdGroupByBox.IsEnabled = true;
			}
			else
			{
                cmdGroupByBox.IsEnabled = false;
                cmdGroupByBox.IsChecked = false;
			}

            if ((GridEX.View == Janus.Windows.GridEX.View.TableView) && (GridEX.RootTable.CellLayoutMode != Janus.Windows.GridEX.CellLayoutMode.UseColumnSets))
			{
				cmdFieldChooser.IsEnabled = true;
			}
			else
			{
				cmdFieldChooser.IsEnabled = false;			
			}
		}

		/// <summary>
		/// Builds the designer controls, matches the filter editor's background to the grid's
		/// group-by box color and creates the empty collapse state map.
		/// </summary>
		public GridEXView()
		{
			InitializeComponent();
			FilterEditor1.BackColor = GridEX.GroupByBoxFormatStyle.BackColor;
			CollapseStates = new System.Collections.Generic.Dictionary<int, bool>();
		}

		/// <summary>
		/// The same color copy also runs on system color changes and on visual style scheme
		/// changes, so the filter editor keeps matching the group-by box.
		/// </summary>
		private void GridEXView_Load(object sender, System.EventArgs e)
		{
			FilterEditor1.VisualStyleManager.ColorSchemeChanged += new Janus.Windows.Common.ColorSchemeChangedEventHandler(VisualStyleManager_ColorSchemeChanged);
			FilterEditor1.BackColor = GridEX.GroupByBoxFormatStyle.BackColor;
        }
		
		private void GridEXView_SystemColorsChanged(object sender, System.EventArgs e)
		{
			FilterEditor1.BackColor = GridEX.GroupByBoxFormatStyle.BackColor;
		}

		private void VisualStyleManager_ColorSchemeChanged(object sender, Janus.Windows.Common.ColorSchemeChangedEventArgs e)
		{
			FilterEditor1.BackColor = GridEX.GroupByBoxFormatStyle.BackColor;
		}
		

        /// <summary>
        /// A checkbox cell reports a toggle: the row's value before the change counts as false when
        /// it is not a bool, and subscribers get it with its negation, so DBNull gives old false
        /// and new true. A combo cell reports the row value against the editor's current value,
        /// except the RasterValue column.
        /// </summary>
        protected virtual void GridEX_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
            if (e.Column.EditType == Janus.Windows.GridEX.EditType.CheckBox)
            {//handle cell checkboxes
                Janus.Windows.GridEX.GridEXRow currentRow = GridEX.CurrentRow;
                object previousValue = currentRow.Cells[e.Column.Key].Value;
                bool bCurrentValue = false;
                if (previousValue is bool)
                {
                    bCurrentValue = (bool)previousValue;
                }
                updateProperty(sender, bCurrentValue, !bCurrentValue, e.Column.Key);
            }
            else if (e.Column.EditType == Janus.Windows.GridEX.EditType.Combo)
            {
                if (e.Column.Key == "RasterValue")
                {
                    return;
                }
                // Determine new and old value            
                Janus.Windows.GridEX.GridEXRow currentRow = GridEX.CurrentRow;
                object previousValue = currentRow.Cells[e.Column.Key].Value;
                object actualValue = GridEX.GetValue(e.Column.Key);
                updateProperty(sender, previousValue, actualValue, e.Column.Key);
            }
		}

        /// <summary>
        /// Checkbox columns are reported by GridEX_CellValueChanged instead. A cleared Int32 or
        /// Double cell is set to 0 before reporting, so subscribers see 0 rather than DBNull. A
        /// vetoed edit gets its initial value back and the grid's changed flag cleared.
        /// </summary>
        protected virtual void GridEX_UpdatingCell(object sender, Janus.Windows.GridEX.UpdatingCellEventArgs e)
		{
            if (e.Column.EditType != Janus.Windows.GridEX.EditType.CheckBox)
            {
                if (e.Value is System.DBNull)
                {
                    if ((e.Column.Type == typeof(System.Int32)) || (e.Column.Type == typeof(System.Double)))
                    {
                        e.Value = 0;
                    }
                }

                cancelUpdate = !updateProperty(sender, e.InitialValue, e.Value, e.Column.Key);
                if (cancelUpdate)
                {
                    e.Value = e.InitialValue;
                    GridEX.DataChanged = false;
                    cancelUpdate = true;
                }
            }
		}
	
        /// <summary>
        /// Only DateTime and Color cells react: a picker opens just below the cell, and after OK
        /// the value is written to the grid, committed with UpdateData, set on the current row's
        /// cell and reported together with the old value. Cells of any other type do nothing.
        /// </summary>
        protected virtual void GridEX_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
           Janus.Windows.GridEX.GridEXColumn column = e.Column;
			
			// check for DateTime or Color cell
			if(GridEX.GetValue(column.Key) is System.DateTime)
			{
				// determine screen position of cell
				Rectangle rect = GridEX.GetCellBounds(GridEX.Row, column);
				
				// create DateTime dialog
                SpecialDateTimeDialog sdtd = new SpecialDateTimeDialog();
                sdtd.DateTime = (System.DateTime)GridEX.GetValue(column.Key);
                System.DateTime oldValue = (System.DateTime)GridEX.GetValue(column.Key);
                sdtd.Location = GridEX.PointToScreen(new Point(rect.Left, rect.Bottom));
				
				// show dialog
				DialogResult result = sdtd.ShowDialog();
				
				// check user input
				if(result == DialogResult.OK)
				{
                    GridEX.SetValue(column.Key, sdtd.DateTime);
                    GridEX.UpdateData();
                    ((Janus.Windows.GridEX.GridEX)sender).CurrentRow.Cells[column.Key].Value = sdtd.DateTime;
                    updateProperty(sender, oldValue, sdtd.DateTime, column.Key);
                }
            }
            else if (GridEX.GetValue(column.Key) is System.Drawing.Color)
			{
				// determine screen position of cell
				Rectangle rect = GridEX.GetCellBounds(GridEX.Row, column);

				// create Color dialog
                SpecialColorDialog scd = new SpecialColorDialog();
                scd.Color = (System.Drawing.Color)GridEX.GetValue(column.Key);
                System.Drawing.Color oldValue = (System.Drawing.Color)GridEX.GetValue(column.Key);
                scd.Location = GridEX.PointToScreen(new Point(rect.Left, rect.Bottom));
				
				// show dialog
				DialogResult result = scd.ShowDialog();
				
				// check user input
				if(result == DialogResult.OK)
				{
					// A Color cell also gets the chosen color as its background, so the value
					// shows in the grid.
					Janus.Windows.GridEX.GridEXFormatStyle style = new Janus.Windows.GridEX.GridEXFormatStyle();
                    style.BackColor = scd.Color;
                    GridEX.CurrentRow.Cells[column].FormatStyle = style;
                    GridEX.SetValue(column.Key, scd.Color);
					GridEX.UpdateData();

					((Janus.Windows.GridEX.GridEX)sender).CurrentRow.Cells[column.Key].Value = scd.Color;
                    updateProperty(sender, oldValue, scd.Color, column.Key);
                }
            }
		}

		/// <summary>
		/// Reads Guid and TheObject from the grid's current row, so the edited row must be current
		/// and its Guid must be an int. With no UpdateCell subscribers, every change is accepted.
		/// </summary>
		protected bool updateProperty(object sender, object previousValue, object newValue, string propKey)
		{
			bool updateNotCanceled = true;

			int guid = (int) GridEX.GetValue("Guid");
			object theObject = GridEX.GetValue("TheObject");

			if(q != null)
				updateNotCanceled = q(sender, previousValue, newValue, guid, theObject, propKey);

			return updateNotCanceled;
		}

		/// <summary>
		/// Clears every row of gridDataTable as a side effect and returns a clone that holds only
		/// its schema.
		/// </summary>
		public System.Data.DataTable GetEmptyTable
		{
			get
			{
                gridDataTable.Clear();
                return gridDataTable.Clone();
			}
		}

		/// <summary>
		/// The setter only rebinds the grid. While the grid is visible, it also publishes the new
		/// selection and reapplies the saved expand states. While hidden, becoming visible later
		/// republishes the selection but does not reapply those states.
		/// </summary>
		public virtual System.Data.DataTable TableToShow
		{
			get
			{
				return gridDataTable;
			}
			set
			{
				GridEX.DataSource = value;
				if (GridEX.Visible)
				{
					NotifySelection();
					SetRowsToCollapsedStates();
				}
			}
		}

		public bool IsMessageGridView
		{
			get
			{
				return isMessageGridView;
			}
			set
			{
				isMessageGridView = value;
			}
		}
		
		
		/// <summary>
		/// Delegate shape for drop notifications that carry the destination DataRow.
		/// </summary>
		public delegate void TreeStructureChangedEventHandler(object sender, DragEventArgs e, DataRow destinationRow);

		private void GridEX_DragDrop(object sender, DragEventArgs e) 
		{
		}

		private void GridEX_RowDrag(object sender, Janus.Windows.GridEX.RowDragEventArgs e)
		{
		}

		private void GridEX_DragEnter(object sender, DragEventArgs e)
		{
		}

		private void GridEX_DragOver(object sender, DragEventArgs e)
		{
		}

		/// <summary>
		/// Unchecks the shared field chooser command when the user closes the chooser window.
		/// </summary>
		private void GridEX_FieldChooserClosed(object sender, System.EventArgs e)
		{
			cmdFieldChooser.Checked = Janus.Windows.UI.InheritableBoolean.False;
		}
		public override bool Printable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The getter forces landscape on every read, so a portrait setting made on the returned
		/// document is undone at the next read. The setter replaces the document that Print and
		/// PrintPreview use.
		/// </summary>
		public override Janus.Windows.GridEX.GridEXPrintDocument GridPrintDocument
		{
			get
			{
				// Override landscape/portrait
				printDocument.DefaultPageSettings.Landscape = true;
				return printDocument;
			}
			set
			{
				printDocument = value;
			}
		}

		/// <summary>
		/// Previews in landscape; any exception is shown in an error box with the print error
		/// caption instead of propagating.
		/// </summary>
		public override void PrintPreview(Form ownerForm)
		{
			try
			{
				frmPrintPreview dlgPrint = new frmPrintPreview();

				// Override landscape/portrait
				printDocument.DefaultPageSettings.Landscape = true;

				// Print Preview
				dlgPrint.Show(printDocument, ownerForm);
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message, Siemens.Automation.PMC.Properties.Resources.cptPrintErrror, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Prints in landscape with the same error handling as PrintPreview.
		/// </summary>
		public override void Print()
		{
			try
			{
				// Override landscape/portrait
				printDocument.DefaultPageSettings.Landscape = true;

				// Print
				printDocument.Print();
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message, Siemens.Automation.PMC.Properties.Resources.cptPrintErrror, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// Cancels editing when the row's object is a ConfigurableElement whose type has no
        /// property spec named after the column key, or whose spec is read-only. Rows whose object
        /// is not a ConfigurableElement stay editable.
        /// </summary>
        protected virtual void GridEX_EditingCell(object sender, Janus.Windows.GridEX.EditingCellEventArgs e)
		{
			ConfigurableElement confElement = GridEX.GetValue("TheObject") as ConfigurableElement;
			if(confElement != null)
			{
                System.Type objType = confElement.GetType();
				string propName = e.Column.Key;

				PropertySpec propSpec = PropertyDictionary.getPropertySpec(objType, propName);
                if (propSpec == null)
				{
                    e.Cancel = true;
                    return;
				}
                if (propSpec.Attributes.Contains(ReadOnlyAttribute.Yes))
				{
					e.Cancel = true;
                    return;
				}
			}
		}

        /// <summary>
        /// Changes only the displayed text: ConfigurableElement values show their Name,
        /// ResourceText values show their localized text, and the FixedCostsTimeFrame and Occurence
        /// columns show localized enum names. The checks run in that order, so an element or
        /// resource value wins over the column-name checks, and null or DBNull values keep their
        /// default text.
        /// </summary>
        protected virtual void GridEX_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
		{
			foreach(Janus.Windows.GridEX.GridEXCell cell in e.Row.Cells)
			{
				if(cell.Value is ConfigurableElement)
				{
					cell.Text = ((ConfigurableElement)cell.Value).Name;
				}
				else if(cell.Value is ResourceText)
				{
					// show the localized text of the resource
					cell.Text = (string) PropertyDictionary.getLocalizedValue(typeof(ResourceText), cell.Value);
				}
				else if(cell.Column.Key == "FixedCostsTimeFrame")
				{
					if(cell.Value != null && !(cell.Value is DBNull))
						cell.Text = (string) PropertyDictionary.getLocalizedValue(typeof(Costcenter.FixedCostsTimeFrameEnum), cell.Value);
				}
				else if(cell.Column.Key == "Occurence")
				{
					if(cell.Value != null && !(cell.Value is DBNull))
						cell.Text = (string) PropertyDictionary.getLocalizedValue(typeof(Tariff.RepeatEnum), cell.Value);
				}
			}
		}

        /// <summary>
        /// True whenever the filter editor holds a condition, including the empty one
        /// OnFilterCommand creates and while the editor is hidden.
        /// </summary>
        public bool IsFiltered()
        {
            if (FilterEditor1.FilterCondition != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Swallows Delete on a combo column while no cell is being edited, so the grid does not
        /// act on the key.
        /// </summary>
        private void GridEX_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Delete && GridEX.EditMode == Janus.Windows.GridEX.EditMode.EditOff && GridEX.CurrentColumn.EditType == Janus.Windows.GridEX.EditType.Combo )
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Saves toggledRow's state under its GUID unless formatingGrid is set. A row without a
        /// readable integer GUID is skipped silently by the catch.
        /// </summary>
        private void setCollapseState(bool collapsed)
        {
            if (!formatingGrid)
            {
                try
                {
                    int guid = (int)toggledRow.Cells["GUID"].Value;

                    if (CollapseStates.ContainsKey(guid))
                    {
                        CollapseStates[guid] = collapsed;
                    }
                    else
                    {
                        CollapseStates.Add(guid, collapsed);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Expanding stores false and collapsing stores true; neither event is cancelled, so the
        /// grid still applies the change.
        /// </summary>
        private void GridEX_ExpandingRow(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
        {
            toggledRow = e.Row;
            setCollapseState(false);
        }

        private void GridEX_CollapsingRow(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
        {
            toggledRow = e.Row;
            setCollapseState(true);
        }

        /// <summary>
        /// Sets Expanded on each root-table record row from CollapseStates, defaulting to expanded
        /// when the GUID is unknown or unreadable. formatingGrid is set first so that the expand
        /// and collapse events raised here do not overwrite the saved states.
        /// </summary>
        private void SetRowsToCollapsedStates()
        {
            formatingGrid = true;
            try
            {
                GridEX.SuspendLayout();
                for (int i = 0; i < GridEX.RowCount; i++)
                {
                    Janus.Windows.GridEX.GridEXRow row = GridEX.GetRow(i);
                    if (row.RowType == Janus.Windows.GridEX.RowType.Record && row.Table == GridEX.RootTable)
                    {
                        bool collapsed = false;
                        try
                        {
                            int guid = (int)row.Cells["GUID"].Value;
                            CollapseStates.TryGetValue(guid, out collapsed);

                            if (collapsed == false)
                            {
                                row.Expanded = true;
                            }
                            else
                            {
                                row.Expanded = false;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            finally
            {
                // Runs in finally so the flag is reset even if a row throws; it stays set only
                // while the group-by box is visible, otherwise later user expands and collapses
                // would be ignored for good.
                GridEX.ResumeLayout();
                formatingGrid = GridEX.GroupByBoxVisible;
            }
        }

        /// <summary>
        /// A filter condition switches the grid to self-referencing mode. Removing it returns to
        /// child tables and reapplies the saved expand states, as hiding the group-by box does.
        /// </summary>
        private void FilterEditor1_FilterConditionChanged(object sender, EventArgs e)
        {
            if(FilterEditor1.FilterCondition == null)
            {
                GridEX.RootTable.HierarchicalMode = Janus.Windows.GridEX.HierarchicalMode.UseChildTables;
                SetRowsToCollapsedStates();
            }
            else
            {
                GridEX.RootTable.HierarchicalMode = Janus.Windows.GridEX.HierarchicalMode.SelfReferencing;
            }
        }

        /// <summary>
        /// Closing a combo with a selection reports the row value against the editor value and
        /// cancels the edit if a subscriber vetoes it. Closing without a selection puts the row's
        /// value back and cancels the edit.
        /// </summary>
        private void GridEX_DropDownHide(object sender, Janus.Windows.GridEX.DropDownHideEventArgs e)
        {
            if (e.Column.EditType == Janus.Windows.GridEX.EditType.Combo)
            {
                Janus.Windows.GridEX.GridEXRow currentRow = GridEX.CurrentRow;
                object previousValue = currentRow.Cells[e.Column.Key].Value;
                object actualValue = GridEX.GetValue(e.Column.Key);
                if (e.ValueSelected)
                {                    
                    if (!updateProperty(sender, previousValue, actualValue, e.Column.Key))
                    {
                        GridEX.CancelCurrentEdit();
                    }
                }
                else
                {
                    // On Cancel (esc) set back cell value                
                    currentRow.Cells[e.Column.Key].Value = previousValue;
                    GridEX.CancelCurrentEdit();
                }
            }
        }
	}
}
