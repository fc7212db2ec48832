/*
 * Fills the grid of archive objects from the project tree. ArchiveTables adds a row for the start
 * node and then walks its subtree depth first through addArchiveRow. Each child row stores its
 * parent's ID in ParentID, so the grid can show the hierarchy. PopulateArchiveRows turns one node
 * into a row according to its data type and returns null for any other type, which also leaves
 * that node's whole subtree out. Both PopulateTables overrides and the tree SelectionChanged
 * handler feed this path, and a closed project swaps in an empty table.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.GridEx
{
    using System.Data;

    using Siemens.Automation.PMC.Base.DOM.Common.Entities;
    using Siemens.Automation.PMC.Base.DOM.Framework;
    using Siemens.Automation.PMC.Base.DOM.Framework.Archive;
    using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

    using Janus.Windows.GridEX;

    using System.Windows.Forms;

    using Siemens.Automation.PMC.Client.Base.Gui.Wrapper;
    using Siemens.Automation.PMC.Client.Base.Gui.Workbench;

    internal class ArchiveGridExPresenter : GridExPresenter
    {
        private ArchiveGridEXView archiveGridExView;

        public ArchiveGridEXView ArchiveGridView
        {
            get { return archiveGridExView; }
        }

        public IDGenerator idGenerator = new IDGenerator();

        /// <summary>
        /// Passes null as the base's second argument, then sets the project container and makes the
        /// archive view the active grid view.
        /// </summary>
        public ArchiveGridExPresenter(ProjectContainer activeProjectContainer)
            :base(activeProjectContainer, null)
        {
            this.gridExProjectContainer = activeProjectContainer;
            archiveGridExView = new ArchiveGridEXView();
            this.GridExView = archiveGridExView;
            
        }

        #region Private methods

        private DataTable ArchiveTables(BaseNode selectedNode)
        {           
            // The start row gets no ParentID, which makes it the top of the hierarchy shown.
            DataRow newdr = PopulateArchiveRows(selectedNode); // Create Parent Row
            if (newdr != null)
            {
                this.GridExTable.Rows.Add(newdr);

                // Children are visited only when the start node produced a row.
                addArchiveRow(selectedNode.Children, selectedNode); // Create Child Rows
            }
            return this.GridExTable;
        }

        private void addArchiveRow(System.Collections.Generic.IList<BaseNode> children, BaseNode parent)
        {
            DataRow newdr;
            // Pre-order walk: a row is appended before the rows of its children, so each ParentID
            // refers to a row already in the table.
            foreach (BaseNode node in parent.Children)
            {
                newdr = PopulateArchiveRows(node);
                if (newdr != null)
                {
                    // Example: a Folder with ID A holding an ArchiveConfig yields the Folder row,
                    // then a config row whose ParentID is A.
                    newdr["ParentID"] = parent.Data.ID;
                    this.GridExTable.Rows.Add(newdr);

                    addArchiveRow(node.Children, node);
                }
            }
        }

        // Takes a tree node and returns a datarow
        private DataRow PopulateArchiveRows(BaseNode child)
        {
            DataRow newdr = null;
            // ArchiveConfig fills every archive column and ArchiveLog adds only ArchivePath. The
            // manager and Folder set only Guid, Name and TheObject, leaving the other columns
            // unset.
            if (child.Data is ArchiveConfig)
            {
                ArchiveConfig config = (ArchiveConfig)child.Data;
                newdr = this.GridExTable.NewRow();
                newdr["Guid"] = config.ID;
                newdr["Name"] = config.Name;
                newdr["ArchivePath"] = config.ArchivePath;
                newdr["ArchiveOldData"] = config.ArchiveOldData;
                newdr["MaxRuntimeDbAge"] = config.MaxRuntimeDbAge;
                newdr["MaxRuntimeDbSize"] = config.MaxRuntimeDbSize;
                newdr["DoBackup"] = config.DoBackup;
                newdr["BackupPath"] = config.BackupPath;
                // TheObject keeps the entity itself alongside the copied values.
                newdr["TheObject"] = config;
            }
            else if (child.Data is ArchiveConfigManager)
            {
                newdr = this.GridExTable.NewRow();
                ArchiveConfigManager config = (ArchiveConfigManager)child.Data;
                newdr["Guid"] = config.ID;
                newdr["Name"] = config.Name;
                newdr["TheObject"] = config;
            }
            else if (child.Data is Folder)
            {
                newdr = this.GridExTable.NewRow();
                Folder folder = (Folder)child.Data;
                newdr["Guid"] = folder.ID;
                newdr["Name"] = folder.Name;
                newdr["TheObject"] = folder;
            }
            else if (child.Data is ArchiveLog)
            {
                newdr = this.GridExTable.NewRow();
                ArchiveLog log = (ArchiveLog)child.Data;
                newdr["Guid"] = log.ID;
                newdr["Name"] = log.Name;
                newdr["ArchivePath"] = log.ArchivePath;
                newdr["TheObject"] = log;
            }

            return newdr;
        }

        #endregion

        #region Protected functions
        protected override System.Data.DataTable PopulateTables()
        { 
            // Starts from the root of the tree model, so the whole tree is listed.
            return this.ArchiveTables(this.TreeModel.Root);
        }

        protected override DataTable PopulateTables(BaseNode node)
        { 
            return this.ArchiveTables(node);
        }
        
        #endregion

        #region Event handler

        public override void SelectionChanged(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            base.SelectionChanged(sender, e);
            // Runs the base handling first. The node's Tag is read as a BaseNode and is null when
            // the tag holds something else.
            this.GridExView.TableToShow = PopulateTablesUpdate(e.Node.Tag as BaseNode);
        }

        #endregion

        #region override events
        protected override void ProjectContainer_ProjectClosed(object sender, System.EventArgs e)
        {
            // Replaces the shown table with the view's empty table; the base handler is not
            // called.
            this.ArchiveGridView.TableToShow = this.ArchiveGridView.GetEmptyTable;
            
        }
        #endregion


    }
}
