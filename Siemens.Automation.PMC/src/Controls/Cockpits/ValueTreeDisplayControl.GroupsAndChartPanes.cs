using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;


using System.Windows.Forms;


using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using DevExpress.Utils;
using DevExpress.XtraCharts;


using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Controls.TreeExplorer;
using DevExpress.XtraTreeList.Nodes;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public partial class ValueTreeDisplayControl : DisplayControl
    {
        private DevExpress.XtraBars.ItemClickEventHandler CopyGroupOnItemClick(CloudDataGroupElement rootGroup)
        {
            return delegate (object o, DevExpress.XtraBars.ItemClickEventArgs args) {

                List<CloudDataGroupElement> selectedElements = new List<CloudDataGroupElement>();
                for (int i = 0; i < treeListCloudGroups.Selection.Count; i++)
                    selectedElements.Add(treeListCloudGroups.Selection[i].GetItem<CloudDataGroupElement>());


                m_CloudDataGroups.CopyTo(selectedElements, rootGroup);


                // After the copy every group node is checked again so that copied elements also
                // show as checked.
                treeListCloudGroups.GetAllNodes().ForEach(x => { x.Checked = true; });
                treeListCloudGroups.RefreshDataSource();
            };
        }

        private void RenameGroupOnItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Rename edits the first selected node; focusing it first makes ShowEditor open on
            // that node.
            treeListCloudGroups.FocusedNode = treeListCloudGroups.Selection[0];
            treeListCloudGroups.ShowEditor();
        }

        private void DeleteGroupOnItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IList<CloudDataGroupElement> deletedElements = m_CloudDataGroups.Remove(new CloudDataGroupElement[] { treeListCloudGroups.Selection[0].GetItem<CloudDataGroupElement>() });

            // Measured values whose names were in the deleted group are unchecked in the value
            // tree to keep both trees in step.
            treeListMeasuredValues.GetAllNodes().
                Where(x => deletedElements.Any(y => y.Name == x.GetItem<MeasuredValue>().Name)).
                ForEach(x => { x.Checked = false; });
        }

        private void CreateNewGroupOnItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CloudDataGroupElement newGroup = m_CloudDataGroups.AddNewGroup();
            // The new group is found by name, so this depends on AddNewGroup giving a name that no
            // other node has.
            TreeListNode addedNode = treeListCloudGroups.GetAllNodes().First(x => { return x.GetItem<CloudDataGroupElement>().Name == newGroup.Name; });

            // Set the newly created to checked, so it will be displayed in the chart
            treeListCloudGroups.GetAllNodes().ForEach(x => { x.Checked = true; });

            // Select the newly created to enable rename
            treeListCloudGroups.Selection.Set(addedNode);
            treeListCloudGroups.FocusedNode = addedNode;
            treeListCloudGroups.ShowEditor();
        }

        private void treeListCloudGroups_CustomDrawNodeCheckBox(object sender, DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventArgs e)
        {
            CloudDataGroupElement item = e.Node.GetItem<CloudDataGroupElement>();
            if (item == null) return;

            if (item.IsGroup)
            {
                // Group nodes always draw their check box as selected; only single elements show
                // their real check state.
                e.ObjectArgs.State = DevExpress.Utils.Drawing.ObjectState.Selected;
                e.Handled = true;
            }
        }

        private void treeListCloudGroups_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            CloudDataGroupElement element = e.Node.GetItem<CloudDataGroupElement>();
            // Unchecking an element removes it only from its own group; the value stays checked in
            // the value tree while any other group still contains it.
            if (!e.Node.Checked && !element.IsGroup)
            {
                m_CloudDataGroups.AddRemoveElement(element.Name, element.GroupName, false, "");

                if (!m_CloudDataGroups.ElementContained(element.Name))
                {
                    // Set the de-selcted to unchecked
                    treeListMeasuredValues.GetAllNodes().
                        Where(x => { return x.GetItem<MeasuredValue>().Name == element.Name; }).
                        ForEach(x => { x.Checked = false; });
                }
            }
        }

        private void treeListCloudGroups_SelectionChanged(object sender, EventArgs e)
        {
            if (treeListCloudGroups.Selection.Count > 0)
            {
                // Only one Group can be selected at time
                if (treeListCloudGroups.Selection[0].GetItem<CloudDataGroupElement>().IsGroup)
                {
                    // When the first selected node is a group, the selection is cut down to that
                    // node alone.
                    treeListCloudGroups.Selection.Set(treeListCloudGroups.Selection[0]);
                    m_Device.Handle.SetModified(true, true);

                    return;
                }

                // Only allow grouping elements in same parent group
                if (treeListCloudGroups.Selection.Count > 1 && !treeListCloudGroups.Selection[0].GetItem<CloudDataGroupElement>().IsGroup)
                {
                    List<TreeListNode> removelist = new List<TreeListNode>();
                    foreach (TreeListNode node in treeListCloudGroups.Selection)
                    {
                        // Multi-selection keeps only elements with the same parent as the first
                        // selected one; groups are dropped too.
                        if (node.GetItem<CloudDataGroupElement>().IsGroup)
                        {
                            removelist.Add(node);
                        }
                        CloudDataGroupElement selectedNode = treeListCloudGroups.Selection[0].GetItem<CloudDataGroupElement>();
                        if (node.GetItem<CloudDataGroupElement>().Parent != selectedNode.Parent)
                        {
                            removelist.Add(node);
                        }
                    }
                    // Removal happens after the loop because the selection cannot change while it
                    // is being enumerated.
                    removelist.ForEach(x => { treeListCloudGroups.Selection.Remove(x); });
                    m_Device.Handle.SetModified(true, true);
                }
            }
        }

        private void BindListToTree(ProjectItem item)
        {
            m_Device = (Business.Devices.Device)item;
            // Third party devices build their channels first and read them through a separate
            // parameter set; other devices take their channel parameter set directly.
            if (m_Device is Business.Devices.ThirdPartyDevice.ThirdPartyDevice)
            {
                Business.Devices.ThirdPartyDevice.ThirdPartyDevice tpd = (Business.Devices.ThirdPartyDevice.ThirdPartyDevice)m_Device;
                tpd.CreateNewChannels();
                ParameterSetInstances parameterInstances = new Business.Devices.ParameterSetInstances(tpd, Business.Devices.ParameterSetCategory.Channels, false);
                m_MeasuringValues = new MeasuredValues(parameterInstances.GetTree(), true);
            }
            else
            {
                m_MeasuringValues = new MeasuredValues(m_Device.ParameterSetChannels.GetTree(), true);
            }

            bindingSourceMeasuredValues.DataSource = m_MeasuringValues.GetDataSource();
            treeListMeasuredValues.DataSource = bindingSourceMeasuredValues;
            treeListMeasuredValues.ForceInitialize();

            // The cloud group tree is bound only when cloud support is on, so m_CloudDataGroups is
            // unset otherwise.
            if (m_CloudSupport)
            {
                m_CloudDataGroups = new CloudDataGroups(m_Device);
                bindingSourceCloudGroups.DataSource = m_CloudDataGroups.GetDataSource();
                treeListCloudGroups.DataSource = bindingSourceCloudGroups;
                treeListCloudGroups.ForceInitialize();
            }
        }
        /// <summary>
        /// Sets the title to the yAxis for every independent pane
        /// </summary>
        private void RenamePanesTitle()
        {
            SwiftPlotDiagram diagram = (SwiftPlotDiagram)chartControl1.Diagram;

            foreach (Series serie in chartControl1.Series)
            {
                // The series name equals the measured value name, which is how the tree node is
                // found again.
                TreeListNode node = treeListMeasuredValues.FindNodeByFieldValue("Name", serie.Name);
                MeasuredValue tag = node.GetItem<MeasuredValue>();

                if (tag != null)
                {
                    serie.Tag = tag;
                    // The doubled braces escape into the chart placeholders for argument time and
                    // value with two decimals, e.g. "Speed : 12:00:01 : 3.14 rpm".
                    serie.CrosshairLabelPattern = String.Format("{0} : {{A:T}} : {{V:F2}} {1}", tag.Text, tag.Unit);

                }
            }

            // for each pane
            foreach (Series[] seriesList in ((IList)diagram.Panes).Cast< XYDiagramPane>().Select<XYDiagramPane, Series[]>(pane =>
            {
                return GetSeriesFromPane(pane);
            }))
            {
                // A pane with one series shows that series in its Y axis title; with several
                // series the title is cleared because no single name fits.
                if (seriesList.Length == 1)
                {
                    // this pane has one serie, we add series title for the axisY
                    UpdateAxisTitle(((SwiftPlotSeriesView)seriesList[0].View).AxisY, seriesList[0]);
                }
                else
                {
                    // we want to remove title in this case
                    ((SwiftPlotSeriesView)seriesList[0].View).AxisY.Title.Text = "";
                }
            }
        }

        /// <summary>
        /// This function updates all Panes and Series in the ChartControl1
        /// </summary>
        /// <param name="node">the node on which the user made changes</param>
        /// <param name="whatToDo">give the type of action to execute: add, join, remove</param>
        private void UpdateChartPanesAndSeries(MeasuredValue node, WorkEnum whatToDo)
        {
            // Hides the ChartPane to be rendered
            Size initialKightDiagram = Size;
            // Drawing is suspended so the panes are not painted half built; the finally block
            // restores the size and resumes drawing even on an early return or exception.
            Siemens.Automation.PMC.Controls.Utils.Graphic.SuspendDrawing(this);

            SwiftPlotDiagram diagram = (SwiftPlotDiagram)chartControl1.Diagram;

            try
            {
                Series serie;

                // ADD a new pane with one serie.
                if (whatToDo == WorkEnum.DoAdd)
                {
                    // Every palette colour is already taken by a series, so no further value can
                    // be plotted; the palette size caps the number of series.
                    if (!m_Palette.ContainsValue(null)) { return; };

                    serie = new Series(node.Name, ViewType.SwiftPlot) { ArgumentScaleType = ScaleType.DateTime, Tag = node };
                    serie.CrosshairLabelPattern = String.Format("{0} : {{A:T}} : {{V:F2}} {1}", node.Text, node.Unit);
                    this.chartControl1.Series.Add(serie);

                    // Color of the serie is taken in the palette
                    KeyValuePair<Color, Series> keyValue = m_Palette.First(x => { return x.Value == null; });
                    ((SwiftPlotSeriesView)serie.View).Color = keyValue.Key;
                    m_Palette[keyValue.Key] = serie;

                    // Once any pane of our own is added the default pane stays hidden, so only the
                    // per-series panes are shown.
                    diagram.DefaultPane.Visible = false;
                    diagram.PaneDistance = 40;

                    AddPane(serie);
                }
                // JOIN a new serie to an existing pane
                else if (whatToDo == WorkEnum.DoJoin)
                {
                    if (!m_Palette.ContainsValue(null)) { return; };

                    serie = new Series(node.Name, ViewType.SwiftPlot) { ArgumentScaleType = ScaleType.DateTime, Tag = node };
                    serie.CrosshairLabelPattern = String.Format("{0} : {{A:T}} : {{V:F2}} {1}", node.Text, node.Unit);
                    this.chartControl1.Series.Add(serie);

                    // Color of the serie is taken in the palette
                    KeyValuePair<Color, Series> keyValue = m_Palette.First(x => { return x.Value == null; });
                    ((SwiftPlotSeriesView)serie.View).Color = keyValue.Key;
                    m_Palette[keyValue.Key] = serie;

                    diagram.DefaultPane.Visible = false;

                    // the new serie is already added to the last pane, so we use it
                    int index = diagram.Panes.Count - 1;
                    m_ActivePaneSeries = diagram.Panes[index].Tag as PaneSeries;

                    UpdateSeriesGrouping(true, serie);
                }
                // REMOVE the selected pane and serie.
                else
                {
                    serie = chartControl1.Series.Cast<Series>().FirstOrDefault(x => x.Name == node.Name);
                    if (serie == null) { return; }

                    // The series always holds a palette colour here, so First finds it; clearing
                    // the entry frees that colour for the next added series.
                    KeyValuePair<Color, Series> keyValue = m_Palette.First(x => x.Value == serie);
                    m_Palette[keyValue.Key] = null;


                    if (diagram == null) { return; }

                    var pane = ((SwiftPlotSeriesView)serie.View).Pane;
                    var axis = ((SwiftPlotSeriesView)serie.View).AxisY;
                    // first we remove this axis
                    if (axis != null && GetSeriesFromPane(pane as XYDiagramPane).Length == 1)
                    {
                        diagram.SecondaryAxesY.Remove(axis);
                    }
                    if (pane == null) { return; }

                    PaneSeries paneSerie = ((XYDiagramPane)pane).Tag as PaneSeries;
                    paneSerie.AdditionalSeries.Remove(serie);

                    // The count still includes the series being removed, which is taken out of the
                    // chart only further down: 1 means the pane becomes empty and is dropped, 2
                    // means one series is left and gets the axis title back.
                    switch (GetSeriesFromPane(pane as XYDiagramPane).Length)
                    {
                        case 1:
                            diagram.Panes.Remove(pane);
                            break;
                        case 2:
                            // we need to update the title of the serieS
                            Series serie2 = null;
                            // Only one series other than the removed one can remain in this case,
                            // so the loop ends holding it.
                            foreach (Series serie3 in GetSeriesFromPane(pane as XYDiagramPane).Where(x => x != serie))
                            {
                                serie2 = serie3;
                            }
                            // update the axisY of this serie
                            if (serie2 != null)
                            {
                                UpdateAxisTitle(((SwiftPlotSeriesView)serie2.View).AxisY, serie2);
                            }
                            break;
                    }

                    // Removing the series last keeps it visible to GetSeriesFromPane in the counts
                    // above.
                    this.chartControl1.Series.Remove(serie);
                }

                // size of the pane depending of count of panes
                AdaptDiagramHeight(diagram.Panes.Count);
            }
            finally
            {
                // updates the shape and displays the ChartPane
                this.Size = initialKightDiagram;
                Siemens.Automation.PMC.Controls.Utils.Graphic.ResumeDrawing(this);
            }
        }

        private void AdaptDiagramHeight(int panesCount)
        {
            if (panesCount == 1)
            {
                this.chartControl1.Dock = DockStyle.Fill;
            }
            else
            {
                this.chartControl1.Dock = DockStyle.Top;
                // Example: 3 panes give 13 + 720 + 80 + 29 = 842 pixels; the 240 per pane and 40
                // between panes must match the steps used in GetPaneSeriesFromMousePosition.
                this.chartControl1.Height = 13 + (panesCount * 240) + ((panesCount - 1) * 40) + 29;
            }

            // With no panes left the chart is hidden.
            ChartVisible = panesCount > 0;

        }

        /// <summary>
        /// Add a specific pane for one serie.
        /// </summary>
        /// <param name="serie">serie with which we want to create the pane</param>
        private void AddPane(Series serie)
        {
            SwiftPlotDiagram diagram = (SwiftPlotDiagram)chartControl1.Diagram;

            // add new pane to the chart
            XYDiagramPane newPane = new XYDiagramPane()
            {
                SizeMode = PaneSizeMode.UseSizeInPixels
            };
            diagram.Panes.Add(newPane);

            SwiftPlotSeriesView seriesView = (SwiftPlotSeriesView)serie.View;

            // we have only one axisY, we need to add a secondaryAxis
            int indexAxis = diagram.SecondaryAxesY.Add(new SwiftPlotDiagramSecondaryAxisY());

            // update the axis information
            diagram.AxisX.Label.TextPattern = "{A:HH:mm:ss}";
            diagram.SecondaryAxesY[indexAxis].Alignment = AxisAlignment.Near;
            diagram.SecondaryAxesY[indexAxis].GridLines.Visible = true;
            diagram.SecondaryAxesY[indexAxis].GridLines.MinorVisible = false;
            diagram.SecondaryAxesY[indexAxis].Title.Alignment = StringAlignment.Center;
            diagram.SecondaryAxesY[indexAxis].Title.Antialiasing = false;
            diagram.SecondaryAxesY[indexAxis].GridLines.Color = Color.FromArgb(100, 204, 206, 219);
            // update the title with the serie name
            UpdateAxisTitle(diagram.SecondaryAxesY[indexAxis], serie);
            // we use the font we used everywhere
            diagram.SecondaryAxesY[indexAxis].Title.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)), false);
            // display the title of the secondaries axes
            diagram.SecondaryAxesY[indexAxis].Title.Visibility = DefaultBoolean.True;

            // new axis update the serie with it we replacing the DefaultAxis
            seriesView.AxisY = diagram.SecondaryAxesY[indexAxis];

            // new pane update the serie with it.
            seriesView.Pane = newPane;
            // Pane height is fixed in pixels because SizeMode is UseSizeInPixels: 240, as the height and
            // hit-test arithmetic assume.
            seriesView.Pane.SizeInPixels = 240;

            // update the series
            seriesView.LineStyle.Thickness = 2;

            // We create the XYPaneContent to store the serie
            seriesView.Pane.Tag = new PaneSeries(serie);
        }

        private XYDiagramPane GetPaneFromSeries(Series series)
        {
            return ((SwiftPlotSeriesView)(series.View)).Pane as XYDiagramPane;
        }

        /// <summary>
        /// Calculates the pane where the mouse is
        /// Ugly but it work, take care if you change the display of charting
        /// </summary>
        /// <param name="e">infos for the mouse</param>
        /// <returns>PaneContent where the mouse is</returns>
        private PaneSeries GetPaneSeriesFromMousePosition(MouseEventArgs e)
        {
            Point ptMouse = new Point(e.X, e.Y);

            // We calculate this to know if we are at the right position
            if (ptMouse.X < 50 || xtraScrollableControlChart.DisplayRectangle.Width - 21 < ptMouse.X)
            {
                return null;
            }
            SwiftPlotDiagram diagram = chartControl1.Diagram as SwiftPlotDiagram;
            if (diagram == null) { return null; }

            int panesCount = diagram.Panes.Count;

            // The 12 and 28 pixel margins match the top and bottom offsets used when sizing the
            // chart in AdaptDiagramHeight.
            if (ptMouse.Y < 12 || xtraScrollableControlChart.DisplayRectangle.Height - 28 < ptMouse.Y)
            {
                return null;
            }

            if (panesCount == 1)
            {
                return diagram.Panes[0].Tag as PaneSeries;
            }
            else
            {
                // Panes are walked top to bottom from a 12 pixel top margin; each pane spans 240
                // pixels and the next starts 280 pixels further down, so a point in the 40 pixel
                // gap matches no pane and null is returned.
                int minYCoordinatePane = 12;
                int index = -1;
                for (int i = 0; i < panesCount; i++)
                {
                    if (ptMouse.Y > minYCoordinatePane && ptMouse.Y < minYCoordinatePane + 240)
                    {
                        index = i;
                        break;
                    }

                    minYCoordinatePane += 240 + 40;
                }

                if (index > -1)
                {
                    return diagram.Panes[index].Tag as PaneSeries;
                }
            }

            return null;
        }

        private Series GetSeriesFromMeasuredValue(MeasuredValue measuredValue)
        {
            // Matches by the Tag reference, so it only finds series whose Tag is this very
            // MeasuredValue object.
            return chartControl1.Series.Cast<Series>().FirstOrDefault(x => x.Tag == measuredValue);
        }

        private Series[] GetSeriesFromPane(XYDiagramPane pane)
        {
            List<Series> listSeries = new List<Series>();

            foreach (Series se in chartControl1.Series)
            {
                if (((SwiftPlotSeriesView)se.View).Pane == pane)
                {
                    listSeries.Add(se);
                }
            }

            return listSeries.ToArray();
        }

        private void SetNodeFocused(TreeListNode node)
        {
            if (node == null) { return; }
            treeListMeasuredValues.MakeNodeVisible(node);
            treeListMeasuredValues.FocusedNode = node;
        }



        /// <summary>
        /// Collects the names of the series shown in each pane of the diagram.
        /// </summary>
        private IEnumerable<ChartingPaneData> GetPanesStructure()
        {
            SwiftPlotDiagram diagram = chartControl1.Diagram as SwiftPlotDiagram;

            // Every pane is expected to carry a PaneSeries tag, as set in AddPane; the list is
            // built lazily on enumeration.
            return ((IList)diagram.Panes).Cast<XYDiagramPane>().Select<XYDiagramPane, ChartingPaneData>( pane =>
            {
                return new ChartingPaneData()
                {
                    SeriesNames = ((PaneSeries)pane.Tag).GetAll().Select(x => { return x.Name; }).ToArray()
                };
            });
        }

    }
}
