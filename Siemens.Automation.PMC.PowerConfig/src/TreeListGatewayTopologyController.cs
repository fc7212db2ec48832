/*
 * Controls the gateway topology tree. It turns create, copy, move, paste and import actions into
 * commands run through the shared CommandProcessor. Most actions read the inherited
 * m_InsertPosition field, and some overwrite it. When there is no target, they fall back to the
 * first item of the project index with AsLastChild. When there is a target, they use the commands
 * whose names end in SetGateway, or wrap a command in CommandAddDeviceAndSetGateway. IsDropValid
 * and GetDevicesThatAreInvalidToAddOnCurrentMousePosition ask IGatewayDevice.IsValidGatewayFor
 * which device types a gateway accepts.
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
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Utils;

    public class TreeListGatewayTopologyController : TreeListControllerEditable
    {
        internal TreeListGatewayTopologyController(TreeList treeList, TreeList treeListLibrary, PopupMenu contextMenu, IApplication application) : base(treeList, treeListLibrary, contextMenu, application)
        {
        }

        internal void OnFocusedNodeChanged(TreeListNode node)
        {
            // Focus changes made while the tree lacks input focus, such as ones driven by code,
            // send no command.
            if (TreeList.HasFocus)
            {
                var itemHandle = node.GetItem<IProjectItemHandle>();
                if (itemHandle != null)
                {
                    // Fire command SetCurrentItem, but only if this was triggered by the user.
                    CommandProcessor.Instance.Do(new CommandSetCurrentItem(itemHandle));
                }
            }
        }

        internal override void CreateProjectItem(TypeId typeId, IProjectItemHandle targetHandle)
        {
            base.CreateProjectItem(typeId, targetHandle);
            // With no target, the item goes at the end of the first project index item, and First
            // throws if the index is empty.
            if (targetHandle == null)
            {
                m_InsertPosition = InsertPosition.AsLastChild;
                targetHandle = m_Application.Project.Index.Items.First();
            }

            CommandNewProjectItem command = new CommandNewProjectItem(m_Application.Project.ObjectHandler, typeId, m_InsertPosition, targetHandle);
            // The new-item command is not run directly: it is handed to
            // CommandAddDeviceAndSetGateway together with the target handle.
            CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(command, targetHandle));
        }

        internal override void CopyProjectItem(IEnumerable<IProjectItemHandle> dragHandles, IProjectItemHandle targetHandle)
        {
            // A copy with no dragged handles and no node under the context menu is placed Below;
            // otherwise the position already set stands.
            m_InsertPosition = (dragHandles == null) && (FocusedPopupMenuNode == null) ? InsertPosition.Below : m_InsertPosition;

            // A copy as a child only happens onto a gateway device; dropping as child on any other
            // item copies nothing.
            if (m_InsertPosition == InsertPosition.AsLastChild)
            {
                if (targetHandle.GetService<IGatewayDevice>() != null)
                {
                    CommandCopyProjectItem command = new CommandCopyProjectItem(m_Application.Project.ObjectHandler, dragHandles, InsertPosition.AsLastChild, targetHandle);
                    CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(command, targetHandle));
                }
            }
            else if(dragHandles != null)
            {
                // Above or Below copies are plain copies with no gateway command, and they run
                // only when there are dragged handles.
                CommandProcessor.Instance.Do(new CommandCopyProjectItem(m_Application.Project.ObjectHandler, dragHandles, m_InsertPosition, targetHandle));
            }
        }

        internal override void ImportItem()
        {
            // Any dialog result except Cancel goes on, as long as the chosen file exists.
            if (FeedbackHandler.ShowOpenProjectFileDialog(Resource.ImportFileDialogTitle, out string fileName) == System.Windows.Forms.DialogResult.Cancel || !File.Exists(fileName))
            {
                return;
            }
            var fileExtension = Path.GetExtension(fileName);
            if (fileExtension != null)
            {
                // The extension is lowercased, so "Data.SPLX" matches ".splx"; extensions not
                // listed below import nothing.
                string extension = fileExtension.ToLower();
                var targetHandle = FocusedPopupMenuNode.GetItem<IProjectItemHandle>();
                // Without a focused context-menu item, the import goes to the project root and
                // uses the plain import commands with no gateway step.
                if (targetHandle == null)
                {
                    m_InsertPosition = InsertPosition.AsLastChild;
                    targetHandle = m_Application.Project.Index.Items.First();
                    if (extension == ".sx")
                    {
                        CommandProcessor.Instance.Do(new CommandImportSimarisDevices(m_Application.Project.ObjectHandler, m_InsertPosition, targetHandle, fileName));
                    }
                    else if (extension == ".par")
                    {
                        CommandProcessor.Instance.Do(new CommandImportATCDevices(m_Application.Project.ObjectHandler, m_InsertPosition, targetHandle, fileName));
                    }
                    else if (extension == ".spl" || extension == ".splx")
                    {
                        CommandProcessor.Instance.Do(new CommandImportProjectItems(m_Application.Project.ObjectHandler, m_InsertPosition, targetHandle, fileName));
                    }
                    else if (extension == ".csv")
                    {
                        CommandProcessor.Instance.Do(new CommandImportMassParameterizationDevices(fileName, targetHandle, m_Application.Project as Business.Project, false));
                    }
                }
                else
                {
                    // With a target item, the SetGateway import variants are used, which take no
                    // insert position, and the .csv import gets true as its last argument instead
                    // of false.
                    if (extension == ".sx")
                    {
                        CommandProcessor.Instance.Do(new CommandImportSimarisDevicesAndSetGateway(m_Application.Project.ObjectHandler, targetHandle, fileName));
                    }
                    else if (extension == ".par")
                    {
                        CommandProcessor.Instance.Do(new CommandImportATCDevicesAndSetGateway(m_Application.Project.ObjectHandler, targetHandle, fileName));
                    }
                    else if (extension == ".spl" || extension == ".splx")
                    {
                        CommandProcessor.Instance.Do(new CommandImportProjectItemsAndSetGateway(m_Application.Project.ObjectHandler, targetHandle, fileName));
                    }
                    else if (extension == ".csv")
                    {
                        CommandProcessor.Instance.Do(new CommandImportMassParameterizationDevices(fileName, targetHandle, m_Application.Project as Business.Project, true));
                    }
                }
            }

            // Expands the focused node's subtree even when no import ran.
            FocusedNode?.ExpandAll();
        }

        protected override bool IsDropAsChildValid(bool isDragDropFromSearch)
        {
            // Items dragged from the search results may be dropped next to items but never as
            // children.
            return !isDragDropFromSearch;
        }

        protected override bool IsDropFromSearchValid()
        {
            return true;
        }

        protected override bool IsDropValid(params TypeId[] typeIdsOfDraggedDevices)
        {
            // Only a drop as last child onto an existing node is checked; every other position
            // passes.
            if (m_InsertPosition != InsertPosition.AsLastChild || DragTargetNode == null)
            {
                return true;
            }

            var gatewayHandle = DragTargetNode.GetItem<IProjectItemHandle>().GetService<IGatewayDevice>();
            // A non-gateway target accepts anything. Otherwise one rejected type fails the whole
            // drop: dragging types A, B and C where only B is rejected returns false, and an empty
            // type list returns true.
            if (gatewayHandle == null) return true;
            foreach (var typeId in typeIdsOfDraggedDevices)
            {
                if (!gatewayHandle.IsValidGatewayFor(typeId))
                    return false;
            }
            return true;
        }

        internal override void MoveProjectItem(IEnumerable<IProjectItemHandle> dragHandles, IProjectItemHandle targetHandle)
        {
            // Dropping Above or Below an item sends the dragged items to that item's gateway
            // parent. If it has none, they go as last children of the project root.
            if (m_InsertPosition != InsertPosition.AsLastChild)
            {
                targetHandle = targetHandle.GetGatewayParent();
                if (targetHandle == null)
                {
                    m_InsertPosition = InsertPosition.AsLastChild;
                    targetHandle = m_Application.Project.Index.Items.First();
                }
            }

            // One CommandSetGatewayDevice is run per dragged handle, each with the same target.
            foreach (IProjectItemHandle dragHandle in dragHandles)
            {
                CommandProcessor.Instance.Do(new CommandSetGatewayDevice(targetHandle, dragHandle, false, false));
            }
        }

        internal override void PasteItemFromClipboard(IProjectItemHandle targetHandle)
        {
            // The base call gets the caller's target, before the root fallback below replaces a
            // null one.
            base.PasteItemFromClipboard(targetHandle);
            if (targetHandle == null)
            {
                m_InsertPosition = InsertPosition.AsLastChild;
                targetHandle = m_Application.Project.Index.Items.First();
                CommandProcessor.Instance.Do(new CommandPasteItemFromClipboard(m_Application.Project.ObjectHandler, m_InsertPosition, targetHandle));
            }
            else
            {
                // With a target, the SetGateway variant of the paste command is used with the
                // current insert position.
                CommandProcessor.Instance.Do(new CommandPasteItemFromClipboardAndSetGateway(m_Application.Project.ObjectHandler, m_InsertPosition, targetHandle));
            }
        }

        internal IEnumerable<string> GetDevicesThatAreInvalidToAddOnCurrentMousePosition()
        {
            // Hit-tests the current mouse position, converted to tree client coordinates, rather
            // than an event location.
            TreeListHitInfo hitInfo = TreeList.CalcHitInfo(TreeList.PointToClient(System.Windows.Forms.Control.MousePosition));
            // The folder type's default text is always listed first, so the result is never empty.
            List<string> stringsList = new List<string> { TypeId.Folder.GetDefaultText() };
            // A node must lie under the mouse; if its item is not a gateway device, only the
            // folder text is returned.
            var gatewayHandle = hitInfo.Node.GetItem<IProjectItemHandle>().GetService<IGatewayDevice>();
            if (gatewayHandle != null)
            {
                if (hitInfo.Node.ParentNode == null)
                {
                    // if the gateway is a master (not assigned to a higher level device) then we have to check, whether the master is valid for the suggested item type
                    // if not, we add it to the report list
                    stringsList.AddRange(m_TreeListLibrary.GetAllNodes()
                        .Select(node => new { node, libraryItem = node.Tag as Siemens.Automation.PMC.Business.LibraryItemTypeId })
                        .Where(c => c.libraryItem != null)
                        .Where(c => gatewayHandle.IsValidGatewayFor(c.libraryItem.TypeId) == false)
                        .Select(c => c.libraryItem.Text));
                }
                else
                {
                    // A gateway below another node gets every library item text listed, so every
                    // library entry is reported as invalid there.
                    stringsList.AddRange(m_TreeListLibrary.GetAllNodes()
                      .Select(node => new { node, libraryItem = node.Tag as Siemens.Automation.PMC.Business.LibraryItemTypeId })
                      .Where(c => c.libraryItem != null)
                       .Select(c => c.libraryItem.Text));
                }
            }
            return stringsList;
        }
    }
}
