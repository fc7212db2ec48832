using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Message = Siemens.Automation.PMC.Base.DOM.Common.Entities.Message;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;


namespace Siemens.Automation.PMC.Client.Base.Gui.GridEx
{
    /// <summary>
    /// Presenter class for the GridExView
    /// </summary>
    internal class MessageGridExPresenter : GridExPresenter
    {
		#region "Properties"

        /// <summary>
        /// The GridExView Property for the View
        /// </summary>
        public Gui.Workbench.MessageGridEXView MessageGridView
        {
            get { return messageGridExView; }
        }

		#endregion

		#region "variables"
        private Gui.Workbench.MessageGridEXView messageGridExView;
		/// <summary>
		/// The ID Generator
		/// </summary>
        public IDGenerator idGenerator = new IDGenerator();

		#endregion

        /// <summary>
        /// Is the Constructor. Generates the GridExView.
        /// </summary>
        /// <param name="activeProjectContainer"></param>
        public MessageGridExPresenter(ProjectContainer activeProjectContainer)
            : base(activeProjectContainer, null)
        {
            this.messageGridExView = new Gui.Workbench.MessageGridEXView();
            this.GridExView = this.messageGridExView;
            // Categories are read once here from the project open at construction time;
            // SelectionChanged reads them again because the project may have been replaced since.
            this.messageGridExView.CategoryTypeList = activeProjectContainer.Project.MessageCategories;
        }

        /// <summary>
        /// Populates a Single Message Row
        /// </summary>
        /// <param name="gridExNode"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private DataRow PopulateSingleMessageRow(BaseNode gridExNode, int key)
        {
            DataRow newRow = null;
            // Messages may be null; callers reach this method only after PopulateMessageRows has
            // checked that, and key must be a key of this dictionary.
            ReadOnlyDictionary<int, Message> MessageList = gridExNode.Data.Messages;

            newRow = GridExTable.NewRow();
            // Object holds the owning node's name, so that rows gathered from the whole subtree
            // show which element each message belongs to.
            newRow["Object"] = gridExNode.Data.Name;
            newRow["Guid"] = MessageList[key].ID;
            // Each text is read once per language, English and German; the column names fix which
            // two cultures are shown.
            newRow["Text.EN"] = MessageList[key].Text.GetText(new System.Globalization.CultureInfo("EN"));
            newRow["Text.DE"] = MessageList[key].Text.GetText(new System.Globalization.CultureInfo("DE"));
            newRow["DefaultText.EN"] = MessageList[key].RawMessageConfig.GetText(new System.Globalization.CultureInfo("EN"));
            newRow["DefaultText.DE"] = MessageList[key].RawMessageConfig.GetText(new System.Globalization.CultureInfo("DE"));
            
            newRow["Active"] = MessageList[key].Active;
            newRow["MessageCategory"] = MessageList[key].MessageCategory;
                                        
            newRow["TheObject"] = MessageList[key];

            //Register on Value Changed Events
            ConfigurableElement curMessage = MessageList[key];
            // Any handler from an earlier build is removed first, so each message holds it only
            // once; SelectionChanged removes it for the rows in GridExTable.
            curMessage.PropertyChanged -= new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(element_PropertyChanged);
            curMessage.PropertyChanged += new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(element_PropertyChanged);
            
            
            return newRow;
        }

        //Method to be called when the PropertyEdit Method causes a change in the Messages
        private void element_PropertyChanged(object sender, Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs e)
        {
            DataRow curRow = null;
            ConfigurableElement curElement = (ConfigurableElement)sender;
            // Only properties that have a column of the same name are mirrored; other property
            // changes are ignored.
            if (this.GridExTable.Columns.Contains(e.propertyName))
            {
                try
                {
                    // Rows.Find needs a primary key on the table, and Guid holds the message ID;
                    // if the lookup throws, the error is logged as a warning and curRow stays
                    // null, so the change is skipped.
                    curRow = GridExTable.Rows.Find(curElement.ID);
                }
                catch (Exception ex)
                {
                    if (logger.IsWarnEnabled)
                    {
                        logger.Warn(ex.Message);
                    }
                }
                
                if (curRow != null)
                {
                    // The hard cast demands that every event whose property name matches a column
                    // is an ObjectListChangedEventArgs; any other args type throws an
                    // InvalidCastException here.
                    curRow[e.propertyName] = e.NewValue;
                    // The view is told to refresh because editing the DataRow alone does not
                    // redraw the grid cell.
                    GridExView.View.UpdateData();
                }
            }
        }
        
        /// <summary>
        /// Calls the single modul row generator for each row or element of a TreeMOdul.
        /// </summary>
        /// <param name="gridExNode"></param>
        private void PopulateMessageRows(BaseNode gridExNode)
        {
            ReadOnlyDictionary<int, Message> MessageList = gridExNode.Data.Messages;
            DataRow newRow = null;

            // Nodes without messages add no rows, and the walk still goes down into their
            // children.
            if ((MessageList != null)&&(MessageList.Keys != null))
            {
                foreach (int key in MessageList.Keys)
                {
                    newRow = PopulateSingleMessageRow(gridExNode, key);
                    GridExTable.Rows.Add(newRow);
                }
            }
        }


        /// <summary>
        /// Populates the Rows of the Modul Grid
        /// </summary>
        /// <param name="selectedNode"></param>
        /// <returns></returns>
        private DataTable PopulateMessageTables(BaseNode selectedNode)
        {
            PopulateMessageRows(selectedNode);
            addMessageRow(selectedNode.Children, selectedNode);
            return GridExTable;
        }

        /// <summary>
        /// Depth-first over the subtree, so messages appear in the order node, first child and its
        /// descendants, next child, and so on.
        /// </summary>
        private void addMessageRow(IList<BaseNode> children, BaseNode parent)
        {
            foreach (BaseNode node in parent.Children)
            {
                PopulateMessageRows(node);
                addMessageRow(node.Children, node);
            }
        }

        /// <summary>
        //The Standardmethod to Populate the selectedNode, until Project is not selectet.
        /// </summary>
        /// <returns></returns>
        protected override DataTable PopulateTables()
        {
            return PopulateMessageTables(TreeModel.Root);
        }

        /// <summary>
        /// Populates the selectedNode
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected override DataTable PopulateTables(BaseNode node)
        {
            return PopulateMessageTables(node);
        }

		/// <summary>
		/// Selects a new Node to View the selected content.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        public override void SelectionChanged(object sender, TreeViewEventArgs e)
        {
            //Unregister Old Nodes
            ConfigurableElement curMsg;
            // Handlers are removed while the old rows still exist; once GridExTable is swapped
            // below, the old messages can no longer be found and would keep raising
            // element_PropertyChanged on this presenter.
            foreach (DataRow curRow in GridExTable.Rows)
            {
                curMsg = (ConfigurableElement)curRow["TheObject"];
                curMsg.PropertyChanged -= new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(element_PropertyChanged);
            }

            messageGridExView.CategoryTypeList = gridExProjectContainer.Project.MessageCategories;
            // A fresh empty table replaces the old one, so that rows from the previous selection
            // do not pile up when the new subtree is added.
            this.GridExTable = this.GridExView.GetEmptyTable;
            GridExView.TableToShow = PopulateMessageTables((BaseNode)e.Node.Tag);
        }

        protected override void ProjectContainer_ProjectClosed(object sender, EventArgs e)
        {
            this.messageGridExView.TableToShow = this.messageGridExView.GetEmptyTable;
        }

    }
}
