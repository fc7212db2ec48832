/*
 * Shows a device's test data as a tree, with a detail grid beside it and toolbar buttons to run
 * tests, delete results and expand or collapse. ShowItem must run first. It stores the device,
 * binds the tree to the device's TestData, and builds the device mappings and the actions object
 * that the button handlers, UpdateUIState and Dispose rely on. When the focused tree node changes,
 * that record's Details go into the item grid, which is made read-only as the record says and
 * shows an error text for failed or wrong-hardware reports. A notification event refreshes the
 * tree whenever the test data changes, and after a test it focuses the first result node it finds.
 * Dispose undoes the event subscription and the toolbar registration, and closes the actions and
 * mappings.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
    using Siemens.Automation.PMC.Business.Notification;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Utils;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid;
    using DevExpress.XtraTreeList;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraEditors;

    /// <summary>
    /// The control passes itself to the actions object created in ShowItem, as the interface
    /// implementation.
    /// </summary>
    public class Sentron3WABreakerTestsDisplayControl : DisplayControl, ISentron3WABreakerTestsDisplayControlUI
    {
        /// <summary>
        /// Stays null until ShowItem assigns it; Close uses this null check to decide whether there
        /// is anything to tear down.
        /// </summary>
        private Sentron3WADevice m_Sentron3WADevice = null;
        /// <summary>
        /// Links the lookup editor for device rows to the tree; refreshed by UpdateUIState and
        /// disposed in Dispose.
        /// </summary>
        private DeviceMappings m_DeviceMappings = null;
        /// <summary>
        /// Created at the end of ShowItem; the run and delete handlers call into it, and Dispose
        /// closes it.
        /// </summary>
        Sentron3WABreakerTestsDisplayControlActions m_Sentron3WABreakerTestsDisplayControlActions = null;
        /// <summary>
        /// Receives a copy of the record whose cell is changing, taken in
        /// treeList_CellValueChanging.
        /// </summary>
        private IVirtualTreeListDataForTestDataTree m_ElementBeingEdited = null;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource testDataBindingSource;
        private ImageList imageListTestResults;
        private SplitContainerControl splitContainerControl;
        private TreeList treeList;
        private ItemGrid itemGrid;
        private TreeListColumn colName;
        private TreeListColumn colDetails;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditDeviceId;
        private ImageList imageListStatusIndicators;
        private TreeListColumn colOID;
        private TreeListColumn colStatusImageIndex;
        private BarManager barManager;
        private Bar barRight;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCollapse;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExpand;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDelete;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRunLEDTest;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRunSelftestWithouttrip;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRunSelfTestWithTrip;

        /// <summary>
        /// Gets the device
        /// </summary>
        /// <value>The device.</value>
        public Sentron3WADevice Device
        {
            // Returns null until ShowItem has been called.
            get { return m_Sentron3WADevice; }
        }

        /// <summary>
        /// Gets the selection.
        /// </summary>
        /// <value>The selection.</value>
        public List<TestDataResult> Selection
        {
            // Collects the TestDataResult records under every selected node; if that yields none,
            // it uses the focused node instead.
            get
            {
                List<TestDataResult> selection = new List<TestDataResult>();
                if (treeList.Selection.Count > 0)
                {
                    // For example, two selected nodes with three results each produce a list of
                    // six; nodes whose record is not a tree data record add nothing.
                    for (int i = 0; i < treeList.Selection.Count; i++)
                    {
                        IVirtualTreeListDataForTestDataTree row = treeList.GetDataRecordByNode(treeList.Selection[i]) as IVirtualTreeListDataForTestDataTree;
                        if (row != null)
                        {
                            selection.AddRange(row.GetChildRecords<TestDataResult>());
                        }
                    }
                }
                // The fallback also applies when selected nodes exist but none of them has
                // results, so deleting still acts on the focused node.
                if (selection.Count == 0 && treeList.FocusedNode != null)
                {
                    IVirtualTreeListDataForTestDataTree row = treeList.GetDataRecordByNode(treeList.FocusedNode) as IVirtualTreeListDataForTestDataTree;
                    if (row != null)
                    {
                        selection.AddRange(row.GetChildRecords<TestDataResult>());
                    }
                }
                return selection;
            }
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Sentron3WABreakerTestsDisplayControl"/> class.
        /// </summary>
        /// <param name="display">The display.</param>
        /// <param name="configurationMode">if set to <c>true</c> [configuration mode].</param>
        public Sentron3WABreakerTestsDisplayControl(Sentron3WABreakerTestsDisplay display, bool configurationMode) : base(display, configurationMode)
        {
            // The item grid exists only after InitializeComponent, so its compare object can be
            // set only here.
            this.InitializeComponent();

            this.itemGrid.ItemNodeContainer.CompareObject = new Compare(Compare.CompareType.Item);
        }

        /// <summary>
        /// Changes the language.
        /// </summary>
        /// <param name="culture">The language culture.</param>
        public override void ChangeCulture(CultureInfo culture)
        {
            // The base runs first, then the localized resources are applied to this control's
            // parts, and the tree refresh makes it fetch its cell texts again.
            base.ChangeCulture(culture);
            ApplyResources resources = new ApplyResources(this);
            resources.Do(culture);
            treeList.RefreshDataSource();
        }

        /// <summary>
        /// Shows the device
        /// </summary>
        /// <param name="item">The Sentron3WADevice.</param>
        public override void ShowItem(ProjectItem item)
        {
            // The toolbar is hosted by the workbench; Dispose removes it again.
            Workbench.AddToRightToolbar(barRight);
            // The cast throws InvalidCastException when the item is not this device type.
            m_Sentron3WADevice = (Sentron3WADevice)item;

            itemGrid.CreateCockpit();
            // An empty set clears the grid until a node gains focus and FocusedNodeChanged fills
            // it.
            itemGrid.SetParameterSetItems(new IParameterSetItem[0]);
            itemGrid.UpdateDeviceEventSubscription(Workbench.Project.NotificationHandler);

            // make sure the tree in the test data knows its project.
            m_Sentron3WADevice.TestData.Project = Workbench.Project;

            // fill test data tree
            treeList.DataSource = m_Sentron3WADevice.TestData;
            // Only the first root node is opened; an empty tree has no first node and is left
            // alone.
            if (treeList.Nodes.FirstNode != null)
            {
                treeList.Nodes.FirstNode.Expanded = true;
            }
            // Refresh returns the mappings object, so the chained call both builds the mappings
            // and stores them.
            m_DeviceMappings = (new DeviceMappings(m_Sentron3WADevice, this.repositoryItemLookUpEditDeviceId, new DeviceMappingContainerTree(this.treeList),
                "LocationIdentifier", "PlantIdentifier")).Refresh();
            // The handler is a singleton event, so it keeps this control referenced until Dispose
            // removes the handler.
            NotificationHandler.Instance.TestDataTreeChangedFor3WA += OnCollectionChangedEventFor3WA;
            m_Sentron3WADevice.TestData.UpdateDeviceMapping(Workbench.Project);
            // Created last, once the device, tree and mappings are ready.
            m_Sentron3WABreakerTestsDisplayControlActions = new Sentron3WABreakerTestsDisplayControlActions(this, Workbench.Project, m_Sentron3WADevice);
        }

        /// <summary>
        /// Closes this cockpit
        /// </summary>
        public override void Close()
        {
            // A control that never showed an item is neither disposed nor closed here.
            if (m_Sentron3WADevice != null)
            {
                this.Dispose();
                base.Close();
            }
        }

        /// <summary>
        /// Refreshes the data displayed by the UI.
        /// </summary>
        public override void RefreshData()
        {
            // Re-reads the focused record's Details into the grid so that it reflects changed
            // data, then refreshes the grid's names.
            FocusedNodeChanged(treeList.FocusedNode);
            this.itemGrid.ItemNodeContainer.RefreshNames();
            base.RefreshData();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed teardown runs only for an explicit Dispose, which mirrors what ShowItem set
            // up: event, toolbar, actions and mappings.
            if (disposing)
            {
                NotificationHandler.Instance.TestDataTreeChangedFor3WA -= OnCollectionChangedEventFor3WA;
                Workbench.RemoveFromRightToolbar(barRight);
                if (m_Sentron3WABreakerTestsDisplayControlActions != null)
                {
                    m_Sentron3WABreakerTestsDisplayControlActions.Close();
                }
                Disposer.Dispose(this.m_DeviceMappings);
                Disposer.Dispose(components);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Update UI State
        /// </summary>
        /// <param name="newGuid">The new guid</param>
        /// <param name="dataEmpty">Test dataEmpty</param>
        public void UpdateUIState(Guid newGuid, bool dataEmpty = false)
        {
            // The three buttons are enabled exactly when data is not empty; the run buttons are
            // not touched.
            barButtonItemDelete.Enabled = !dataEmpty;
            barButtonItemExpand.Enabled = !dataEmpty;
            barButtonItemCollapse.Enabled = !dataEmpty;
            // Uses the mappings built in ShowItem.
            m_DeviceMappings.Refresh();
        }

        /// <summary>
        /// Called on test result collection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="changedElement"></param>
        void OnCollectionChangedEventFor3WA(object sender, TestDataRoot.ChangedElementEventArgs changedElement)
        {
            // After everything is deleted, the grid is cleared and the delete, expand and collapse
            // buttons are disabled.
            if (m_Sentron3WADevice.TestData.AllIsDeleted())
            {
                // delete button was pressed
                itemGrid.SetParameterSetItems(new IParameterSetItem[0]);
                UpdateUIState(Guid.Empty, true);
            }

            // Refreshing first makes new results exist as nodes before the search below.
            treeList.RefreshDataSource();

            if (changedElement != null)
            {
                // a test has been done
                TreeListNode testResultNode = FindResultNode(treeList, treeList.Nodes, 2);
                if (testResultNode != null)
                {
                    // The found result is opened and focused, which fires FocusedNodeChanged and
                    // shows its details in the grid.
                    testResultNode.Expanded = true;
                    treeList.FocusedNode = testResultNode;

                }
            }
        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonItemCollapse control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonItemCollapse_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Acts on the item grid, not the tree; false collapses everything.
            itemGrid.ExpandNoExpandAll(false);
        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonItemDelete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonItemDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Sends the results gathered by Selection, which falls back to the focused node when
            // the selection has none.
            m_Sentron3WABreakerTestsDisplayControlActions.DeleteSelectedData(this.Selection);
        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonItemExpand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonItemExpand_ItemClick(object sender, ItemClickEventArgs e)
        {
            itemGrid.ExpandNoExpandAll(true);
        }

        /// <summary>
        /// run the test.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonItemRunTest_ItemClick(object sender, ItemClickEventArgs e)
        {
            {
                // InitializeComponent sets each button's Tag to a TestType; both self-test buttons
                // share this handler and differ only by that Tag.
                m_Sentron3WABreakerTestsDisplayControlActions.RunTestAndRefresh((Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action.TestType)e.Item.Tag);
            }

        }

        /// <summary>
        /// Handles the CellValueChanging event of the treeList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraTreeList.CellValueChangedEventArgs"/> instance containing the event data.</param>
        private void treeList_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            // The hard cast throws if the edited node's record does not implement the tree data
            // interface.
            IVirtualTreeListDataForTestDataTree elementBeingEdited = (IVirtualTreeListDataForTestDataTree)treeList.GetDataRecordByNode(e.Node);
            m_ElementBeingEdited = elementBeingEdited.GetCopy();
        }

        /// <summary>
        /// Handles the CustomDrawNodeImages event of the treeList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraTreeList.CustomDrawNodeImagesEventArgs"/> instance containing the event data.</param>
        private void treeList_CustomDrawNodeImages(object sender, DevExpress.XtraTreeList.CustomDrawNodeImagesEventArgs e)
        {
            // Draws the images itself instead of leaving this to the tree: a main image, plus a
            // status image laid over it.
            IVirtualTreeListDataForTestDataTree row = (IVirtualTreeListDataForTestDataTree)treeList.GetDataRecordByNode(e.Node);

            Point p = e.SelectImageLocation;
            // An index of -1 means no image of that kind is drawn.
            if (row.MainImageIndex != -1)
            {
                e.Graphics.DrawImageUnscaled(imageListTestResults.Images[row.MainImageIndex], p);
            }
            if (row.StatusImageIndex != -1)
            {
                // The status image moves 4 pixels left and 4 down, so a main image at (10, 2) gets
                // its overlay at (6, 6).
                p.Offset(-4, 4);
                e.Graphics.DrawImageUnscaled(imageListStatusIndicators.Images[row.StatusImageIndex], p);
            }
            // Marking the event handled stops the tree from also drawing its default image.
            e.Handled = true;
        }

        /// <summary>
        /// Handles the CustomNodeCellEdit event of the treeList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs"/> instance containing the event data.</param>
        private void treeList_CustomNodeCellEdit(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e)
        {
            // Only device records in the Name column get the device lookup editor; every other
            // cell keeps the column's default editor.
            if (e.Node == null)
            {
                return;
            }
            if (e.Column.Name == "colName")
            {
                if (e.Node.TreeList.GetDataRecordByNode(e.Node) is TestDataDevice)
                {
                    e.RepositoryItem = repositoryItemLookUpEditDeviceId;
                }
            }
        }

        /// <summary>
        /// Handles the FocusedNodeChanged event of the treeList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraTreeList.FocusedNodeChangedEventArgs"/> instance containing the event data.</param>
        private void treeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            FocusedNodeChanged(e.Node);
        }


        /// <summary>
        /// Handles the ShowingEditor event of the treeList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void treeList_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Editing is allowed only on root nodes (level 0) and their children (level 1); deeper
            // nodes are cancelled.
            if (this.treeList.FocusedNode.Level > 1)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Finds the node which is calculated result.
        /// </summary>
        /// <param name="currentTreeList">The tree list.</param>
        /// <param name="currentNodes">The nodes of the tree list.</param>
        /// <returns>The result node or null, when no root child is a calculated node.</returns>
        private TreeListNode FindResultNode(TreeList currentTreeList, TreeListNodes currentNodes, int desiredLevel)
        {
            // A depth-first search in tree order that returns the first TestDataResult found
            // exactly at desiredLevel.
            foreach (TreeListNode node in currentNodes)
            {
                // Nodes above the wanted level are searched through their children, so nodes
                // deeper than desiredLevel are never visited.
                if (node.Level < desiredLevel)
                {
                    // Each node is opened while its children are searched and then set back, so
                    // the search leaves the expansion state as it was.
                    var nodeExpanded = node.Expanded;
                    node.Expanded = true;
                    var newNode = FindResultNode(currentTreeList, node.Nodes, desiredLevel);
                    node.Expanded = nodeExpanded;
                    if (newNode != null)
                    {
                        return newNode;
                    }
                    // A branch without a match does not stop the search; the next sibling is
                    // tried.
                    continue;
                }
                // A node at the wanted level counts only if its record is a TestDataResult, such
                // as the result under root, device, result.
                var dataNode = currentTreeList.GetDataRecordByNode(node);
                if (dataNode is TestDataResult)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// function to replace the same code in the treeList_FocusedNodeChanged and RefreshData function
        /// </summary>
        /// <param name="selectedNode">selected node</param>
        private void FocusedNodeChanged(TreeListNode selectedNode)
        {
            // A null node, meaning nothing is focused, leads to UpdateUIState with data not empty,
            // which enables the buttons and refreshes the mappings.
            if (selectedNode != null)
            {
                IVirtualTreeListDataForTestDataTree virtualTreeListDataForTestData = (IVirtualTreeListDataForTestDataTree)treeList.GetDataRecordByNode(selectedNode);
                // Read-only state and details both come from the focused record, so each node
                // decides whether the grid can be edited.
                itemGrid.ReadOnly = virtualTreeListDataForTestData.IsDetailsReadOnly;
                itemGrid.SetParameterSetItems(virtualTreeListDataForTestData.Details);
                // The error text is cleared first, so records that are not reports never show one.
                itemGrid.ShowErrorMessage = null;
                TestDataReport testDataReport = virtualTreeListDataForTestData as TestDataReport;
                if (testDataReport != null)
                {
                    // ContainsError is checked before WrongHardWare, so a report with both flags
                    // shows only the failure message.
                    if (testDataReport.ContainsError)
                    {
                        itemGrid.ShowErrorMessage = Siemens.Automation.PMC.Properties.Resource.ErrorMsgTestReportFailure_CAT_MESSAGE;
                        return;
                    }
                    else if (testDataReport.WrongHardWare)
                    {
                        itemGrid.ShowErrorMessage = Siemens.Automation.PMC.Properties.Resource.ErrorMsgWrongHardwareFound_CAT_MESSAGE;
                        return;
                    }
                    else
                    {
                        itemGrid.ShowErrorMessage = null;
                    }
                }
            }
            else
            {
                UpdateUIState(Guid.Empty, false);
            }
        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonItemRunLEDTest control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonItemRunLEDTest_ItemClick(object sender, ItemClickEventArgs e)
        {
            {
                // The LED button's Tag is TestType.LedTest, set in InitializeComponent; it is the
                // same call as the shared self-test handler.
                m_Sentron3WABreakerTestsDisplayControlActions.RunTestAndRefresh((Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action.TestType)e.Item.Tag);
            }
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Sentron3WABreakerTestsDisplayControl));
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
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
            this.barButtonItemDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRunLEDTest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRunSelftestWithouttrip = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRunSelfTestWithTrip = new DevExpress.XtraBars.BarButtonItem();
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
            styleFormatCondition1.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("resource.ForeColor")));
            styleFormatCondition1.Appearance.Options.UseForeColor = true;
            styleFormatCondition1.ApplyToRow = true;
            styleFormatCondition1.Column = this.colStatusImageIndex;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
            styleFormatCondition1.Value1 = 1;
            this.treeList.FormatConditions.AddRange(new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition[] {
            styleFormatCondition1});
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
            this.treeList.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeList_ShowingEditor);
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
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemLookUpEditDeviceId.Buttons")))),});
            this.repositoryItemLookUpEditDeviceId.Name = "repositoryItemLookUpEditDeviceId";
            // 
            // imageListTestResults
            // 
            this.imageListTestResults.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTestResults.ImageStream")));
            this.imageListTestResults.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTestResults.Images.SetKeyName(0, "Self-test-without-trip.png");
            this.imageListTestResults.Images.SetKeyName(1, "Self-test-with-trip.png");
            this.imageListTestResults.Images.SetKeyName(2, "3WA.png");
            this.imageListTestResults.Images.SetKeyName(3, "TD500Report.png");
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
            this.itemGrid.m_location = new System.Drawing.Point(0, 0);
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
            this.testDataBindingSource.DataSource = typeof(Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataRoot);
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
            this.barButtonItemDelete,
            this.barButtonItemRunLEDTest,
            this.barButtonItemRunSelftestWithouttrip,
            this.barButtonItemRunSelfTestWithTrip});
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
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRunLEDTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRunSelftestWithouttrip),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRunSelfTestWithTrip)});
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
            // barButtonItemDelete
            // 
            this.barButtonItemDelete.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemDelete, "barButtonItemDelete");
            this.barButtonItemDelete.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemDelete.Glyph")));
            this.barButtonItemDelete.Id = 3;
            this.barButtonItemDelete.Name = "barButtonItemDelete";
            this.barButtonItemDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDelete_ItemClick);
            // 
            // barButtonItemRunLEDTest
            // 
            this.barButtonItemRunLEDTest.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemRunLEDTest, "barButtonItemRunLEDTest");
            this.barButtonItemRunLEDTest.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemRunLEDTest.Glyph")));
            this.barButtonItemRunLEDTest.Id = 5;
            this.barButtonItemRunLEDTest.Name = "barButtonItemRunLEDTest";
            this.barButtonItemRunLEDTest.Tag = Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action.TestType.LedTest;
            this.barButtonItemRunLEDTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRunLEDTest_ItemClick);
            // 
            // barButtonItemRunSelftestWithouttrip
            // 
            this.barButtonItemRunSelftestWithouttrip.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemRunSelftestWithouttrip, "barButtonItemRunSelftestWithouttrip");
            this.barButtonItemRunSelftestWithouttrip.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemRunSelftestWithouttrip.Glyph")));
            this.barButtonItemRunSelftestWithouttrip.Id = 6;
            this.barButtonItemRunSelftestWithouttrip.Name = "barButtonItemRunSelftestWithouttrip";
            this.barButtonItemRunSelftestWithouttrip.Tag = Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action.TestType.SelfTestWithoutTrip;
            this.barButtonItemRunSelftestWithouttrip.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRunTest_ItemClick);
            // 
            // barButtonItemRunSelfTestWithTrip
            // 
            this.barButtonItemRunSelfTestWithTrip.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemRunSelfTestWithTrip, "barButtonItemRunSelfTestWithTrip");
            this.barButtonItemRunSelfTestWithTrip.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemRunSelfTestWithTrip.Glyph")));
            this.barButtonItemRunSelfTestWithTrip.Id = 7;
            this.barButtonItemRunSelfTestWithTrip.Name = "barButtonItemRunSelfTestWithTrip";
            this.barButtonItemRunSelfTestWithTrip.Tag = Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action.TestType.SelfTestWithTrip;
            this.barButtonItemRunSelfTestWithTrip.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRunTest_ItemClick);
            // 
            // Sentron3WABreakerTestsDisplayControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainerControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "Sentron3WABreakerTestsDisplayControl";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditDeviceId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
