/*
 * Lists project tasks of report and data-export types in a grid. Starting from a tree node, it
 * turns that node and all its descendants into rows of the shared GridExTable, linking each row to
 * its parent through ParentID, and hands the table to the report view. Selecting a tree node
 * rebuilds the table, and closing the project shows an empty one. Cell edits become update
 * commands that the project's CommandManager executes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportA;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportB;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportC;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportCA;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportD;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportE;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportA;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportCA;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportMA;
using System.Data;
using Siemens.Automation.PMC.Base.DOM.Common;


namespace Siemens.Automation.PMC.Client.Base.Gui.GridEx
{
    class ReportGridExPresenter : GridExPresenter
    {
        private ReportGridEXView ReportGridExView;

        public ReportGridEXView ReportGridView
        {
            get { return ReportGridExView; }
        }

        public IDGenerator idGenerator = new IDGenerator();

        /// <summary>
        /// Passes null as the base constructor's second argument, then creates the report view.
        /// Assigning it to GridExView as well lets inherited members that use GridExView act on
        /// this same view, which ReportGridView exposes with its concrete type.
        /// </summary>
        public ReportGridExPresenter(ProjectContainer activeProjectContainer)
            : base(activeProjectContainer,null)
        {
            gridExProjectContainer = activeProjectContainer;
            ReportGridExView = new ReportGridEXView();
            this.GridExView = ReportGridExView;
        }

        #region Table Methods
        /// <summary>
        /// Builds one unattached row from a node's Data, with TheObject holding the entity itself,
        /// Guid its ID and Name its name. Activate, TriggerType and Description are filled only
        /// when Data is one of the nine task types checked below, so any other entity leaves those
        /// columns unset. The checks are separate ifs, so if an entity matched several, the last
        /// matching block's values are kept.
        /// </summary>
        private DataRow PopulateReportRows(BaseNode gridExNode)
        {
            DataRow newRow = null;
            newRow = GridExTable.NewRow();
            newRow["TheObject"] = gridExNode.Data;
            newRow["Guid"] = gridExNode.Data.ID;
            newRow["Name"] = gridExNode.Data.Name;

            if (gridExNode.Data is ReportATask)
            {
                newRow["Activate"] = (gridExNode.Data as ReportATask).Activate;
                newRow["TriggerType"] = (gridExNode.Data as ReportATask).TriggerType;
                newRow["Description"] = (gridExNode.Data as ReportATask).Description;
            }

            if (gridExNode.Data is ReportBTask)
            {
                newRow["Activate"] = (gridExNode.Data as ReportBTask).Activate;
                newRow["TriggerType"] = (gridExNode.Data as ReportBTask).TriggerType;
                newRow["Description"] = (gridExNode.Data as ReportBTask).Description;
            }

            if (gridExNode.Data is ReportCTask)
            {
                newRow["Activate"] = (gridExNode.Data as ReportCTask).Activate;
                newRow["TriggerType"] = (gridExNode.Data as ReportCTask).TriggerType;
                newRow["Description"] = (gridExNode.Data as ReportCTask).Description;
            }

            if (gridExNode.Data is ReportCATask)
            {
                newRow["Activate"] = (gridExNode.Data as ReportCATask).Activate;
                newRow["TriggerType"] = (gridExNode.Data as ReportCATask).TriggerType;
                newRow["Description"] = (gridExNode.Data as ReportCATask).Description;
            }

            if (gridExNode.Data is ReportDTask)
            {
                newRow["Activate"] = (gridExNode.Data as ReportDTask).Activate;
                newRow["TriggerType"] = (gridExNode.Data as ReportDTask).TriggerType;
                newRow["Description"] = (gridExNode.Data as ReportDTask).Description;
            }

            if (gridExNode.Data is ReportETask)
            {
                newRow["Activate"] = (gridExNode.Data as ReportETask).Activate;
                newRow["TriggerType"] = (gridExNode.Data as ReportETask).TriggerType;
                newRow["Description"] = (gridExNode.Data as ReportETask).Description;
            }

            if (gridExNode.Data is DataExportATask)
            {
                newRow["Activate"] = (gridExNode.Data as DataExportATask).Activate;
                newRow["TriggerType"] = (gridExNode.Data as DataExportATask).TriggerType;
                newRow["Description"] = (gridExNode.Data as DataExportATask).Description;
            }

            if (gridExNode.Data is DataExportCATask)
            {
                newRow["Activate"] = (gridExNode.Data as DataExportCATask).Activate;
                newRow["TriggerType"] = (gridExNode.Data as DataExportCATask).TriggerType;
                newRow["Description"] = (gridExNode.Data as DataExportCATask).Description;
            }

            if (gridExNode.Data is DataExportMATask)
            {
                newRow["Activate"] = (gridExNode.Data as DataExportMATask).Activate;
                newRow["TriggerType"] = (gridExNode.Data as DataExportMATask).TriggerType;
                newRow["Description"] = (gridExNode.Data as DataExportMATask).Description;
            }

            return newRow;
        }

        /// <summary>
        /// Adds the row for the given node itself with no ParentID, then appends every descendant.
        /// For example, node R with children A and B, where A has child A1, yields rows R, A
        /// (ParentID R), A1 (ParentID A) and B (ParentID R). The shared GridExTable is returned,
        /// not a copy.
        /// </summary>
        private DataTable PopulateReportTables(BaseNode selectedNode)
        {
            DataRow newRow = PopulateReportRows(selectedNode);
            if (newRow != null)
            {
                GridExTable.Rows.Add(newRow);
            }

            addReportRow(selectedNode.Children, selectedNode);
            return GridExTable;
        }

        /// <summary>
        /// Depth-first walk that adds each child's row before its own subtree. Each row's ParentID
        /// is set to the ID of the node it hangs under, so the flat table still encodes the tree.
        /// </summary>
        private void addReportRow(IList<BaseNode> children, BaseNode parent)
        {
            foreach (BaseNode node in parent.Children)
            {
                DataRow newRow = PopulateReportRows(node);
                newRow["ParentID"] = parent.Data.ID;
                GridExTable.Rows.Add(newRow);
                addReportRow(node.Children, node);
            }
        }

        /// <summary>
        /// Starts at the tree model's root, so the whole tree is listed, and also sets the table as
        /// the view's TableToShow.
        /// </summary>
        protected override DataTable PopulateTables()
        {
            GridExView.TableToShow = PopulateReportTables(TreeModel.Root);
            return GridExTable;
        }

        /// <summary>
        /// Same as above, but limited to the given node and its subtree.
        /// </summary>
        protected override DataTable PopulateTables(BaseNode node)
        {
            GridExView.TableToShow = PopulateReportTables(node);
            return GridExTable;
        }

        #endregion

        #region Events

        /// <summary>
        /// Lets the base class handle the selection first, then shows the table built for the newly
        /// selected node. A TreeNode whose Tag is not a BaseNode passes null onward.
        /// </summary>
        public override void SelectionChanged(Object sender, TreeViewEventArgs e)
        {
            base.SelectionChanged(sender, e);
            GridExView.TableToShow = PopulateTablesUpdate(e.Node.Tag as BaseNode);
        }

        /// <summary>
        /// Swaps in the view's empty table so rows of the closed project no longer appear; the base
        /// handler is not called.
        /// </summary>
        protected override void ProjectContainer_ProjectClosed(Object sender, EventArgs e)
        {
            ReportGridExView.TableToShow = ReportGridExView.GetEmptyTable;
        }


        /// <summary>
        /// Wraps the edit in an update command for the entity, cast to ConfigurableElement, and the
        /// property key, carrying both the new and previous values. If the factory returns null,
        /// nothing is executed. The method returns true in every case.
        /// </summary>
        protected override bool gridExView_UpdateCell(Object sender, Object previousValue, Object newValue, Object guid, Object entity, string propKey)
        {
            bool result = true;
            CommandBase persDataFactoryParameterUpdateCommand = CommandFactory.getUpdateCommand(gridExProjectContainer.Project, (ConfigurableElement)entity, propKey, newValue, previousValue);
            if (persDataFactoryParameterUpdateCommand != null)
            {
                gridExProjectContainer.Project.CommandManager.ExecuteCommand(persDataFactoryParameterUpdateCommand);
            }
            return result;
        }
        #endregion
    }
}
