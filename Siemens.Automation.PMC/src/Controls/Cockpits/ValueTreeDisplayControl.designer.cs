namespace Siemens.Automation.PMC.Controls.Cockpits
{
	public partial class ValueTreeDisplayControl : DisplayControl
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValueTreeDisplayControl));
			DevExpress.XtraCharts.CrosshairMousePosition crosshairMousePosition1 = new DevExpress.XtraCharts.CrosshairMousePosition();
			DevExpress.XtraCharts.SwiftPlotDiagram swiftPlotDiagram1 = new DevExpress.XtraCharts.SwiftPlotDiagram();
			DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView1 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
			DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView2 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
			this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
			this.repositoryItemTextEditProject = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.barRight = new DevExpress.XtraBars.Bar();
			this.barButtonItemCollapse = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExpand = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemShowDescription = new DevExpress.XtraBars.BarButtonItem();
			this.barChart = new DevExpress.XtraBars.Bar();
			this.barStaticItemRecordingDuration = new DevExpress.XtraBars.BarStaticItem();
			this.barEditItemTimeInterval = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemImageComboBoxTimeInterval = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.barButtonItemExport = new DevExpress.XtraBars.BarButtonItem();
			this.standaloneBarDockControlChart = new DevExpress.XtraBars.StandaloneBarDockControl();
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
			this.barButtonCurrentItem = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemCopy = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemAddAllPanes = new DevExpress.XtraBars.BarButtonItem();
			this.imageListChannels = new System.Windows.Forms.ImageList(this.components);
			this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
			this.popupMenuPane = new DevExpress.XtraBars.PopupMenu(this.components);
			this.treeListMeasuredValues = new Siemens.Automation.PMC.Controls.MeasuredValuesTree();
			this.colText = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colContent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colRegisterAddress = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.bindingSourceMeasuredValues = new System.Windows.Forms.BindingSource(this.components);
			this.toolTipControllerTreeList = new DevExpress.Utils.ToolTipController(this.components);
			this.panelControlDescription = new DevExpress.XtraEditors.PanelControl();
			this.xtraScrollableControl2 = new DevExpress.XtraEditors.XtraScrollableControl();
			this.lblPropertyDescription = new DevExpress.XtraEditors.LabelControl();
			this.lblPropertyTitle = new DevExpress.XtraEditors.LabelControl();
			this.xtraScrollableControlChart = new DevExpress.XtraEditors.XtraScrollableControl();
			this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
			this.treeListCloudGroups = new Siemens.Automation.PMC.Controls.CloudDataTreeList();
			this.colGroupText = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colGroupDirectory = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colSamplingPeriod = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.bindingSourceCloudGroups = new System.Windows.Forms.BindingSource(this.components);
			this.repositoryItemComboBoxSamplingPeriod = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItemTree = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemDescription = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroupChart = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItemBarChart = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemChart = new DevExpress.XtraLayout.LayoutControlItem();
			this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
			this.layoutControlItemCloud = new DevExpress.XtraLayout.LayoutControlItem();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.imageListToast = new System.Windows.Forms.ImageList(this.components);
			this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.popupMenuCloud = new DevExpress.XtraBars.PopupMenu(this.components);
			this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditProject)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxTimeInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuPane)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeListMeasuredValues)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceMeasuredValues)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlDescription)).BeginInit();
			this.panelControlDescription.SuspendLayout();
			this.xtraScrollableControl2.SuspendLayout();
			this.xtraScrollableControlChart.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
			this.layoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeListCloudGroups)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceCloudGroups)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxSamplingPeriod)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDescription)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupChart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBarChart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemChart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCloud)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuCloud)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
			this.SuspendLayout();
			// 
			// repositoryItemProgressBar1
			// 
			this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
			// 
			// repositoryItemTextEditProject
			// 
			resources.ApplyResources(this.repositoryItemTextEditProject, "repositoryItemTextEditProject");
			this.repositoryItemTextEditProject.Mask.EditMask = resources.GetString("repositoryItemTextEditProject.Mask.EditMask");
			this.repositoryItemTextEditProject.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("repositoryItemTextEditProject.Mask.IgnoreMaskBlank")));
			this.repositoryItemTextEditProject.Mask.SaveLiteral = ((bool)(resources.GetObject("repositoryItemTextEditProject.Mask.SaveLiteral")));
			this.repositoryItemTextEditProject.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemTextEditProject.Mask.ShowPlaceHolders")));
			this.repositoryItemTextEditProject.Name = "repositoryItemTextEditProject";
			// 
			// barManager
			// 
			this.barManager.AllowCustomization = false;
			this.barManager.AllowMoveBarOnToolbar = false;
			this.barManager.AllowQuickCustomization = false;
			this.barManager.AllowShowToolbarsPopup = false;
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
			this.barRight,
			this.barChart});
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.DockControls.Add(this.standaloneBarDockControlChart);
			this.barManager.Form = this;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.barButtonItemCollapse,
			this.barButtonItemExpand,
			this.barButtonItemShowDescription,
			this.barEditItemTimeInterval,
			this.barSubItemAddRemove,
			this.barButtonRemovePane,
			this.barButtonRemoveAllPanes,
			this.barButtonCurrentItem,
			this.barEditItem1,
			this.barEditItem2,
			this.barEditItem3,
			this.barEditItem4,
			this.barEditItem5,
			this.barEditItem6,
			this.barStaticItemRecordingDuration,
			this.barButtonItemExport,
			this.barButtonItemCopy,
			this.barButtonItemAddAllPanes});
			this.barManager.MaxItemId = 35;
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
			this.barRight.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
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
			this.barButtonItemShowDescription.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.barButtonItemShowDescription.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemShowDescription.Glyph")));
			this.barButtonItemShowDescription.Id = 2;
			this.barButtonItemShowDescription.Name = "barButtonItemShowDescription";
			this.barButtonItemShowDescription.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemShowDescription_ItemClick);
			// 
			// barChart
			// 
			this.barChart.BarName = "Chart";
			this.barChart.DockCol = 0;
			this.barChart.DockRow = 0;
			this.barChart.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.barChart.FloatLocation = new System.Drawing.Point(2329, 266);
			this.barChart.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemRecordingDuration),
			new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemTimeInterval),
			new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExport, true)});
			this.barChart.OptionsBar.AllowQuickCustomization = false;
			this.barChart.OptionsBar.DisableClose = true;
			this.barChart.OptionsBar.DisableCustomization = true;
			this.barChart.OptionsBar.DrawDragBorder = false;
			this.barChart.OptionsBar.UseWholeRow = true;
			this.barChart.StandaloneBarDockControl = this.standaloneBarDockControlChart;
			resources.ApplyResources(this.barChart, "barChart");
			// 
			// barStaticItemRecordingDuration
			// 
			resources.ApplyResources(this.barStaticItemRecordingDuration, "barStaticItemRecordingDuration");
			this.barStaticItemRecordingDuration.Id = 31;
			this.barStaticItemRecordingDuration.ItemAppearance.Normal.BackColor = ((System.Drawing.Color)(resources.GetObject("barStaticItemRecordingDuration.ItemAppearance.Normal.BackColor")));
			this.barStaticItemRecordingDuration.ItemAppearance.Normal.Options.UseBackColor = true;
			this.barStaticItemRecordingDuration.ItemInMenuAppearance.Normal.BackColor = ((System.Drawing.Color)(resources.GetObject("barStaticItemRecordingDuration.ItemInMenuAppearance.Normal.BackColor")));
			this.barStaticItemRecordingDuration.ItemInMenuAppearance.Normal.Options.UseBackColor = true;
			this.barStaticItemRecordingDuration.Name = "barStaticItemRecordingDuration";
			this.barStaticItemRecordingDuration.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// barEditItemTimeInterval
			// 
			resources.ApplyResources(this.barEditItemTimeInterval, "barEditItemTimeInterval");
			this.barEditItemTimeInterval.Edit = this.repositoryItemImageComboBoxTimeInterval;
			this.barEditItemTimeInterval.EditValue = 60;
			this.barEditItemTimeInterval.Id = 7;
			this.barEditItemTimeInterval.Name = "barEditItemTimeInterval";
			this.barEditItemTimeInterval.EditValueChanged += new System.EventHandler(this.barEditItemTimeInterval_EditValueChanged);
			// 
			// repositoryItemImageComboBoxTimeInterval
			// 
			resources.ApplyResources(this.repositoryItemImageComboBoxTimeInterval, "repositoryItemImageComboBoxTimeInterval");
			this.repositoryItemImageComboBoxTimeInterval.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxTimeInterval.Buttons"))))}
			);
			this.repositoryItemImageComboBoxTimeInterval.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxTimeInterval.Items"), resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items2")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxTimeInterval.Items3"), resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items5")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxTimeInterval.Items6"), resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items7"), ((int)(resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items8")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxTimeInterval.Items9"), resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items10"), ((int)(resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items11")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxTimeInterval.Items12"), resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items13"), ((int)(resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items14")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxTimeInterval.Items15"), resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items16"), ((int)(resources.GetObject("repositoryItemImageComboBoxTimeInterval.Items17"))))});
			this.repositoryItemImageComboBoxTimeInterval.Name = "repositoryItemImageComboBoxTimeInterval";
			// 
			// barButtonItemExport
			// 
			resources.ApplyResources(this.barButtonItemExport, "barButtonItemExport");
			this.barButtonItemExport.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemExport.Glyph")));
			this.barButtonItemExport.Id = 32;
			this.barButtonItemExport.Name = "barButtonItemExport";
			this.barButtonItemExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExport_ItemClick);
			// 
			// standaloneBarDockControlChart
			// 
			this.standaloneBarDockControlChart.CausesValidation = false;
			resources.ApplyResources(this.standaloneBarDockControlChart, "standaloneBarDockControlChart");
			this.standaloneBarDockControlChart.Name = "standaloneBarDockControlChart";
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			// 
			// barSubItemAddRemove
			// 
			resources.ApplyResources(this.barSubItemAddRemove, "barSubItemAddRemove");
			this.barSubItemAddRemove.Id = 8;
			this.barSubItemAddRemove.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barEditItem1, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
			new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem2),
			new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem3),
			new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem4),
			new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem5),
			new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem6)});
			this.barSubItemAddRemove.Name = "barSubItemAddRemove";
			// 
			// barEditItem1
			// 
			this.barEditItem1.Edit = this.repositoryItemCheckEdit1;
			this.barEditItem1.EditValue = false;
			this.barEditItem1.Id = 22;
			this.barEditItem1.Name = "barEditItem1";
			this.barEditItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			resources.ApplyResources(this.barEditItem1, "barEditItem1");
			this.barEditItem1.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.AllowFocused = false;
			resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
			this.repositoryItemCheckEdit1.AutoWidth = true;
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			this.repositoryItemCheckEdit1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit_EditValueChanging);
			this.repositoryItemCheckEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit_EditValueChanged);
			// 
			// barEditItem2
			// 
			this.barEditItem2.Edit = this.repositoryItemCheckEdit2;
			this.barEditItem2.EditValue = false;
			this.barEditItem2.Id = 23;
			this.barEditItem2.Name = "barEditItem2";
			this.barEditItem2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			resources.ApplyResources(this.barEditItem2, "barEditItem2");
			this.barEditItem2.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
			// 
			// repositoryItemCheckEdit2
			// 
			this.repositoryItemCheckEdit2.AllowFocused = false;
			this.repositoryItemCheckEdit2.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit2.Appearance.BackColor")));
			this.repositoryItemCheckEdit2.Appearance.Options.UseBackColor = true;
			this.repositoryItemCheckEdit2.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit2.AppearanceDisabled.BackColor")));
			this.repositoryItemCheckEdit2.AppearanceDisabled.Options.UseBackColor = true;
			this.repositoryItemCheckEdit2.AppearanceFocused.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit2.AppearanceFocused.BackColor")));
			this.repositoryItemCheckEdit2.AppearanceFocused.Options.UseBackColor = true;
			this.repositoryItemCheckEdit2.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit2.AppearanceReadOnly.BackColor")));
			this.repositoryItemCheckEdit2.AppearanceReadOnly.Options.UseBackColor = true;
			resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
			this.repositoryItemCheckEdit2.AutoWidth = true;
			this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
			this.repositoryItemCheckEdit2.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit_EditValueChanging);
			this.repositoryItemCheckEdit2.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit_EditValueChanged);
			// 
			// barEditItem3
			// 
			this.barEditItem3.Edit = this.repositoryItemCheckEdit3;
			this.barEditItem3.EditValue = false;
			this.barEditItem3.Id = 24;
			this.barEditItem3.Name = "barEditItem3";
			this.barEditItem3.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			resources.ApplyResources(this.barEditItem3, "barEditItem3");
			this.barEditItem3.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
			// 
			// repositoryItemCheckEdit3
			// 
			this.repositoryItemCheckEdit3.AllowFocused = false;
			this.repositoryItemCheckEdit3.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit3.Appearance.BackColor")));
			this.repositoryItemCheckEdit3.Appearance.Options.UseBackColor = true;
			this.repositoryItemCheckEdit3.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit3.AppearanceDisabled.BackColor")));
			this.repositoryItemCheckEdit3.AppearanceDisabled.Options.UseBackColor = true;
			this.repositoryItemCheckEdit3.AppearanceFocused.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit3.AppearanceFocused.BackColor")));
			this.repositoryItemCheckEdit3.AppearanceFocused.Options.UseBackColor = true;
			this.repositoryItemCheckEdit3.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit3.AppearanceReadOnly.BackColor")));
			this.repositoryItemCheckEdit3.AppearanceReadOnly.Options.UseBackColor = true;
			resources.ApplyResources(this.repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
			this.repositoryItemCheckEdit3.AutoWidth = true;
			this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
			this.repositoryItemCheckEdit3.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit_EditValueChanging);
			this.repositoryItemCheckEdit3.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit_EditValueChanged);
			// 
			// barEditItem4
			// 
			this.barEditItem4.Edit = this.repositoryItemCheckEdit4;
			this.barEditItem4.EditValue = false;
			this.barEditItem4.Id = 25;
			this.barEditItem4.Name = "barEditItem4";
			this.barEditItem4.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			resources.ApplyResources(this.barEditItem4, "barEditItem4");
			this.barEditItem4.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
			// 
			// repositoryItemCheckEdit4
			// 
			this.repositoryItemCheckEdit4.AllowFocused = false;
			this.repositoryItemCheckEdit4.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit4.Appearance.BackColor")));
			this.repositoryItemCheckEdit4.Appearance.Options.UseBackColor = true;
			this.repositoryItemCheckEdit4.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit4.AppearanceDisabled.BackColor")));
			this.repositoryItemCheckEdit4.AppearanceDisabled.Options.UseBackColor = true;
			this.repositoryItemCheckEdit4.AppearanceFocused.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit4.AppearanceFocused.BackColor")));
			this.repositoryItemCheckEdit4.AppearanceFocused.Options.UseBackColor = true;
			this.repositoryItemCheckEdit4.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit4.AppearanceReadOnly.BackColor")));
			this.repositoryItemCheckEdit4.AppearanceReadOnly.Options.UseBackColor = true;
			resources.ApplyResources(this.repositoryItemCheckEdit4, "repositoryItemCheckEdit4");
			this.repositoryItemCheckEdit4.AutoWidth = true;
			this.repositoryItemCheckEdit4.Name = "repositoryItemCheckEdit4";
			this.repositoryItemCheckEdit4.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit_EditValueChanging);
			this.repositoryItemCheckEdit4.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit_EditValueChanged);
			// 
			// barEditItem5
			// 
			this.barEditItem5.Edit = this.repositoryItemCheckEdit5;
			this.barEditItem5.EditValue = false;
			this.barEditItem5.Id = 26;
			this.barEditItem5.Name = "barEditItem5";
			this.barEditItem5.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			resources.ApplyResources(this.barEditItem5, "barEditItem5");
			this.barEditItem5.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
			// 
			// repositoryItemCheckEdit5
			// 
			this.repositoryItemCheckEdit5.AllowFocused = false;
			this.repositoryItemCheckEdit5.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit5.Appearance.BackColor")));
			this.repositoryItemCheckEdit5.Appearance.Options.UseBackColor = true;
			this.repositoryItemCheckEdit5.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit5.AppearanceDisabled.BackColor")));
			this.repositoryItemCheckEdit5.AppearanceDisabled.Options.UseBackColor = true;
			this.repositoryItemCheckEdit5.AppearanceFocused.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit5.AppearanceFocused.BackColor")));
			this.repositoryItemCheckEdit5.AppearanceFocused.Options.UseBackColor = true;
			this.repositoryItemCheckEdit5.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit5.AppearanceReadOnly.BackColor")));
			this.repositoryItemCheckEdit5.AppearanceReadOnly.Options.UseBackColor = true;
			resources.ApplyResources(this.repositoryItemCheckEdit5, "repositoryItemCheckEdit5");
			this.repositoryItemCheckEdit5.AutoWidth = true;
			this.repositoryItemCheckEdit5.Name = "repositoryItemCheckEdit5";
			this.repositoryItemCheckEdit5.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit_EditValueChanging);
			this.repositoryItemCheckEdit5.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit_EditValueChanged);
			// 
			// barEditItem6
			// 
			this.barEditItem6.Edit = this.repositoryItemCheckEdit6;
			this.barEditItem6.EditValue = false;
			this.barEditItem6.Id = 27;
			this.barEditItem6.Name = "barEditItem6";
			this.barEditItem6.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			resources.ApplyResources(this.barEditItem6, "barEditItem6");
			this.barEditItem6.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
			// 
			// repositoryItemCheckEdit6
			// 
			this.repositoryItemCheckEdit6.AllowFocused = false;
			this.repositoryItemCheckEdit6.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit6.Appearance.BackColor")));
			this.repositoryItemCheckEdit6.Appearance.Options.UseBackColor = true;
			this.repositoryItemCheckEdit6.AppearanceDisabled.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit6.AppearanceDisabled.BackColor")));
			this.repositoryItemCheckEdit6.AppearanceDisabled.Options.UseBackColor = true;
			this.repositoryItemCheckEdit6.AppearanceFocused.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit6.AppearanceFocused.BackColor")));
			this.repositoryItemCheckEdit6.AppearanceFocused.Options.UseBackColor = true;
			this.repositoryItemCheckEdit6.AppearanceReadOnly.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemCheckEdit6.AppearanceReadOnly.BackColor")));
			this.repositoryItemCheckEdit6.AppearanceReadOnly.Options.UseBackColor = true;
			resources.ApplyResources(this.repositoryItemCheckEdit6, "repositoryItemCheckEdit6");
			this.repositoryItemCheckEdit6.AutoWidth = true;
			this.repositoryItemCheckEdit6.Name = "repositoryItemCheckEdit6";
			this.repositoryItemCheckEdit6.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit_EditValueChanging);
			this.repositoryItemCheckEdit6.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit_EditValueChanged);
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
			// barButtonCurrentItem
			// 
			resources.ApplyResources(this.barButtonCurrentItem, "barButtonCurrentItem");
			this.barButtonCurrentItem.Id = 20;
			this.barButtonCurrentItem.Name = "barButtonCurrentItem";
			// 
			// barButtonItemCopy
			// 
			resources.ApplyResources(this.barButtonItemCopy, "barButtonItemCopy");
			this.barButtonItemCopy.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemCopy.Glyph")));
			this.barButtonItemCopy.Id = 33;
			this.barButtonItemCopy.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemCopy.LargeGlyph")));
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
			// imageListChannels
			// 
			this.imageListChannels.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListChannels.ImageStream")));
			this.imageListChannels.TransparentColor = System.Drawing.Color.Empty;
			this.imageListChannels.Images.SetKeyName(0, "_mp.png");
			this.imageListChannels.Images.SetKeyName(1, "Channelgroup");
			this.imageListChannels.Images.SetKeyName(2, "Category");
			this.imageListChannels.Images.SetKeyName(3, "Channel");
			this.imageListChannels.Images.SetKeyName(4, "icon78_transparent.png");
			// 
			// chartControl1
			// 
			this.chartControl1.CrosshairOptions.ArgumentLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
			this.chartControl1.CrosshairOptions.ArgumentLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
			crosshairMousePosition1.OffsetX = 8;
			crosshairMousePosition1.OffsetY = 8;
			this.chartControl1.CrosshairOptions.CommonLabelPosition = crosshairMousePosition1;
			this.chartControl1.CrosshairOptions.HighlightPoints = false;
			this.chartControl1.CrosshairOptions.ValueLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
			swiftPlotDiagram1.AxisX.GridLines.Color = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(204)))), ((int)(((byte)(206)))), ((int)(((byte)(219)))));
			swiftPlotDiagram1.AxisX.GridLines.Visible = true;
			swiftPlotDiagram1.AxisX.VisibleInPanesSerializable = "-1";
			swiftPlotDiagram1.AxisY.GridLines.Color = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(204)))), ((int)(((byte)(206)))), ((int)(((byte)(219)))));
			swiftPlotDiagram1.AxisY.VisibleInPanesSerializable = "-1";
			this.chartControl1.Diagram = swiftPlotDiagram1;
			this.chartControl1.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
			resources.ApplyResources(this.chartControl1, "chartControl1");
			this.chartControl1.Name = "chartControl1";
			series1.View = swiftPlotSeriesView1;
			this.chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
			series1};
			this.chartControl1.SeriesTemplate.View = swiftPlotSeriesView2;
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
			this.popupMenuPane.MenuAppearance.HeaderItemAppearance.BackColor = ((System.Drawing.Color)(resources.GetObject("popupMenuPane.MenuAppearance.HeaderItemAppearance.BackColor")));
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
			this.treeListMeasuredValues.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListMeasuredValues_AfterExpand);
			this.treeListMeasuredValues.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListMeasuredValues_AfterCollapse);
			this.treeListMeasuredValues.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.treeListMeasuredValues_BeforeCheckNode);
			this.treeListMeasuredValues.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListMeasuredValues_AfterCheckNode);
			this.treeListMeasuredValues.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.treeListMeasuredValues_NodeChanged);
			this.treeListMeasuredValues.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListMeasuredValues_FocusedNodeChanged);
			this.treeListMeasuredValues.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeListMeasuredValues_CustomDrawNodeCell);
			this.treeListMeasuredValues.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.treeListMeasuredValues_CustomDrawNodeCheckBox);
			this.treeListMeasuredValues.LayoutUpdated += new System.EventHandler(this.treeListMeasuredValues_LayoutUpdated);
			this.treeListMeasuredValues.SizeChanged += new System.EventHandler(this.treeListMeasuredValues_SizeChanged);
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
			this.panelControlDescription.Controls.Add(this.xtraScrollableControl2);
			resources.ApplyResources(this.panelControlDescription, "panelControlDescription");
			this.panelControlDescription.Name = "panelControlDescription";
			// 
			// xtraScrollableControl2
			// 
			this.xtraScrollableControl2.Controls.Add(this.lblPropertyDescription);
			this.xtraScrollableControl2.Controls.Add(this.lblPropertyTitle);
			resources.ApplyResources(this.xtraScrollableControl2, "xtraScrollableControl2");
			this.xtraScrollableControl2.Name = "xtraScrollableControl2";
			// 
			// lblPropertyDescription
			// 
			this.lblPropertyDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources(this.lblPropertyDescription, "lblPropertyDescription");
			this.lblPropertyDescription.Name = "lblPropertyDescription";
			// 
			// lblPropertyTitle
			// 
			this.lblPropertyTitle.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblPropertyTitle.Appearance.Font")));
			resources.ApplyResources(this.lblPropertyTitle, "lblPropertyTitle");
			this.lblPropertyTitle.Name = "lblPropertyTitle";
			// 
			// xtraScrollableControlChart
			// 
			this.xtraScrollableControlChart.AlwaysScrollActiveControlIntoView = false;
			this.xtraScrollableControlChart.Controls.Add(this.chartControl1);
			resources.ApplyResources(this.xtraScrollableControlChart, "xtraScrollableControlChart");
			this.xtraScrollableControlChart.Name = "xtraScrollableControlChart";
			this.xtraScrollableControlChart.ScrollBarSmallChange = 80;
			// 
			// layoutControl
			// 
			this.layoutControl.AllowCustomization = false;
			this.layoutControl.Appearance.Control.BorderColor = ((System.Drawing.Color)(resources.GetObject("layoutControl.Appearance.Control.BorderColor")));
			this.layoutControl.Appearance.Control.Options.UseBorderColor = true;
			this.layoutControl.Controls.Add(this.treeListCloudGroups);
			this.layoutControl.Controls.Add(this.panelControlDescription);
			this.layoutControl.Controls.Add(this.standaloneBarDockControlChart);
			this.layoutControl.Controls.Add(this.xtraScrollableControlChart);
			this.layoutControl.Controls.Add(this.treeListMeasuredValues);
			resources.ApplyResources(this.layoutControl, "layoutControl");
			this.layoutControl.Name = "layoutControl";
			this.layoutControl.OptionsCustomizationForm.AllowHandleDeleteKey = false;
			this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2715, 474, 380, 693);
			this.layoutControl.Root = this.Root;
			// 
			// treeListCloudGroups
			// 
			this.treeListCloudGroups.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
			this.colGroupText,
			this.colGroupDirectory,
			this.colSamplingPeriod});
			this.treeListCloudGroups.DataSource = this.bindingSourceCloudGroups;
			this.treeListCloudGroups.KeyFieldName = "Id";
			resources.ApplyResources(this.treeListCloudGroups, "treeListCloudGroups");
			this.treeListCloudGroups.Name = "treeListCloudGroups";
			this.treeListCloudGroups.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
			this.treeListCloudGroups.OptionsBehavior.ImmediateEditor = false;
			this.treeListCloudGroups.OptionsBehavior.KeepSelectedOnClick = false;
			this.treeListCloudGroups.OptionsCustomization.AllowColumnMoving = false;
			this.treeListCloudGroups.OptionsCustomization.AllowQuickHideColumns = false;
			this.treeListCloudGroups.OptionsFilter.AllowColumnMRUFilterList = false;
			this.treeListCloudGroups.OptionsFilter.AllowFilterEditor = false;
			this.treeListCloudGroups.OptionsFilter.AllowMRUFilterList = false;
			this.treeListCloudGroups.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Extended;
			this.treeListCloudGroups.OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;
			this.treeListCloudGroups.OptionsFind.AllowFindPanel = true;
			this.treeListCloudGroups.OptionsFind.FindMode = DevExpress.XtraTreeList.FindMode.Always;
			this.treeListCloudGroups.OptionsFind.ShowClearButton = false;
			this.treeListCloudGroups.OptionsFind.ShowFindButton = false;
			this.treeListCloudGroups.OptionsLayout.AddNewColumns = false;
			this.treeListCloudGroups.OptionsMenu.EnableColumnMenu = false;
			this.treeListCloudGroups.OptionsMenu.EnableFooterMenu = false;
			this.treeListCloudGroups.OptionsPrint.PrintReportFooter = false;
			this.treeListCloudGroups.OptionsPrint.UsePrintStyles = false;
			this.treeListCloudGroups.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.treeListCloudGroups.OptionsSelection.MultiSelect = true;
			this.treeListCloudGroups.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFocus;
			this.treeListCloudGroups.OptionsView.ShowCheckBoxes = true;
			this.treeListCloudGroups.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
			this.treeListCloudGroups.OptionsView.ShowIndicator = false;
			this.treeListCloudGroups.OptionsView.ShowVertLines = false;
			this.treeListCloudGroups.ParentFieldName = "Parent";
			this.treeListCloudGroups.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemComboBoxSamplingPeriod});
			this.treeListCloudGroups.SelectImageList = this.imageListChannels;
			this.treeListCloudGroups.CustomNodeCellEditForEditing += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeListCloudGroups_CustomNodeCellEditForEditing);
			this.treeListCloudGroups.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListCloudGroups_AfterCheckNode);
			this.treeListCloudGroups.SelectionChanged += new System.EventHandler(this.treeListCloudGroups_SelectionChanged);
			this.treeListCloudGroups.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeListCloudGroups_CustomDrawNodeCell);
			this.treeListCloudGroups.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.treeListCloudGroups_CustomDrawNodeCheckBox);
			this.treeListCloudGroups.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeListCloudGroups_CellValueChanging);
			this.treeListCloudGroups.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeListCloudGroups_CellValueChanged);
			this.treeListCloudGroups.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeListCloudGroups_ShowingEditor);
			this.treeListCloudGroups.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeListCloudGroups_MouseUp);
			// 
			// colGroupText
			// 
			resources.ApplyResources(this.colGroupText, "colGroupText");
			this.colGroupText.FieldName = "Content";
			this.colGroupText.Name = "colGroupText";
			// 
			// colGroupDirectory
			// 
			resources.ApplyResources(this.colGroupDirectory, "colGroupDirectory");
			this.colGroupDirectory.FieldName = "Directory";
			this.colGroupDirectory.Name = "colGroupDirectory";
			this.colGroupDirectory.OptionsColumn.ReadOnly = true;
			// 
			// colSamplingPeriod
			// 
			resources.ApplyResources(this.colSamplingPeriod, "colSamplingPeriod");
			this.colSamplingPeriod.FieldName = "SamplingPeriod";
			this.colSamplingPeriod.Name = "colSamplingPeriod";
			// 
			// repositoryItemComboBoxSamplingPeriod
			// 
			resources.ApplyResources(this.repositoryItemComboBoxSamplingPeriod, "repositoryItemComboBoxSamplingPeriod");
			this.repositoryItemComboBoxSamplingPeriod.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxSamplingPeriod.Buttons"))))}
			);
			this.repositoryItemComboBoxSamplingPeriod.Items.AddRange(new object[] {
			resources.GetString("repositoryItemComboBoxSamplingPeriod.Items"),
			resources.GetString("repositoryItemComboBoxSamplingPeriod.Items1"),
			resources.GetString("repositoryItemComboBoxSamplingPeriod.Items2"),
			resources.GetString("repositoryItemComboBoxSamplingPeriod.Items3"),
			resources.GetString("repositoryItemComboBoxSamplingPeriod.Items4"),
			resources.GetString("repositoryItemComboBoxSamplingPeriod.Items5"),
			resources.GetString("repositoryItemComboBoxSamplingPeriod.Items6"),
			resources.GetString("repositoryItemComboBoxSamplingPeriod.Items7"),
			resources.GetString("repositoryItemComboBoxSamplingPeriod.Items8"),
			resources.GetString("repositoryItemComboBoxSamplingPeriod.Items9"),
			resources.GetString("repositoryItemComboBoxSamplingPeriod.Items10"),
			resources.GetString("repositoryItemComboBoxSamplingPeriod.Items11")});
			this.repositoryItemComboBoxSamplingPeriod.Name = "repositoryItemComboBoxSamplingPeriod";
			// 
			// Root
			// 
			resources.ApplyResources(this.Root, "Root");
			this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlGroup1,
			this.layoutControlGroupChart,
			this.splitterItem1,
			this.layoutControlItemCloud});
			this.Root.Location = new System.Drawing.Point(0, 0);
			this.Root.Name = "Root";
			this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.Root.Size = new System.Drawing.Size(636, 420);
			this.Root.TextVisible = false;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.AppearanceTabPage.PageClient.BorderColor = ((System.Drawing.Color)(resources.GetObject("layoutControlGroup1.AppearanceTabPage.PageClient.BorderColor")));
			this.layoutControlGroup1.AppearanceTabPage.PageClient.Options.UseBorderColor = true;
			resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItemTree,
			this.layoutControlItemDescription});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(634, 218);
			this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItemTree
			// 
			this.layoutControlItemTree.Control = this.treeListMeasuredValues;
			resources.ApplyResources(this.layoutControlItemTree, "layoutControlItemTree");
			this.layoutControlItemTree.ImageToTextDistance = 0;
			this.layoutControlItemTree.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItemTree.MinSize = new System.Drawing.Size(104, 24);
			this.layoutControlItemTree.Name = "layoutControlItemTree";
			this.layoutControlItemTree.Size = new System.Drawing.Size(634, 172);
			this.layoutControlItemTree.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItemTree.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemTree.TextVisible = false;
			// 
			// layoutControlItemDescription
			// 
			this.layoutControlItemDescription.Control = this.panelControlDescription;
			resources.ApplyResources(this.layoutControlItemDescription, "layoutControlItemDescription");
			this.layoutControlItemDescription.ImageToTextDistance = 0;
			this.layoutControlItemDescription.Location = new System.Drawing.Point(0, 172);
			this.layoutControlItemDescription.Name = "layoutControlItemDescription";
			this.layoutControlItemDescription.Size = new System.Drawing.Size(634, 46);
			this.layoutControlItemDescription.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemDescription.TextVisible = false;
			// 
			// layoutControlGroupChart
			// 
			resources.ApplyResources(this.layoutControlGroupChart, "layoutControlGroupChart");
			this.layoutControlGroupChart.GroupBordersVisible = false;
			this.layoutControlGroupChart.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItemBarChart,
			this.layoutControlItemChart});
			this.layoutControlGroupChart.Location = new System.Drawing.Point(0, 224);
			this.layoutControlGroupChart.Name = "layoutControlGroupChart";
			this.layoutControlGroupChart.Size = new System.Drawing.Size(317, 194);
			// 
			// layoutControlItemBarChart
			// 
			this.layoutControlItemBarChart.Control = this.standaloneBarDockControlChart;
			resources.ApplyResources(this.layoutControlItemBarChart, "layoutControlItemBarChart");
			this.layoutControlItemBarChart.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItemBarChart.Name = "layoutControlItemBarChart";
			this.layoutControlItemBarChart.Size = new System.Drawing.Size(317, 45);
			this.layoutControlItemBarChart.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemBarChart.TextVisible = false;
			// 
			// layoutControlItemChart
			// 
			this.layoutControlItemChart.Control = this.xtraScrollableControlChart;
			resources.ApplyResources(this.layoutControlItemChart, "layoutControlItemChart");
			this.layoutControlItemChart.Location = new System.Drawing.Point(0, 45);
			this.layoutControlItemChart.Name = "layoutControlItemChart";
			this.layoutControlItemChart.Size = new System.Drawing.Size(317, 149);
			this.layoutControlItemChart.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemChart.TextVisible = false;
			// 
			// splitterItem1
			// 
			this.splitterItem1.AllowHotTrack = true;
			resources.ApplyResources(this.splitterItem1, "splitterItem1");
			this.splitterItem1.Location = new System.Drawing.Point(0, 218);
			this.splitterItem1.Name = "splitterItem1";
			this.splitterItem1.ResizeMode = DevExpress.XtraLayout.SplitterItemResizeMode.AllSiblings;
			this.splitterItem1.Size = new System.Drawing.Size(634, 6);
			// 
			// layoutControlItemCloud
			// 
			this.layoutControlItemCloud.Control = this.treeListCloudGroups;
			this.layoutControlItemCloud.Location = new System.Drawing.Point(317, 224);
			this.layoutControlItemCloud.Name = "layoutControlItemCloud";
			this.layoutControlItemCloud.Size = new System.Drawing.Size(317, 194);
			this.layoutControlItemCloud.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemCloud.TextVisible = false;
			this.layoutControlItemCloud.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// timer
			// 
			this.timer.Interval = 1000;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// imageListToast
			// 
			this.imageListToast.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToast.ImageStream")));
			this.imageListToast.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListToast.Images.SetKeyName(0, "icon79_transparent.png");
			// 
			// popupMenu
			// 
			this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCopy)});
			this.popupMenu.Manager = this.barManager;
			this.popupMenu.Name = "popupMenu";
			// 
			// popupMenuCloud
			// 
			this.popupMenuCloud.Manager = this.barManager;
			this.popupMenuCloud.Name = "popupMenuCloud";
			// 
			// popupMenu1
			// 
			this.popupMenu1.Manager = this.barManager;
			this.popupMenu1.Name = "popupMenu1";
			// 
			// ValueTreeDisplayControl
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.layoutControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "ValueTreeDisplayControl";
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditProject)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxTimeInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuPane)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeListMeasuredValues)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceMeasuredValues)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlDescription)).EndInit();
			this.panelControlDescription.ResumeLayout(false);
			this.xtraScrollableControl2.ResumeLayout(false);
			this.xtraScrollableControl2.PerformLayout();
			this.xtraScrollableControlChart.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
			this.layoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeListCloudGroups)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceCloudGroups)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxSamplingPeriod)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDescription)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupChart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBarChart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemChart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCloud)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuCloud)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.ComponentModel.Container components;
		private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditProject;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.Bar barRight;
		private DevExpress.XtraBars.BarButtonItem barButtonItemCollapse;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExpand;
		private DevExpress.XtraBars.BarButtonItem barButtonItemShowDescription;
		private DevExpress.XtraBars.Bar barChart;
		private DevExpress.XtraBars.BarStaticItem barStaticItemRecordingDuration;
		private DevExpress.XtraBars.BarEditItem barEditItemTimeInterval;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxTimeInterval;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExport;
		private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControlChart;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarSubItem barSubItemAddRemove;
		private DevExpress.XtraBars.BarEditItem barEditItem1;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DevExpress.XtraBars.BarEditItem barEditItem2;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
		private DevExpress.XtraBars.BarEditItem barEditItem3;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
		private DevExpress.XtraBars.BarEditItem barEditItem4;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit4;
		private DevExpress.XtraBars.BarEditItem barEditItem5;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit5;
		private DevExpress.XtraBars.BarEditItem barEditItem6;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit6;
		private DevExpress.XtraBars.BarButtonItem barButtonRemovePane;
		private DevExpress.XtraBars.BarButtonItem barButtonRemoveAllPanes;
		private DevExpress.XtraBars.BarButtonItem barButtonCurrentItem;
		private DevExpress.XtraBars.BarButtonItem barButtonItemCopy;
		private DevExpress.XtraBars.BarButtonItem barButtonItemAddAllPanes;
		private System.Windows.Forms.ImageList imageListChannels;
		private DevExpress.XtraBars.PopupMenu popupMenuPane;
		private Siemens.Automation.PMC.Controls.MeasuredValuesTree treeListMeasuredValues;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colText;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colContent;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colRegisterAddress;
		private System.Windows.Forms.BindingSource bindingSourceMeasuredValues;
		private DevExpress.Utils.ToolTipController toolTipControllerTreeList;
		private DevExpress.XtraEditors.PanelControl panelControlDescription;
		private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl2;
		private DevExpress.XtraEditors.LabelControl lblPropertyDescription;
		private DevExpress.XtraEditors.LabelControl lblPropertyTitle;
		private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlChart;
		private DevExpress.XtraLayout.LayoutControl layoutControl;
		private Siemens.Automation.PMC.Controls.CloudDataTreeList treeListCloudGroups;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colGroupText;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colGroupDirectory;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colSamplingPeriod;
		private System.Windows.Forms.BindingSource bindingSourceCloudGroups;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxSamplingPeriod;
		private DevExpress.XtraLayout.LayoutControlGroup Root;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemTree;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDescription;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupChart;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemBarChart;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemChart;
		private DevExpress.XtraLayout.SplitterItem splitterItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCloud;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.ImageList imageListToast;
		private DevExpress.XtraBars.PopupMenu popupMenu;
		private DevExpress.XtraBars.PopupMenu popupMenuCloud;
		private DevExpress.XtraBars.PopupMenu popupMenu1;
		private DevExpress.XtraCharts.ChartControl chartControl1;
	}
}
