namespace Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory
{
    /// <summary>
    /// Measure history display control.
    /// </summary>
    public partial class MeasureHistoryDisplayControl : DisplayControl
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasureHistoryDisplayControl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraCharts.CrosshairMousePosition crosshairMousePosition1 = new DevExpress.XtraCharts.CrosshairMousePosition();
            DevExpress.XtraCharts.SwiftPlotDiagram swiftPlotDiagram1 = new DevExpress.XtraCharts.SwiftPlotDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView line = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView1 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.measureHistoryDisplayDataCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.bindingSourceMeasuredValues = new System.Windows.Forms.BindingSource(this.components);
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.repositoryItemTextEditProject = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barRight = new DevExpress.XtraBars.Bar();
            this.barButtonItemLoadToPc = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExportToCsv = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetMeasureHistoryData = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLoadFile = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCollapse = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExpand = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemShowDescription = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barSubItemAddRemove = new DevExpress.XtraBars.BarSubItem();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItem2 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItem3 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItem4 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItem5 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barEditItem6 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit6 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barButtonRemovePane = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemoveAllPanes = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCopy = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAddAllPanes = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemImageComboBoxTimeInterval = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageListChannels = new System.Windows.Forms.ImageList(this.components);
            this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
            this.popupMenuPane = new DevExpress.XtraBars.PopupMenu(this.components);
            this.treeListMeasuredValues = new Siemens.Automation.PMC.Controls.MeasuredValuesTree();
            this.colText = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colContent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colRegisterAddress = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolTipControllerTreeList = new DevExpress.Utils.ToolTipController(this.components);
            this.panelControlDescription = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControl2 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.lblPropertyDescription = new DevExpress.XtraEditors.LabelControl();
            this.lblPropertyTitle = new DevExpress.XtraEditors.LabelControl();
            this.xtraScrollableControlChart = new DevExpress.XtraEditors.XtraScrollableControl();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemTree = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemDescription = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupChart = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemChart = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.imageListToast = new System.Windows.Forms.ImageList(this.components);
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.splitterItemLeftRight = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.measureHistoryDisplayDataCollectionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMeasuredValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxTimeInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(line)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPane)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListMeasuredValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlDescription)).BeginInit();
            this.panelControlDescription.SuspendLayout();
            this.xtraScrollableControl2.SuspendLayout();
            this.xtraScrollableControlChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItemLeftRight)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView2
            // 
            resources.ApplyResources(this.gridView2, "gridView2");
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6});
            this.gridView2.GridControl = this.gridControl1;
            this.gridView2.GroupCount = 1;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView2.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDownFocused;
            this.gridView2.OptionsBehavior.ReadOnly = true;
            this.gridView2.OptionsCustomization.AllowFilter = false;
            this.gridView2.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView2.OptionsCustomization.AllowSort = false;
            this.gridView2.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView2.OptionsFilter.AllowFilterEditor = false;
            this.gridView2.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridView2.OptionsFilter.AllowMRUFilterList = false;
            this.gridView2.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.gridView2.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.OptionsView.ShowIndicator = false;
            this.gridView2.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn4, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "Category";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn4.OptionsColumn.AllowShowHide = false;
            this.gridColumn4.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "DisplayName";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn5.OptionsColumn.AllowShowHide = false;
            this.gridColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "Value";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn6.OptionsColumn.AllowShowHide = false;
            this.gridColumn6.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn6.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn6.OptionsFilter.AllowFilter = false;
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.DataSource = this.measureHistoryDisplayDataCollectionBindingSource;
            // 
            // 
            // 
            this.gridControl1.EmbeddedNavigator.AccessibleDescription = resources.GetString("gridControl1.EmbeddedNavigator.AccessibleDescription");
            this.gridControl1.EmbeddedNavigator.AccessibleName = resources.GetString("gridControl1.EmbeddedNavigator.AccessibleName");
            this.gridControl1.EmbeddedNavigator.AllowHtmlTextInToolTip = ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("gridControl1.EmbeddedNavigator.AllowHtmlTextInToolTip")));
            this.gridControl1.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControl1.EmbeddedNavigator.Anchor")));
            this.gridControl1.EmbeddedNavigator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControl1.EmbeddedNavigator.BackgroundImage")));
            this.gridControl1.EmbeddedNavigator.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("gridControl1.EmbeddedNavigator.BackgroundImageLayout")));
            this.gridControl1.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControl1.EmbeddedNavigator.ImeMode")));
            this.gridControl1.EmbeddedNavigator.MaximumSize = ((System.Drawing.Size)(resources.GetObject("gridControl1.EmbeddedNavigator.MaximumSize")));
            this.gridControl1.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation)(resources.GetObject("gridControl1.EmbeddedNavigator.TextLocation")));
            this.gridControl1.EmbeddedNavigator.ToolTip = resources.GetString("gridControl1.EmbeddedNavigator.ToolTip");
            this.gridControl1.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("gridControl1.EmbeddedNavigator.ToolTipIconType")));
            this.gridControl1.EmbeddedNavigator.ToolTipTitle = resources.GetString("gridControl1.EmbeddedNavigator.ToolTipTitle");
            // 
            // 
            // 
            gridLevelNode1.LevelTemplate = this.gridView2;
            gridLevelNode1.RelationName = "Details";
            this.gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1,
            this.repositoryItemImageComboBox2});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            // 
            // gridView1
            // 
            resources.ApplyResources(this.gridView1, "gridView1");
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDownFocused;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "EntryModel.ItemNumber";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.DisplayFormat.FormatString = "G";
            this.gridColumn2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumn2.FieldName = "EntryModel.Period.Timestamp";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemImageComboBox1
            // 
            resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // repositoryItemImageComboBox2
            // 
            resources.ApplyResources(this.repositoryItemImageComboBox2, "repositoryItemImageComboBox2");
            this.repositoryItemImageComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox2.Buttons"))))});
            this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
            // 
            // repositoryItemProgressBar1
            // 
            resources.ApplyResources(this.repositoryItemProgressBar1, "repositoryItemProgressBar1");
            this.repositoryItemProgressBar1.Appearance.FontSizeDelta = ((int)(resources.GetObject("repositoryItemProgressBar1.Appearance.FontSizeDelta")));
            this.repositoryItemProgressBar1.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemProgressBar1.Appearance.FontStyleDelta")));
            this.repositoryItemProgressBar1.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemProgressBar1.Appearance.GradientMode")));
            this.repositoryItemProgressBar1.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemProgressBar1.Appearance.Image")));
            this.repositoryItemProgressBar1.AppearanceDisabled.FontSizeDelta = ((int)(resources.GetObject("repositoryItemProgressBar1.AppearanceDisabled.FontSizeDelta")));
            this.repositoryItemProgressBar1.AppearanceDisabled.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemProgressBar1.AppearanceDisabled.FontStyleDelta")));
            this.repositoryItemProgressBar1.AppearanceDisabled.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemProgressBar1.AppearanceDisabled.GradientMode")));
            this.repositoryItemProgressBar1.AppearanceDisabled.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemProgressBar1.AppearanceDisabled.Image")));
            this.repositoryItemProgressBar1.AppearanceFocused.FontSizeDelta = ((int)(resources.GetObject("repositoryItemProgressBar1.AppearanceFocused.FontSizeDelta")));
            this.repositoryItemProgressBar1.AppearanceFocused.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemProgressBar1.AppearanceFocused.FontStyleDelta")));
            this.repositoryItemProgressBar1.AppearanceFocused.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemProgressBar1.AppearanceFocused.GradientMode")));
            this.repositoryItemProgressBar1.AppearanceFocused.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemProgressBar1.AppearanceFocused.Image")));
            this.repositoryItemProgressBar1.AppearanceReadOnly.FontSizeDelta = ((int)(resources.GetObject("repositoryItemProgressBar1.AppearanceReadOnly.FontSizeDelta")));
            this.repositoryItemProgressBar1.AppearanceReadOnly.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemProgressBar1.AppearanceReadOnly.FontStyleDelta")));
            this.repositoryItemProgressBar1.AppearanceReadOnly.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemProgressBar1.AppearanceReadOnly.GradientMode")));
            this.repositoryItemProgressBar1.AppearanceReadOnly.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemProgressBar1.AppearanceReadOnly.Image")));
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // 
            // repositoryItemTextEditProject
            // 
            resources.ApplyResources(this.repositoryItemTextEditProject, "repositoryItemTextEditProject");
            this.repositoryItemTextEditProject.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("repositoryItemTextEditProject.Mask.AutoComplete")));
            this.repositoryItemTextEditProject.Mask.BeepOnError = ((bool)(resources.GetObject("repositoryItemTextEditProject.Mask.BeepOnError")));
            this.repositoryItemTextEditProject.Mask.EditMask = resources.GetString("repositoryItemTextEditProject.Mask.EditMask");
            this.repositoryItemTextEditProject.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("repositoryItemTextEditProject.Mask.IgnoreMaskBlank")));
            this.repositoryItemTextEditProject.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemTextEditProject.Mask.MaskType")));
            this.repositoryItemTextEditProject.Mask.PlaceHolder = ((char)(resources.GetObject("repositoryItemTextEditProject.Mask.PlaceHolder")));
            this.repositoryItemTextEditProject.Mask.SaveLiteral = ((bool)(resources.GetObject("repositoryItemTextEditProject.Mask.SaveLiteral")));
            this.repositoryItemTextEditProject.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemTextEditProject.Mask.ShowPlaceHolders")));
            this.repositoryItemTextEditProject.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemTextEditProject.Mask.UseMaskAsDisplayFormat")));
            this.repositoryItemTextEditProject.Name = "repositoryItemTextEditProject";
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barRight});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemCollapse,
            this.barButtonItemExpand,
            this.barButtonItemShowDescription,
            this.barSubItemAddRemove,
            this.barButtonRemovePane,
            this.barButtonRemoveAllPanes,
            this.barEditItem1,
            this.barEditItem2,
            this.barEditItem3,
            this.barEditItem4,
            this.barEditItem5,
            this.barEditItem6,
            this.barButtonItemCopy,
            this.barButtonItemAddAllPanes,
            this.barButtonItemLoadToPc,
            this.barButtonItemExportToCsv,
            this.barButtonItemResetMeasureHistoryData,
            this.barButtonItemLoadFile});
            this.barManager.MaxItemId = 37;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBoxTimeInterval,
            this.repositoryItemCheckEdit1,
            this.repositoryItemCheckEdit2,
            this.repositoryItemCheckEdit3,
            this.repositoryItemCheckEdit4,
            this.repositoryItemCheckEdit5,
            this.repositoryItemCheckEdit6});
            this.barManager.TransparentEditors = true;
            // 
            // barRight
            // 
            this.barRight.BarName = "Tools";
            this.barRight.DockCol = 0;
            this.barRight.DockRow = 0;
            this.barRight.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barRight.FloatLocation = new System.Drawing.Point(2340, 25);
            this.barRight.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLoadToPc),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExportToCsv),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetMeasureHistoryData),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLoadFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCollapse),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExpand),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemShowDescription, true)});
            this.barRight.OptionsBar.AllowQuickCustomization = false;
            this.barRight.OptionsBar.DisableCustomization = true;
            this.barRight.OptionsBar.DrawBorder = false;
            this.barRight.OptionsBar.DrawDragBorder = false;
            this.barRight.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barRight, "barRight");
            // 
            // barButtonItemLoadToPc
            // 
            resources.ApplyResources(this.barButtonItemLoadToPc, "barButtonItemLoadToPc");
            this.barButtonItemLoadToPc.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemLoadToPc.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemLoadToPc.Glyph")));
            this.barButtonItemLoadToPc.Id = 0;
            this.barButtonItemLoadToPc.Name = "barButtonItemLoadToPc";
            this.barButtonItemLoadToPc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLoadToPc_ItemClick);
            // 
            // barButtonItemExportToCsv
            // 
            resources.ApplyResources(this.barButtonItemExportToCsv, "barButtonItemExportToCsv");
            this.barButtonItemExportToCsv.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemExportToCsv.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemExportToCsv.Glyph")));
            this.barButtonItemExportToCsv.Id = 8;
            this.barButtonItemExportToCsv.Name = "barButtonItemExportToCsv";
            this.barButtonItemExportToCsv.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExportToCsv_ItemClick);
            // 
            // barButtonItemResetMeasureHistoryData
            // 
            resources.ApplyResources(this.barButtonItemResetMeasureHistoryData, "barButtonItemResetMeasureHistoryData");
            this.barButtonItemResetMeasureHistoryData.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemResetMeasureHistoryData.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemResetMeasureHistoryData.Glyph")));
            this.barButtonItemResetMeasureHistoryData.Id = 13;
            this.barButtonItemResetMeasureHistoryData.Name = "barButtonItemResetMeasureHistoryData";
            this.barButtonItemResetMeasureHistoryData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemResetMeasureHistoryData_ItemClick);
            // 
            // barButtonItemLoadFile
            // 
            resources.ApplyResources(this.barButtonItemLoadFile, "barButtonItemLoadFile");
            this.barButtonItemLoadFile.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemLoadFile.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemLoadFile.Glyph")));
            this.barButtonItemLoadFile.Id = 1;
            this.barButtonItemLoadFile.Name = "barButtonItemLoadFile";
            this.barButtonItemLoadFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLoadFile_ItemClick);
            // 
            // barButtonItemCollapse
            // 
            resources.ApplyResources(this.barButtonItemCollapse, "barButtonItemCollapse");
            this.barButtonItemCollapse.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemCollapse.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemCollapse.Glyph")));
            this.barButtonItemCollapse.Id = 0;
            this.barButtonItemCollapse.Name = "barButtonItemCollapse";
            this.barButtonItemCollapse.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCollapse_ItemClick);
            // 
            // barButtonItemExpand
            // 
            resources.ApplyResources(this.barButtonItemExpand, "barButtonItemExpand");
            this.barButtonItemExpand.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemExpand.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemExpand.Glyph")));
            this.barButtonItemExpand.Id = 1;
            this.barButtonItemExpand.Name = "barButtonItemExpand";
            this.barButtonItemExpand.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExpand_ItemClick);
            // 
            // barButtonItemShowDescription
            // 
            resources.ApplyResources(this.barButtonItemShowDescription, "barButtonItemShowDescription");
            this.barButtonItemShowDescription.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemShowDescription.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItemShowDescription.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemShowDescription.Glyph")));
            this.barButtonItemShowDescription.Id = 2;
            this.barButtonItemShowDescription.Name = "barButtonItemShowDescription";
            this.barButtonItemShowDescription.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemShowDescription_ItemClick);
            // 
            // barDockControlTop
            // 
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Appearance.FontSizeDelta = ((int)(resources.GetObject("barDockControlTop.Appearance.FontSizeDelta")));
            this.barDockControlTop.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("barDockControlTop.Appearance.FontStyleDelta")));
            this.barDockControlTop.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlTop.Appearance.GradientMode")));
            this.barDockControlTop.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlTop.Appearance.Image")));
            this.barDockControlTop.CausesValidation = false;
            // 
            // barDockControlBottom
            // 
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Appearance.FontSizeDelta = ((int)(resources.GetObject("barDockControlBottom.Appearance.FontSizeDelta")));
            this.barDockControlBottom.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("barDockControlBottom.Appearance.FontStyleDelta")));
            this.barDockControlBottom.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlBottom.Appearance.GradientMode")));
            this.barDockControlBottom.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlBottom.Appearance.Image")));
            this.barDockControlBottom.CausesValidation = false;
            // 
            // barDockControlLeft
            // 
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Appearance.FontSizeDelta = ((int)(resources.GetObject("barDockControlLeft.Appearance.FontSizeDelta")));
            this.barDockControlLeft.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("barDockControlLeft.Appearance.FontStyleDelta")));
            this.barDockControlLeft.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlLeft.Appearance.GradientMode")));
            this.barDockControlLeft.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlLeft.Appearance.Image")));
            this.barDockControlLeft.CausesValidation = false;
            // 
            // barDockControlRight
            // 
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Appearance.FontSizeDelta = ((int)(resources.GetObject("barDockControlRight.Appearance.FontSizeDelta")));
            this.barDockControlRight.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("barDockControlRight.Appearance.FontStyleDelta")));
            this.barDockControlRight.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlRight.Appearance.GradientMode")));
            this.barDockControlRight.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlRight.Appearance.Image")));
            this.barDockControlRight.CausesValidation = false;
            // 
            // barSubItemAddRemove
            // 
            resources.ApplyResources(this.barSubItemAddRemove, "barSubItemAddRemove");
            this.barSubItemAddRemove.Id = 8;
            this.barSubItemAddRemove.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barEditItem1, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem5),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem6)});
            this.barSubItemAddRemove.MenuAppearance.HeaderItemAppearance.FontSizeDelta = ((int)(resources.GetObject("barSubItemAddRemove.MenuAppearance.HeaderItemAppearance.FontSizeDelta")));
            this.barSubItemAddRemove.MenuAppearance.HeaderItemAppearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("barSubItemAddRemove.MenuAppearance.HeaderItemAppearance.FontStyleDelta")));
            this.barSubItemAddRemove.MenuAppearance.HeaderItemAppearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barSubItemAddRemove.MenuAppearance.HeaderItemAppearance.GradientMode")));
            this.barSubItemAddRemove.MenuAppearance.HeaderItemAppearance.Image = ((System.Drawing.Image)(resources.GetObject("barSubItemAddRemove.MenuAppearance.HeaderItemAppearance.Image")));
            this.barSubItemAddRemove.Name = "barSubItemAddRemove";
            // 
            // barEditItem1
            // 
            resources.ApplyResources(this.barEditItem1, "barEditItem1");
            this.barEditItem1.Edit = this.repositoryItemCheckEdit1;
            this.barEditItem1.EditValue = false;
            this.barEditItem1.Id = 22;
            this.barEditItem1.Name = "barEditItem1";
            this.barEditItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barEditItem1.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.AllowFocused = false;
            this.repositoryItemCheckEdit1.AutoWidth = true;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit_EditValueChanged);
            this.repositoryItemCheckEdit1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit_EditValueChanging);
            // 
            // barEditItem2
            // 
            resources.ApplyResources(this.barEditItem2, "barEditItem2");
            this.barEditItem2.Edit = this.repositoryItemCheckEdit2;
            this.barEditItem2.EditValue = false;
            this.barEditItem2.Id = 23;
            this.barEditItem2.Name = "barEditItem2";
            this.barEditItem2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barEditItem2.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.AllowFocused = false;
            this.repositoryItemCheckEdit2.Appearance.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit2.Appearance.FontSizeDelta")));
            this.repositoryItemCheckEdit2.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit2.Appearance.FontStyleDelta")));
            this.repositoryItemCheckEdit2.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit2.Appearance.GradientMode")));
            this.repositoryItemCheckEdit2.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit2.Appearance.Image")));
            this.repositoryItemCheckEdit2.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit2.AppearanceDisabled.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit2.AppearanceDisabled.FontSizeDelta")));
            this.repositoryItemCheckEdit2.AppearanceDisabled.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit2.AppearanceDisabled.FontStyleDelta")));
            this.repositoryItemCheckEdit2.AppearanceDisabled.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit2.AppearanceDisabled.GradientMode")));
            this.repositoryItemCheckEdit2.AppearanceDisabled.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit2.AppearanceDisabled.Image")));
            this.repositoryItemCheckEdit2.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit2.AppearanceFocused.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit2.AppearanceFocused.FontSizeDelta")));
            this.repositoryItemCheckEdit2.AppearanceFocused.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit2.AppearanceFocused.FontStyleDelta")));
            this.repositoryItemCheckEdit2.AppearanceFocused.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit2.AppearanceFocused.GradientMode")));
            this.repositoryItemCheckEdit2.AppearanceFocused.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit2.AppearanceFocused.Image")));
            this.repositoryItemCheckEdit2.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit2.AppearanceReadOnly.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit2.AppearanceReadOnly.FontSizeDelta")));
            this.repositoryItemCheckEdit2.AppearanceReadOnly.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit2.AppearanceReadOnly.FontStyleDelta")));
            this.repositoryItemCheckEdit2.AppearanceReadOnly.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit2.AppearanceReadOnly.GradientMode")));
            this.repositoryItemCheckEdit2.AppearanceReadOnly.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit2.AppearanceReadOnly.Image")));
            this.repositoryItemCheckEdit2.AppearanceReadOnly.Options.UseBackColor = true;
            this.repositoryItemCheckEdit2.AutoWidth = true;
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            this.repositoryItemCheckEdit2.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit_EditValueChanged);
            this.repositoryItemCheckEdit2.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit_EditValueChanging);
            // 
            // barEditItem3
            // 
            resources.ApplyResources(this.barEditItem3, "barEditItem3");
            this.barEditItem3.Edit = this.repositoryItemCheckEdit3;
            this.barEditItem3.EditValue = false;
            this.barEditItem3.Id = 24;
            this.barEditItem3.Name = "barEditItem3";
            this.barEditItem3.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barEditItem3.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
            // 
            // repositoryItemCheckEdit3
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
            this.repositoryItemCheckEdit3.AllowFocused = false;
            this.repositoryItemCheckEdit3.Appearance.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit3.Appearance.FontSizeDelta")));
            this.repositoryItemCheckEdit3.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit3.Appearance.FontStyleDelta")));
            this.repositoryItemCheckEdit3.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit3.Appearance.GradientMode")));
            this.repositoryItemCheckEdit3.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit3.Appearance.Image")));
            this.repositoryItemCheckEdit3.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit3.AppearanceDisabled.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit3.AppearanceDisabled.FontSizeDelta")));
            this.repositoryItemCheckEdit3.AppearanceDisabled.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit3.AppearanceDisabled.FontStyleDelta")));
            this.repositoryItemCheckEdit3.AppearanceDisabled.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit3.AppearanceDisabled.GradientMode")));
            this.repositoryItemCheckEdit3.AppearanceDisabled.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit3.AppearanceDisabled.Image")));
            this.repositoryItemCheckEdit3.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit3.AppearanceFocused.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit3.AppearanceFocused.FontSizeDelta")));
            this.repositoryItemCheckEdit3.AppearanceFocused.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit3.AppearanceFocused.FontStyleDelta")));
            this.repositoryItemCheckEdit3.AppearanceFocused.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit3.AppearanceFocused.GradientMode")));
            this.repositoryItemCheckEdit3.AppearanceFocused.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit3.AppearanceFocused.Image")));
            this.repositoryItemCheckEdit3.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit3.AppearanceReadOnly.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit3.AppearanceReadOnly.FontSizeDelta")));
            this.repositoryItemCheckEdit3.AppearanceReadOnly.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit3.AppearanceReadOnly.FontStyleDelta")));
            this.repositoryItemCheckEdit3.AppearanceReadOnly.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit3.AppearanceReadOnly.GradientMode")));
            this.repositoryItemCheckEdit3.AppearanceReadOnly.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit3.AppearanceReadOnly.Image")));
            this.repositoryItemCheckEdit3.AppearanceReadOnly.Options.UseBackColor = true;
            this.repositoryItemCheckEdit3.AutoWidth = true;
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            this.repositoryItemCheckEdit3.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit_EditValueChanged);
            this.repositoryItemCheckEdit3.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit_EditValueChanging);
            // 
            // barEditItem4
            // 
            resources.ApplyResources(this.barEditItem4, "barEditItem4");
            this.barEditItem4.Edit = this.repositoryItemCheckEdit4;
            this.barEditItem4.EditValue = false;
            this.barEditItem4.Id = 25;
            this.barEditItem4.Name = "barEditItem4";
            this.barEditItem4.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barEditItem4.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
            // 
            // repositoryItemCheckEdit4
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit4, "repositoryItemCheckEdit4");
            this.repositoryItemCheckEdit4.AllowFocused = false;
            this.repositoryItemCheckEdit4.Appearance.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit4.Appearance.FontSizeDelta")));
            this.repositoryItemCheckEdit4.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit4.Appearance.FontStyleDelta")));
            this.repositoryItemCheckEdit4.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit4.Appearance.GradientMode")));
            this.repositoryItemCheckEdit4.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit4.Appearance.Image")));
            this.repositoryItemCheckEdit4.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit4.AppearanceDisabled.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit4.AppearanceDisabled.FontSizeDelta")));
            this.repositoryItemCheckEdit4.AppearanceDisabled.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit4.AppearanceDisabled.FontStyleDelta")));
            this.repositoryItemCheckEdit4.AppearanceDisabled.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit4.AppearanceDisabled.GradientMode")));
            this.repositoryItemCheckEdit4.AppearanceDisabled.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit4.AppearanceDisabled.Image")));
            this.repositoryItemCheckEdit4.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit4.AppearanceFocused.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit4.AppearanceFocused.FontSizeDelta")));
            this.repositoryItemCheckEdit4.AppearanceFocused.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit4.AppearanceFocused.FontStyleDelta")));
            this.repositoryItemCheckEdit4.AppearanceFocused.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit4.AppearanceFocused.GradientMode")));
            this.repositoryItemCheckEdit4.AppearanceFocused.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit4.AppearanceFocused.Image")));
            this.repositoryItemCheckEdit4.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit4.AppearanceReadOnly.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit4.AppearanceReadOnly.FontSizeDelta")));
            this.repositoryItemCheckEdit4.AppearanceReadOnly.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit4.AppearanceReadOnly.FontStyleDelta")));
            this.repositoryItemCheckEdit4.AppearanceReadOnly.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit4.AppearanceReadOnly.GradientMode")));
            this.repositoryItemCheckEdit4.AppearanceReadOnly.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit4.AppearanceReadOnly.Image")));
            this.repositoryItemCheckEdit4.AppearanceReadOnly.Options.UseBackColor = true;
            this.repositoryItemCheckEdit4.AutoWidth = true;
            this.repositoryItemCheckEdit4.Name = "repositoryItemCheckEdit4";
            this.repositoryItemCheckEdit4.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit_EditValueChanged);
            this.repositoryItemCheckEdit4.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit_EditValueChanging);
            // 
            // barEditItem5
            // 
            resources.ApplyResources(this.barEditItem5, "barEditItem5");
            this.barEditItem5.Edit = this.repositoryItemCheckEdit5;
            this.barEditItem5.EditValue = false;
            this.barEditItem5.Id = 26;
            this.barEditItem5.Name = "barEditItem5";
            this.barEditItem5.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barEditItem5.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
            // 
            // repositoryItemCheckEdit5
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit5, "repositoryItemCheckEdit5");
            this.repositoryItemCheckEdit5.AllowFocused = false;
            this.repositoryItemCheckEdit5.Appearance.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit5.Appearance.FontSizeDelta")));
            this.repositoryItemCheckEdit5.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit5.Appearance.FontStyleDelta")));
            this.repositoryItemCheckEdit5.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit5.Appearance.GradientMode")));
            this.repositoryItemCheckEdit5.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit5.Appearance.Image")));
            this.repositoryItemCheckEdit5.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit5.AppearanceDisabled.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit5.AppearanceDisabled.FontSizeDelta")));
            this.repositoryItemCheckEdit5.AppearanceDisabled.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit5.AppearanceDisabled.FontStyleDelta")));
            this.repositoryItemCheckEdit5.AppearanceDisabled.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit5.AppearanceDisabled.GradientMode")));
            this.repositoryItemCheckEdit5.AppearanceDisabled.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit5.AppearanceDisabled.Image")));
            this.repositoryItemCheckEdit5.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit5.AppearanceFocused.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit5.AppearanceFocused.FontSizeDelta")));
            this.repositoryItemCheckEdit5.AppearanceFocused.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit5.AppearanceFocused.FontStyleDelta")));
            this.repositoryItemCheckEdit5.AppearanceFocused.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit5.AppearanceFocused.GradientMode")));
            this.repositoryItemCheckEdit5.AppearanceFocused.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit5.AppearanceFocused.Image")));
            this.repositoryItemCheckEdit5.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit5.AppearanceReadOnly.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit5.AppearanceReadOnly.FontSizeDelta")));
            this.repositoryItemCheckEdit5.AppearanceReadOnly.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit5.AppearanceReadOnly.FontStyleDelta")));
            this.repositoryItemCheckEdit5.AppearanceReadOnly.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit5.AppearanceReadOnly.GradientMode")));
            this.repositoryItemCheckEdit5.AppearanceReadOnly.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit5.AppearanceReadOnly.Image")));
            this.repositoryItemCheckEdit5.AppearanceReadOnly.Options.UseBackColor = true;
            this.repositoryItemCheckEdit5.AutoWidth = true;
            this.repositoryItemCheckEdit5.Name = "repositoryItemCheckEdit5";
            this.repositoryItemCheckEdit5.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit_EditValueChanged);
            this.repositoryItemCheckEdit5.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit_EditValueChanging);
            // 
            // barEditItem6
            // 
            resources.ApplyResources(this.barEditItem6, "barEditItem6");
            this.barEditItem6.Edit = this.repositoryItemCheckEdit6;
            this.barEditItem6.EditValue = false;
            this.barEditItem6.Id = 27;
            this.barEditItem6.Name = "barEditItem6";
            this.barEditItem6.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barEditItem6.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
            // 
            // repositoryItemCheckEdit6
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit6, "repositoryItemCheckEdit6");
            this.repositoryItemCheckEdit6.AllowFocused = false;
            this.repositoryItemCheckEdit6.Appearance.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit6.Appearance.FontSizeDelta")));
            this.repositoryItemCheckEdit6.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit6.Appearance.FontStyleDelta")));
            this.repositoryItemCheckEdit6.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit6.Appearance.GradientMode")));
            this.repositoryItemCheckEdit6.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit6.Appearance.Image")));
            this.repositoryItemCheckEdit6.Appearance.Options.UseBackColor = true;
            this.repositoryItemCheckEdit6.AppearanceDisabled.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit6.AppearanceDisabled.FontSizeDelta")));
            this.repositoryItemCheckEdit6.AppearanceDisabled.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit6.AppearanceDisabled.FontStyleDelta")));
            this.repositoryItemCheckEdit6.AppearanceDisabled.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit6.AppearanceDisabled.GradientMode")));
            this.repositoryItemCheckEdit6.AppearanceDisabled.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit6.AppearanceDisabled.Image")));
            this.repositoryItemCheckEdit6.AppearanceDisabled.Options.UseBackColor = true;
            this.repositoryItemCheckEdit6.AppearanceFocused.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit6.AppearanceFocused.FontSizeDelta")));
            this.repositoryItemCheckEdit6.AppearanceFocused.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit6.AppearanceFocused.FontStyleDelta")));
            this.repositoryItemCheckEdit6.AppearanceFocused.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit6.AppearanceFocused.GradientMode")));
            this.repositoryItemCheckEdit6.AppearanceFocused.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit6.AppearanceFocused.Image")));
            this.repositoryItemCheckEdit6.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemCheckEdit6.AppearanceReadOnly.FontSizeDelta = ((int)(resources.GetObject("repositoryItemCheckEdit6.AppearanceReadOnly.FontSizeDelta")));
            this.repositoryItemCheckEdit6.AppearanceReadOnly.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemCheckEdit6.AppearanceReadOnly.FontStyleDelta")));
            this.repositoryItemCheckEdit6.AppearanceReadOnly.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemCheckEdit6.AppearanceReadOnly.GradientMode")));
            this.repositoryItemCheckEdit6.AppearanceReadOnly.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit6.AppearanceReadOnly.Image")));
            this.repositoryItemCheckEdit6.AppearanceReadOnly.Options.UseBackColor = true;
            this.repositoryItemCheckEdit6.AutoWidth = true;
            this.repositoryItemCheckEdit6.Name = "repositoryItemCheckEdit6";
            this.repositoryItemCheckEdit6.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit_EditValueChanged);
            this.repositoryItemCheckEdit6.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit_EditValueChanging);
            // 
            // barButtonRemovePane
            // 
            resources.ApplyResources(this.barButtonRemovePane, "barButtonRemovePane");
            this.barButtonRemovePane.Id = 12;
            this.barButtonRemovePane.Name = "barButtonRemovePane";
            this.barButtonRemovePane.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonRemovePane_ItemClick);
            // 
            // barButtonRemoveAllPanes
            // 
            resources.ApplyResources(this.barButtonRemoveAllPanes, "barButtonRemoveAllPanes");
            this.barButtonRemoveAllPanes.Id = 18;
            this.barButtonRemoveAllPanes.Name = "barButtonRemoveAllPanes";
            this.barButtonRemoveAllPanes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonRemoveAllPanes_ItemClick);
            // 
            // barButtonItemCopy
            // 
            resources.ApplyResources(this.barButtonItemCopy, "barButtonItemCopy");
            this.barButtonItemCopy.Id = 33;
            this.barButtonItemCopy.Name = "barButtonItemCopy";
            this.barButtonItemCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCopy_ItemClick);
            // 
            // barButtonItemAddAllPanes
            // 
            resources.ApplyResources(this.barButtonItemAddAllPanes, "barButtonItemAddAllPanes");
            this.barButtonItemAddAllPanes.Id = 34;
            this.barButtonItemAddAllPanes.Name = "barButtonItemAddAllPanes";
            this.barButtonItemAddAllPanes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAddAllPanes_ItemClick);
            // 
            // repositoryItemImageComboBoxTimeInterval
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxTimeInterval, "repositoryItemImageComboBoxTimeInterval");
            this.repositoryItemImageComboBoxTimeInterval.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxTimeInterval.Buttons"))))});
            this.repositoryItemImageComboBoxTimeInterval.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxTimeInterval.Items"), resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxTimeInterval.Items3"), resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxTimeInterval.Items6"), resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items7"), ((int)(resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxTimeInterval.Items9"), resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items10"), ((int)(resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items11"))))});
            this.repositoryItemImageComboBoxTimeInterval.Name = "repositoryItemImageComboBoxTimeInterval";
            // 
            // imageListChannels
            // 
            this.imageListChannels.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListChannels.ImageStream")));
            this.imageListChannels.TransparentColor = System.Drawing.Color.Empty;
            this.imageListChannels.Images.SetKeyName(0, "");
            this.imageListChannels.Images.SetKeyName(1, "");
            this.imageListChannels.Images.SetKeyName(2, "");
            this.imageListChannels.Images.SetKeyName(3, "");
            this.imageListChannels.Images.SetKeyName(4, "");
            // 
            // chartControl1
            // 
            resources.ApplyResources(this.chartControl1, "chartControl1");
            this.chartControl1.CrosshairOptions.ArgumentLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            this.chartControl1.CrosshairOptions.ArgumentLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            crosshairMousePosition1.OffsetX = 8;
            crosshairMousePosition1.OffsetY = 8;
            this.chartControl1.CrosshairOptions.CommonLabelPosition = crosshairMousePosition1;
            this.chartControl1.CrosshairOptions.HighlightPoints = false;
            this.chartControl1.CrosshairOptions.ValueLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            swiftPlotDiagram1.AxisX.GridLines.Color = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(204)))), ((int)(((byte)(206)))), ((int)(((byte)(219)))));
            swiftPlotDiagram1.AxisX.GridLines.Visible = true;
            swiftPlotDiagram1.AxisX.Label.TextPattern = "{A}";
            swiftPlotDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram1.AxisY.GridLines.Color = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(204)))), ((int)(((byte)(206)))), ((int)(((byte)(219)))));
            swiftPlotDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            this.chartControl1.Diagram = swiftPlotDiagram1;
            this.chartControl1.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartControl1.Name = "chartControl1";
            series1.View = line;
            this.chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1};
            this.chartControl1.SeriesTemplate.View = swiftPlotSeriesView1;
            this.chartControl1.CustomDrawCrosshair += new DevExpress.XtraCharts.CustomDrawCrosshairEventHandler(this.chartControl1_CustomDrawCrosshair);
            this.chartControl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.chartControl1_MouseDoubleClick);
            this.chartControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chartControl1_MouseUp);
            // 
            // popupMenuPane
            // 
            this.popupMenuPane.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemAddRemove),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAddAllPanes, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, this.barButtonRemovePane, "", false, false, true, 0),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, this.barButtonRemoveAllPanes, "", false, false, true, 0)});
            this.popupMenuPane.Manager = this.barManager;
            this.popupMenuPane.MenuAppearance.HeaderItemAppearance.FontSizeDelta = ((int)(resources.GetObject("popupMenuPane.MenuAppearance.HeaderItemAppearance.FontSizeDelta")));
            this.popupMenuPane.MenuAppearance.HeaderItemAppearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("popupMenuPane.MenuAppearance.HeaderItemAppearance.FontStyleDelta")));
            this.popupMenuPane.MenuAppearance.HeaderItemAppearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("popupMenuPane.MenuAppearance.HeaderItemAppearance.GradientMode")));
            this.popupMenuPane.MenuAppearance.HeaderItemAppearance.Image = ((System.Drawing.Image)(resources.GetObject("popupMenuPane.MenuAppearance.HeaderItemAppearance.Image")));
            this.popupMenuPane.MenuAppearance.HeaderItemAppearance.Options.UseBackColor = true;
            this.popupMenuPane.Name = "popupMenuPane";
            // 
            // treeListMeasuredValues
            // 
            resources.ApplyResources(this.treeListMeasuredValues, "treeListMeasuredValues");
            this.treeListMeasuredValues.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colText,
            this.colContent,
            this.colRegisterAddress});
            this.treeListMeasuredValues.DataSource = this.bindingSourceMeasuredValues;
            this.treeListMeasuredValues.KeyFieldName = "Id";
            this.treeListMeasuredValues.LookAndFeel.SkinName = "Siemens";
            this.treeListMeasuredValues.Name = "treeListMeasuredValues";
            this.treeListMeasuredValues.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            this.treeListMeasuredValues.OptionsBehavior.Editable = false;
            this.treeListMeasuredValues.OptionsBehavior.EnableFiltering = true;
            this.treeListMeasuredValues.OptionsBehavior.ImmediateEditor = false;
            this.treeListMeasuredValues.OptionsBehavior.KeepSelectedOnClick = false;
            this.treeListMeasuredValues.OptionsCustomization.AllowColumnMoving = false;
            this.treeListMeasuredValues.OptionsCustomization.AllowQuickHideColumns = false;
            this.treeListMeasuredValues.OptionsFilter.AllowColumnMRUFilterList = false;
            this.treeListMeasuredValues.OptionsFilter.AllowFilterEditor = false;
            this.treeListMeasuredValues.OptionsFilter.AllowMRUFilterList = false;
            this.treeListMeasuredValues.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Extended;
            this.treeListMeasuredValues.OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;
            this.treeListMeasuredValues.OptionsFind.AllowFindPanel = true;
            this.treeListMeasuredValues.OptionsFind.FindMode = DevExpress.XtraTreeList.FindMode.Always;
            this.treeListMeasuredValues.OptionsFind.ShowClearButton = false;
            this.treeListMeasuredValues.OptionsFind.ShowFindButton = false;
            this.treeListMeasuredValues.OptionsLayout.AddNewColumns = false;
            this.treeListMeasuredValues.OptionsMenu.EnableColumnMenu = false;
            this.treeListMeasuredValues.OptionsMenu.EnableFooterMenu = false;
            this.treeListMeasuredValues.OptionsPrint.PrintReportFooter = false;
            this.treeListMeasuredValues.OptionsPrint.UsePrintStyles = false;
            this.treeListMeasuredValues.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListMeasuredValues.OptionsSelection.MultiSelect = true;
            this.treeListMeasuredValues.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFocus;
            this.treeListMeasuredValues.OptionsView.ShowCheckBoxes = true;
            this.treeListMeasuredValues.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this.treeListMeasuredValues.OptionsView.ShowVertLines = false;
            this.treeListMeasuredValues.ParentFieldName = "Parent";
            this.treeListMeasuredValues.SelectImageList = this.imageListChannels;
            this.treeListMeasuredValues.ToolTipController = this.toolTipControllerTreeList;
            this.treeListMeasuredValues.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.treeListMeasuredValues_NodeCellStyle);
            this.treeListMeasuredValues.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.treeListMeasuredValues_BeforeCheckNode);
            this.treeListMeasuredValues.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListMeasuredValues_AfterCheckNode);
            this.treeListMeasuredValues.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.treeListMeasuredValues_NodeChanged);
            this.treeListMeasuredValues.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListMeasuredValues_FocusedNodeChanged);
            this.treeListMeasuredValues.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeListMeasuredValues_CustomDrawNodeCell);
            this.treeListMeasuredValues.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.treeListMeasuredValues_CustomDrawNodeCheckBox);
            this.treeListMeasuredValues.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeListMeasuredValues_MouseUp);
            // 
            // colText
            // 
            resources.ApplyResources(this.colText, "colText");
            this.colText.FieldName = "Text";
            this.colText.Name = "colText";
            this.colText.OptionsFilter.AllowFilter = false;
            this.colText.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // colContent
            // 
            resources.ApplyResources(this.colContent, "colContent");
            this.colContent.FieldName = "Content";
            this.colContent.Name = "colContent";
            this.colContent.OptionsColumn.AllowEdit = false;
            this.colContent.OptionsColumn.AllowFocus = false;
            this.colContent.OptionsColumn.ReadOnly = true;
            this.colContent.OptionsFilter.AllowFilter = false;
            // 
            // colRegisterAddress
            // 
            resources.ApplyResources(this.colRegisterAddress, "colRegisterAddress");
            this.colRegisterAddress.FieldName = "RegisterAddress";
            this.colRegisterAddress.Name = "colRegisterAddress";
            // 
            // toolTipControllerTreeList
            // 
            this.toolTipControllerTreeList.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipControllerTreeList_GetActiveObjectInfo);
            // 
            // panelControlDescription
            // 
            resources.ApplyResources(this.panelControlDescription, "panelControlDescription");
            this.toolTipControllerTreeList.SetAllowHtmlText(this.panelControlDescription, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("panelControlDescription.AllowHtmlText"))));
            this.panelControlDescription.Controls.Add(this.xtraScrollableControl2);
            this.panelControlDescription.Name = "panelControlDescription";
            this.toolTipControllerTreeList.SetTitle(this.panelControlDescription, resources.GetString("panelControlDescription.Title"));
            this.toolTipControllerTreeList.SetToolTip(this.panelControlDescription, resources.GetString("panelControlDescription.ToolTip"));
            this.toolTipControllerTreeList.SetToolTipIconType(this.panelControlDescription, ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("panelControlDescription.ToolTipIconType"))));
            // 
            // xtraScrollableControl2
            // 
            resources.ApplyResources(this.xtraScrollableControl2, "xtraScrollableControl2");
            this.toolTipControllerTreeList.SetAllowHtmlText(this.xtraScrollableControl2, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("xtraScrollableControl2.AllowHtmlText"))));
            this.xtraScrollableControl2.Controls.Add(this.lblPropertyDescription);
            this.xtraScrollableControl2.Controls.Add(this.lblPropertyTitle);
            this.xtraScrollableControl2.Name = "xtraScrollableControl2";
            this.toolTipControllerTreeList.SetTitle(this.xtraScrollableControl2, resources.GetString("xtraScrollableControl2.Title"));
            this.toolTipControllerTreeList.SetToolTip(this.xtraScrollableControl2, resources.GetString("xtraScrollableControl2.ToolTip"));
            this.toolTipControllerTreeList.SetToolTipIconType(this.xtraScrollableControl2, ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("xtraScrollableControl2.ToolTipIconType"))));
            // 
            // lblPropertyDescription
            // 
            resources.ApplyResources(this.lblPropertyDescription, "lblPropertyDescription");
            this.lblPropertyDescription.Appearance.FontSizeDelta = ((int)(resources.GetObject("lblPropertyDescription.Appearance.FontSizeDelta")));
            this.lblPropertyDescription.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("lblPropertyDescription.Appearance.FontStyleDelta")));
            this.lblPropertyDescription.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblPropertyDescription.Appearance.GradientMode")));
            this.lblPropertyDescription.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("lblPropertyDescription.Appearance.Image")));
            this.lblPropertyDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPropertyDescription.Name = "lblPropertyDescription";
            // 
            // lblPropertyTitle
            // 
            resources.ApplyResources(this.lblPropertyTitle, "lblPropertyTitle");
            this.lblPropertyTitle.Name = "lblPropertyTitle";
            // 
            // xtraScrollableControlChart
            // 
            resources.ApplyResources(this.xtraScrollableControlChart, "xtraScrollableControlChart");
            this.toolTipControllerTreeList.SetAllowHtmlText(this.xtraScrollableControlChart, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("xtraScrollableControlChart.AllowHtmlText"))));
            this.xtraScrollableControlChart.Controls.Add(this.chartControl1);
            this.xtraScrollableControlChart.Name = "xtraScrollableControlChart";
            this.xtraScrollableControlChart.ScrollBarSmallChange = 80;
            this.toolTipControllerTreeList.SetTitle(this.xtraScrollableControlChart, resources.GetString("xtraScrollableControlChart.Title"));
            this.toolTipControllerTreeList.SetToolTip(this.xtraScrollableControlChart, resources.GetString("xtraScrollableControlChart.ToolTip"));
            this.toolTipControllerTreeList.SetToolTipIconType(this.xtraScrollableControlChart, ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("xtraScrollableControlChart.ToolTipIconType"))));
            // 
            // layoutControl
            // 
            resources.ApplyResources(this.layoutControl, "layoutControl");
            this.layoutControl.Appearance.Control.FontSizeDelta = ((int)(resources.GetObject("layoutControl.Appearance.Control.FontSizeDelta")));
            this.layoutControl.Appearance.Control.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("layoutControl.Appearance.Control.FontStyleDelta")));
            this.layoutControl.Appearance.Control.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("layoutControl.Appearance.Control.GradientMode")));
            this.layoutControl.Appearance.Control.Image = ((System.Drawing.Image)(resources.GetObject("layoutControl.Appearance.Control.Image")));
            this.layoutControl.Appearance.Control.Options.UseBorderColor = true;
            this.layoutControl.Appearance.DisabledLayoutGroupCaption.FontSizeDelta = ((int)(resources.GetObject("layoutControl.Appearance.DisabledLayoutGroupCaption.FontSizeDelta")));
            this.layoutControl.Appearance.DisabledLayoutGroupCaption.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("layoutControl.Appearance.DisabledLayoutGroupCaption.FontStyleDelta")));
            this.layoutControl.Appearance.DisabledLayoutGroupCaption.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("layoutControl.Appearance.DisabledLayoutGroupCaption.GradientMode")));
            this.layoutControl.Appearance.DisabledLayoutGroupCaption.Image = ((System.Drawing.Image)(resources.GetObject("layoutControl.Appearance.DisabledLayoutGroupCaption.Image")));
            this.layoutControl.Appearance.DisabledLayoutItem.FontSizeDelta = ((int)(resources.GetObject("layoutControl.Appearance.DisabledLayoutItem.FontSizeDelta")));
            this.layoutControl.Appearance.DisabledLayoutItem.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("layoutControl.Appearance.DisabledLayoutItem.FontStyleDelta")));
            this.layoutControl.Appearance.DisabledLayoutItem.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("layoutControl.Appearance.DisabledLayoutItem.GradientMode")));
            this.layoutControl.Appearance.DisabledLayoutItem.Image = ((System.Drawing.Image)(resources.GetObject("layoutControl.Appearance.DisabledLayoutItem.Image")));
            this.layoutControl.Controls.Add(this.gridControl1);
            this.layoutControl.Controls.Add(this.panelControlDescription);
            this.layoutControl.Controls.Add(this.xtraScrollableControlChart);
            this.layoutControl.Controls.Add(this.treeListMeasuredValues);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.AllowHandleDeleteKey = false;
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2598, 461, 768, 449);
            this.layoutControl.OptionsPrint.AppearanceGroupCaption.FontSizeDelta = ((int)(resources.GetObject("layoutControl.OptionsPrint.AppearanceGroupCaption.FontSizeDelta")));
            this.layoutControl.OptionsPrint.AppearanceGroupCaption.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("layoutControl.OptionsPrint.AppearanceGroupCaption.FontStyleDelta")));
            this.layoutControl.OptionsPrint.AppearanceGroupCaption.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("layoutControl.OptionsPrint.AppearanceGroupCaption.GradientMode")));
            this.layoutControl.OptionsPrint.AppearanceGroupCaption.Image = ((System.Drawing.Image)(resources.GetObject("layoutControl.OptionsPrint.AppearanceGroupCaption.Image")));
            this.layoutControl.OptionsPrint.AppearanceItemCaption.FontSizeDelta = ((int)(resources.GetObject("layoutControl.OptionsPrint.AppearanceItemCaption.FontSizeDelta")));
            this.layoutControl.OptionsPrint.AppearanceItemCaption.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("layoutControl.OptionsPrint.AppearanceItemCaption.FontStyleDelta")));
            this.layoutControl.OptionsPrint.AppearanceItemCaption.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("layoutControl.OptionsPrint.AppearanceItemCaption.GradientMode")));
            this.layoutControl.OptionsPrint.AppearanceItemCaption.Image = ((System.Drawing.Image)(resources.GetObject("layoutControl.OptionsPrint.AppearanceItemCaption.Image")));
            this.layoutControl.Root = this.Root;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutControlGroup1,
            this.layoutControlGroupChart,
            this.layoutControlItem2,
            this.splitterItemLeftRight});
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(1074, 660);
            this.Root.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem1, "splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(215, 344);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.ResizeMode = DevExpress.XtraLayout.SplitterItemResizeMode.AllSiblings;
            this.splitterItem1.Size = new System.Drawing.Size(857, 5);
            // 
            // splitterItemLeftRight
            // 
            this.splitterItemLeftRight.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItemLeftRight, "splitterItemLeftRight");
            this.splitterItemLeftRight.Location = new System.Drawing.Point(179, 0);
            this.splitterItemLeftRight.Name = "splitterItemLeftRight";
            this.splitterItemLeftRight.Size = new System.Drawing.Size(5, 541);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.AppearanceTabPage.PageClient.FontSizeDelta = ((int)(resources.GetObject("layoutControlGroup1.AppearanceTabPage.PageClient.FontSizeDelta")));
            this.layoutControlGroup1.AppearanceTabPage.PageClient.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("layoutControlGroup1.AppearanceTabPage.PageClient.FontStyleDelta")));
            this.layoutControlGroup1.AppearanceTabPage.PageClient.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("layoutControlGroup1.AppearanceTabPage.PageClient.GradientMode")));
            this.layoutControlGroup1.AppearanceTabPage.PageClient.Image = ((System.Drawing.Image)(resources.GetObject("layoutControlGroup1.AppearanceTabPage.PageClient.Image")));
            this.layoutControlGroup1.AppearanceTabPage.PageClient.Options.UseBorderColor = true;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemTree,
            this.layoutControlItemDescription});
            this.layoutControlGroup1.Location = new System.Drawing.Point(215, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(857, 344);
            this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemTree
            // 
            resources.ApplyResources(this.layoutControlItemTree, "layoutControlItemTree");
            this.layoutControlItemTree.Control = this.treeListMeasuredValues;
            this.layoutControlItemTree.ImageToTextDistance = 0;
            this.layoutControlItemTree.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemTree.MinSize = new System.Drawing.Size(104, 24);
            this.layoutControlItemTree.Name = "layoutControlItemTree";
            this.layoutControlItemTree.Size = new System.Drawing.Size(857, 295);
            this.layoutControlItemTree.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemTree.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemTree.TextVisible = false;
            // 
            // layoutControlItemDescription
            // 
            resources.ApplyResources(this.layoutControlItemDescription, "layoutControlItemDescription");
            this.layoutControlItemDescription.Control = this.panelControlDescription;
            this.layoutControlItemDescription.ImageToTextDistance = 0;
            this.layoutControlItemDescription.Location = new System.Drawing.Point(0, 295);
            this.layoutControlItemDescription.Name = "layoutControlItemDescription";
            this.layoutControlItemDescription.Size = new System.Drawing.Size(857, 49);
            this.layoutControlItemDescription.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDescription.TextVisible = false;
            // 
            // layoutControlGroupChart
            // 
            this.layoutControlGroupChart.GroupBordersVisible = false;
            this.layoutControlGroupChart.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemChart});
            this.layoutControlGroupChart.Location = new System.Drawing.Point(215, 349);
            this.layoutControlGroupChart.Name = "layoutControlGroupChart";
            this.layoutControlGroupChart.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupChart.Size = new System.Drawing.Size(857, 309);
            this.layoutControlGroupChart.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupChart.TextVisible = false;
            // 
            // layoutControlItemChart
            // 
            resources.ApplyResources(this.layoutControlItemChart, "layoutControlItemChart");
            this.layoutControlItemChart.Control = this.xtraScrollableControlChart;
            this.layoutControlItemChart.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemChart.MinSize = new System.Drawing.Size(5, 5);
            this.layoutControlItemChart.Name = "layoutControlItemChart";
            this.layoutControlItemChart.Size = new System.Drawing.Size(857, 309);
            this.layoutControlItemChart.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemChart.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemChart.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Control = this.gridControl1;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem2.Size = new System.Drawing.Size(215, 658);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // imageListToast
            // 
            this.imageListToast.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToast.ImageStream")));
            this.imageListToast.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListToast.Images.SetKeyName(0, "");
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCopy)});
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.MenuAppearance.HeaderItemAppearance.FontSizeDelta = ((int)(resources.GetObject("popupMenu.MenuAppearance.HeaderItemAppearance.FontSizeDelta")));
            this.popupMenu.MenuAppearance.HeaderItemAppearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("popupMenu.MenuAppearance.HeaderItemAppearance.FontStyleDelta")));
            this.popupMenu.MenuAppearance.HeaderItemAppearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("popupMenu.MenuAppearance.HeaderItemAppearance.GradientMode")));
            this.popupMenu.MenuAppearance.HeaderItemAppearance.Image = ((System.Drawing.Image)(resources.GetObject("popupMenu.MenuAppearance.HeaderItemAppearance.Image")));
            this.popupMenu.Name = "popupMenu";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.toolTipControllerTreeList.SetAllowHtmlText(this, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("$this.AllowHtmlText"))));
            this.Controls.Add(this.layoutControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "MeasureHistoryDisplayControl";
            this.toolTipControllerTreeList.SetTitle(this, resources.GetString("$this.Title"));
            this.toolTipControllerTreeList.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.toolTipControllerTreeList.SetToolTipIconType(this, ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("$this.ToolTipIconType"))));
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.measureHistoryDisplayDataCollectionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMeasuredValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxTimeInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(line)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPane)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListMeasuredValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlDescription)).EndInit();
            this.panelControlDescription.ResumeLayout(false);
            this.xtraScrollableControl2.ResumeLayout(false);
            this.xtraScrollableControl2.PerformLayout();
            this.xtraScrollableControlChart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItemLeftRight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
