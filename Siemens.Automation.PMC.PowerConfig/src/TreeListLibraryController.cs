/*
 * Drives the device library tree. It binds the tree to the project's LibraryTree and creates a
 * project item when an entry is double-clicked. It opens a catalog window when the right end of a
 * linked entry is clicked.
 */
namespace Siemens.Automation.PMC.PowerConfig
{
    using System.Linq;
    using global::DevExpress.XtraTreeList;
    using global::DevExpress.XtraTreeList.Nodes;
    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Commands;
    using Siemens.Automation.PMC.Controls.Navigation;
    using Siemens.Automation.PMC.Runtime;
    using Siemens.Automation.PMC.Utils;

    internal class TreeListLibraryController : TreeListController
    {
        /// <summary>
        /// Source of both the library tree and the current project; each handler reads the project
        /// through it at call time.
        /// </summary>
        private readonly ProjectHandler m_ProjectHandler;

        internal TreeListLibraryController(TreeList treeList, ProjectHandler handler) : base(treeList)
        {
            m_ProjectHandler = handler;
        }

        internal void ApplyResources()
        {
            // An empty tree is left as it is; otherwise the nodes are cleared and rebuilt from a
            // library tree fetched again from the handler.
            if (TreeList.AllNodesCount != 0)
            {
                TreeList.ClearNodes();
                OnAfterProjectOpen(m_ProjectHandler.GetLibraryTree());
            }
        }

        internal void OnAfterProjectOpen(LibraryTree libraryTree)
        {
            TreeList.Tag = libraryTree;
            // The library tree is kept as the tree's Tag, and its items are copied into a list for
            // the data source before the whole tree is expanded.
            TreeList.DataSource = libraryTree.Items.ToList();
            TreeList.ExpandAll();

            // The tree is disabled when the project flag tested here is set, the same condition
            // that makes OnDoubleClick return early.
            TreeList.Enabled = !m_ProjectHandler.Project.IsStep7Project;
        }

        internal void OnDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
            // Double-clicks do nothing while the runtime is running or while that project flag is
            // set.
            if (Runtime.Instance.Running || m_ProjectHandler.Project.IsStep7Project)
            {
                return;
            }

            var typeId = TreeList.CalcHitInfo(e.Location).Node.GetItem<LibraryItemTypeId>();
            if (typeId == null)
            {
                return;
            }

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Only a left double-click creates an item, appended as last child of the
                // project's master data handle.
                CommandProcessor.Instance.Do(new CommandNewProjectItem(m_ProjectHandler.Project.ObjectHandler, typeId.TypeId, InsertPosition.AsLastChild, m_ProjectHandler.Project.MasterData.Handle));
            }
        }

        internal void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if (!TreeList.Focused)
            {
                TreeList.Focus();
            }

            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            TreeListHitInfo hitInfo = TreeList.CalcHitInfo(e.Location);
            if (hitInfo.HitInfoType == HitInfoType.Cell)
            {
                var catalogueHandle = hitInfo.Node.GetItem<LibraryItemTypeId>();
                if (catalogueHandle != null && catalogueHandle.LinkExists)
                {
                    // A click within 16 pixels of the cell's right edge opens the link: a cell at
                    // X=100 with width 200 ends at 300, so a click at X=290 (distance 10) opens it
                    // and a click at X=280 (distance 20) does not.
                    if (hitInfo.Bounds.X + hitInfo.Bounds.Width - hitInfo.MousePoint.X < 16)
                    {
                        var formCatalog = new FormCatalog { Url = catalogueHandle.Link, Location = TreeList.PointToScreen(e.Location) };
                        formCatalog.Show();
                    }
                }
            }
        }
    }
}
