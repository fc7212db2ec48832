namespace Siemens.Automation.PMC.Powerconfig.Base
{
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    using Janus.Windows.GridEX;
    using Janus.Windows.UI.CommandBars;
    using Janus.Windows.FilterEditor;

    public partial class PconfBaseGridEXView
    {
        /// <summary>
        /// Clean up all used resources.
        /// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PconfBaseGridEXView));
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblCategories = new System.Windows.Forms.Label();
            this.cmbCategories = new System.Windows.Forms.ComboBox();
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
            this.cmdGroupByBox.CommandType = Janus.Windows.UI.CommandBars.CommandType.Check;
            resources.ApplyResources(this.cmdGroupByBox, "cmdGroupByBox");
            this.cmdGroupByBox.Key = "cmdGroupByBox";
            this.cmdGroupByBox.Name = "cmdGroupByBox";
            // 
            // cmdFieldChooser
            // 
            this.cmdFieldChooser.Checked = Janus.Windows.UI.InheritableBoolean.False;
            this.cmdFieldChooser.CommandType = Janus.Windows.UI.CommandBars.CommandType.Check;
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
            this.GridEX.ColumnAutoResize = true;
            this.GridEX.ColumnAutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.DisplayedCellsAndHeader;
            this.GridEX.Name = "GridEX";
            this.GridEX.ScrollBarWidth = 17;
            this.GridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GridEX.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.GridEX_EditingCell);
            this.GridEX.DoubleClick += new System.EventHandler(this.GridEX_DoubleClick);
            this.GridEX.UpdatingCell += new Janus.Windows.GridEX.UpdatingCellEventHandler(this.GridEX_UpdatingCell);
            this.GridEX.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GridEX_MouseUp);
            this.GridEX.CollapsingRow += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GridEX_CollapsingRow);
            this.GridEX.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GridEX_ColumnMoved);
            this.GridEX.SelectionChanged += new System.EventHandler(this.GridEX_SelectionChanged);
            this.GridEX.ColumnVisibleChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GridEX_ColumnVisibleChanged);
            this.GridEX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridEX_KeyDown);
            this.GridEX.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.GridEX_FormattingRow);
            this.GridEX.FieldChooserClosed += new System.EventHandler(this.GridEX_FieldChooserClosed);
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
            this.cmdGroupByBox2.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Text;
            this.cmdGroupByBox2.Key = "cmdGroupByBox";
            resources.ApplyResources(this.cmdGroupByBox2, "cmdGroupByBox2");
            this.cmdGroupByBox2.Name = "cmdGroupByBox2";
            // 
            // cmdFieldChooser2
            // 
            this.cmdFieldChooser2.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Text;
            this.cmdFieldChooser2.Key = "cmdFieldChooser";
            resources.ApplyResources(this.cmdFieldChooser2, "cmdFieldChooser2");
            this.cmdFieldChooser2.Name = "cmdFieldChooser2";
            // 
            // cmdFilter1
            // 
            this.cmdFilter1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Text;
            this.cmdFilter1.Key = "cmdFilter";
            resources.ApplyResources(this.cmdFilter1, "cmdFilter1");
            this.cmdFilter1.Name = "cmdFilter1";
            // 
            // cmdFilter
            // 
            this.cmdFilter.CommandType = Janus.Windows.UI.CommandBars.CommandType.Check;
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
            this.imgToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgToolbar.ImageStream")));
            this.imgToolbar.TransparentColor = System.Drawing.Color.Magenta;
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
            this.TopRebar1.Controls.Add(this.lblTitle);
            this.TopRebar1.Controls.Add(this.btnClose);
            this.TopRebar1.Controls.Add(this.lblCategories);
            this.TopRebar1.Controls.Add(this.cmbCategories);
            this.TopRebar1.Controls.Add(this.uiToolBar);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = Color.Transparent;
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.ForeColor = SystemColors.Highlight;
            this.lblTitle.Name = "lblTitle";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackColor = Color.Transparent;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.ForeColor = SystemColors.Highlight;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            // 
            // lblCategories
            // 
            resources.ApplyResources(this.lblCategories, "lblCategories");
            this.lblCategories.BackColor = Color.Transparent;
            this.lblCategories.ForeColor = SystemColors.Highlight;
            this.lblCategories.Name = "lblCategories";
            // 
            // cmbCategories
            // 
            resources.ApplyResources(this.cmbCategories, "cmbCategories");
            this.cmbCategories.FormattingEnabled = true;
            this.cmbCategories.Name = "cmbCategories";
            this.cmbCategories.SelectedIndexChanged += new System.EventHandler(this.cmbCategories_SelectedIndexChanged);
            // 
            // FilterEditor1
            // 
            this.FilterEditor1.AutoApply = true;
            this.FilterEditor1.AutomaticHeightResize = true;
            this.FilterEditor1.BackColor = Color.Transparent;
            resources.ApplyResources(this.FilterEditor1, "FilterEditor1");
            this.FilterEditor1.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.WhiteBackground;
            this.FilterEditor1.MinSize = new System.Drawing.Size(16, 44);
            this.FilterEditor1.Name = "FilterEditor1";
            this.FilterEditor1.ScrollMode = Janus.Windows.UI.Dock.ScrollMode.Always;
            this.FilterEditor1.ScrollStep = 15;
            this.FilterEditor1.SourceControl = this.GridEX;
            this.FilterEditor1.VisualStyle = Janus.Windows.Common.VisualStyle.Standard;
            this.FilterEditor1.FilterConditionChanged += new System.EventHandler(this.FilterEditor1_FilterConditionChanged);
            // 
            // gridEXExporter
            // 
            this.gridEXExporter.GridEX = this.GridEX;
            this.gridEXExporter.IncludeChildTables = true;
            // 
            // PconfBaseGridEXView
            // 
            this.Controls.Add(this.GridEX);
            this.Controls.Add(this.FilterEditor1);
            this.Controls.Add(this.TopRebar1);
            resources.ApplyResources(this, "$this");
            this.Name = "PconfBaseGridEXView";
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
            this.TopRebar1.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
		
		#region Fields
		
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
        protected Label lblCategories;
        protected ComboBox cmbCategories;
        protected Button btnClose;
        protected Label lblTitle;
		#endregion
    }
}
