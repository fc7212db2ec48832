/*
 * Captures and restores the measure history view's state in two parts. MementoTypeData records
 * tree expansion per device type and the names of the selected measured values.
 * MementoInstanceData records the repository, the selected entry, the phase identifier type, the
 * layout and the chart pane contents, and Restore replays them in a fixed order. PaneSeries groups
 * the chart series of one pane, with the first as owner. TreeListOperationCheckNodes checks the
 * tree nodes a predicate accepts, and MeasureHistoryDisplayDataEntry builds its measured value
 * tree lazily from the parsed entry.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Properties;
using log4net;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using Siemens.Automation.PMC.Business.MeasureHistory;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
namespace Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory
{
    public partial class MeasureHistoryDisplayControl : DisplayControl
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private class MementoTypeData
        {
            /// <summary>
            /// Static, so it is shared by every memento and control; each capture overwrites the
            /// entry for its device type, and Restore hands the whole dictionary back to the
            /// control.
            /// </summary>
            private static readonly Dictionary<TypeId, Dictionary<string, bool>> m_ExpandedStateMemento = new Dictionary<TypeId, Dictionary<string, bool>>();

            private readonly List<String> m_SelectedNodesName = new List<string>();
            private readonly TypeId m_DeviceType;

            public MementoTypeData(MeasureHistoryDisplayControl control)
            {
                m_ExpandedStateMemento[control.m_Device.Handle.TypeId] = CreateExpandedStateMemento(control.treeListMeasuredValues);
                for (int i = 0; i < control.treeListMeasuredValues.Selection.Count; i++)
                {
                    // The node Id serves as an index into the BindingSource to reach the bound
                    // MeasuredValue; names are kept instead of nodes so they can be matched again
                    // after the tree is rebuilt.
                    m_SelectedNodesName.Add(((MeasuredValue)((BindingSource)control.treeListMeasuredValues.DataSource)[control.treeListMeasuredValues.Selection[i].Id]).Name);
                }
                m_DeviceType = control.m_Device.Handle.TypeId;
            }

            public void Restore(MeasureHistoryDisplayControl control)
            {
                control.RestoreExpandedState(m_ExpandedStateMemento);
                // Expansion is restored for any device type, but selection only when the type is
                // unchanged, since matching is by value name alone.
                if (m_DeviceType == control.m_Device.Handle.TypeId)
                {
                    var nodes = control.treeListMeasuredValues.GetAllNodes()
                        .Where(treeListNode =>
                            m_SelectedNodesName.Contains(((MeasuredValue)((BindingSource)control.treeListMeasuredValues.DataSource)[treeListNode.Id]).Name));
                    foreach (var treeListNode in nodes)
                        control.treeListMeasuredValues.Selection.Set(treeListNode);
                }
            }
        }

        private class MementoInstanceData
        {
            private readonly System.IO.MemoryStream m_LayoutControlLayoutStream;
            private readonly ChartingPaneData[] m_PanesStructure;
            private readonly IMeasureHistoryRepository m_Repository;
            private readonly MeasureHistoryDisplayDataEntry m_SelectedValue;
            private readonly PhaseIdentifierType m_PhaseIdentiferType;
            
            public MementoInstanceData(MeasureHistoryDisplayControl control)
            {
                m_Repository = control.m_MeasureHistoryRepository;
                m_SelectedValue = control.m_SelectedEntry;
                m_PhaseIdentiferType = control.m_PhaseIdentifierType;

                // The stream lives as long as the memento and is read back in Restore.
                m_LayoutControlLayoutStream = new System.IO.MemoryStream();
                control.layoutControl.SaveLayoutToStream(m_LayoutControlLayoutStream);
                m_PanesStructure = control.GetPanesStructure().ToArray();

            }

            public void Restore(MeasureHistoryDisplayControl control)
            {
                control.m_MeasureHistoryRepository = m_Repository;
                control.m_SelectedEntry = m_SelectedValue;
                control.m_PhaseIdentifierType = m_PhaseIdentiferType;
                
                // Data is refreshed and the grid initialized before a row is selected on the UI,
                // and the tree nodes are checked before the layout and pane structure are applied
                // and the points added.
                control.RefreshData();
                control.gridControl1.ForceInitialize();
                control.SelectRowOnUI();

                var operation = new TreeListOperationCheckNodes(treeListNode =>
                {
                    // A node is checked when its value name appears in any pane's series names;
                    // unfilled slots in SeriesNames hold null and match no name.
                    return m_PanesStructure.SelectMany(x=>x.GetAllNames()).Contains(
                        treeListNode.GetItem<MeasuredValue>().Item.Name);
                });
                control.treeListMeasuredValues.NodesIterator.DoOperation(operation);

                // Saving left the position at the end of the stream, so without rewinding the
                // restore would read nothing.
                m_LayoutControlLayoutStream.Seek(0, System.IO.SeekOrigin.Begin);
                control.layoutControl.RestoreLayoutFromStream(m_LayoutControlLayoutStream);                

                control.SetPanesStructure(m_PanesStructure);
                control.AddPointsToSeries();
            }
        }

        private class ChartingPaneData
        {
            public string[] SeriesNames { get; set; }

            public ChartingPaneData()
            {
                // Fixed six slots per pane; slots that are never assigned stay null.
                SeriesNames =  new string[6];
            }

            public IEnumerable<string> GetAllNames()
            {
                return this.SeriesNames; 
            }
        }
    }

    internal class PaneSeries
    {
        public Series Owner
        {
            get
            {
                // The constructor puts the owner at index 0, so the first series is the owner.
                return AdditionalSeries.First();
            }
        }

        public List<Series> AdditionalSeries { get; private set; }

        public PaneSeries(Series owner)
        {
            AdditionalSeries = new List<Series>(6)
                {
                    owner,
                };            
        }

        public IEnumerable<Series> GetAll()
        {
            // Returns a copy, so later changes to AdditionalSeries do not affect a caller's
            // enumeration.
            return AdditionalSeries.ToArray();
        }
    }

    internal class TreeListOperationCheckNodes : TreeListOperation
    {
        private readonly Func<TreeListNode, bool> m_Predicate;

        public TreeListOperationCheckNodes(Func<TreeListNode, bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override void Execute(TreeListNode node)
        {
            // Nodes the predicate rejects keep their current check state; they are not unchecked.
            if (!m_Predicate.Invoke(node))
                return;
            
            // Expanding the parent makes the checked node visible in the tree.
            node.ExpandParentNode();

            node.TreeList.SetNodeCheckState(node, CheckState.Checked);
        }
    }

    public class MeasureHistoryDisplayDataEntry
    {
        private MeasuredValues m_Tree;

        public MeasureHistoryParsedValues EntryModel { get; set; }
        public MeasuredValues MeasuredValues
        {
            get
            {
                // Built on first access; RegenerateMeasuredValues can be called again to rebuild
                // from the current EntryModel.
                if (m_Tree == null)
                {
                    RegenerateMeasuredValues();
                }
                return this.m_Tree;
            }
        }
        public void RegenerateMeasuredValues()
        {
            var children = EntryModel.RootElement.GetChildren();
            m_Tree = new HistoricalMeasuredValues(children, EntryModel);            
        }
    }
}
