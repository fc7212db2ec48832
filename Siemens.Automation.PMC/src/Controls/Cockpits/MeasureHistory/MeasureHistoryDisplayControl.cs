/*
 * Shows a device's measure history as a grid of entries, a tree of measured values and a chart
 * whose series come from the checked tree nodes, at most MaxSeriesCount of them. ShowItem binds
 * the device, creates its repository and a monitoring synchronizer, and subscribes to runtime mode
 * changes. While the runtime runs, device data is read, RefreshData rebinds the grid and rebuilds
 * the tree and chart points, and monitoring keeps the data current through OnMonitoringInSync.
 * Checking tree nodes adds, removes or joins chart series, and a right-click popup on a pane
 * regroups series between panes. Dispose undoes the subscriptions, stops monitoring and saves
 * state to the memento.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10;
using Siemens.Automation.PMC.Business.MeasureHistory;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory
{
    public partial class MeasureHistoryDisplayControl : DisplayControl
    {
        private const string CSVVersion = "V1.0";
        /// <summary>
        /// Upper limit for checked tree nodes in treeListMeasuredValues_BeforeCheckNode, and the
        /// number of palette colours taken in Init; it matches the six popup check items.
        /// </summary>
        private const int MaxSeriesCount = 6;
        private Device m_Device;
        /// <summary>
        /// Maps each of the first MaxSeriesCount chart palette colours to a series; Init creates
        /// every entry with a null series.
        /// </summary>
        private Dictionary<Color, Series> m_Palette;
        private SiemensToolTip m_ToolTip;

        /// <summary>
        /// Pane and series under the mouse at the last right click on the chart; the popup menu
        /// handlers act on it.
        /// </summary>
        private PaneSeries m_ActivePaneSeries;
        /// <summary>
        /// Mirrors Runtime.Running, set in ShowItem and in the runtime mode handler.
        /// </summary>
        private bool m_IsOnline;
        private IMeasureHistoryRepository m_MeasureHistoryRepository;
        /// <summary>
        /// Entry whose data is shown; while null, RefreshData focuses grid row 0 and takes the
        /// first selected row.
        /// </summary>
        private MeasureHistoryDisplayDataEntry m_SelectedEntry;
        private IMonitoringSynchronizer m_MonitoringSynchronizer;
        /// <summary>
        /// Phase identifier type at the last check; RefreshData regenerates the measured values
        /// when PowerManagement reports a different one.
        /// </summary>
        private PhaseIdentifierType m_PhaseIdentifierType;
        /// <summary>
        /// Font cache for GetNodeFont: the appearance font last seen and the bold and regular
        /// variants built from it. Only the two variants belong to this control and are disposed.
        /// </summary>
        private Font m_NodeFontBase;
        private Font m_NodeFontBold;
        private Font m_NodeFontRegular;

        /// <summary>
        /// Created in Init before InitializeComponent, so the designer components can be registered
        /// in it.
        /// </summary>
        private IContainer components;
        private BarManager barManager;
        private Bar barRight;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem barButtonItemCollapse;
        private BarButtonItem barButtonItemShowDescription;
        private BarButtonItem barButtonItemExpand;
        private MeasuredValuesTree treeListMeasuredValues;
        private TreeListColumn colText;
        private BindingSource bindingSourceMeasuredValues;
        private TreeListColumn colContent;
        private RepositoryItemTextEdit repositoryItemTextEditProject;
        private ImageList imageListChannels;
        private LayoutControl layoutControl;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutControlItemTree;
        private SplitterItem splitterItem1;
        private DevExpress.XtraCharts.ChartControl chartControl1;
        private XtraScrollableControl xtraScrollableControlChart;
        private LayoutControlItem layoutControlItemChart;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxTimeInterval;
        private PanelControl panelControlDescription;
        private LayoutControlItem layoutControlItemDescription;
        private XtraScrollableControl xtraScrollableControl2;
        private LabelControl lblPropertyDescription;
        private LabelControl lblPropertyTitle;
        private PopupMenu popupMenuPane;
        private BarSubItem barSubItemAddRemove;
        private BarButtonItem barButtonRemovePane;
        private BarButtonItem barButtonRemoveAllPanes;
        private BarEditItem barEditItem1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private BarEditItem barEditItem2;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private BarEditItem barEditItem3;
        private RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private BarEditItem barEditItem4;
        private RepositoryItemCheckEdit repositoryItemCheckEdit4;
        private BarEditItem barEditItem5;
        private RepositoryItemCheckEdit repositoryItemCheckEdit5;
        private BarEditItem barEditItem6;
        private RepositoryItemCheckEdit repositoryItemCheckEdit6;
        private RepositoryItemProgressBar repositoryItemProgressBar1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlGroup layoutControlGroupChart;
        private DevExpress.Utils.ToolTipController toolTipControllerTreeList;
        private TreeListColumn colRegisterAddress;
        private ImageList imageListToast;
        private BarButtonItem barButtonItemCopy;
        private PopupMenu popupMenu;
        private BarButtonItem barButtonItemAddAllPanes;
        private GridControl gridControl1;
        private GridView gridView2;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
        private GridColumn gridColumn6;
        internal GridView gridView1;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private BindingSource measureHistoryDisplayDataCollectionBindingSource;
        private BarButtonItem barButtonItemLoadToPc;
        private BarButtonItem barButtonItemExportToCsv;
        private BarButtonItem barButtonItemResetMeasureHistoryData;
        private BarButtonItem barButtonItemLoadFile;
        private LayoutControlItem layoutControlItem2;
        private SplitterItem splitterItemLeftRight;

        /// <summary>
        /// Hidden so the designer does not serialize the workbench.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override WorkspaceControl Workbench
        {
            get { return base.Workbench; }
            set { base.Workbench = value; }
        }

        public DevExpress.XtraCharts.ChartControl MeasuredValuesChart
        {
            get { return chartControl1; }
        }

        /// <summary>
        /// Size used to render the whole chart: width is fixed at 1000, height is 13 plus 240 per
        /// pane plus 40 for each gap between panes plus 29. For example, 3 panes give 13 + 720 + 80
        /// + 29 = 842. Without a swift plot diagram the size is 0 x 0.
        /// </summary>
        public Size MeasuredValuesChartSize
        {
            get
            {
                var diagram = chartControl1.Diagram as SwiftPlotDiagram;
                if (diagram != null)
                {
                    var paneCount = diagram.Panes.Count;
                    int width = 1000;
                    int heigth = 13 + (paneCount * 240) + ((paneCount - 1) * 40) + 29;
                    return new Size(width, heigth);
                }

                return new Size(0, 0);
            }
        }

        /// <summary>
        /// Visible range of the X axis, or null when the chart has no swift plot diagram.
        /// </summary>
        private Range AxisXRange
        {
            get
            {
                var diagram = chartControl1.Diagram as SwiftPlotDiagram;

                if (diagram == null)
                {
                    return null;
                }

                return diagram.AxisX.VisualRange;
            }
        }

        /// <summary>
        /// Write-only switch that shows or hides the whole chart layout group.
        /// </summary>
        private bool ChartVisible
        {
            set
            {
                if (value)
                {
                    layoutControlGroupChart.Visibility = LayoutVisibility.Always;
                }
                else
                {
                    layoutControlGroupChart.Visibility = LayoutVisibility.Never;
                }
            }
        }

        /// <summary>
        /// The six popup check items, in the order Init adds them; item i is bound to chart series
        /// i + 1 in chartControl1_MouseUp.
        /// </summary>
        private readonly List<BarEditItem> m_PopupbarCheckItems = new List<BarEditItem>();

        /// <summary>
        /// Measured values whose items, with their status bit compounds, GetCheckedInChannels
        /// reports to the runtime.
        /// </summary>
        private List<MeasuredValue> m_CurrentCheckInChannels = new List<MeasuredValue>();
        /// <summary>
        /// Measured values of all checked tree nodes, recomputed after every check change.
        /// </summary>
        private List<MeasuredValue> m_CurrentChartedChannels = new List<MeasuredValue>();

        /// <summary>
        /// Both constructors end in Init, so the UI, palette, popup items and tooltip exist in
        /// either case.
        /// </summary>
        public MeasureHistoryDisplayControl()
        {
            Init();
        }

        public MeasureHistoryDisplayControl(Business.Properties.Display display, bool configurationMode)
            : base(display, configurationMode)
        {
            Init();
        }

        /// <summary>
        /// Initialize all components
        /// </summary>
        private void Init()
        {
            // Create component container
            components = new Container();

            // Initialize user interface components
            InitializeComponent();

            // Registers these components in the container, which Dispose releases through
            // Disposer.Dispose(components).
            IContainerExtensions.AddIfNotExists(components, barManager);
            IContainerExtensions.AddIfNotExists(components, bindingSourceMeasuredValues);
            IContainerExtensions.AddIfNotExists(components, imageListChannels);
            // Initialize collapse visibility states

            bool DescriptionVisible = barButtonItemShowDescription.Down;
            // The description panel starts in the state of the toggle button, as
            // barButtonItemShowDescription_ItemClick keeps it later.
            layoutControlItemDescription.Visibility = DescriptionVisible ? LayoutVisibility.Always : LayoutVisibility.Never;

            // ToDictionary throws if the palette returns the same colour twice.
            m_Palette = chartControl1.GetPaletteEntries(MaxSeriesCount).ToDictionary(x => x.Color, x => (Series)null);
            // The order of these adds fixes which popup item belongs to which chart series.
            m_PopupbarCheckItems.Add(barEditItem1);
            m_PopupbarCheckItems.Add(barEditItem2);
            m_PopupbarCheckItems.Add(barEditItem3);
            m_PopupbarCheckItems.Add(barEditItem4);
            m_PopupbarCheckItems.Add(barEditItem5);
            m_PopupbarCheckItems.Add(barEditItem6);

            //initialize tooltip
            m_ToolTip = new SiemensToolTip();
        }

        /// <summary>
        /// Show the specific project item
        /// </summary>
        /// <param name="item">project item to show</param>
        public override void ShowItem(ProjectItem item)
        {
            // The item must be a Device, or the cast throws. Repository and synchronizer are
            // rebuilt only when the device changes; showing the same device again keeps them.
            if (m_Device != (Device)item)
            {
                m_Device = (Device)item;
                m_MeasureHistoryRepository = new MeasureHistoryRepository(m_Device);

                // The previous synchronizer is stopped and unsubscribed before it is replaced, so
                // it no longer calls OnMonitoringInSync.
                if (m_MonitoringSynchronizer != null)
                {
                    m_MonitoringSynchronizer.Stop();
                    m_MonitoringSynchronizer.InSync -= OnMonitoringInSync;
                }
                // Removing before adding again leaves one runtime mode subscription, however often
                // the device changes.
                Runtime.Runtime.Instance.AfterRuntimeModeChanged -= MeasureHistoryDisplayControl_RuntimeModeChanged;

                //get device specific monitoring synchronizer
                m_MonitoringSynchronizer = new MonitoringSynchronizer(m_Device);

                m_MonitoringSynchronizer.InSync += OnMonitoringInSync;

                Runtime.Runtime.Instance.AfterRuntimeModeChanged += MeasureHistoryDisplayControl_RuntimeModeChanged;
            }
            // Runs when the device is unchanged but no synchronizer exists yet, such as a first
            // call whose item equals the initial null m_Device; it wires up as the branch above
            // does.
            if (m_MonitoringSynchronizer == null)
            {
                //get device specific monitoring synchronizer
                m_MonitoringSynchronizer = new MonitoringSynchronizer(m_Device);

                m_MonitoringSynchronizer.InSync += OnMonitoringInSync;

                Runtime.Runtime.Instance.AfterRuntimeModeChanged += MeasureHistoryDisplayControl_RuntimeModeChanged;
            }

            // Add tab items to workbench
            Workbench.AddToRightToolbar(barRight);

            // Cached so that RefreshData can later detect a change of the phase identifier type.
            m_PhaseIdentifierType = PowerManagement.PhaseIdentifierType;

            // Restores state saved by SaveToMemento in Dispose.
            SetFromMemento();

            m_IsOnline = Runtime.Runtime.Instance.Running;
            SetButtonState();

            // Device data is read and shown before monitoring starts, so the grid is filled at
            // once.
            if (m_IsOnline)
            {
                m_MeasureHistoryRepository.UpdateFromDevice();
                RefreshData();
                m_MonitoringSynchronizer.Start();
            }
            
            // The chart stays hidden until at least one node is checked.
            ChartVisible = IsAnyNodeChecked();

            // The register address column follows the feature toggle.
            colRegisterAddress.Visible = FeatureToggle.MeasuredValuesShowRegisterAddresses.IsActive;
        }

        /// <summary>
        /// Disposing first runs Dispose(true), which unsubscribes, stops monitoring and saves the
        /// memento before the base class closes.
        /// </summary>
        public override void Close()
        {
            Dispose();
            base.Close();
        }

        /// <summary>
        /// Change the culture of the display user interface
        /// </summary>
        /// <param name="culture">culture information</param>
        public override void ChangeCulture(CultureInfo culture)
        {
            base.ChangeCulture(culture);
            // After the new resources are applied, the measured values are regenerated for the new
            // culture, the data is refreshed, and pane titles and diagram height are rebuilt. The
            // diagram cast throws if the chart has no swift plot diagram.
            new ApplyResources(this).Do(culture);

            RegenerateMeasuredValues();

            // Update gui with new resources
            RefreshData();

            SwiftPlotDiagram diagram = (SwiftPlotDiagram)chartControl1.Diagram;
            RenamePanesTitle();
            AdaptDiagramHeight(diagram.Panes.Count);
        }

        /// <summary>
        /// Lists the runtime info of each checked-in measured value, followed by its status bit
        /// compound when one is present; each item must be an IRuntimeInfo or the cast throws.
        /// </summary>
        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
        {
            firstIsKeepAliveChannel = true; // Disable the warning that means missing keep alive mechanism.

            List<IRuntimeInfo> runtimeInfoList = new List<IRuntimeInfo>(64);

            foreach (MeasuredValue mv in m_CurrentCheckInChannels)
            {
                runtimeInfoList.Add((IRuntimeInfo)mv.Item);

                IStatusBit iStatusBit = mv.Item as IStatusBit;
                if (null != iStatusBit)
                {
                    if (iStatusBit.StatusBitPresent)
                    {
                        ICompoundElement compound = iStatusBit.StatusBit;
                        runtimeInfoList.Add((IRuntimeInfo)compound.Compound);
                    }
                }
            }

            return runtimeInfoList;
        }

        /// <summary>
        /// Paints the control itself and then each child that implements IPaintable, on the same
        /// Graphics with the origin moved to the child's location. For example, a child at (10, 20)
        /// paints with its own (0, 0) at (10, 20) of this control.
        /// </summary>
        public override void Painting(PaintEventArgs e)
        {
            base.Painting(e);

            Draw(e);
            foreach (Control c in Controls)
            {
                Graphics g = e.Graphics;
                // Saving and restoring the state around each child keeps translations from adding
                // up from one child to the next.
                GraphicsState gs = g.Save();
                g.TranslateTransform(c.Location.X, c.Location.Y);
                PaintEventArgs newArgs = new PaintEventArgs(g, c.ClientRectangle);

                if (c is IPaintable)
                {
                    ((IPaintable)c).Painting(newArgs);
                }

                g.Restore(gs);
                newArgs.Dispose();
            }
        }

        /// <summary>
        /// Returns when the repository has no entries. Otherwise it rebinds the grid, makes sure an
        /// entry is selected, and then rebuilds the tree and the chart points.
        /// </summary>
        public override void RefreshData()
        {
            if (m_MeasureHistoryRepository.DisplayDataEntries == null)
            {
                return;
            }

            // Measured values are regenerated only when the phase identifier type differs from the
            // cached one.
            if (m_PhaseIdentifierType != PowerManagement.PhaseIdentifierType)
            {
                m_PhaseIdentifierType = PowerManagement.PhaseIdentifierType;
                RegenerateMeasuredValues();
            }

            // The grid is rebound even when no device is set; tree and chart are updated only with
            // a device.
            measureHistoryDisplayDataCollectionBindingSource.DataSource = m_MeasureHistoryRepository.DisplayDataEntries;

            if (m_Device == null)
            {
                return;
            }

            // With no selected entry, row 0 is focused and its entry taken; in an empty grid
            // nothing is selected and tree and chart stay as they are.
            if (m_SelectedEntry == null)
            {
                ((GridView)gridControl1.FocusedView).FocusedRowHandle = 0;
                MeasureHistoryDisplayDataEntry entry = gridControl1.GetSelectedRows<MeasureHistoryDisplayDataEntry>().FirstOrDefault();

                if (entry == null)
                {
                    return;
                }

                m_SelectedEntry = entry;
            }

            // Order: select the row, rebuild the tree, clear the old points from the series, then
            // add the new ones.
            SelectRowOnUI();

            RefreshTreeView();
            RemovePointsFromSeries();
            AddPointsToSeries();
        }

        /// <summary>
        /// Returns when no repository exists yet, as before ShowItem, or when it has no entries.
        /// </summary>
        private void RegenerateMeasuredValues()
        {
            if (m_MeasureHistoryRepository?.DisplayDataEntries == null)
            {
                return;
            }

            foreach (var entry in m_MeasureHistoryRepository.DisplayDataEntries)
            {
                entry.RegenerateMeasuredValues();
            }
        }



        /// <summary>
        /// Only when a workbench is set are the runtime handler removed, monitoring stopped, state
        /// saved to the memento and the toolbar taken off the workbench; the owned components and
        /// fonts are released in any disposing call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Workbench != null)
                {
                    Runtime.Runtime.Instance.AfterRuntimeModeChanged -= MeasureHistoryDisplayControl_RuntimeModeChanged;


                    // stop moni trick
                    m_MonitoringSynchronizer.Stop();
                    m_MonitoringSynchronizer.InSync -= OnMonitoringInSync;

                    SaveToMemento();

                    Workbench.RemoveFromRightToolbar(barRight);
                }

                m_PopupbarCheckItems.DisposeAll();
                Disposer.Dispose(m_ToolTip);
                Disposer.Dispose(components);
                // Only the two derived fonts are disposed; the base font comes from the tree's
                // appearance.
                m_NodeFontBold?.Dispose();
                m_NodeFontRegular?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the bold or regular variant of the node font. The variants are rebuilt only when
        /// the incoming font is none of the three cached fonts. This matters because the node style
        /// handler writes the returned font back to the appearance, so a later call may pass a
        /// variant. Example: a new base font creates both variants; a later call that passes the
        /// bold variant hits the cache and creates nothing.
        /// </summary>
        private Font GetNodeFont(Font baseFont, bool bold)
        {
            if (baseFont != m_NodeFontBase && baseFont != m_NodeFontBold && baseFont != m_NodeFontRegular)
            {
                m_NodeFontBold?.Dispose();
                m_NodeFontRegular?.Dispose();
                m_NodeFontBase = baseFont;
                m_NodeFontBold = new Font(baseFont, FontStyle.Bold);
                m_NodeFontRegular = new Font(baseFont, FontStyle.Regular);
            }
            return bold ? m_NodeFontBold : m_NodeFontRegular;
        }

        #region Printing

        /// <summary>
        /// All nodes that are printable (no subNodes) and visible
        /// </summary>
        public IEnumerable<TreeListNode> GetPrintableNodes()
        {
            // Runs a visible-nodes operation over the whole tree and returns the nodes it collects
            // for printing.
            TreeListOperationVisibleNodesStructure checkedChildNodes = new TreeListOperationVisibleNodesStructure(this.treeListMeasuredValues.Nodes);
            this.treeListMeasuredValues.NodesIterator.DoOperation(checkedChildNodes);
            return checkedChildNodes.PrintNodes;
        }

        #endregion

        /// <summary>
        /// Any node is checked
        /// </summary>
        public bool IsAnyNodeChecked()
        {
            // True when at least one tree node is checked.
            return treeListMeasuredValues.GetAllCheckedNodes().Count > 0;
        }

        /// <summary>
        /// Start or stop the device monitoring when the runtime mode changes
        /// </summary>
        private void MeasureHistoryDisplayControl_RuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            // On start, monitoring is started before the device data is read and shown; on stop
            // only monitoring stops and the data shown remains. The buttons follow the new state
            // in both cases.
            m_IsOnline = e.Running;
            if (m_IsOnline)
            {
                m_MonitoringSynchronizer.Start();
                m_MeasureHistoryRepository.UpdateFromDevice();
                RefreshData();
            }
            else
            {
                m_MonitoringSynchronizer.Stop();
            }

            SetButtonState();
        }

        /// <summary>
        /// Update treedata and refresh gui after device monitoring signals success
        /// </summary>
        private void OnMonitoringInSync(object sender, EventArgs eventArgs)
        {
            // The work is posted to the control's thread with BeginInvoke, so the repository
            // update and the UI refresh run there and not on the thread that raises InSync.
            ControlExtensions.BeginInvoke(this, new System.Action(() =>
            {
                m_MeasureHistoryRepository.UpdateFromDevice();

                SetButtonState();
                RefreshData();
            }));
        }

        /// <summary>
        /// Collapse the tree node structure
        /// </summary>
        private void barButtonItemCollapse_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.treeListMeasuredValues.CollapseAll();
        }

        /// <summary>
        /// Expand the tree node structure
        /// </summary>
        private void barButtonItemExpand_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.treeListMeasuredValues.ExpandAll();
        }

        /// <summary>
        /// copy complete treelist to clipboard
        /// </summary>
        private void barButtonItemCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.treeListMeasuredValues.CopyToClipboard();
        }

        /// <summary>
        /// set visibility of the value description
        /// </summary>
        private void barButtonItemShowDescription_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The panel follows the toggle state of the button.
            layoutControlItemDescription.Visibility = barButtonItemShowDescription.Down ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        /// <summary>
        /// Moves every series from all other panes into the pane of the right-clicked series. The
        /// pane list is copied with ToArray, and the series of each pane are read lazily as the
        /// loop reaches it.
        /// </summary>
        private void barButtonItemAddAllPanes_ItemClick(object sender, ItemClickEventArgs e)
        {
            SwiftPlotDiagram diagram = (SwiftPlotDiagram)chartControl1.Diagram;

            var destinationPane = GetPaneFromSeries(m_ActivePaneSeries.Owner);
            var sourceSeries = diagram.Panes.ToArray().Where(pane => pane != destinationPane)
                .SelectMany(GetSeriesFromPane);

            foreach (var series in sourceSeries)
            {
                UpdateSeriesGrouping(true, series);
            }
        }

        private void barButtonRemoveAllPanes_ItemClick(object sender, ItemClickEventArgs e)
        {
            RemoveAllPanes();
        }

        /// <summary>
        /// For each series of the right-clicked pane, unchecks the tree node whose Name matches the
        /// series name and removes its measured value from the chart.
        /// </summary>
        private void barButtonRemovePane_ItemClick(object sender, ItemClickEventArgs e)
        {
            foreach (var series in m_ActivePaneSeries.GetAll())
            {
                TreeListNode node = treeListMeasuredValues.FindNodeByFieldValue("Name", series.Name);
                node.Checked = false;
                
                MeasuredValue itm = node.GetItem<MeasuredValue>();
                if (itm != null)
                {
                    UpdateChartPanesAndSeries(itm, WorkEnum.DoRemove);
                }
            }
        }

        /// <summary>
        /// Works for any popup check item through sender and its Tag, the series set in
        /// chartControl1_MouseUp; checking groups the series into the active pane, unchecking takes
        /// it out.
        /// </summary>
        private void barEditItem1_EditValueChanged(object sender, EventArgs e)
        {
            // if popup menu ist not visible: nothing to do here
            if (!popupMenuPane.Visible)
            {
                return;
            }

            BarEditItem barItem = sender as BarEditItem;
            if (null == barItem ||
                !barItem.Enabled)
            {
                // don't enter if not enabled
                // it happens that the event is called when the popup is shown => skip that
                return;
            }

            Series series = (Series)barItem.Tag;
            // EditValue holds the check state and is converted to a bool.
            bool itemIsChecked = Convert.ToBoolean(barItem.EditValue);
            UpdateSeriesGrouping(itemIsChecked, series);
        }

        /// <summary>
        /// A double click on a pane focuses the tree node of the pane's owner series, matched by
        /// Name.
        /// </summary>
        private void chartControl1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PaneSeries paneSeries = GetPaneSeriesFromMousePosition(e);
            if (paneSeries == null)
            {
                return;
            }

            TreeListNode node = treeListMeasuredValues.FindNodeByFieldValue("Name", paneSeries.Owner.Name);
            SetNodeFocused(node);
        }

        /// <summary>
        /// A right click fills the popup with one check item per chart series except the first
        /// (item i for series i + 1); with 7 series, items 0 to 5 show series 1 to 6. Each item
        /// shows the series colour as a marker, the measured value text as its caption and a width
        /// of text width plus 20 pixels.
        /// </summary>
        private void chartControl1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            m_ActivePaneSeries = GetPaneSeriesFromMousePosition(e);
            if (m_ActivePaneSeries == null)
            {
                return;
            }

            // All items are hidden first, so only items with a series show.
            m_PopupbarCheckItems.ForEach(item => { item.Visibility = BarItemVisibility.Never; });
            for (int i = 0; i < chartControl1.Series.Count - 1; ++i)
            {
                Series series = chartControl1.Series[i + 1];
                // if user move mouse on chart while popup menu is visible
                // => chart control removes all series from the selected pane
                m_PopupbarCheckItems[i].Enabled = true;

                RepositoryItemCheckEdit repositoryItemCheckEdit = m_PopupbarCheckItems[i].Edit as RepositoryItemCheckEdit;
                if (repositoryItemCheckEdit != null)
                {
                    Bitmap image = Graphic.GetMarkerImage(series.View.Color);
                    m_PopupbarCheckItems[i].Glyph = image;
                    m_PopupbarCheckItems[i].Tag = series;
                    m_PopupbarCheckItems[i].Visibility = BarItemVisibility.Always;
                    m_PopupbarCheckItems[i].Caption = string.Empty;

                    // The check state is set while the popup is still hidden, so
                    // barEditItem1_EditValueChanged returns early and nothing is regrouped; the
                    // popup opens after the loop.
                    m_PopupbarCheckItems[i].EditValue = m_ActivePaneSeries.AdditionalSeries.Contains(series);
                    repositoryItemCheckEdit.Caption = ((MeasuredValue)series.Tag).Text;
                    Size size = System.Windows.Forms.TextRenderer.MeasureText(((MeasuredValue)series.Tag).Text,
                        repositoryItemCheckEdit.Appearance.Font);
                    m_PopupbarCheckItems[i].Width = size.Width + 20;
                    repositoryItemCheckEdit.ReadOnly = false;
                }
            }

            popupMenuPane.ShowPopup(MousePosition);
        }

        /// <summary>
        /// Draws the check box disabled unless the node's measured value can be charted and the
        /// node is visible; nodes without a measured value keep the default drawing.
        /// </summary>
        private void treeListMeasuredValues_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            MeasuredValue measuredValue = e.Node.GetItem<MeasuredValue>();
            if (measuredValue == null)
            {
                return;
            }

            if (measuredValue.IsAbleForCharting && e.Node.Visible)
            {
                return;
            }

            e.ObjectArgs.State = ObjectState.Disabled;
            e.Handled = true;
        }

        /// <summary>
        /// Checked nodes are drawn bold; nodes whose item is internal are drawn in red.
        /// </summary>
        private void treeListMeasuredValues_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            e.Appearance.Font = GetNodeFont(e.Appearance.Font, e.Node.Checked);

            MeasuredValue measuredValue = e.Node.GetItem<MeasuredValue>();
            if (measuredValue != null &&
               measuredValue.Item.Internal)
            {
                e.Appearance.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Nodes without a chartable measured value can never be checked. Unchecking is always
        /// allowed. Checking is refused once MaxSeriesCount nodes are checked, and a toast shows
        /// for 3000 ms.
        /// </summary>
        private void treeListMeasuredValues_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            if (e.Node.GetItem<MeasuredValue>()?.IsAbleForCharting == true)
            {
                if (e.State == CheckState.Unchecked)
                {
                    //allow to uncheck
                    e.CanCheck = true;
                }
                else
                {
                    //user wants to check the node: limit the number of curves
                    if (treeListMeasuredValues.GetAllCheckedNodes().Count >= MaxSeriesCount)
                    {
                        Form form = Application.OpenForms["FormMain"];
                        // Toast position is the horizontal centre of the main form less 90 and
                        // three quarters of its height less 20; a form at (0, 0) with size 1200 x
                        // 800 gives (510, 580).
                        Point startPoint = new Point(form.Left - 90 + (form.Width / 2),
                            form.Top - 20 + ((form.Height / 4) * 3));
                        m_ToolTip.ShowToast(startPoint, string.Empty, Resource.MaximumCurvesReached,
                            imageListChannels.Images[4], 3000);
                        e.CanCheck = false;
                    }
                    else
                    {
                        e.CanCheck = true;
                    }
                }
            }
            else
            {
                e.CanCheck = false;
            }
        }

        /// <summary>
        /// Copies the check state to the measured value, recomputes the charted channels and the
        /// chart visibility, then updates panes and series and adds points.
        /// </summary>
        private void treeListMeasuredValues_AfterCheckNode(object sender, NodeEventArgs e)
        {
            MeasuredValue measuredValue = e.Node.GetItem<MeasuredValue>();
            measuredValue.Checked = e.Node.Checked;

            m_CurrentChartedChannels = treeListMeasuredValues.GetAllCheckedNodes().Select(x => x.GetItem<MeasuredValue>()).ToList();
            ChartVisible = m_CurrentChartedChannels.Count>0;

            WorkEnum operation = measuredValue.Checked
                ? WorkEnum.DoAdd
                : WorkEnum.DoRemove;
            // Holding Shift while more than one channel is charted turns either add or remove into
            // a join.
            if ((ModifierKeys & (Keys.Shift)) != 0 &&
              m_CurrentChartedChannels.Count > 1)
            {
                operation = WorkEnum.DoJoin;
            }

            UpdateChartPanesAndSeries(measuredValue, operation);
            AddPointsToSeries();
        }
    }
}
