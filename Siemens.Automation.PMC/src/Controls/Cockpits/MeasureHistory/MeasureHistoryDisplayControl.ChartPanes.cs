/*
 * Builds and maintains the stacked panes of a swift-plot chart, one per charted measured value or
 * per group of joined values. Adding a value takes a free colour from m_Palette, creates a series
 * with its own pane and secondary Y axis, and joining moves a series onto the active pane's shared
 * axis through UpdateSeriesGrouping. Removing reverses this, and every change ends with
 * AdaptDiagramHeight, whose 240 px pane height and 40 px gap must match the mouse hit test in
 * GetPaneSeriesFromMousePosition. The rest of the file saves and restores pane grouping and tree
 * expansion state through the cockpit property bag, and handles button state, grid row focus and
 * the CSV file dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraTreeList.Nodes;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.MeasureHistory;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Utils;
using Point = System.Drawing.Point;

namespace Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory
{
    public partial class MeasureHistoryDisplayControl : DisplayControl
    {
        #region Methods

        /// <summary>
        /// Adds, joins or removes the series for one measured value. Drawing is suspended for the
        /// whole change, and the finally block resumes it and restores the control's size even when
        /// an early return leaves the try.
        /// </summary>
        private void UpdateChartPanesAndSeries(MeasuredValue node, WorkEnum whatToDo)
        {
            // The control's own size is captured here so the finally block can put it back after
            // the chart's dock or height changes.
            var defaultSize = Size;
            Graphic.SuspendDrawing(this);
            var diagram = (SwiftPlotDiagram)chartControl1.Diagram;
            try
            {
                Series added;
                if (whatToDo == WorkEnum.DoAdd)
                {
                    // m_Palette maps each colour to the series using it, with null marking a free
                    // colour, so the number of charted series can never exceed the palette size
                    // and a further add is silently ignored.
                    if (!m_Palette.ContainsValue(null))
                        return;
                    added = new Series(node.Name, ViewType.SwiftPlot)
                    {
                        ArgumentScaleType = ScaleType.DateTime,
                        Tag = node,
                        CrosshairLabelPattern = node.Text + " : {A:T} : {V:F2} " + node.Unit
                    };
                    chartControl1.Series.Add(added);
                    var availableColor = m_Palette.First(x => x.Value == null);
                    added.View.Color = availableColor.Key;
                    m_Palette[availableColor.Key] = added;
                    // The default pane is hidden because each series is shown in a pane created
                    // for it in AddPane.
                    diagram.DefaultPane.Visible = false;
                    diagram.PaneDistance = 40;
                    AddPane(added);
                }
                else if (whatToDo == WorkEnum.DoJoin)
                {
                    // A join first creates the series without calling AddPane. It then groups the
                    // series into the last pane in the diagram, which becomes the active pane.
                    if (!m_Palette.ContainsValue(null))
                        return;
                    added = new Series(node.Name, ViewType.SwiftPlot)
                    {
                        ArgumentScaleType = ScaleType.DateTime,
                        Tag = node,
                        CrosshairLabelPattern = node.Text + " : {A:T} : {V:F2} " + node.Unit
                    };
                    chartControl1.Series.Add(added);
                    var availableColor = m_Palette.First(x => x.Value == null);
                    added.View.Color = availableColor.Key;
                    m_Palette[availableColor.Key] = added;
                    diagram.DefaultPane.Visible = false;
                    var panesCount = diagram.Panes.Count - 1;
                    m_ActivePaneSeries = diagram.Panes[panesCount].Tag as PaneSeries;
                    UpdateSeriesGrouping(true, added);
                }
                else
                {
                    // Removal looks the series up by name, frees its palette colour and then
                    // cleans up its pane according to how many series shared it.
                    var series = chartControl1.Series.Cast<Series>().FirstOrDefault(x => x.Name == node.Name);
                    if (series == null)
                        return;
                    var keyValue = m_Palette.First(x => x.Value == series);
                    m_Palette[keyValue.Key] = null;
                    if (diagram == null)
                        return;
                    var pane = ((SwiftPlotSeriesView)series.View).Pane;
                    var yAxis = ((SwiftPlotSeriesView)series.View).AxisY;
                    // count includes the series being removed, so 1 means it is alone in its pane
                    // and its secondary Y axis can be dropped.
                    var count = GetSeriesFromPane(pane as XYDiagramPane).Length;
                    if (yAxis != null && count == 1)
                        diagram.SecondaryAxesY.Remove(yAxis);
                    if (pane == null)
                        return;
                    ((PaneSeries)pane.Tag).AdditionalSeries.Remove(series);
                    // With one series the whole pane goes. With two, the remaining series gets its
                    // own axis title back, because a grouped pane's axis title is blanked when
                    // series are joined.
                    switch (count)
                    {
                        case 1:
                            diagram.Panes.Remove(pane);
                            break;
                        case 2:
                            Series s = null;
                            foreach (var serie in GetSeriesFromPane(pane as XYDiagramPane).Where(serie => serie != series))
                                s = serie;
                            if (s != null)
                                UpdateAxisTitle(((SwiftPlotSeriesView)s.View).AxisY, s);
                            break;
                    }
                    chartControl1.Series.Remove(series);
                }
                // Runs after every branch that did not return early, so the chart height always
                // follows the current pane count.
                AdaptDiagramHeight(diagram.Panes.Count);
            }
            finally
            {
                Size = defaultSize;
                Graphic.ResumeDrawing(this);
            }
        }

        /// <summary>
        /// Sizes the chart for the number of panes. For example, 3 panes give 13 + 720 + 80 + 29 =
        /// 842 px.
        /// </summary>
        private void AdaptDiagramHeight(int panesCount)
        {
            // A single pane fills the control; more panes dock the chart to the top with a fixed
            // height so the scrollable container can scroll through it.
            if (panesCount == 1)
                chartControl1.Dock = DockStyle.Fill;
            else
            {
                chartControl1.Dock = DockStyle.Top;
                chartControl1.Height = 13 + panesCount * 240 + (panesCount - 1) * 40 + 29;
            }
            // With zero panes the chart is hidden.
            ChartVisible = panesCount > 0;
        }

        /// <summary>
        /// Creates a new pane sized in pixels and a secondary Y axis for the series, and moves the
        /// series onto both. The pane's Tag holds a new PaneSeries owned by this series, which the
        /// grouping and lookup methods read back.
        /// </summary>
        private void AddPane(Series series)
        {
            var diagram = (SwiftPlotDiagram)chartControl1.Diagram;
            var newpane = new XYDiagramPane { SizeMode = PaneSizeMode.UseSizeInPixels };
            diagram.Panes.Add(newpane);
            var seriesView = (SwiftPlotSeriesView)series.View;
            var secondaryAxisIndex = diagram.SecondaryAxesY.Add(new SwiftPlotDiagramSecondaryAxisY());
            // The X axis label pattern is set on every call but is shared by the whole diagram.
            diagram.AxisX.Label.TextPattern = "{A:HH:mm:ss}";
            diagram.SecondaryAxesY[secondaryAxisIndex].Alignment = AxisAlignment.Near;
            diagram.SecondaryAxesY[secondaryAxisIndex].GridLines.Visible = true;
            diagram.SecondaryAxesY[secondaryAxisIndex].GridLines.MinorVisible = false;
            diagram.SecondaryAxesY[secondaryAxisIndex].Title.Alignment = StringAlignment.Center;
            diagram.SecondaryAxesY[secondaryAxisIndex].Title.Antialiasing = false;
            diagram.SecondaryAxesY[secondaryAxisIndex].GridLines.Color = Color.FromArgb(100, 204, 206, 219);
            UpdateAxisTitle(diagram.SecondaryAxesY[secondaryAxisIndex], series);
            diagram.SecondaryAxesY[secondaryAxisIndex].Title.Font = Font = new Font("Tahoma", 7F, FontStyle.Regular);
            diagram.SecondaryAxesY[secondaryAxisIndex].Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            seriesView.AxisY = diagram.SecondaryAxesY[secondaryAxisIndex];
            seriesView.Pane = newpane;
            // The pane is set to 240 px here, matching the height and hit-test arithmetic.
            seriesView.Pane.SizeInPixels = 240;
            // Lines are drawn 2 px thick.
            seriesView.LineStyle.Thickness = 2;
            seriesView.Pane.Tag = new PaneSeries(series);
        }

        private XYDiagramPane GetPaneFromSeries(Series series)
        {
            return ((SwiftPlotSeriesView)series.View).Pane as XYDiagramPane;
        }

        /// <summary>
        /// Maps a mouse position to the PaneSeries of the pane under it, or null when the point
        /// lies in a margin, in a gap between panes or past the last pane. Positions within 50 px
        /// of the left edge, 21 px of the right, 12 px of the top and 28 px of the bottom of the
        /// scrollable area are rejected.
        /// </summary>
        private PaneSeries GetPaneSeriesFromMousePosition(MouseEventArgs e)
        {
            var mousePoint = new Point(e.X, e.Y);
            if (mousePoint.X < 50 || xtraScrollableControlChart.DisplayRectangle.Width - 21 < mousePoint.X)
                return null;
            if (!(chartControl1.Diagram is SwiftPlotDiagram diagram))
                return null;
            var panesCount = diagram.Panes.Count;
            if (mousePoint.Y < 12 || xtraScrollableControlChart.DisplayRectangle.Height - 28 < mousePoint.Y)
                return null;
            // With one pane, any point inside the margins counts as that pane.
            if (panesCount == 1)
                return diagram.Panes[0].Tag as PaneSeries;
            // else multipanes
            var h = 12; // min y
            var index = -1;
            // Pane i covers the open range from 12 + 280·i to 12 + 280·i + 240. For example, Y =
            // 300 misses pane 0 (12 to 252) and lands in pane 1 (292 to 532), while Y = 270 falls
            // in the gap and yields null.
            for (var i = 0; i < panesCount; i++)
            {
                if (mousePoint.Y > h && mousePoint.Y < h + 240)
                {
                    index = i;
                    break;
                }
                h += 280; // pane size + pane distance
            }
            return index > -1 ? diagram.Panes[index].Tag as PaneSeries : null;
        }

        private Series GetSeriesFromMeasuredValue(MeasuredValue measuredValue)
        {
            // Series are matched by reference to their Tag, so only the exact MeasuredValue
            // instance used when the series was created is found.
            return chartControl1.Series.Cast<Series>().FirstOrDefault(x => x.Tag == measuredValue);
        }

        /// <summary>
        /// Scans every chart series and keeps those whose view points at the given pane. A null
        /// pane collects the series that have no pane set.
        /// </summary>
        private Series[] GetSeriesFromPane(XYDiagramPane pane)
        {
            var series = new List<Series>();
            foreach (Series serie in chartControl1.Series)
            {
                if (((SwiftPlotSeriesView)serie.View).Pane == pane)
                    series.Add(serie);
            }
            return series.ToArray();
        }

        /// <summary>
        /// Captures, for each pane in order, the names its PaneSeries returns from GetAll, so
        /// SetPanesStructure can rebuild the same grouping later.
        /// </summary>
        private IEnumerable<ChartingPaneData> GetPanesStructure()
        {
            var diagram = (SwiftPlotDiagram)chartControl1.Diagram;
            return diagram.Panes.Cast<XYDiagramPane>().Select(pane => new ChartingPaneData { SeriesNames = ((PaneSeries)pane.Tag).GetAll().Select(x => x.Name).ToArray() });
        }

        /// <summary>
        /// Rebuilds saved panes from their series names. Checked tree nodes become the current
        /// charted channels.
        /// </summary>
        private void SetPanesStructure(IEnumerable<ChartingPaneData> panesStructure)
        {
            m_CurrentChartedChannels = treeListMeasuredValues.GetAllCheckedNodes().Select(x => x.GetItem<MeasuredValue>()).ToList();
            ChartVisible = m_CurrentChartedChannels.Count > 0;
            foreach (var pane in panesStructure)
            {
                // The first name of each saved pane gets its own pane through a normal add.
                var name = pane.GetAllNames().First();
                var node = treeListMeasuredValues.FindNodeByFieldValue("Name", name).GetItem<MeasuredValue>();
                if (node == null) 
                    continue;
                UpdateChartPanesAndSeries(node, WorkEnum.DoAdd);
                var series = chartControl1.Series[name];
                // Each further name is added in its own pane first and then grouped into the first
                // series' pane. Names with no matching tree item are skipped.
                foreach (var additionalName in pane.GetAllNames().Skip(1))
                {
                    node = treeListMeasuredValues.FindNodeByFieldValue("Name", additionalName).GetItem<MeasuredValue>();
                    if (node == null) 
                        continue;
                    UpdateChartPanesAndSeries(node, WorkEnum.DoAdd);
                    var additionalSeries = chartControl1.Series[additionalName];
                    m_ActivePaneSeries = (PaneSeries)GetPaneFromSeries(series).Tag;
                    UpdateSeriesGrouping(true, additionalSeries);
                }
            }
        }

        /// <summary>
        /// Sets the axis title to the display text of the MeasuredValue held in the series' Tag.
        /// </summary>
        private static void UpdateAxisTitle(Axis2D axis, Series series)
        {
            var mv = (MeasuredValue)series.Tag;
            axis.Title.Text = $@"{mv.Text}";
        }


        /// <summary>
        /// Joins a series into the active pane when isChecked is true, or splits it back out into a
        /// new pane when false. In both cases m_ActivePaneSeries must already be set.
        /// </summary>
        private void UpdateSeriesGrouping(bool isChecked, Series sourceSeries)
        {
            var diagram = (SwiftPlotDiagram)chartControl1.Diagram;
            if (isChecked)
            {
                var currentBoardSeries = (SwiftPlotSeriesView)m_ActivePaneSeries.Owner.View;
                var additionalSeries = (SwiftPlotSeriesView)sourceSeries.View;
                var currentPane = GetPaneFromSeries(m_ActivePaneSeries.Owner);
                var seriesPane = GetPaneFromSeries(sourceSeries);
                ((SwiftPlotSeriesView)sourceSeries.View).Pane = currentPane;
                m_ActivePaneSeries.AdditionalSeries.Add(sourceSeries);
                // A series whose view has no pane has its own secondary axis dropped, and the
                // shared axis is used instead.
                if (seriesPane == null)
                {
                    diagram.SecondaryAxesY.Remove(additionalSeries.AxisY);
                    additionalSeries.AxisY = currentBoardSeries.AxisY;
                }
                else
                {
                    ((PaneSeries)seriesPane.Tag).AdditionalSeries.Remove(sourceSeries);
                    // After removal, 0 entries left in the source pane's list means the pane and
                    // its axis are removed. 1 entry left means that pane's owner regains its axis
                    // title.
                    var count = ((PaneSeries)seriesPane.Tag).AdditionalSeries.Count;
                    if (count == 0)
                        diagram.SecondaryAxesY.Remove(additionalSeries.AxisY);
                    additionalSeries.AxisY = currentBoardSeries.AxisY;
                    switch (count)
                    {
                        case 0:
                            diagram.Panes.Remove(seriesPane);
                            break;
                        case 1:
                            UpdateAxisTitle(((SwiftPlotSeriesView)((PaneSeries)seriesPane.Tag).Owner.View).AxisY, ((PaneSeries)seriesPane.Tag).Owner);
                            break;
                    }
                }
                // A pane holding several series shows no axis title.
                currentBoardSeries.AxisY.Title.Text = "";
            }
            else
            {
                // Splitting gives the series a fresh pane and axis, and restores the owner's title
                // once it is alone in its list.
                AddPane(sourceSeries);
                m_ActivePaneSeries.AdditionalSeries.Remove(sourceSeries);
                if (m_ActivePaneSeries.AdditionalSeries.Count == 1)
                    UpdateAxisTitle(((SwiftPlotSeriesView)m_ActivePaneSeries.Owner.View).AxisY, m_ActivePaneSeries.Owner);
            }
            AdaptDiagramHeight(diagram.Panes.Count);
        }

        /// <summary>
        /// Focuses the grid row for the selected entry, but only when an entry with the same item
        /// number is in the loaded history.
        /// </summary>
        private void SelectRowOnUI()
        {
            if (m_MeasureHistoryRepository?.DisplayDataEntries == null || m_SelectedEntry == null)
                return;
            if (m_MeasureHistoryRepository.DisplayDataEntries.FirstOrDefault(x => x.EntryModel.ItemNumber == m_SelectedEntry.EntryModel.ItemNumber) != null)
            {
                // The visible row index is Count minus ItemNumber. For example, 10 entries and
                // item number 3 give visible index 7.
                var rowHandle = gridView1.GetVisibleRowHandle(m_MeasureHistoryRepository.DisplayDataEntries.Count() - m_SelectedEntry.EntryModel.ItemNumber);
                gridView1.FocusedRowHandle = rowHandle;
            }
        }

        private void SetNodeFocused(TreeListNode node)
        {
            if (node == null)
                return;
            treeListMeasuredValues.MakeNodeVisible(node);
            treeListMeasuredValues.FocusedNode = node;
        }

        /// <summary>
        /// Returns an empty string when the dialog is not confirmed with OK. Otherwise it returns
        /// the chosen path.
        /// </summary>
        private static string GetFileName()
        {
            using (var saveFileDialog = new SaveFileDialog() { DefaultExt = "csv", Filter = Properties.Resource.FileFilterCsv, FilterIndex = 1 })
            {
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return string.Empty;
                return saveFileDialog.FileName;
            }
        }

        /// <summary>
        /// Removes all panes and clears the channel state, the active pane and both binding
        /// sources, then refreshes the chart and the button states.
        /// </summary>
        private void ClearLayouts()
        {
            RemoveAllPanes();
            m_CurrentCheckInChannels = null;
            m_ActivePaneSeries = null;
            measureHistoryDisplayDataCollectionBindingSource.DataSource = null;
            bindingSourceMeasuredValues.DataSource = null;
            MeasuredValuesChart.RefreshData();
            SetButtonState();
            RefreshData();
        }

        /// <summary>
        /// Loading history is possible only while not online. Export and reset also need history to
        /// be loaded.
        /// </summary>
        private void SetButtonState()
        {
            var historyLoaded = m_MeasureHistoryRepository?.DisplayDataEntries != null;
            barButtonItemCollapse.Enabled = historyLoaded;
            barButtonItemExpand.Enabled = historyLoaded;
            barButtonItemShowDescription.Enabled = historyLoaded;
            barButtonItemLoadFile.Enabled = !m_IsOnline;
            barButtonItemLoadToPc.Enabled = !m_IsOnline;
            barButtonItemExportToCsv.Enabled = historyLoaded && !m_IsOnline;
            barButtonItemResetMeasureHistoryData.Enabled = historyLoaded && !m_IsOnline;
        }

        /// <summary>
        /// Instance data is keyed by device ID, so each device keeps its own chart and grid state.
        /// </summary>
        private string GetMementoInstanceDataKey()
        {
            return "Memento_MeasurementHistory_" + m_Device.ID;
        }

        /// <summary>
        /// Expanded state is keyed by device type, so devices of the same type share one tree
        /// layout.
        /// </summary>
        private string GetMementoExpandedStateKey()
        {
            return "Memento_MeasurementHistory_ExpandedState_" + m_Device.Handle.TypeId;
        }


        /// <summary>
        /// Stores both mementos in the bag for this control's type under the keys above.
        /// SetFromMemento reads them back in the same order.
        /// </summary>
        private void SaveToMemento()
        {
            Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(GetMementoInstanceDataKey(), new MementoInstanceData(this));
            Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(GetMementoExpandedStateKey(), new MementoTypeData(this));
        }

        private void SetFromMemento()
        {
            var mementoInstanceData = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<MementoInstanceData>(GetMementoInstanceDataKey());
            // A missing entry comes back as null and is skipped.
            mementoInstanceData?.Restore(this);
            var mementoExpandedStateData = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<MementoTypeData>(GetMementoExpandedStateKey());
            mementoExpandedStateData?.Restore(this);
        }

        /// <summary>
        /// Applies saved expanded flags, looked up by measured value name under the current device
        /// type. Nodes with no saved flag keep their state, and a node is written only when its
        /// state differs.
        /// </summary>
        private void RestoreExpandedState(Dictionary<TypeId, Dictionary<string, bool>> expandedStates)
        {
            foreach (var treeListNode in treeListMeasuredValues.GetAllNodes())
            {
                if (expandedStates.ContainsKey(m_Device.Handle.TypeId)
                    && expandedStates[m_Device.Handle.TypeId].ContainsKey(
                        ((MeasuredValue)bindingSourceMeasuredValues[treeListNode.Id]).Name))
                {
                    var isExpanded =
                        expandedStates[m_Device.Handle.TypeId][
                            ((MeasuredValue)bindingSourceMeasuredValues[treeListNode.Id]).Name];
                    if (treeListNode.Expanded != isExpanded)
                        treeListNode.Expanded = isExpanded;
                }
            }
        }

        /// <summary>
        /// Maps each node's measured value name to its expanded flag. ToDictionary throws an
        /// ArgumentException if two nodes share a name.
        /// </summary>
        private static Dictionary<string, bool> CreateExpandedStateMemento(MeasuredValuesTree tree)
        {
            return tree.GetAllNodes().ToDictionary(treeListNode =>
            ((MeasuredValue)((BindingSource)tree.DataSource)[treeListNode.Id]).Name, treeListNode => treeListNode.Expanded);
        }
        #endregion
    }
}
