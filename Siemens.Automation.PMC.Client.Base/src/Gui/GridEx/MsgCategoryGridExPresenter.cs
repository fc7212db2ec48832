/*
 * Shows message categories from a project tree as rows in a grid, one row per node, with the
 * colors of each category's came-in, went-out and acknowledged states flattened into their own
 * columns. Rows are built depth-first from a starting node, and each row's parent is recorded in
 * its ParentID column. Color edits go the other way: dotted column keys are mapped back to the
 * matching state object before the base class applies them. State objects also report their own
 * changes, and those changes are written into the matching row. Only non-group categories report
 * true when a Name cell is about to be edited.
 */
using System;
using System.Data;
using System.Reflection;
using Janus.Windows.GridEX;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Client.Base.Gui.GridEx
{
    internal class MsgCategoryGridExPresenter : GridExPresenter
    {
        /// <summary>
        /// Concrete view, kept beside the base GridExView so its EditingCell event and
        /// GetEmptyTable stay reachable.
        /// </summary>
        private MsgCategoryGridEXView msgCateogryGridEXView;
        public MsgCategoryGridEXView MsgCategoryGridEXView
        {
            get { return msgCateogryGridEXView; }
        }


        public IDGenerator idGenerator = new IDGenerator();

        /// <summary>
        /// The base gets null as its second argument. The view must be created and hooked up before
        /// it is handed to GridExView.
        /// </summary>
        public MsgCategoryGridExPresenter(ProjectContainer activeProjectContainer)
            : base(activeProjectContainer, null)
        {
            gridExProjectContainer = activeProjectContainer;
            msgCateogryGridEXView = new Siemens.Automation.PMC.Client.Base.Gui.Workbench.MsgCategoryGridEXView();
            msgCateogryGridEXView.EditingCell += new MsgCategoryGridEXView.EditingCelldHandler(msgCateogryGridEXView_EditingCell);
            
            GridExView = msgCateogryGridEXView;
        }


        /// <summary>
        /// Returns true only for the Name column, when the current row's TheObject cell holds a
        /// MessageCategory whose Type is not Group. Any other column, other event args, a missing
        /// cell or a non-category object gives false.
        /// </summary>
        bool msgCateogryGridEXView_EditingCell(object sender, EventArgs e)
        {
            bool result = false;
            if (e is EditingCellEventArgs)
            {
                EditingCellEventArgs eventArgs = (EditingCellEventArgs)e;
                if (eventArgs.Column.Key == "Name")
                {
                    GridEXCell gridExCell = eventArgs.Column.GridEX.CurrentRow.Cells["TheObject"];
                    if (gridExCell != null)
                    {
                        MessageCategory msgCategory = gridExCell.Value as MessageCategory;
                        if (msgCategory != null)
                        {
                            if (msgCategory.Type == MessageCategoryTypeEnum.Group)
                            {
                                result = false;
                            }
                            else
                            {
                                result = true;
                            }
                        }
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Build a row for grid
        /// </summary>
        private DataRow PopulateTreeRows(BaseNode gridExNode)
        {
            // The row takes its schema from GridExTable, so every key written below must be a
            // column of that table.
            DataRow dataRow = GridExTable.NewRow();

            dataRow["Guid"] = gridExNode.Data.ID;
            dataRow["TheObject"] = gridExNode.Data;

            // Overwrites the shared PropertyList with this node's properties on every row build.
            this.PropertyList = PropertyAccessor.GetAllProperties(gridExNode.Data);

            PropertySpec prop = null;

            foreach (PropertyInfo property in this.PropertyList)
            {
                // A property whose spec lookup throws is passed to ExceptionService and then
                // skipped, so one bad property does not stop the row.
                try
                {
                    prop = PropertyDictionary.getPropertySpec(gridExNode.Data, property);
                }
                catch (Exception ex)
                {
                    prop = null;
                    ExceptionService.HandleException(ex);
                }

                if (prop != null)
                {
                    
                    // Each state object gets its PropertyChanged handler here. Any handler from an
                    // earlier build is removed first, so each state holds it only once.
                    if (prop.Key == "StateWentOut")
                    {
                        MessageState messageState = prop.DefaultValue as MessageState;
                        dataRow["WentOut.ColorForeground"] = messageState.ColorForeground;
                        dataRow["WentOut.ColorBackground"] = messageState.ColorBackground;
                        messageState.PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);
                        messageState.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);
                    }
                    else if (prop.Key == "StateAcknowledgment")
                    {
                        MessageState messageState = prop.DefaultValue as MessageState;
                        dataRow["Acknowledged.ColorForeground"] = messageState.ColorForeground;
                        dataRow["Acknowledged.ColorBackground"] = messageState.ColorBackground;
                        messageState.PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);
                        messageState.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);
                    }
                    else if (prop.Key == "StateCameIn")
                    {
                        MessageState messageState = prop.DefaultValue as MessageState;
                        dataRow["CameIn.ColorForeground"] = messageState.ColorForeground;
                        dataRow["CameIn.ColorBackground"] = messageState.ColorBackground;
                        messageState.PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);
                        messageState.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);
                    }
                    else if (GridExTable.Columns.Contains(prop.Key))
                    {
                        dataRow[prop.Key] = prop.DefaultValue;
                    }

                }
            }
             
            return dataRow;
        }


        /// <summary>
        /// Maps a dotted color column to the state object that owns it and to its plain property
        /// name before the base handles the edit. For example, "CameIn.ColorBackground" on a
        /// MessageCategory becomes property "ColorBackground" on its StateCameIn. Other keys and
        /// other entities pass through unchanged.
        /// </summary>
        protected override bool gridExView_UpdateCell(object sender, object previousValue, object newValue, object guid, object entity, string propKey)
        {
            bool result = true;

            #region property can be changed here
            if (entity is MessageCategory)
            {

                switch (propKey)
                {
                    case "WentOut.ColorBackground":
                        propKey = "ColorBackground";
                        entity = (entity as MessageCategory).StateWentOut;
                        break;

                    case "WentOut.ColorForeground":
                        propKey = "ColorForeground";
                        entity = (entity as MessageCategory).StateWentOut;
                        break;

                    case "Acknowledged.ColorBackground":
                        propKey = "ColorBackground";
                        entity = (entity as MessageCategory).StateAcknowledgment;
                        break;

                    case "Acknowledged.ColorForeground":
                        propKey = "ColorForeground";
                        entity = (entity as MessageCategory).StateAcknowledgment;
                        break;

                    case "CameIn.ColorBackground":
                        propKey = "ColorBackground";
                        entity = (entity as MessageCategory).StateCameIn;
                        break;

                    case "CameIn.ColorForeground":
                        propKey = "ColorForeground";
                        entity = (entity as MessageCategory).StateCameIn;
                        break;
                }

            }

            #endregion property can be changed here

            result = base.gridExView_UpdateCell(sender, previousValue, newValue, guid, entity, propKey);
            return result;

        }


        /// <summary>
        /// Finds the row whose category owns the changed state, matching by ID and checking CameIn,
        /// then WentOut, then Acknowledgment. The column name is the state's Type name plus "."
        /// plus the changed property. This only lands on a column built in PopulateTreeRows if the
        /// Type name equals that column's prefix.
        /// </summary>
        void element_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is MessageState)
            {
                MessageState messageState = (MessageState)sender;
                foreach (DataRow row in GridExTable.Rows)
                {
                    if (row["TheObject"] is MessageCategory)
                    {
                        MessageCategory mt = (MessageCategory)row["TheObject"];
                        String propName = null;
                        if (messageState.ID == mt.StateCameIn.ID)
                        {
                            propName = mt.StateCameIn.Type.ToString();
                        }
                        else if (messageState.ID == mt.StateWentOut.ID)
                        {
                            propName = mt.StateWentOut.Type.ToString();
                        }
                        else if (messageState.ID == mt.StateAcknowledgment.ID)
                        {
                            propName = mt.StateAcknowledgment.Type.ToString();
                        }
                        if (propName != null)
                        {
                            propName += "." + e.propertyName;

                            row[propName] = e.NewValue;
                            // Stops at the first matching row, so a state shared by several
                            // categories updates only the first of them.
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Add a row onto the grid
        /// </summary>
        private DataTable PopulateRow(BaseNode selectedNode)
        {
            DataRow dataRow = PopulateTreeRows(selectedNode);

            if (dataRow != null)
            {
                GridExTable.Rows.Add(dataRow);
            }

            addUnitRow(selectedNode.Children, selectedNode);
            return GridExTable;
        }


        /// <summary>
        /// Walks parent.Children, not the children argument, in pre-order, so each row comes after
        /// its parent. Each child row gets ParentID set to its parent's data ID.
        /// </summary>
        private void addUnitRow(System.Collections.Generic.IList<BaseNode> children, BaseNode parent)
        {
            DataRow row;

            foreach(BaseNode node in parent.Children)
            {
                row = PopulateTreeRows(node);
                row["ParentID"] = parent.Data.ID;
                GridExTable.Rows.Add(row);
                addUnitRow(node.Children, node);

            }
        }

        /// <summary>
        /// Builds from the tree root. Rows are appended to GridExTable as it stands, and nothing
        /// here clears it first.
        /// </summary>
        protected override DataTable PopulateTables()
        {
            GridExView.TableToShow = PopulateRow(TreeModel.Root);
            return GridExTable;
        }

        /// <summary>
        /// Same as the root overload, but starts from the given node and its subtree.
        /// </summary>
        protected override DataTable PopulateTables(BaseNode node)
        {
            GridExView.TableToShow = PopulateRow(node);
            return GridExTable;
        }


        /// <summary>
        /// The base handling runs first, then the grid is rebuilt from the node stored in the tree
        /// item's Tag.
        /// </summary>
        public override void SelectionChanged(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            base.SelectionChanged(sender, e);
            GridExView.TableToShow = PopulateTablesUpdate(e.Node.Tag as BaseNode);
        }


        /// <summary>
        /// Shows an empty table so no rows of the closed project remain visible.
        /// </summary>
        protected override void ProjectContainer_ProjectClosed(object sender, EventArgs e)
        {
            msgCateogryGridEXView.TableToShow = msgCateogryGridEXView.GetEmptyTable;
        }


    }

}
