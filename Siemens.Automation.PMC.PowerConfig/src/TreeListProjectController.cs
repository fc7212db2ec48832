/*
 * Handles the plain project tree. It turns focus changes and create, copy, move, paste and import
 * actions into commands on the shared CommandProcessor, using the inherited m_InsertPosition and
 * the given target. Items are placed by position and target only, with no gateway commands.
 * Without a target, actions fall back to the first item of the project index with AsLastChild. The
 * drop checks reject only an insert Above a top-level node.
 */
namespace Siemens.Automation.PMC.PowerConfig
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using global::DevExpress.XtraBars;
    using global::DevExpress.XtraTreeList;
    using global::DevExpress.XtraTreeList.Nodes;
    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Commands;
    using Siemens.Automation.PMC.Controls.Navigation;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Utils;

    internal class TreeListProjectController : TreeListControllerEditable
    {
        internal TreeListProjectController(TreeList treeList, TreeList treeListLibrary, PopupMenu contextMenu, IApplication application) : base(treeList, treeListLibrary, contextMenu, application)
        {
        }

        internal void OnFocusedNodeChanged(TreeListNode node)
        {
            // Runs for every focus change, whether or not the tree has input focus, and wraps the
            // handle in a NavigationContext.
            var itemHandle = node.GetItem<IProjectItemHandle>();
            if (itemHandle != null)
            {
                // Fire command SetCurrentItem.
                CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext { Handle = itemHandle }));
            }
        }

        internal override void CreateProjectItem(TypeId typeId, IProjectItemHandle targetHandle)
        {
            base.CreateProjectItem(typeId, targetHandle);
            // A missing target falls back to the end of the first project index item, and First
            // throws on an empty index.
            if (targetHandle == null)
            {
                m_InsertPosition = InsertPosition.AsLastChild;
                targetHandle = m_Application.Project.Index.Items.First();
            }
            CommandProcessor.Instance.Do(new CommandNewProjectItem(m_Application.Project.ObjectHandler, typeId, m_InsertPosition, targetHandle));
        }

        internal override void CopyProjectItem(IEnumerable<IProjectItemHandle> dragHandles, IProjectItemHandle targetHandle)
        {
            // Copies are passed on with the current insert position as given; the handle list is
            // not checked here.
            CommandProcessor.Instance.Do(new CommandCopyProjectItem(m_Application.Project.ObjectHandler, dragHandles, m_InsertPosition, targetHandle));
        }

        internal override void ImportItem()
        {
            // Only an OK dialog result together with an existing file continues.
            if (FeedbackHandler.ShowOpenProjectFileDialog(Resource.ImportFileDialogTitle, out string fileName) != System.Windows.Forms.DialogResult.OK || !File.Exists(fileName))
            {
                return;
            }

            var fileExtension = Path.GetExtension(fileName);
            if (fileExtension != null)
            {
                // The extension is lowercased, so ".SX" and ".sx" both match; other extensions
                // import nothing.
                string extension = fileExtension.ToLower();
                var targetHandle = FocusedPopupMenuNode.GetItem<IProjectItemHandle>();
                // With no focused context-menu item, the import goes to the end of the project
                // root.
                if (targetHandle == null)
                {
                    m_InsertPosition = InsertPosition.AsLastChild;
                    targetHandle = m_Application.Project.Index.Items.First();
                }
                if (extension == ".sx")
                {
                    CommandProcessor.Instance.Do(new CommandImportSimarisDevices(m_Application.Project.ObjectHandler, m_InsertPosition, targetHandle, fileName));
                }

                // The .sx test stands alone and the chain starts anew here; since an extension
                // equals only one value, at most one import runs.
                if (extension == ".par")
                {
                    CommandProcessor.Instance.Do(new CommandImportATCDevices(m_Application.Project.ObjectHandler, m_InsertPosition, targetHandle, fileName));
                }
                else if (extension == ".spl" || extension == ".splx")
                {
                    CommandProcessor.Instance.Do(new CommandImportProjectItems(m_Application.Project.ObjectHandler, m_InsertPosition, targetHandle, fileName));
                }
                else if (extension == ".csv")
                {
                    // The last argument is false here, as in the gateway view's import without a
                    // target.
                    CommandProcessor.Instance.Do(new CommandImportMassParameterizationDevices(fileName, targetHandle, m_Application.Project as Business.Project, false));
                }
            }

            FocusedNode?.ExpandAll();
        }

        protected override bool IsDropAsChildValid(bool isDragDropFromSearch)
        {
            // A drop as child is allowed for any source, including search results.
            return true;
        }

        protected override bool IsDropFromSearchValid()
        {
            // Search drops are checked with no type ids, so only the position test below applies.
            return IsDropValid();
        }

        protected override bool IsDropValid(params TypeId[] typeIdsOfDraggedDevices)
        {
            // Nothing may be inserted Above a top-level node; Below and AsLastChild on it are
            // allowed.
            if (DragTargetNode != null && DragTargetNode.ParentNode == null && m_InsertPosition == InsertPosition.Above)
            {
                return false;
            }

            return true;
        }

        internal override void MoveProjectItem(IEnumerable<IProjectItemHandle> dragHandles, IProjectItemHandle targetHandle)
        {
            // Moves are passed on with the current insert position and target unchanged.
            CommandProcessor.Instance.Do(new CommandMoveProjectItem(m_Application.Project.ObjectHandler, dragHandles, m_InsertPosition, targetHandle));
        }

        internal override void PasteItemFromClipboard(IProjectItemHandle targetHandle)
        {
            base.PasteItemFromClipboard(targetHandle);
            // A project-typed target is handled like no target, so a paste onto the project node
            // lands as last child of the first index item.
            if (targetHandle == null || targetHandle.TypeId == TypeId.Project)
            {
                m_InsertPosition = InsertPosition.AsLastChild;
                targetHandle = m_Application.Project.Index.Items.First();
            }
            CommandProcessor.Instance.Do(new CommandPasteItemFromClipboard(m_Application.Project.ObjectHandler, m_InsertPosition, targetHandle));
        }
    }
}
