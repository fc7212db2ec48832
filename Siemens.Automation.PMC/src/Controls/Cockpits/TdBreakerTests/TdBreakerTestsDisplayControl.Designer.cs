using Siemens.Automation.PMC.Business.Devices.TD.Action;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    partial class TdBreakerTestsDisplayControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        private System.Windows.Forms.BindingSource testDataBindingSource;
        private System.Windows.Forms.ImageList imageListTestResults;

        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
        private DevExpress.XtraTreeList.TreeList treeList;
        private ItemGrid itemGrid;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colDetails;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditDeviceId;
        private System.Windows.Forms.ImageList imageListStatusIndicators;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colOID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colStatusImageIndex;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar barRight;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCollapse;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExpand;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCreateDevice;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDelete;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSync;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRunLTest;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRunSTest;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRunITest;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRunNTest;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRunGTest;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRunTransformerTest;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRunMeterTest;
        private DevExpress.XtraBars.BarButtonItem barButtonItemUpload;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLoadFile;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExport;
        private DevExpress.XtraBars.BarButtonItem barButtonItemResetTestLog;

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the content of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TdBreakerTestsDisplayControl));
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition styleFormatCondition = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDetails = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colOID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colStatusImageIndex = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemLookUpEditDeviceId = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.imageListTestResults = new System.Windows.Forms.ImageList(this.components);
            this.itemGrid = new Siemens.Automation.PMC.Controls.ItemGrid();
            this.testDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageListStatusIndicators = new System.Windows.Forms.ImageList(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barRight = new DevExpress.XtraBars.Bar();
            this.barButtonItemCollapse = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExpand = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCreateDevice = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSync = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRunLTest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRunSTest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRunITest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRunNTest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRunGTest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRunTransformerTest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRunMeterTest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpload = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLoadFile = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetTestLog = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExport = new DevExpress.XtraBars.BarButtonItem();

            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditDeviceId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl
            // 
            resources.ApplyResources(this.splitContainerControl, "splitContainerControl");
            this.splitContainerControl.Name = "splitContainerControl";
            // 
            // splitContainerControl.Panel1
            // 
            this.splitContainerControl.Panel1.Controls.Add(this.treeList);
            resources.ApplyResources(this.splitContainerControl.Panel1, "splitContainerControl.Panel1");
            // 
            // splitContainerControl.Panel2
            // 
            this.splitContainerControl.Panel2.Controls.Add(this.itemGrid);
            resources.ApplyResources(this.splitContainerControl.Panel2, "splitContainerControl.Panel2");
            this.splitContainerControl.SplitterPosition = 298;
            // 
            // treeList
            // 
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colDetails,
            this.colOID,
            this.colStatusImageIndex});
            this.treeList.CustomizationFormBounds = new System.Drawing.Rectangle(125, 422, 216, 178);
            resources.ApplyResources(this.treeList, "treeList");
            styleFormatCondition.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("resource.ForeColor")));
            styleFormatCondition.Appearance.Options.UseForeColor = true;
            styleFormatCondition.ApplyToRow = true;
            styleFormatCondition.Column = this.colStatusImageIndex;
            styleFormatCondition.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
            styleFormatCondition.Value1 = 1;
            this.treeList.FormatConditions.AddRange(new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition[] {
            styleFormatCondition});
            this.treeList.ImageIndexFieldName = "MainImageIndex";
            this.treeList.Name = "treeList";
            this.treeList.OptionsBehavior.AllowIncrementalSearch = true;
            this.treeList.OptionsBehavior.ExpandNodesOnIncrementalSearch = true;
            this.treeList.OptionsBehavior.ImmediateEditor = false;
            this.treeList.OptionsBehavior.ResizeNodes = false;
            this.treeList.OptionsMenu.EnableColumnMenu = false;
            this.treeList.OptionsMenu.EnableFooterMenu = false;
            this.treeList.OptionsSelection.MultiSelect = true;
            this.treeList.OptionsView.AutoWidth = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEditDeviceId});
            this.treeList.SelectImageList = this.imageListTestResults;
            this.treeList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeList_CustomNodeCellEdit);
            this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
            this.treeList.CustomDrawNodeImages += new DevExpress.XtraTreeList.CustomDrawNodeImagesEventHandler(this.treeList_CustomDrawNodeImages);
            this.treeList.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeList_CellValueChanging);
            this.treeList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeList_CellValueChanged);
            this.treeList.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeList_ShowingEditor);
            this.treeList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeList_KeyDown);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowSort = false;
            // 
            // colDetails
            // 
            resources.ApplyResources(this.colDetails, "colDetails");
            this.colDetails.FieldName = "Details";
            this.colDetails.Name = "colDetails";
            this.colDetails.OptionsColumn.AllowEdit = false;
            this.colDetails.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colDetails.OptionsColumn.AllowSort = false;
            // 
            // colOID
            // 
            resources.ApplyResources(this.colOID, "colOID");
            this.colOID.FieldName = "OID";
            this.colOID.Name = "colOID";
            this.colOID.OptionsColumn.AllowEdit = false;
            this.colOID.OptionsColumn.AllowFocus = false;
            this.colOID.OptionsColumn.AllowMove = false;
            this.colOID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colOID.OptionsColumn.AllowSize = false;
            this.colOID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // colStatusImageIndex
            // 
            this.colStatusImageIndex.FieldName = "StatusImageIndex";
            this.colStatusImageIndex.Name = "colStatusImageIndex";
            this.colStatusImageIndex.OptionsColumn.AllowSort = false;
            // 
            // repositoryItemLookUpEditDeviceId
            // 
            resources.ApplyResources(this.repositoryItemLookUpEditDeviceId, "repositoryItemLookUpEditDeviceId");
            this.repositoryItemLookUpEditDeviceId.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this.repositoryItemLookUpEditDeviceId.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemLookUpEditDeviceId.Buttons"))))});
            this.repositoryItemLookUpEditDeviceId.Name = "repositoryItemLookUpEditDeviceId";
            this.repositoryItemLookUpEditDeviceId.EditValueChanged += new System.EventHandler(this.repositoryItemLookUpEditDeviceId_EditValueChanged);
            // 
            // imageListTestResults
            // 
            this.imageListTestResults.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTestResults.ImageStream")));
            this.imageListTestResults.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTestResults.Images.SetKeyName(0, "3VATest_L.png");
            this.imageListTestResults.Images.SetKeyName(1, "3VATest_S.png");
            this.imageListTestResults.Images.SetKeyName(2, "3VATest_I.png");
            this.imageListTestResults.Images.SetKeyName(3, "3VATest_N.png");
            this.imageListTestResults.Images.SetKeyName(4, "3VATest_G.png");
            this.imageListTestResults.Images.SetKeyName(5, "3VATest_TR.png");
            this.imageListTestResults.Images.SetKeyName(6, "3VATest_ME.png");
            this.imageListTestResults.Images.SetKeyName(7, "3VA2.png");
            this.imageListTestResults.Images.SetKeyName(8, "TD500Report.png");
            // 
            // itemGrid
            // 
            resources.ApplyResources(this.itemGrid, "itemGrid");
            this.itemGrid.BackColor = System.Drawing.SystemColors.Window;
            this.itemGrid.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(151)))), ((int)(((byte)(176)))));
            this.itemGrid.BorderWidth = 0;
            this.itemGrid.FontContent = new System.Drawing.Font("Tahoma", 8F);
            this.itemGrid.IsCustomizedSize = false;
            this.itemGrid.IsShownOnlyDiffs = false;
            this.itemGrid.Name = "itemGrid";
            this.itemGrid.ReadOnly = true;
            this.itemGrid.ShowBorder = false;
            this.itemGrid.ShowContentAsColumn = true;
            this.itemGrid.ShowDescriptionField = false;
            this.itemGrid.ShowErrorMessage = null;
            this.itemGrid.ShowHeader = false;
            // 
            // testDataBindingSource
            // 
            this.testDataBindingSource.DataSource = typeof(Siemens.Automation.PMC.Controls.Cockpits.TestDataRoot);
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
            // imageListStatusIndicators
            // 
            this.imageListStatusIndicators.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStatusIndicators.ImageStream")));
            this.imageListStatusIndicators.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStatusIndicators.Images.SetKeyName(0, "TD500Okay.png");
            this.imageListStatusIndicators.Images.SetKeyName(1, "TD500Error.png");
            this.imageListStatusIndicators.Images.SetKeyName(2, "TD500Abort.png");
            // 
            // barManager
            // 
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
            this.barButtonItemCreateDevice,
            this.barButtonItemDelete,
            this.barButtonItemSync,
            this.barButtonItemRunLTest,
            this.barButtonItemRunSTest,
            this.barButtonItemRunITest,
            this.barButtonItemRunNTest,
            this.barButtonItemRunGTest,
            this.barButtonItemRunTransformerTest,
            this.barButtonItemRunMeterTest,
            this.barButtonItemUpload,
            this.barButtonItemLoadFile,
            this.barButtonItemExport,
            this.barButtonItemResetTestLog});
            this.barManager.MaxItemId = 16;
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
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCreateDevice, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSync, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRunLTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRunSTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRunITest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRunNTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRunGTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRunTransformerTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRunMeterTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUpload, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLoadFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetTestLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExport)});
            this.barRight.OptionsBar.AllowQuickCustomization = false;
            this.barRight.OptionsBar.DisableCustomization = true;
            this.barRight.OptionsBar.DrawBorder = false;
            this.barRight.OptionsBar.DrawDragBorder = false;
            this.barRight.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barRight, "barRight");
            // 
            // barButtonItemCollapse
            // 
            this.barButtonItemCollapse.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemCollapse, "barButtonItemCollapse");
            this.barButtonItemCollapse.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemCollapse.Glyph")));
            this.barButtonItemCollapse.Id = 0;
            this.barButtonItemCollapse.Name = "barButtonItemCollapse";
            this.barButtonItemCollapse.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCollapse_ItemClick);
            // 
            // barButtonItemExpand
            // 
            this.barButtonItemExpand.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemExpand, "barButtonItemExpand");
            this.barButtonItemExpand.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemExpand.Glyph")));
            this.barButtonItemExpand.Id = 1;
            this.barButtonItemExpand.Name = "barButtonItemExpand";
            this.barButtonItemExpand.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExpand_ItemClick);
            // 
            // barButtonItemCreateDevice
            // 
            this.barButtonItemCreateDevice.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemCreateDevice, "barButtonItemCreateDevice");
            this.barButtonItemCreateDevice.Enabled = false;
            this.barButtonItemCreateDevice.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemCreateDevice.Glyph")));
            this.barButtonItemCreateDevice.Id = 2;
            this.barButtonItemCreateDevice.Name = "barButtonItemCreateDevice";
            this.barButtonItemCreateDevice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCreateDevice_ItemClick);
            // 
            // barButtonItemDelete
            // 
            this.barButtonItemDelete.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemDelete, "barButtonItemDelete");
            this.barButtonItemDelete.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemDelete.Glyph")));
            this.barButtonItemDelete.Id = 3;
            this.barButtonItemDelete.Name = "barButtonItemDelete";
            this.barButtonItemDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDelete_ItemClick);
            // 
            // barButtonItemSync
            // 
            this.barButtonItemSync.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemSync, "barButtonItemSync");
            this.barButtonItemSync.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemSync.Glyph")));
            this.barButtonItemSync.Id = 4;
            this.barButtonItemSync.Name = "barButtonItemSync";
            this.barButtonItemSync.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSync_ItemClick);
            // 
            // barButtonItemRunLTest
            // 
            this.barButtonItemRunLTest.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemRunLTest, "barButtonItemRunLTest");
            this.barButtonItemRunLTest.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemRunLTest.Glyph")));
            this.barButtonItemRunLTest.Id = 5;
            this.barButtonItemRunLTest.Name = "barButtonItemRunLTest";
            this.barButtonItemRunLTest.Tag = TestType.L;
            this.barButtonItemRunLTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRunTest_ItemClick);
            // 
            // barButtonItemRunSTest
            // 
            this.barButtonItemRunSTest.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemRunSTest, "barButtonItemRunSTest");
            this.barButtonItemRunSTest.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemRunSTest.Glyph")));
            this.barButtonItemRunSTest.Id = 6;
            this.barButtonItemRunSTest.Name = "barButtonItemRunSTest";
            this.barButtonItemRunSTest.Tag = TestType.S;
            this.barButtonItemRunSTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRunTest_ItemClick);
            // 
            // barButtonItemRunITest
            // 
            this.barButtonItemRunITest.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemRunITest, "barButtonItemRunITest");
            this.barButtonItemRunITest.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemRunITest.Glyph")));
            this.barButtonItemRunITest.Id = 7;
            this.barButtonItemRunITest.Name = "barButtonItemRunITest";
            this.barButtonItemRunITest.Tag = TestType.I;
            this.barButtonItemRunITest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRunTest_ItemClick);
            // 
            // barButtonItemRunNTest
            // 
            this.barButtonItemRunNTest.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemRunNTest, "barButtonItemRunNTest");
            this.barButtonItemRunNTest.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemRunNTest.Glyph")));
            this.barButtonItemRunNTest.Id = 8;
            this.barButtonItemRunNTest.Name = "barButtonItemRunNTest";
            this.barButtonItemRunNTest.Tag = TestType.N;
            this.barButtonItemRunNTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRunTest_ItemClick);
            // 
            // barButtonItemRunGTest
            // 
            this.barButtonItemRunGTest.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemRunGTest, "barButtonItemRunGTest");
            this.barButtonItemRunGTest.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemRunGTest.Glyph")));
            this.barButtonItemRunGTest.Id = 9;
            this.barButtonItemRunGTest.Name = "barButtonItemRunGTest";
            this.barButtonItemRunGTest.Tag = TestType.G;
            this.barButtonItemRunGTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRunTest_ItemClick);
            // 
            // barButtonItemRunTransformerTest
            // 
            this.barButtonItemRunTransformerTest.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemRunTransformerTest, "barButtonItemRunTransformerTest");
            this.barButtonItemRunTransformerTest.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemRunTransformerTest.Glyph")));
            this.barButtonItemRunTransformerTest.Id = 10;
            this.barButtonItemRunTransformerTest.Name = "barButtonItemRunTransformerTest";
            this.barButtonItemRunTransformerTest.Tag = TestType.Transformer;
            this.barButtonItemRunTransformerTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRunTest_ItemClick);
            // 
            // barButtonItemRunMeterTest
            // 
            this.barButtonItemRunMeterTest.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemRunMeterTest, "barButtonItemRunMeterTest");
            this.barButtonItemRunMeterTest.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemRunMeterTest.Glyph")));
            this.barButtonItemRunMeterTest.Id = 11;
            this.barButtonItemRunMeterTest.Name = "barButtonItemRunMeterTest";
            this.barButtonItemRunMeterTest.Tag = TestType.Meter;
            this.barButtonItemRunMeterTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRunTest_ItemClick);
            // 
            // barButtonItemUpload
            // 
            this.barButtonItemUpload.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemUpload, "barButtonItemUpload");
            this.barButtonItemUpload.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemUpload.Glyph")));
            this.barButtonItemUpload.Id = 12;
            this.barButtonItemUpload.Name = "barButtonItemUpload";
            this.barButtonItemUpload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUpload_ItemClick);
            // 
            // barButtonItemLoadFile
            // 
            this.barButtonItemLoadFile.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemLoadFile, "barButtonItemLoadFile");
            this.barButtonItemLoadFile.Id = 13;
            this.barButtonItemLoadFile.Name = "barButtonItemLoadFile";
            this.barButtonItemLoadFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLoadFile_ItemClick);
            // 
            // barButtonItemResetTestLog
            // 
            this.barButtonItemResetTestLog.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemResetTestLog, "barButtonItemResetTestLog");
            this.barButtonItemResetTestLog.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemResetTestLog.Glyph")));
            this.barButtonItemResetTestLog.Id = 15;
            this.barButtonItemResetTestLog.Name = "barButtonItemResetTestLog";
            this.barButtonItemResetTestLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemResetTestLog_ItemClick);
            // 
            // barButtonItemExport
            // 
            this.barButtonItemExport.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemExport, "barButtonItemExport");
            this.barButtonItemExport.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemExport.Glyph")));
            this.barButtonItemExport.Id = 14;
            this.barButtonItemExport.Name = "barButtonItemExport";
            this.barButtonItemExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExport_ItemClick);
            // 
            // TdBreakerTestsDisplayControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainerControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "TdBreakerTestsDisplayControl";

            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditDeviceId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
