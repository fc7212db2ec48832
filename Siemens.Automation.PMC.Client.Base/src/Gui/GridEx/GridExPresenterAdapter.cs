/*
 * Fills a DataTable taken from a GridEX view with one row per tree node and hands it to the view
 * for display. Each row links to its parent through ParentID and carries the node itself in
 * TheObject. Setting the tree model subscribes to that model's property and structure events.
 * Setting the selected node rebuilds the table from that node's subtree, or, in message mode, from
 * the active project's messages. The view must be stored before PopulateRows runs, because the
 * view supplies both the empty table and the message-mode flag. The table is swapped for a fresh
 * empty one before each rebuild, so rows from an earlier selection are not carried over.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.GridEx
{
    using log4net;
    using Siemens.Automation.PMC.Base.Datatypes.Enums;
    using Siemens.Automation.PMC.Base.Datatypes.Events;
    using Siemens.Automation.PMC.Base.DOM.Common.Entities;
    using Siemens.Automation.PMC.Base.DOM.Framework;
    using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
    using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
    using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
    using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;
    using System.Windows.Forms;

    internal class GridExPresenterAdapter : IPresenter
    {
        protected GridEXView gridExView;
        /// <summary>
        /// A single instance supplies the Guid values for all message rows this adapter creates,
        /// since message rows have no entity ID of their own.
        /// </summary>
        public IDGenerator idGenerator = new IDGenerator();
        private static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private ProjectContainer activeProjectContainer = null;
        private DataTable gridExTable = null;
        /// <summary>
        /// AddRow overwrites this with the properties of the node it is currently handling; no
        /// other method reads it.
        /// </summary>
        private ArrayList propertyList = null;
        protected TreeModel treeModel;
        /// <summary>
        /// The WinForms tree node last assigned through SelectedAdapterNode; its Tag is cast to
        /// BaseNode wherever it is used.
        /// </summary>
        private System.Windows.Forms.TreeNode selectedNode = null;

        public GridExPresenterAdapter(TreeModel treeModel, GridEXView gridView)
        {
            this.gridExView = gridView;
            this.AdapterTreeModel = treeModel;
            // Columns come from the view. AddRow copies only those properties whose key matches
            // one of these columns.
            this.gridExTable = this.gridExView.GetEmptyTable;
            this.PopulateRows();
        }

        /// <summary>
        /// Builds one row per message in the active project, labels each with this node's name and
        /// type, and adds each row to the table itself. It returns the last row, or null when the
        /// project has no messages. activeProjectContainer must be set first. Example: three
        /// messages give three rows, whose Guids come from three successive GetNextId calls.
        /// </summary>
        private System.Data.DataRow AddMessageRow(Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode gridExNode)
        {
            ReadOnlyDictionary<int, Siemens.Automation.PMC.Base.DOM.Common.Entities.Message> messages = this.activeProjectContainer.Project.Messages;
            DataRow messageRow = null;
            foreach (int key in messages.Keys)
            {
                messageRow = this.gridExTable.NewRow();
                messageRow["Object"] = gridExNode.Data.Name;
                messageRow["Guid"] = this.idGenerator.GetNextId().ToString();
                // The English and German texts of the same message go into separate columns of one
                // row.
                messageRow["MessageEN"] = messages[key].Text.GetText(new System.Globalization.CultureInfo("EN"));
                messageRow["MessageDE"] = messages[key].Text.GetText(new System.Globalization.CultureInfo("DE"));
                messageRow["State"] = messages[key].Active;
                messageRow["Type"] = messages[key].MessageCategory.Type;
                Type type = gridExNode.Data.GetType();
                messageRow["ObjectTyp"] = type;
                messageRow["TheObject"] = gridExNode;
                this.gridExTable.Rows.Add(messageRow);
            }
            return messageRow;
        }

        /// <summary>
        /// Walks parent.Children depth first, giving each child its message rows and stamping the
        /// parent's entity ID as ParentID on the row that AddMessageRow returns.
        /// </summary>
        private void addMessageRow(IList<Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode> children, Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode parent)
        {
            foreach (Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode node in parent.Children)
            {
                DataRow row = this.AddMessageRow(node);
                row["ParentID"] = parent.Data.ID;
                this.gridExTable.Rows.Add(row);
                this.addMessageRow(node.Children, node);
            }
        }

        /// <summary>
        /// Creates a row but does not add it to the table; the caller does that. Only properties
        /// that have a matching column are copied, and each one is set to the spec's DefaultValue,
        /// which getPropertySpec fills with the node's current value.
        /// </summary>
        private System.Data.DataRow AddRow(Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode gridExNode)
        {
            DataRow row = this.gridExTable.NewRow();
            // The property-change handler looks rows up by this value with Rows.Find.
            row["Guid"] = gridExNode.Data.ID;
            row["ObjectTyp"] = gridExNode.Data.GetType();
            row["TheObject"] = gridExNode;
            this.propertyList = PropertyAccessor.GetAllProperties(gridExNode.Data);
            PropertySpec propertySpec = null;
            foreach (PropertyInfo info in this.propertyList)
            {
                // A failing property lookup is reported through ExceptionService and that property
                // is skipped; the remaining properties are still copied.
                try
                {
                    propertySpec = PropertyDictionary.getPropertySpec(gridExNode.Data, info);
                }
                catch (Exception exception)
                {
                    propertySpec = null;
                    ExceptionService.HandleException(exception);
                }
                if ((propertySpec != null) && this.gridExTable.Columns.Contains(propertySpec.Key))
                {
                    row[propertySpec.Key] = propertySpec.DefaultValue;
                }
            }
            return row;
        }

        /// <summary>
        /// Depth first: each child row gets its parent's entity ID as ParentID and is added before
        /// the child's own children, so parents come before their descendants. Example: root R with
        /// child A and grandchild B yields R, then A with ParentID R, then B with ParentID A.
        /// </summary>
        private void addRow(IList<Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode> children, Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode parent)
        {
            foreach (Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode node in parent.Children)
            {
                DataRow row = this.AddRow(node);
                row["ParentID"] = parent.Data.ID;
                this.gridExTable.Rows.Add(row);
                this.addRow(node.Children, node);
            }
        }

        /// <summary>
        /// Handles only ChangeTypeEnum.Change events whose property name is also a column name. It
        /// finds the node's row by entity ID and writes the new value into that cell.
        /// </summary>
        private void GridExModel_TreeNodePropertyChanged(object sender, TreeNodeDataPropertyChangedEventArgs e)
        {
            if (e.propertyChangedEventArgs.ChangeType == ChangeTypeEnum.Change)
            {
                TreeModel model = (TreeModel) sender;
                DataRow row = null;
                // selectedNode may be null when no node has been selected yet.
                Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode tag = (this.selectedNode == null) ? null : (Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode) this.selectedNode.Tag;
                if (this.gridExTable.Columns.Contains(e.propertyChangedEventArgs.propertyName))
                {
                    try
                    {
                        // DataRowCollection.Find throws when the table has no primary key. Here
                        // any exception is only logged as a warning, and row stays null.
                        row = this.gridExTable.Rows.Find(e.node.Data.ID);
                    }
                    catch (Exception exception)
                    {
                        if (logger.IsWarnEnabled)
                        {
                            logger.Warn(exception.Message);
                        }
                    }
                    if (row != null)
                    {
                        row[e.propertyChangedEventArgs.propertyName] = e.propertyChangedEventArgs.NewValue;
                    }
                    else if (tag != null)
                    {
                        // Reached when no row matches. At this point tag is the selected node, not
                        // e.node.
                        if (this.gridExView.IsMessageGridView)
                        {
                            this.AddRow(tag);
                        }
                        else
                        {
                            this.AddRow(tag);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Outside message mode, any structural change rebuilds the whole table: from the selected
        /// node, or from the tree root when nothing is selected. In message mode the table is left
        /// unchanged.
        /// </summary>
        private void GridExModel_TreeStructureChanged(object sender, TreeStructureChangedEventArgs e)
        {
            if (!this.gridExView.IsMessageGridView)
            {
                this.gridExTable = this.gridExView.GetEmptyTable;
                if (this.SelectedAdapterNode != null)
                {
                    this.gridExView.TableToShow = this.PopulateTreeTables(this.SelectedAdapterNode.Tag as Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode);
                }
                else
                {
                    this.gridExView.TableToShow = this.PopulateTreeTables(this.treeModel.Root);
                }
            }
        }

        /// <summary>
        /// The AdapterTreeModel setter calls this each time a non-null model is assigned.
        /// </summary>
        private void HookTreeEvents()
        {
            this.treeModel.TreeNodeDataPropertyChanged += new EventHandler<TreeNodeDataPropertyChangedEventArgs>(this.GridExModel_TreeNodePropertyChanged);
            this.treeModel.TreeStructureChanged += new EventHandler<TreeStructureChangedEventArgs>(this.GridExModel_TreeStructureChanged);
        }

        /// <summary>
        /// Only the selected node itself gets message rows; its descendants do not.
        /// </summary>
        private DataTable PopulateMessageTables(Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode selectedNode)
        {
            this.AddMessageRow(selectedNode);
            return this.gridExTable;
        }

        /// <summary>
        /// Called from the constructor. In message mode nothing is built until a node is selected.
        /// </summary>
        private System.Data.DataTable PopulateRows()
        {
            if (!this.gridExView.IsMessageGridView)
            {
                this.AddRow(this.treeModel.Root);
            }
            return this.gridExTable;
        }

        /// <summary>
        /// Adds the selected node's row first, then all its descendants through addRow, and returns
        /// the instance currently held in gridExTable.
        /// </summary>
        private DataTable PopulateTreeTables(Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode selectedNode)
        {
            DataRow row = this.AddRow(selectedNode);
            this.gridExTable.Rows.Add(row);
            this.addRow(selectedNode.Children, selectedNode);
            return this.gridExTable;
        }

        public ProjectContainer ActiveProjectContainer
        {
            get
            {
                return this.activeProjectContainer;
            }
            set
            {
                this.activeProjectContainer = value;
            }
        }

        public System.Data.DataTable GridExTable
        {
            get
            {
                return this.gridExTable;
            }
            set
            {
                this.gridExTable = value;
            }
        }

        /// <summary>
        /// Assigning a non-null model hooks its events; assigning null only clears the field.
        /// </summary>
        public TreeModel AdapterTreeModel
        {
            get
            {
                return this.treeModel;
            }
            set
            {
                this.treeModel = value;
                if (value != null)
                {
                    this.HookTreeEvents();
                }
            }
        }

        public System.Windows.Forms.TreeNode SelectedAdapterNode
        {
            get
            {
                return this.selectedNode;
            }
            // Starts from a fresh empty table, fills it according to the view's mode and gives it
            // to the view as TableToShow. A null value throws when its Tag is read.
            set
            {
                this.selectedNode = value;
                this.gridExTable = this.gridExView.GetEmptyTable;
                if (this.gridExView.IsMessageGridView)
                {
                    this.gridExView.TableToShow = this.PopulateMessageTables((Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode) this.selectedNode.Tag);
                }
                else
                {
                    this.gridExView.TableToShow = this.PopulateTreeTables((Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode) this.selectedNode.Tag);
                }
            }
        }
    }
}
