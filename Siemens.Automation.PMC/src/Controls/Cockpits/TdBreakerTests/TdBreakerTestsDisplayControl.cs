/*
 * Shows a TD device's test data as a tree on the left and the details of the focused tree node in
 * an item grid on the right, with a toolbar of device and test actions. ShowItem must run first:
 * it binds the device's TestData to the tree, builds the device mappings, subscribes to test-data
 * change notifications and to the load/save-logs feature toggle, and creates the actions object
 * last. Toolbar clicks go to that actions object, mostly passing the tree selection resolved to
 * TestDataResult records. Focus changes refill the grid and re-evaluate button state, and change
 * notifications refresh the tree and focus the last uploaded result. Dispose undoes the
 * subscriptions and releases the mappings and actions.
 */
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Business.Devices.TD.Action;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests._Interfaces;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using static Siemens.Automation.PMC.Business.Properties.SnGTestDataModel.TestLogFile;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    public partial class TdBreakerTestsDisplayControl : DisplayControl, ITdBreakerTestsDisplayControlUI
    {
        /// <summary>
        /// Set by ShowItem and null before it, which Close uses to skip disposal.
        /// </summary>
        private TDDevice m_TDDevice;
        private DeviceMappings m_DeviceMappings;
        /// <summary>
        /// Created at the end of ShowItem; every toolbar handler that runs a device action goes
        /// through it.
        /// </summary>
        private TdBreakerTestsDisplayControlActions m_TdBreakerTestsDisplayControlActions;
        /// <summary>
        /// Snapshot of the record taken in CellValueChanging, used as the pre-edit state of the
        /// undoable command built in CellValueChanged.
        /// </summary>
        private IVirtualTreeListDataForTestDataTree m_ElementBeingEdited;
        /// <summary>
        /// Queried by UpdateTestButtonsState to check that the ETU is ready before any test button
        /// is enabled.
        /// </summary>
        private ITdStatus m_TdStatus;

        public TDDevice Device
        {
            get { return m_TDDevice; }
        }

        /// <summary>
        /// Gathers the TestDataResult records under every selected node via GetChildRecords. If the
        /// multi-selection yields none, it falls back to the focused node, so an empty list means
        /// neither produced results.
        /// </summary>
        public List<TestDataResult> Selection
        {
            get
            {
                List<TestDataResult> selectedRecords = new List<TestDataResult>();

                if (treeList.Selection.Count > 0)
                {
                    for (int i = 0; i < treeList.Selection.Count; i++)
                    {
                        IVirtualTreeListDataForTestDataTree element = treeList.GetDataRecordByNode(treeList.Selection[i]) as IVirtualTreeListDataForTestDataTree;
                        if (element != null)
                        {
                            selectedRecords.AddRange(element.GetChildRecords<TestDataResult>());
                        }
                    }
                }
                if (selectedRecords.Count == 0 && treeList.FocusedNode != null)
                {
                    IVirtualTreeListDataForTestDataTree element = treeList.GetDataRecordByNode(treeList.FocusedNode) as IVirtualTreeListDataForTestDataTree;
                    if (element != null)
                    {
                        selectedRecords.AddRange(element.GetChildRecords<TestDataResult>());
                    }
                }
                return selectedRecords;
            }
        }

        /// <summary>
        /// The focused record cast with as, so this is null when that record does not implement
        /// IMCCBCreator.
        /// </summary>
        public IMCCBCreator FocusedData
        {
            get { return treeList.GetDataRecordByNode(treeList.FocusedNode) as IMCCBCreator; }
        }

        public TdBreakerTestsDisplayControl(TdBreakerTestsDisplay display, bool configurationMode)
            : base(display, configurationMode)
        {
            InitializeComponent();
            // Items in the grid are compared in Item mode.
            itemGrid.ItemNodeContainer.CompareObject = new Compare(Compare.CompareType.Item);
        }

        public override void ChangeCulture(CultureInfo culture)
        {
            base.ChangeCulture(culture);
            // Localized resources are reapplied first, then the tree re-reads its data source so
            // cell texts are fetched again under the new culture.
            new ApplyResources(this).Do(culture);
            treeList.RefreshDataSource();
        }

        public override void ShowItem(ProjectItem item)
        {
            // The bar is shown in the workbench's right toolbar and is removed again in Dispose.
            Workbench.AddToRightToolbar(this.barRight);

            // The direct cast throws if the item is not a TDDevice.
            m_TDDevice = (TDDevice)item;
            m_TdStatus = new TdDeviceStatus(m_TDDevice);

            itemGrid.CreateCockpit();
            // An empty set clears the grid until a node is focused.
            itemGrid.SetParameterSetItems(new IParameterSetItem[0]);
            itemGrid.UpdateDeviceEventSubscription(Workbench.Project.NotificationHandler);

            barButtonItemLoadFile.Visibility = FeatureToggle.LoadSaveLogs.IsActive ? BarItemVisibility.Always : BarItemVisibility.Never;
            // Removed again in Dispose, so the toggle does not keep the control alive.
            FeatureToggle.LoadSaveLogs.IsActiveEvent -= OnLoadSaveLogsIsActiveChanged;
            // Unsubscribing first keeps a single handler if ShowItem runs more than once.
            FeatureToggle.LoadSaveLogs.IsActiveEvent += OnLoadSaveLogsIsActiveChanged;

            // The project is attached before binding, and UpdateDeviceMapping below uses the same
            // project.
            m_TDDevice.TestData.Project = Workbench.Project;
            treeList.DataSource = m_TDDevice.TestData;

            // Only the first root node is expanded; the others stay collapsed.
            if (treeList.Nodes.FirstNode != null)
            {
                treeList.Nodes.FirstNode.Expanded = true;
            }

            // Links the device lookup editor to the tree, using the location and plant identifier
            // fields; Refresh returns the mappings object that is stored here.
            m_DeviceMappings = new DeviceMappings(m_TDDevice, repositoryItemLookUpEditDeviceId, new DeviceMappingContainerTree(treeList), new[] { "LocationIdentifier", "PlantIdentifier" }).Refresh();

            // The handler is on a singleton, so it is removed in Dispose to avoid keeping this
            // control referenced.
            NotificationHandler.Instance.TestDataTreeChanged += OnCollectionChangedEvent;

            m_TDDevice.TestData.UpdateDeviceMapping(Workbench.Project);

            m_TdBreakerTestsDisplayControlActions = new TdBreakerTestsDisplayControlActions(this, Workbench.Project, m_TDDevice);
        }

        /// <summary>
        /// Disposes of the control
        /// </summary>
        public override void Close()
        {
            // A control that never showed a device is left undisposed.
            if (m_TDDevice == null)
            {
                return;
            }

            base.Dispose();
            base.Close();
        }

        /// <summary>
        /// Apply actual occurred changes to the grid
        /// </summary>
        public override void RefreshData()
        {
            // Re-running the focus logic rebuilds the grid contents, the error message and the
            // button states from the current node.
            FocusedNodeChanged(this.treeList.FocusedNode);
            itemGrid.ItemNodeContainer.RefreshNames();
            base.RefreshData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                NotificationHandler.Instance.TestDataTreeChanged -= OnCollectionChangedEvent;
                FeatureToggle.LoadSaveLogs.IsActiveEvent -= OnLoadSaveLogsIsActiveChanged;
                Workbench.RemoveFromRightToolbar(barRight);
                if (m_TdBreakerTestsDisplayControlActions != null)
                {
                    m_TdBreakerTestsDisplayControlActions.Close();
                }
                Disposer.Dispose(m_DeviceMappings);
                Disposer.Dispose(components);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Create device is enabled only when the focused record has no mapped device and data
        /// exists. With data present and nothing focused, FocusedNodeChanged passes Guid.Empty, so
        /// Create stays enabled. The other three buttons follow only whether data is empty.
        /// </summary>
        public void UpdateUIState(Guid newGuid, bool dataIsEmpty = false)
        {
            barButtonItemCreateDevice.Enabled = newGuid == Guid.Empty && !dataIsEmpty;
            barButtonItemDelete.Enabled = !dataIsEmpty;
            barButtonItemExpand.Enabled = !dataIsEmpty;
            barButtonItemCollapse.Enabled = !dataIsEmpty;
            m_DeviceMappings.Refresh();
        }

        /// <summary>
        /// Each test button is enabled per test type by the actions object, but only when the TD is
        /// available and its ETU is ready; otherwise all seven are disabled.
        /// </summary>
        public void UpdateTestButtonsState(bool isTdAvailable = true)
        {
            if (isTdAvailable && m_TdStatus.IsEtuReady())
            {
                barButtonItemRunLTest.Enabled = m_TdBreakerTestsDisplayControlActions.IsTestEnabled(TestType.L);
                barButtonItemRunSTest.Enabled = m_TdBreakerTestsDisplayControlActions.IsTestEnabled(TestType.S);
                barButtonItemRunITest.Enabled = m_TdBreakerTestsDisplayControlActions.IsTestEnabled(TestType.I);
                barButtonItemRunNTest.Enabled = m_TdBreakerTestsDisplayControlActions.IsTestEnabled(TestType.N);
                barButtonItemRunGTest.Enabled = m_TdBreakerTestsDisplayControlActions.IsTestEnabled(TestType.G);
                barButtonItemRunMeterTest.Enabled = m_TdBreakerTestsDisplayControlActions.IsTestEnabled(TestType.Meter);
                barButtonItemRunTransformerTest.Enabled = m_TdBreakerTestsDisplayControlActions.IsTestEnabled(TestType.Transformer);
            }
            else
            {
                barButtonItemRunLTest.Enabled = false;
                barButtonItemRunSTest.Enabled = false;
                barButtonItemRunITest.Enabled = false;
                barButtonItemRunNTest.Enabled = false;
                barButtonItemRunGTest.Enabled = false;
                barButtonItemRunMeterTest.Enabled = false;
                barButtonItemRunTransformerTest.Enabled = false;
            }
        }

        public bool IsAllTestDisabled()
        {
            // Only the L, S, I, N and G buttons are checked; the meter and transformer buttons do
            // not affect the result.
            return !barButtonItemRunLTest.Enabled && !barButtonItemRunSTest.Enabled && !barButtonItemRunITest.Enabled && !barButtonItemRunNTest.Enabled && !barButtonItemRunGTest.Enabled;
        }


        private void OnCollectionChangedEvent(object sender, TestDataRoot.ChangedElementEventArgs changedElement)
        {
            // When every record is deleted, the grid is cleared, the buttons are set to the empty
            // state and export is disabled.
            if (m_TDDevice.TestData.AllIsDeleted())
            {
                itemGrid.SetParameterSetItems(new IParameterSetItem[0]);
                UpdateUIState(Guid.Empty, true);
                barButtonItemExport.Enabled = false;
            }
            else
            {
                barButtonItemExport.Enabled = true;
            }

            this.treeList.RefreshDataSource();
            if (changedElement != null)
            {
                // Results are searched at tree depth 2, matching the result-to-report-to-device
                // parent chain that FindResultNode checks; focusing the match raises
                // FocusedNodeChanged, which refills the grid.
                TreeListNode treeListNode = FindResultNode(this.treeList, this.treeList.Nodes, 2, changedElement.TdIm0, changedElement.LastUploadedOid);
                if (treeListNode != null)
                {
                    treeListNode.Expanded = true;
                    this.treeList.FocusedNode = treeListNode;
                }
            }
        }

        private void OnLoadSaveLogsIsActiveChanged(object s, EventArgs<bool> e)
        {
            barButtonItemLoadFile.Visibility = e.Value ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        private void barButtonItemCollapse_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.itemGrid.ExpandNoExpandAll(false);
        }

        private void barButtonItemCreateDevice_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_TdBreakerTestsDisplayControlActions.CreateDevice(Selection);
        }

        private void barButtonItemDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_TdBreakerTestsDisplayControlActions.DeleteSelectedData(Selection);
        }

        private void barButtonItemExpand_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.itemGrid.ExpandNoExpandAll(true);
        }

        private void barButtonItemExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            new TestDataExporter(m_TDDevice, Workbench.Project).Export(this);
        }

        /// <summary>
        /// HideEditor(true) must succeed before anything else, so a pending cell edit is closed
        /// first.
        /// </summary>
        private void barButtonItemLoadFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (itemGrid.HideEditor(true))
            {
                TestDataRoot loadedData = m_TdBreakerTestsDisplayControlActions.LoadTestLogFromFile();
                if (loadedData != null)
                {
                    // Loaded data replaces only the tree's source, not the device's TestData;
                    // Upload rebinds the device data.
                    treeList.DataSource = loadedData;
                    if (treeList.Nodes.FirstNode != null)
                    {
                        treeList.Nodes.FirstNode.Expanded = true;
                    }
                }
                // Runs even when loading returned null, for example after a cancelled load.
                m_DeviceMappings.Refresh();
            }
        }

        private void barButtonItemRunTest_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each run-test button carries its TestType in Tag, set in the designer, so one
            // handler serves all seven.
            m_TdBreakerTestsDisplayControlActions.RunTestAndRefresh((TestType)e.Item.Tag);
        }

        private void barButtonItemSync_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_TdBreakerTestsDisplayControlActions.SynchronizeTdState();
        }

        private void barButtonItemUpload_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (itemGrid.HideEditor(true))
            {
                this.treeList.DataSource = m_TDDevice.TestData;
                m_TdBreakerTestsDisplayControlActions.UploadTestLog();
            }
        }

        private void repositoryItemLookUpEditDeviceId_EditValueChanged(object sender, EventArgs e)
        {
            // Posting immediately makes CellValueChanged fire as soon as a device is picked, not
            // only when the cell loses focus.
            treeList.PostEditor();
        }

        private void treeList_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // No command is built unless CellValueChanging captured a snapshot. The command
            // receives the pre-edit copy, a copy of the new state and the live record, and the
            // test data is then marked dirty.
            IVirtualTreeListDataForTestDataTree testDataTreeDataRecord = (IVirtualTreeListDataForTestDataTree)treeList.GetDataRecordByNode(e.Node);

            if (testDataTreeDataRecord != null && m_ElementBeingEdited != null)
            {
                CommandProcessor.Instance.Do(new CommandEditTestData(m_TDDevice.TestData, m_ElementBeingEdited, testDataTreeDataRecord.GetCopy(), testDataTreeDataRecord));
                m_TDDevice.TestData.SetDirtyFlag();
            }
        }

        private void treeList_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            IVirtualTreeListDataForTestDataTree testDataTreeDataRecord = (IVirtualTreeListDataForTestDataTree)treeList.GetDataRecordByNode(e.Node);
            // The copy is taken before the new value reaches the record, so it holds the old
            // state.
            m_ElementBeingEdited = testDataTreeDataRecord.GetCopy();
        }

        /// <summary>
        /// An index of -1 means no image. The status indicator is drawn over the main image, 4
        /// pixels left and 4 down. For example, MainImageIndex 2 and StatusImageIndex 1 draw the
        /// third test-results image with the second status indicator on top. Handled stops the
        /// default image drawing.
        /// </summary>
        private void treeList_CustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
        {
            IVirtualTreeListDataForTestDataTree element = (IVirtualTreeListDataForTestDataTree)treeList.GetDataRecordByNode(e.Node);
            Point location = e.SelectImageLocation;
            if (element.MainImageIndex != -1)
            {
                e.Graphics.DrawImageUnscaled(imageListTestResults.Images[element.MainImageIndex], location);
            }
            if (element.StatusImageIndex != -1)
            {
                location.Offset(-4, 4);
                e.Graphics.DrawImageUnscaled(imageListStatusIndicators.Images[element.StatusImageIndex], location);
            }

            e.Handled = true;
        }

        private void treeList_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            if (e.Node == null)
                return;

            // Only Name cells of TestDataDevice records get the device lookup editor; all other
            // cells keep their default editor.
            if (e.Column.Name == "colName" && e.Node.TreeList.GetDataRecordByNode(e.Node) is TestDataDevice)
            {
                e.RepositoryItem = repositoryItemLookUpEditDeviceId;
            }
        }

        private void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            FocusedNodeChanged(e.Node);
        }

        private void treeList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                m_TdBreakerTestsDisplayControlActions.DeleteSelectedData(Selection);
            }
        }

        private void treeList_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Editing is refused for nodes deeper than level 1, so only the top two levels are
            // editable.
            if (this.treeList.FocusedNode.Level > 1)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Depth-first search that returns the first node at the desired level whose record is a
        /// TestDataResult with the requested OID and whose owning device has an equal IM0. Each
        /// node above that level is expanded while its children are searched, then its previous
        /// expanded state is restored.
        /// </summary>
        private TreeListNode FindResultNode(TreeList currentTreeList, TreeListNodes currentNodes, int desiredLevel, IM0 tdIm0, uint requestedOid)
        {
            foreach (TreeListNode node in currentNodes)
            {
                if (node.Level < desiredLevel)
                {
                    bool isExpanded = node.Expanded;
                    node.Expanded = true;
                    TreeListNode resultNodeOfChild = FindResultNode(currentTreeList, node.Nodes, desiredLevel, tdIm0, requestedOid);
                    node.Expanded = isExpanded;
                    if (resultNodeOfChild != null)
                    {
                        return resultNodeOfChild;
                    }
                }
                else if (currentTreeList.GetDataRecordByNode(node) is TestDataResult result && result.OID == requestedOid && result.ParentReport.ParentDevice.TDIm0.Equals(tdIm0))
                {
                    return node;
                }
            }

            return null;
        }

        private void FocusedNodeChanged(TreeListNode selectedNode)
        {
            if (selectedNode != null)
            {
                IVirtualTreeListDataForTestDataTree element = (IVirtualTreeListDataForTestDataTree)treeList.GetDataRecordByNode(selectedNode);

                // The grid's read-only state and contents come from the focused record.
                itemGrid.ReadOnly = element.IsDetailsReadOnly;
                itemGrid.SetParameterSetItems(element.Details);

                // The message is cleared first, so only report nodes can show one.
                itemGrid.ShowErrorMessage = null;
                if (element is TestDataReport reportData)
                {
                    // A test failure takes precedence, so a report that both contains an error and
                    // has wrong hardware shows only the failure message.
                    if (reportData.ContainsError)
                    {
                        itemGrid.ShowErrorMessage = Resource.ErrorMsgTestReportFailure_CAT_MESSAGE;
                    }
                    else if (reportData.WrongHardWare)
                    {
                        itemGrid.ShowErrorMessage = Resource.ErrorMsgWrongHardwareFound_CAT_MESSAGE;
                    }
                    else
                    {
                        itemGrid.ShowErrorMessage = null;
                    }
                }
                // The record is cast directly to IMCCBCreator to read the mapped device id that
                // decides whether Create device is enabled.
                UpdateUIState(((IMCCBCreator)element).DeviceLookup.DeviceId);
            }
            else
            {
                UpdateUIState(Guid.Empty);
            }
        }

        private void barButtonItemResetTestLog_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Looks up the reset command by key in the parameter set's command dictionary and runs
            // it on the device only when the entry is not null.
            Siemens.Automation.PMC.Business.Properties.Command cmd = (Siemens.Automation.PMC.Business.Properties.Command)TDDevice.ParameterSet.DictionaryCommands["ResetTestLog"];
            if (cmd != null)
            {
                m_TDDevice.CmdDeviceAction(cmd, null);
            }
        }
    }
}
