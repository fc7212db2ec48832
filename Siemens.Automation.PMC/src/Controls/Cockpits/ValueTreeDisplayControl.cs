/*
 * Shows a device's measured values as a checkable tree and plots the checked channels as live
 * curves in a chart, or, in cloud mode, uses the checks to choose which values belong to cloud
 * data groups. ShowItem binds the tree to a device, registers a delayed check-in refresh and
 * restores saved state, and Dispose saves that state again under the same keys. While the runtime
 * runs, a timer adds one point per charted channel and trims points older than the chosen
 * interval. Right-clicking the chart opens a pane menu that groups series into the clicked pane.
 * The tree lets at most six chartable channels be checked at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.ViewInfo;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.TreeExplorer;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using IStatusBit = Siemens.Automation.PMC.Business.Properties.IStatusBit;
using Resource = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public partial class ValueTreeDisplayControl : DisplayControl
    {
        /// <summary>
        /// The six pane-menu check items, filled in Init and reused for each right-click on the
        /// chart; one is assigned to each series that can be grouped into the clicked pane.
        /// </summary>
        readonly List<BarEditItem> m_PopupbarCheckItems = new List<BarEditItem>();

        #region Public
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new ValueTreeAccessibleObject(this);
        }

        public MeasuredValues MeasuredValues { get { return m_MeasuringValues; } }

        /// <summary>
        /// True only if the node exists and one of the rows the tree has currently laid out on
        /// screen shows it, so nodes that are collapsed or scrolled away count as not visible.
        /// </summary>
        public bool IsVisible(int id)
        {
            var node = GetNode(treeListMeasuredValues.Nodes, id);
            return node != null && treeListMeasuredValues.ViewInfo.RowsInfo.Rows.Cast<RowInfo>().Any(x => x.Node.Id == id);
        }

        public TreeListNodes GetRootNodes()
        {
            return treeListMeasuredValues.Nodes;
        }

        public TreeListNode GetNode(int id)
        {
            return GetNode(treeListMeasuredValues.Nodes, id);
        }

        /// <summary>
        /// Searches the given level first and only then recurses into nodes that have children,
        /// returning the first match or null if no node has the id.
        /// </summary>
        TreeListNode GetNode(TreeListNodes nodes, int id)
        {
            TreeListNode result = nodes.FirstOrDefault(x => x.Id == id);
            if (result != null)
            {
                return result;
            }
            foreach (TreeListNode node in nodes.Where(x=>x.Nodes.Count > 0))
            {
                result = GetNode(node.Nodes, id);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        #endregion

        #region Private

        public bool CloudView { get { return m_CloudSupport; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override WorkspaceControl Workbench
        {
            get { return base.Workbench; }
            set { base.Workbench = value; }
        }

        public ChartControl MeasuredValuesChart { get { return chartControl1; } }

        /// <summary>
        /// The height is 240 per pane, 40 for each gap between neighbouring panes and a fixed 13
        /// plus 29; with two panes that is 13 + 480 + 40 + 29 = 562 at a width of 1000. Without a
        /// swift-plot diagram the size is empty.
        /// </summary>
        public Size MeasuredValuesChartSize
        {
            get
            {
                SwiftPlotDiagram diagram = chartControl1.Diagram as SwiftPlotDiagram;
                if (diagram != null)
                {
                    int numbPanes = diagram.Panes.Count;
                    return new Size(1000, 13 + numbPanes * 240 + (numbPanes - 1) * 40 + 29);
                }
                return new Size(0, 0);
            }
        }

        Range AxisXRange
        {
            get
            {
                SwiftPlotDiagram diagram = chartControl1.Diagram as SwiftPlotDiagram;
                return diagram == null ? null : diagram.AxisX.VisualRange;
            }
        }

        /// <summary>
        /// Showing the chart starts the refresh timer only while the runtime is running; hiding it
        /// stops the timer before the chart group is hidden.
        /// </summary>
        bool ChartVisible
        {
            set
            {
                if (value)
                {
                    layoutControlGroupChart.Visibility = LayoutVisibility.Always;
                    if (Runtime.Runtime.Running)
                    {
                        timer.Start();
                    }
                }
                else
                {
                    timer.Stop();
                    layoutControlGroupChart.Visibility = LayoutVisibility.Never;
                }
            }
        }

        private const string CSVVersion = "V1.0";
        /// <summary>
        /// Prefix of the property-bag key under which the expanded state is kept per device type
        /// rather than per device.
        /// </summary>
        private const string EXPANDEDSTATE_PREFIX = "ValueTreeExpandedState_";

        private Device m_Device;
        private MeasuredValues m_MeasuringValues;
        private bool m_CloudSupport;
        private CloudDataGroups m_CloudDataGroups;
        private PaneSeries m_ActivePaneSeries;
        private IDelayDo m_DelayDo;
        private SiemensToolTip m_ToolTip;
        private int m_TimeIntervalInS;
        private Font m_NodeFontBase;
        private Font m_NodeFontBold;
        private Font m_NodeFontRegular;

        /// <summary>
        /// The series colours; a colour maps to the series using it, or null while it is free.
        /// </summary>
        private Dictionary<Color, Series> m_Palette;

        List<MeasuredValue> m_CurrentCheckInChannels = new List<MeasuredValue>();
        List<MeasuredValue> m_CurrentChartedChannels = new List<MeasuredValue>();

        public ValueTreeDisplayControl()
        {
            Init();
        }

        public ValueTreeDisplayControl(ValueTreeDisplay display, bool configurationMode) : base(display, configurationMode)
        {
            Init();
            // Cloud mode is chosen by comparing the display's ValueTree name against one fixed
            // name.
            m_CloudSupport = display.ValueTree.Equals("Mindsphere");
        }

        /// <summary>
        /// The container is created before InitializeComponent, and the bar manager, binding
        /// source, image list and timer are added to it so that disposing the container in Dispose
        /// disposes them too. The palette starts with six colours, each mapped to null to mark it
        /// free.
        /// </summary>
        void Init()
        {
            components = new System.ComponentModel.Container();
            InitializeComponent();
            components.AddIfNotExists(barManager);
            components.AddIfNotExists(bindingSourceMeasuredValues);
            components.AddIfNotExists(imageListChannels);
            components.AddIfNotExists(timer);

            layoutControlItemDescription.Visibility = barButtonItemShowDescription.Down ? LayoutVisibility.Always : LayoutVisibility.Never;
            m_TimeIntervalInS = (int)barEditItemTimeInterval.EditValue;
            m_Palette = chartControl1.GetPaletteEntries(6).ToDictionary(x => x.Color, x => (Series)null);
            m_PopupbarCheckItems.Add(barEditItem1);
            m_PopupbarCheckItems.Add(barEditItem2);
            m_PopupbarCheckItems.Add(barEditItem3);
            m_PopupbarCheckItems.Add(barEditItem4);
            m_PopupbarCheckItems.Add(barEditItem5);
            m_PopupbarCheckItems.Add(barEditItem6);
            m_ToolTip = new SiemensToolTip();
        }

        /// <summary>
        /// The steps run in order: after the list is bound, m_Device is read to build the delay
        /// key, to enter the cockpit and to look up the saved per-device and per-type mementos. The
        /// delayed check-in refresh is keyed by device id and runs with a 1000 value. Chart
        /// visibility is derived from the restored checks, and cloud visibility is set last.
        /// </summary>
        public override void ShowItem(ProjectItem item)
        {
            Workbench.AddToRightToolbar(barRight);
            BindListToTree(item);
            m_DelayDo = Workbench.Project.NotificationHandler.GetService<INotificationHandler>().RegisterDelayDo("ValueTreeDisplayControl.CheckVisibility_" + m_Device.ID, 1000, RefreshChannelCheckInCheckOut);
            m_Device.EnterMeasuringValuesCockpit();
            treeListMeasuredValues.TopVisibleNodeIndexChanged += OnVerticalScroll;
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += ValueTreeDisplayControl_RuntimeModeChanged;
            MementoInstanceData instancedata = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<MementoInstanceData>(m_Device.ID.ToString());
            if (instancedata != null)
            {
                instancedata.Restore(this);
            }

            MementoTypeData typedata = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<MementoTypeData>(EXPANDEDSTATE_PREFIX + m_Device.Handle.TypeId);
            if (typedata != null)
            {
                typedata.Restore(this);
            }

            ChartVisible = IsAnyNodeChecked();
            colRegisterAddress.Visible = FeatureToggle.MeasuredValuesShowRegisterAddresses.IsActive;
            SetVisiblitiy();
        }

        /// <summary>
        /// In cloud mode the content column and chart are hidden and each tree node is checked
        /// exactly when its name is contained in the cloud data groups; every cloud group node is
        /// checked.
        /// </summary>
        void SetVisiblitiy()
        {
            if (m_CloudSupport)
            {
                colContent.Visible = false;
                layoutControlItemCloud.Visibility = LayoutVisibility.Always;
                layoutControlGroupChart.Visibility = LayoutVisibility.Never;
                foreach (TreeListNode node in treeListMeasuredValues.GetAllNodes())
                {
                    MeasuredValue mv = node.GetItem<MeasuredValue>();
                    node.Checked = m_CloudDataGroups.ElementContained(mv.Name);
                }
                treeListCloudGroups.GetAllNodes().ForEach(x=>x.Checked = true);
            }
            else
            {
                layoutControlItemCloud.Visibility = LayoutVisibility.Never;
            }
        }

        public override void Close()
        {
            Dispose();
            base.Close();
        }

        /// <summary>
        /// The measured values are rebuilt from the device's parameter tree and rebound, then pane
        /// titles and diagram height are refreshed for the chart and cloud checks are set again
        /// from the groups.
        /// </summary>
        public override void ChangeCulture(CultureInfo culture)
        {
            base.ChangeCulture(culture);

            new ApplyResources(this).Do(culture);

            m_MeasuringValues = new MeasuredValues(m_Device.ParameterSetChannels.GetTree(), true);
            bindingSourceMeasuredValues.DataSource = m_MeasuringValues.GetDataSource();
            if (!m_CloudSupport)
            {
                SwiftPlotDiagram diagram = (SwiftPlotDiagram)chartControl1.Diagram;
                RenamePanesTitle();
                AdaptDiagramHeight(diagram.Panes.Count);
            }
            SetVisiblitiy();
        }

        /// <summary>
        /// The out flag is always set to true. Each checked-in channel contributes its own item,
        /// followed directly by its status-bit compound when it has a status bit present.
        /// </summary>
        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
        {
            firstIsKeepAliveChannel = true;
            var result = new List<IRuntimeInfo>(64);
            foreach (MeasuredValue measuringValue in m_CurrentCheckInChannels)
            {
                result.Add((IRuntimeInfo)measuringValue.Item);
                IStatusBit statusBited = measuringValue.Item as IStatusBit;
                if (statusBited != null && statusBited.StatusBitPresent)
                {
                    ICompoundElement compoundElement = statusBited.StatusBit;
                    result.Add((IRuntimeInfo)compoundElement.Compound);
                }
            }
            return result;
        }

        /// <summary>
        /// Each child control is painted in its own coordinates: the graphics state is saved, the
        /// origin moved to the child's location, the child painted if it is IPaintable, and the
        /// state restored so the next child starts from the control's own origin.
        /// </summary>
        public override void Painting(PaintEventArgs e)
        {
            base.Painting(e);
            Draw(e);
            foreach (Control item in Controls)
            {
                Graphics graphics = e.Graphics;
                GraphicsState containerState = graphics.Save();
                PaintEventArgs eventArg =
                    new PaintEventArgs(graphics, item.ClientRectangle);
                graphics.TranslateTransform(item.Location.X, item.Location.Y);
                if (item is IPaintable)
                    (item as IPaintable).Painting(eventArg);
                graphics.Restore(containerState);
                eventArg.Dispose();
            }
        }

        /// <summary>
        /// Does nothing before a device is known; otherwise rebinds and, outside cloud mode,
        /// re-derives chart visibility and pane titles.
        /// </summary>
        public override void RefreshData()
        {
            if (m_Device == null)
            {
                return;
            }

            BindListToTree(m_Device);
            if (!m_CloudSupport)
            {
                ChartVisible = IsAnyNodeChecked();
                RenamePanesTitle();
            }
        }

        /// <summary>
        /// When a workbench is attached this mirrors ShowItem: it leaves the cockpit, unhooks the
        /// runtime event, saves per-device and per-type mementos under the keys ShowItem reads, and
        /// checks out every checked-in channel with the same update callback. The base font belongs
        /// to the appearance, so only the two derived fonts are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Workbench != null)
                {
                    m_Device.LeaveMeasuringValuesCockpit();
                    Runtime.Runtime.Instance.AfterRuntimeModeChanged -= ValueTreeDisplayControl_RuntimeModeChanged;
                    Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(m_Device.ID.ToString(), new MementoInstanceData(this));
                    Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(EXPANDEDSTATE_PREFIX + m_Device.Handle.TypeId, new MementoTypeData(this));
                    foreach (MeasuredValue measuredValue in m_CurrentCheckInChannels)
                    {
                        IRuntimeInfo runtimeInfo = measuredValue.Item as IRuntimeInfo;

                        if (runtimeInfo != null)
                        {
                            runtimeInfo.CheckOut(OnChannelAfterValueUpdated);
                        }
                    }

                    Disposer.Dispose(m_DelayDo);
                    Workbench.RemoveFromRightToolbar(barRight);
                }

                Disposer.DisposeAll(m_PopupbarCheckItems);
                Disposer.Dispose(m_ToolTip);
                Disposer.Dispose(components);
                m_NodeFontBold?.Dispose();
                m_NodeFontRegular?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fonts are compared by reference. The font returned here is assigned back to the
        /// appearance and comes in again on the next call, so bold and regular copies are rebuilt
        /// only when a font that is neither the cached base nor one of the two derived fonts
        /// arrives, and the old copies are disposed first.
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

        /// <summary>
        /// Starting the runtime restarts the timer only if some node is checked. Stopping it
        /// replaces each measuring point's content with its offline value, clears the values of
        /// checked-in channels and runs one tick by hand so each charted series gets a point
        /// stamped at the moment of the stop.
        /// </summary>
        private void ValueTreeDisplayControl_RuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            if (e.Running)
            {
                if (IsAnyNodeChecked())
                {
                    timer.Start();
                }
            }
            else
            {
                timer.Stop();
                m_MeasuringValues.GetDataSource().Where(x => x.IsMeasuringPoint).ForEach(x => x.Content = ((IRuntimeInfo)x.Item).ToOfflineValue());
                m_CurrentCheckInChannels.ForEach(x => x.Value = null);
                timer_Tick(null, new EventArgs());
            }
        }
        #endregion

        #region Public tree methods
        /// <summary>
        /// Runs the visible-structure operation over every node and returns the nodes it collected
        /// for printing.
        /// </summary>
        public IEnumerable<TreeListNode> GetPrintableMeasuredNodes()
        {
            TreeListOperationVisibleNodesStructure treeListOperationVisibleNodesStructure = new TreeListOperationVisibleNodesStructure(treeListMeasuredValues.Nodes);
            treeListMeasuredValues.NodesIterator.DoOperation(treeListOperationVisibleNodesStructure);
            return treeListOperationVisibleNodesStructure.PrintNodes;
        }

        public IEnumerable<TreeListNode> GetPrintableCloudNodes()
        {
            TreeListOperationVisibleNodesStructure treeListOperationVisibleNodesStructure = new TreeListOperationVisibleNodesStructure(treeListCloudGroups.Nodes);
            treeListCloudGroups.NodesIterator.DoOperation(treeListOperationVisibleNodesStructure);
            return treeListOperationVisibleNodesStructure.PrintNodes;
        }
        #endregion

        #region Public tree methods
        public bool IsAnyNodeChecked()
        {
            return treeListMeasuredValues.GetAllCheckedNodes().Count > 0;
        }

        #endregion
        #region Event implementation
        private void barButtonItemCollapse_ItemClick(object sender, ItemClickEventArgs e)
        {
            treeListMeasuredValues.CollapseAll();
        }

        private void barButtonItemExpand_ItemClick(object sender, ItemClickEventArgs e)
        {
            treeListMeasuredValues.ExpandAll();
        }

        private void barButtonItemCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            treeListMeasuredValues.CopyToClipboard();
        }

        private void barButtonItemShowDescription_ItemClick(object sender, ItemClickEventArgs e)
        {
            layoutControlItemDescription.Visibility = barButtonItemShowDescription.Down ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        /// <summary>
        /// Every series that lies in a pane other than the right-clicked one is grouped into that
        /// pane; the panes are copied to an array before the series are gathered from them.
        /// </summary>
        private void barButtonItemAddAllPanes_ItemClick(object sender, ItemClickEventArgs e)
        {
            SwiftPlotDiagram diagram = (SwiftPlotDiagram)chartControl1.Diagram;
            XYDiagramPane destinationPane = GetPaneFromSeries(m_ActivePaneSeries.Owner);
            foreach (Series serie in diagram.Panes.ToArray().Where(pane => pane != destinationPane).SelectMany(GetSeriesFromPane))
            {
                UpdateSeriesGrouping(true, serie);
            }
        }

        /// <summary>
        /// Clears the check on the model and on the matching tree node for each charted channel,
        /// removes its curve, then empties the charted list and hides the chart.
        /// </summary>
        private void barButtonRemoveAllPanes_ItemClick(object sender, ItemClickEventArgs e)
        {
            foreach (MeasuredValue mv in m_CurrentChartedChannels)
            {
                mv.Checked = false;
                UpdateChartPanesAndSeries(mv, WorkEnum.DoRemove);
                TreeListNode node = treeListMeasuredValues.FindNodeByFieldValue("Name", mv.Name);
                if (node != null)
                {
                    node.Checked = false;
                }
            }
            m_CurrentChartedChannels.Clear();
            ChartVisible = false;
        }

        /// <summary>
        /// Each series of the right-clicked pane is looked up by name in the tree, unchecked there
        /// and removed from the chart.
        /// </summary>
        private void barButtonRemovePane_ItemClick(object sender, ItemClickEventArgs e)
        {
            foreach (Series serie in m_ActivePaneSeries.GetAll())
            {
                TreeListNode node = treeListMeasuredValues.FindNodeByFieldValue("Name", serie.Name);
                node.Checked = false;
                MeasuredValue mv = node.GetItem<MeasuredValue>();
                if (mv != null)
                {
                    UpdateChartPanesAndSeries(mv, WorkEnum.DoRemove);
                }
            }
        }

        /// <summary>
        /// The timer is stopped while the interval is replaced and then set back to its previous
        /// enabled state; the new interval applies from the next tick's window.
        /// </summary>
        private void barEditItemTimeInterval_EditValueChanged(object sender, EventArgs e)
        {
            bool enabled = timer.Enabled;
            timer.Stop();
            m_TimeIntervalInS = (int)((BarEditItem)sender).EditValue;
            timer.Enabled = enabled;
        }

        /// <summary>
        /// Shared by all pane-menu check items. Changes made while the popup is hidden are ignored,
        /// which includes the EditValue set in chartControl1_MouseUp before the popup is shown. The
        /// item's Tag holds the series assigned there.
        /// </summary>
        private void barEditItem1_EditValueChanged(object sender, EventArgs e)
        {
            if (!popupMenuPane.Visible)
            {
                return;
            }

            BarEditItem item = sender as BarEditItem;
            if (item == null || !item.Enabled)
            {
                return;
            }
            Series serie = (Series)item.Tag;
            bool grouping = Convert.ToBoolean(item.EditValue);

            UpdateSeriesGrouping(grouping, serie);
        }

        private void chartControl1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PaneSeries activePaneSeries = GetPaneSeriesFromMousePosition(e);
            if (activePaneSeries == null)
            {
                return;
            }

            TreeListNode node = treeListMeasuredValues.FindNodeByFieldValue("Name", activePaneSeries.Owner.Name);
            SetNodeFocused(node);
        }

        /// <summary>
        /// Only a right-click over a series opens the menu; the clicked pane is kept in
        /// m_ActivePaneSeries for the add-all and remove-pane handlers. Series index 0 gets no
        /// check item and series i+1 fills item i, so with four series items 0 to 2 are shown, each
        /// checked when its series is already grouped into the pane.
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

            barButtonCurrentItem.Caption = ((MeasuredValue)m_ActivePaneSeries.Owner.Tag).Text;
            barButtonCurrentItem.Enabled = false;
            m_PopupbarCheckItems.ForEach(item => item.Visibility = BarItemVisibility.Never);
            for (int i = 0, n = chartControl1.Series.Count - 1; i < n; i++)
            {
                Series serie = chartControl1.Series[i + 1];
                m_PopupbarCheckItems[i].Enabled = true;
                RepositoryItemCheckEdit edit = m_PopupbarCheckItems[i].Edit as RepositoryItemCheckEdit;
                if (edit != null)
                {
                    Bitmap bitmap = Graphic.GetMarkerImage(serie.View.Color);
                    m_PopupbarCheckItems[i].Glyph = bitmap;
                    m_PopupbarCheckItems[i].Tag = serie;
                    m_PopupbarCheckItems[i].Visibility = BarItemVisibility.Always;
                    m_PopupbarCheckItems[i].Caption = "";
                    m_PopupbarCheckItems[i].EditValue = m_ActivePaneSeries.AdditionalSeries.Contains(serie);
                    edit.Caption = ((MeasuredValue)serie.Tag).Text;
                    var size = TextRenderer.MeasureText(((MeasuredValue)serie.Tag).Text, edit.Appearance.Font);
                    m_PopupbarCheckItems[i].Width = (size.Width + 20);
                    edit.ReadOnly = false;
                }
            }
            popupMenuPane.ShowPopup(Control.MousePosition);
        }

        /// <summary>
        /// Each tick adds one point per charted series at the current time. A null, infinite, NaN
        /// or invalid value yields a point with no value, and the channel's content, when present,
        /// is stored in the point's Tag.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (chartControl1.Series.Count == 0 || m_CurrentChartedChannels.Count == 0)
            {
                return;
            }

            DateTime currentTime = DateTime.Now;
            foreach (MeasuredValue channel in m_CurrentChartedChannels)
            {
                Series serie = chartControl1.Series.Cast<Series>().FirstOrDefault(x => x.Name == channel.Name);
                if (serie != null)
                {
                    SeriesPoint point = channel.ChartValue == null || double.IsInfinity((double)channel.ChartValue) || double.IsNaN((double)channel.ChartValue) || !channel.Valid ? new SeriesPoint(currentTime) : new SeriesPoint(currentTime, channel.ChartValue);
                    DateTime minDate = currentTime.AddSeconds(-m_TimeIntervalInS);
                    int removeStartIndex = 0;
                    // Counts points older than the window. If newer points remain, one old point
                    // is kept: with a 10 s window and points 12 s, 11 s and 5 s old the count 2
                    // drops to 1, so only the 12 s point goes. If every point is old, all are
                    // removed after the new one is added.
                    foreach (SeriesPoint item in serie.Points)
                    {
                        if (item.DateTimeArgument < minDate)
                        {
                            removeStartIndex ++;
                        }
                    }

                    if (removeStartIndex < serie.Points.Count)
                    {
                        removeStartIndex--;
                    }

                    if (!string.IsNullOrEmpty(channel.Content))
                    {
                        point.Tag = channel.Content;
                    }

                    serie.Points.Add(point);
                    if (removeStartIndex > 0)
                    {
                        serie.Points.RemoveRange(0, removeStartIndex);
                    }
                    // The x axis is pinned to exactly the last interval, ending now.
                    if (AxisXRange != null)
                    {
                        AxisXRange.SetMinMaxValues(minDate, currentTime);
                    }
                }
            }
        }
        #endregion

        #region Implementation of MeasuredValuesExplorer::MeasuredValuesTree
        /// <summary>
        /// The box is drawn disabled unless the value is chartable and its node visible, or it is
        /// an end node in cloud mode; nodes without a measured value keep the default drawing.
        /// </summary>
        private void treeListMeasuredValues_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            MeasuredValue mv = e.Node.GetItem<MeasuredValue>();
            if (mv == null)
            {
                return;
            }

            if (mv.IsAbleForCharting && e.Node.Visible || (m_CloudSupport && mv.IsEndNode))
            {
                return;
            }
            e.ObjectArgs.State = ObjectState.Disabled;
            e.Handled = true;
        }

        /// <summary>
        /// Checked nodes are drawn bold and others regular; values whose item is internal are drawn
        /// red.
        /// </summary>
        private void treeListMeasuredValues_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            e.Appearance.Font = GetNodeFont(e.Appearance.Font, e.Node.Checked);

            MeasuredValue mv = e.Node.GetItem<MeasuredValue>();
            if (mv != null && mv.Item.Internal)
            {
                e.Appearance.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// In cloud mode any end node may be checked. A chartable node may always be cleared, but
        /// any other check is refused once six nodes are already checked, matching the six palette
        /// colours, and a toast is shown relative to the open form named "FormMain". All other
        /// nodes cannot be checked.
        /// </summary>
        private void treeListMeasuredValues_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            MeasuredValue mv = e.Node.GetItem<MeasuredValue>();
            if (m_CloudSupport && mv?.IsEndNode == true)
            {
                e.CanCheck = true;
            }
            else if (mv?.IsAbleForCharting == true)
            {
                if (e.State == CheckState.Unchecked)
                {
                    e.CanCheck = true;
                }
                else
                {
                    if (treeListMeasuredValues.GetAllCheckedNodes().Count >= 6)
                    {
                        var mainform = Application.OpenForms["FormMain"];
                        Point location = new Point(mainform.Left - 90 + mainform.Width / 2, mainform.Top - 20 + mainform.Height / 4 * 3);
                        m_ToolTip.ShowToast(location, "", Resource.MaximumCurvesReached, imageListChannels.Images[4], 3000);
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
        #endregion
    }
}
