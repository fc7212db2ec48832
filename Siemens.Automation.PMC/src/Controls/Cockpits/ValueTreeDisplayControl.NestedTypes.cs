/*
 * Nested helpers for the value tree control. Two memento classes capture and restore view state:
 * one saves expanded and selected nodes per device type, and the other saves layout, time interval
 * and chart panes for one control. Three accessibility objects expose the tree as a table of rows
 * that mirror tree nodes and their data items. The chart helpers rebuild panes from saved series
 * names and move series between panes. RefreshChannelCheckInCheckOut subscribes and unsubscribes
 * value updates, and GetFileName asks the user for a CSV path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public partial class ValueTreeDisplayControl : DisplayControl
    {
        #region Persistence

        /// <summary>
        /// Captures tree state that is tied to the device type rather than to one control: which
        /// nodes are expanded and which are selected.
        /// </summary>
        private class MementoTypeData
        {
            /// <summary>
            /// Static, so it is shared by every memento. It maps a device type to node Name and
            /// then to the expanded flag. Each new memento overwrites the entry for its type, so
            /// Restore applies the latest expanded state saved for any device of that type.
            /// </summary>
            private static readonly Dictionary<TypeId, Dictionary<string, bool>> m_ExpandedStateMemento = new Dictionary<TypeId, Dictionary<string, bool>>();
            private readonly TypeId m_DeviceType;
            /// <summary>
            /// Selection is stored by MeasuredValue Name, not by node Id. Restore matches these
            /// names against the current nodes.
            /// </summary>
            private readonly List<string> m_SelectedNodesName = new List<string>();

            public MementoTypeData(ValueTreeDisplayControl control)
            {
                m_ExpandedStateMemento[control.m_Device.Handle.TypeId] = CreateExpandedStateMemento(control.treeListMeasuredValues);
                for (int i = 0; i < control.treeListMeasuredValues.Selection.Count; i++)
                {
                    // A node Id indexes the BindingSource behind the tree to reach the bound
                    // MeasuredValue.
                    m_SelectedNodesName.Add(((MeasuredValue)((BindingSource)control.treeListMeasuredValues.DataSource)[control.treeListMeasuredValues.Selection[i].Id]).Name);
                }

                m_DeviceType = control.m_Device.Handle.TypeId;
            }

            public void Restore(ValueTreeDisplayControl control)
            {
                // Expanded state is applied whatever the saved type is, because the shared
                // dictionary is looked up by the current device's type. Selection is restored only
                // when the saved type equals the current one.
                control.RestoreExpandedState(m_ExpandedStateMemento);
                if (m_DeviceType == control.m_Device.Handle.TypeId)
                {
                    foreach (TreeListNode node in control.treeListMeasuredValues.GetAllNodes().Where(
                        newTreeListNode => m_SelectedNodesName.Contains(((MeasuredValue)((BindingSource)control.treeListMeasuredValues.DataSource)[newTreeListNode.Id]).Name)))
                    {
                        control.treeListMeasuredValues.Selection.Set(node);
                    }
                }
            }
        }
        
        private class MementoInstanceData
        {
            /// <summary>
            /// The layout is serialized when the memento is created. The stream is kept open so
            /// Restore can read it again.
            /// </summary>
            private readonly MemoryStream m_LayoutControlLayoutStream;
            private readonly int m_TimeIntervalInS;
            private readonly ValueTreeDisplayControl.ChartingPaneData[] m_PanesStructure;

            public MementoInstanceData(ValueTreeDisplayControl control)
            {
                m_LayoutControlLayoutStream = new MemoryStream();
                control.layoutControl.SaveLayoutToStream(m_LayoutControlLayoutStream);
                // The editor value must hold a boxed int, otherwise this cast throws.
                m_TimeIntervalInS = (int)control.barEditItemTimeInterval.EditValue;
                m_PanesStructure = control.GetPanesStructure().ToArray();
            }

            public void Restore(ValueTreeDisplayControl control)
            {
                // Nodes are checked first because SetPanesStructure reads the checked nodes to
                // build the charted channel list. A node is checked when its name appears in any
                // saved pane.
                var operation = new TreeListOperationCheckNodes(
                    node => m_PanesStructure.SelectMany(x => x.GetAllNames()).Contains(node.GetItem<MeasuredValue>().Item.Name));
                control.treeListMeasuredValues.NodesIterator.DoOperation(operation);

                // The stream is rewound to the start, because writing the layout left its position
                // at the end.
                m_LayoutControlLayoutStream.Seek(0, SeekOrigin.Begin);
                control.layoutControl.RestoreLayoutFromStream(m_LayoutControlLayoutStream);
                control.barEditItemTimeInterval.EditValue = m_TimeIntervalInS;
                control.SetPanesStructure(m_PanesStructure);
            }
        }

        #endregion

        /// <summary>
        /// Root accessible object with exactly one child, the table of rows. A new child object is
        /// built on each call and the index is ignored.
        /// </summary>
        private class ValueTreeAccessibleObject : Control.ControlAccessibleObject
        {
            private readonly ValueTreeDisplayControl m_Control;

            public ValueTreeAccessibleObject(ValueTreeDisplayControl control)
                : base(control)
            {
                m_Control = control;
            }

            public override int GetChildCount()
            {
                return 1;
            }

            public override AccessibleObject GetChild(int index)
            {
                return new ValueTreeItemsAccessibleObject(m_Control);
            }
        }

        private class ValueTreeItemsAccessibleObject : Control.ControlAccessibleObject
        {
            private readonly ValueTreeDisplayControl m_Control;

            /// <summary>
            /// The name is fixed, and assignments are ignored.
            /// </summary>
            public override string Name
            {
                get { return "AccNodes"; }
                set { }
            }

            /// <summary>
            /// Reported in screen coordinates by converting the tree's Bounds rectangle.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    return m_Control.treeListMeasuredValues.RectangleToScreen(m_Control.treeListMeasuredValues.Bounds);
                }
            }

            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.Table;
                }
            }

            public ValueTreeItemsAccessibleObject(ValueTreeDisplayControl control)
                : base(control)
            {
                m_Control = control;
            }

            public override int GetChildCount()
            {
                return m_Control.GetRootNodes().Count;
            }

            /// <summary>
            /// The index-th root node is paired with the index-th data item whose Parent is 0. This
            /// assumes both sequences come in the same order and have the same length.
            /// </summary>
            public override AccessibleObject GetChild(int index)
            {
                var values = m_Control.MeasuredValues.GetDataSource().Where(x => x.Parent == 0).ToArray();
                return new ValueTreeCellAccessibleObject(m_Control, m_Control.GetRootNodes()[index], values[index].Id);
            }
        }

        /// <summary>
        /// One row per tree node. m_Node supplies the expand state and children, while m_Id finds
        /// the data item again on each Name or Value request.
        /// </summary>
        private class ValueTreeCellAccessibleObject : AccessibleObject
        {
            private readonly ValueTreeDisplayControl m_Control;
            private readonly TreeListNode m_Node;
            private readonly int m_Id;

            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.Row;
                }
            }

            public override AccessibleStates State
            {
                get
                {
                    // The state is Expanded or Collapsed, with Invisible added when the control
                    // reports the node's Id as not visible.
                    AccessibleStates state = m_Node.Expanded
                        ? AccessibleStates.Expanded
                        : AccessibleStates.Collapsed;
                    if (!m_Control.IsVisible(m_Node.Id))
                    {
                        state |= AccessibleStates.Invisible;
                    }

                    return state;
                }
            }

            public override string Name
            {
                // First throws when no data item with this Id remains in the data source.
                get { return m_Control.MeasuredValues.GetDataSource().First(x => x.Id == m_Id).Name; }
            }

            public override string Value
            {
                get
                {
                    var item = m_Control.MeasuredValues.GetDataSource().First(x => x.Id == m_Id);
                    // Text and Content are shown in brackets. For example, Text "A" and Content 5
                    // give "[A] [5]".
                    return string.Format("[{0}] [{1}]", item.Text, item.Content);
                }
                set { }
            }

            public ValueTreeCellAccessibleObject(ValueTreeDisplayControl control, TreeListNode node, int id)
            {
                m_Control = control;
                m_Node = node;
                m_Id = id;
            }

            public override int GetChildCount()
            {
                return m_Node.Nodes.Count;
            }

            public override AccessibleObject GetChild(int index)
            {
                // Children are paired like the root rows: the index-th child node with the
                // index-th item whose Parent equals this row's Id.
                var values = m_Control.MeasuredValues.GetDataSource().Where(x => x.Parent == m_Id).ToArray();
                return new ValueTreeCellAccessibleObject(m_Control, m_Node.Nodes[index], values[index].Id);
            }

            public override string DefaultAction
            {
                get
                {
                    return "Expand";
                }
            }

            public override void DoDefaultAction()
            {
                // This toggles, so the "Expand" default action also collapses a node that is
                // already expanded.
                m_Node.Expanded = !m_Node.Expanded;
            }
        }

        /// <summary>
        /// Series names for one chart pane. In SetPanesStructure the first name is the pane's own
        /// series, and the remaining names are series grouped into it.
        /// </summary>
        private class ChartingPaneData
        {
            public string[] SeriesNames { get; set; }

            public ChartingPaneData()
            {
                // Six slots, all null until assigned.
                SeriesNames = new string[6];
            }

            public IEnumerable<string> GetAllNames()
            {
                return SeriesNames;
            }
        }

        /// <summary>
        /// Rebuilds the chart from saved panes. The charted channels are first taken from the
        /// checked nodes, so nodes must be checked before this call. Then, for each pane, the first
        /// name is added as a series, and each further name is added and merged into that first
        /// series's pane.
        /// </summary>
        private void SetPanesStructure(IEnumerable<ValueTreeDisplayControl.ChartingPaneData> panesStructure)
        {
            m_CurrentChartedChannels = treeListMeasuredValues.GetAllCheckedNodes().Select(x => x.GetItem<MeasuredValue>()).ToList();
            ChartVisible = m_CurrentChartedChannels.Count > 0;

            foreach (var structure in panesStructure)
            {
                var name = structure.GetAllNames().First();
                var valueTreeNode = treeListMeasuredValues.FindNodeByFieldValue("Name", name);
                var measuredValue = valueTreeNode.GetItem<MeasuredValue>();
                // Names that no longer resolve to a MeasuredValue are skipped.
                if (measuredValue == null)
                {
                    continue;
                }

                UpdateChartPanesAndSeries(measuredValue, WorkEnum.DoAdd);
                var series = chartControl1.Series[name];

                foreach (string serieName in structure.GetAllNames().Skip(1))
                {
                    valueTreeNode = treeListMeasuredValues.FindNodeByFieldValue("Name", serieName);
                    measuredValue = valueTreeNode.GetItem<MeasuredValue>();
                    if (measuredValue == null)
                    {
                        continue;
                    }

                    UpdateChartPanesAndSeries(measuredValue, WorkEnum.DoAdd);
                    var serie = chartControl1.Series[serieName];
                    // The active pane is pointed at the pane holding the first series, so
                    // UpdateSeriesGrouping merges the new series into it.
                    m_ActivePaneSeries = (PaneSeries)GetPaneFromSeries(series).Tag;
                    UpdateSeriesGrouping(true, serie);
                }
            }
        }

        /// <summary>
        /// Compares the wanted channels (visible measuring-point rows plus charted channels) with
        /// those checked in last time, checks in new ones and checks out dropped ones. Example:
        /// previously {A,B}, visible {B,C}, charted {D}; this checks in C and D and checks out A.
        /// </summary>
        private void RefreshChannelCheckInCheckOut()
        {
            var currentCheckedPaneChannels = new List<MeasuredValue>();

            //Get all the visible measuring point nodes
            currentCheckedPaneChannels.AddRange(treeListMeasuredValues.ViewInfo.RowsInfo.Rows
                .Cast<RowInfo>().Select(x => x.Node.GetItem<MeasuredValue>()).Where(x => x.IsMeasuringPoint));

            // Currently charted series but node not checked?
            currentCheckedPaneChannels.AddRange(m_CurrentChartedChannels.Except(currentCheckedPaneChannels));

            var currentCheckIns = new List<MeasuredValue>();
            var currentCheckOuts = new List<MeasuredValue>();
            //Estimate which nodes are added
            currentCheckIns.AddRange(currentCheckedPaneChannels.Except(m_CurrentCheckInChannels));

            //Estimate which nodes are removed
            currentCheckOuts.AddRange(m_CurrentCheckInChannels.Except(currentCheckedPaneChannels));

            //refresh old part:
            m_CurrentCheckInChannels = currentCheckedPaneChannels;

            //Do CheckIn for the newly checked nodes:
            foreach (MeasuredValue newPaneChannel in currentCheckIns)
            {
                // Items that are not IRuntimeInfo are skipped, but they stay in
                // m_CurrentCheckInChannels.
                var checkInChannel = newPaneChannel.Item as IRuntimeInfo;
                if (checkInChannel == null)
                {
                    continue;
                }

                checkInChannel.CheckIn(OnChannelAfterValueUpdated, false);
            }

            //Do CheckOut for unchecked nodes:
            foreach (MeasuredValue newPaneChannel in currentCheckOuts)
            {
                var checkOutChannel = newPaneChannel.Item as IRuntimeInfo;
                if (checkOutChannel == null)
                {
                    continue;
                }

                checkOutChannel.CheckOut(OnChannelAfterValueUpdated);
            }
        }

        /// <summary>
        /// series.Tag must hold the MeasuredValue; its Text becomes the axis title.
        /// </summary>
        private static void UpdateAxisTitle(Axis2D axis, Series series)
        {
            var channel = (MeasuredValue)series.Tag;
            axis.Title.Text = string.Format("{0}", channel.Text);
        }

        /// <summary>
        /// With isChecked true, sourceSeries moves into the active pane and shares the owner's Y
        /// axis, and the owner's axis title is cleared. With isChecked false, the series is split
        /// out into a pane of its own. Both branches finish by resizing the diagram for the new
        /// pane count.
        /// </summary>
        private void UpdateSeriesGrouping(bool isChecked, Series sourceSeries)
        {
            SwiftPlotDiagram diagram = (SwiftPlotDiagram)chartControl1.Diagram;

            if (isChecked)
            {
                var view = m_ActivePaneSeries.Owner.View as SwiftPlotSeriesView;
                var sourceView = sourceSeries.View as SwiftPlotSeriesView;

                XYDiagramPane newPane = GetPaneFromSeries(m_ActivePaneSeries.Owner);
                XYDiagramPane previousPane = GetPaneFromSeries(sourceSeries);

                //source changed
                sourceView.Pane = newPane;
                m_ActivePaneSeries.AdditionalSeries.Add(sourceSeries);

                // When GetPaneFromSeries gives no pane for the source, its own secondary axis is
                // removed and it takes the owner's axis.
                if (previousPane == null)
                {
                    diagram.SecondaryAxesY.Remove(sourceView.AxisY);
                    sourceView.AxisY = view.AxisY;
                }
                else
                {
                    PaneSeries paneSeries = (PaneSeries)previousPane.Tag;
                    paneSeries.AdditionalSeries.Remove(sourceSeries);
                    // The count left in the source's old pane decides cleanup. At 0, the source's
                    // axis and the old pane are removed. At 1, the old owner's axis title is
                    // refreshed. Any higher count leaves the old pane unchanged.
                    int restSeriesCount = paneSeries.AdditionalSeries.Count;
                    
                    if (restSeriesCount == 0)
                    {
                        diagram.SecondaryAxesY.Remove(sourceView.AxisY);
                    }

                    sourceView.AxisY = view.AxisY;

                    switch (restSeriesCount)
                    {
                        case 0:
                            {
                                //Delete The DiagramPane
                                diagram.Panes.Remove(previousPane);
                            }
                            break;
                        case 1:
                            {
                                //Make sure the axis has the correct title
                                UpdateAxisTitle(
                                    ((SwiftPlotSeriesView)paneSeries.Owner.View).AxisY,
                                    paneSeries.Owner);
                            }
                            break;
                    }
                }

                //Not the first one and therefore removed Title
                view.AxisY.Title.Text = "";
            }
            else
            {
                AddPane(sourceSeries);
                m_ActivePaneSeries.AdditionalSeries.Remove(sourceSeries);

                // With exactly one additional series left, the owner's axis title is set again
                // from the owner series.
                if (m_ActivePaneSeries.AdditionalSeries.Count == 1)
                {
                    //Make sure the axis has the correct title
                    UpdateAxisTitle(
                        ((SwiftPlotSeriesView)m_ActivePaneSeries.Owner.View).AxisY,
                        m_ActivePaneSeries.Owner);
                }
            }

            AdaptDiagramHeight(diagram.Panes.Count);
        }

        private void RestoreExpandedState(Dictionary<TypeId, Dictionary<string, bool>> expandedStates)
        {
            SetExpandedStateMemento(expandedStates);
        }

        private void SetExpandedStateMemento(Dictionary<TypeId, Dictionary<string, bool>> expandedStates)
        {
            // Only nodes whose Name is stored under the current device type change; all other
            // nodes keep their state. Expanded is assigned only when it differs, which avoids
            // redundant expand or collapse calls.
            foreach (var node in treeListMeasuredValues.GetAllNodes())
            {
                if (expandedStates.ContainsKey(m_Device.Handle.TypeId) &&
                    expandedStates[m_Device.Handle.TypeId].ContainsKey(
                        ((MeasuredValue) bindingSourceMeasuredValues[node.Id]).Name))
                {
                    var expanded = expandedStates[m_Device.Handle.TypeId][((MeasuredValue)
                        bindingSourceMeasuredValues[node.Id]).Name];
                    if (node.Expanded != expanded)
                    {
                        node.Expanded = expanded;
                    }
                }
            }
        }

        private static Dictionary<string, bool> CreateExpandedStateMemento(MeasuredValuesTree tree)
        {
            // ToDictionary throws on duplicate names, so every node Name in the tree must be
            // unique.
            return tree.GetAllNodes().ToDictionary(treeListNode => ((MeasuredValue)((BindingSource)tree.DataSource)[treeListNode.Id]).Name,
                                                   treeListNode => treeListNode.Expanded);
        }

        /// <summary>
        /// Returns an empty string unless the user confirms with OK, so callers must check for "".
        /// The dialog is disposed by the using block.
        /// </summary>
        private static string GetFileName()
        { 
            using (var saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.DefaultExt = "csv";
                saveFileDialog.Filter = Properties.Resource.FileFilterCsv;
                // FilterIndex is 1-based, so this selects the first filter in Filter.
                saveFileDialog.FilterIndex = 1;

                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return "";
                }

                return saveFileDialog.FileName;
            }
        }
    }
}
