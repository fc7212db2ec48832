/*
 * Adds editing to a project tree list: drag and drop from the same tree, from a library tree or
 * from device-search results, right-click context menus, clipboard, delete and export commands,
 * and inline rename validation. OnDragEnter and OnDragOver set the in-progress flag, the target
 * node and an insert position (Above, On or Below), and choose the drag effect. OnPaint reads that
 * shared state to draw a line or a hatched box, and OnDragDrop acts on it and then resets it.
 * Subclasses decide which drops are valid through the abstract checks and do the actual create,
 * copy, move and paste in the virtual hooks. Project-changing actions run as commands through
 * CommandProcessor.Instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.DeviceSearch;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet;
using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;
using Siemens.Automation.PMC.Controls.DeviceSearch.Profibus;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.PowerConfig
{
    public abstract class TreeListControllerEditable : TreeListController
    {
        #region Fields

        /// <summary>
        /// Gives access to the project, its item index and the project handler that search drops
        /// use to create devices.
        /// </summary>
        protected readonly IApplication m_Application;
        /// <summary>
        /// A dragged node that belongs to this tree creates a new item from its type id instead of
        /// being copied or moved.
        /// </summary>
        protected readonly TreeList m_TreeListLibrary;
        /// <summary>
        /// Created from the edited tree in the constructor and disposed in Dispose.
        /// </summary>
        private readonly DoubleClickHandler m_DoubleClickHandler;
        private readonly PopupMenu m_ContextMenu;
        /// <summary>
        /// Written by OnDragOver through GetInsertPosition, and by OnMouseUp when a context menu
        /// opens (On for a node, Below for empty space). OnPaint and OnDragDrop read it, and
        /// subclasses can read it because it is protected.
        /// </summary>
        protected InsertPosition m_InsertPosition;
        private TreeListNode m_DragTargetNode;
        /// <summary>
        /// OnPaint draws the drop marker only while this is true. Enter and over set it, and leave
        /// and drop clear it.
        /// </summary>
        private bool m_DragDropOperationInProgress;
        /// <summary>
        /// Set when the drag data carries search-result device arrays and passed to
        /// IsDropAsChildValid. It is cleared only at the end of OnDragDrop.
        /// </summary>
        private bool m_IsDragDropFromSearch;

        #endregion

        #region Abstract methods

        internal abstract void ImportItem();
        /// <summary>
        /// When this returns false, an On position is drawn as Below, and search devices dropped On
        /// any item but the first are inserted Below instead.
        /// </summary>
        protected abstract bool IsDropAsChildValid(bool isDragDropFromSearch);
        protected abstract bool IsDropFromSearchValid();
        /// <summary>
        /// Gets the type ids of the dragged items. A false result forces the drag effect to None.
        /// </summary>
        protected abstract bool IsDropValid(params TypeId[] typeIdsOfDraggedDevices);

        #endregion

        #region Properties

        protected TreeListNode DragTargetNode
        {
            get { return m_DragTargetNode; }
            set
            {
                // Repeated drag-over events on the same node do not repaint, because the tree is
                // invalidated only when the target really changes.
                if (m_DragTargetNode != value)
                {
                    m_DragTargetNode = value;
                    TreeList.Invalidate();
                }
            }
        }

        /// <summary>
        /// Holds the node under the cursor when the menu opens through ShowPopupMenuOnRightClick,
        /// and null otherwise. The base CreateProjectItem and PasteItemFromClipboard clear it.
        /// </summary>
        public TreeListNode FocusedPopupMenuNode { get; private set; }

        #endregion

        #region Methods

        protected TreeListControllerEditable(TreeList treeList, TreeList treeListLibrary, PopupMenu contextMenu, IApplication application) : base(treeList)
        {
            m_DoubleClickHandler = new DoubleClickHandler(treeList);
            m_Application = application;
            m_TreeListLibrary = treeListLibrary;
            m_ContextMenu = contextMenu;
        }

        protected override void Dispose(bool disposing)
        {
            m_DoubleClickHandler.Dispose();
            base.Dispose(disposing);
        }

        internal void OnCalcNodeDragImageIndex(CalcNodeDragImageIndexEventArgs e)
        {
            // With an index of -1 the tree shows no drag image of its own, so the marker drawn in
            // OnPaint is the only feedback.
            e.ImageIndex = -1;
        }

        internal void OnDragEnter()
        {
            m_DragDropOperationInProgress = true;
            TreeList.Invalidate();
        }

        internal void OnDragLeave()
        {
            m_DragDropOperationInProgress = false;
            TreeList.Invalidate();
        }

        internal void OnDragDrop(DragEventArgs e)
        {
            var dragHandles = GetSelectedHandles();
            IProjectItemHandle targetHandle = DragTargetNode.GetItem<IProjectItemHandle>();
            // Requires the project index to hold at least one item, because First throws on an
            // empty sequence.
            var firstItemHandle = m_Application.Project.Index.Items.First();
            // A drop below the first item becomes a drop above the second. With items [R, A, B],
            // target R with Below becomes target A with Above. With only R there is no second
            // item, so the next block applies.
            if (targetHandle == firstItemHandle && m_InsertPosition == InsertPosition.Below)
            {
                m_InsertPosition = InsertPosition.Above;
                targetHandle = m_Application.Project.Index.Items.Skip(1).FirstOrDefault();
            }

            // When no target handle is found, the drop falls back to inserting On the first item.
            if (targetHandle == null)
            {
                m_InsertPosition = InsertPosition.On;
                targetHandle = firstItemHandle;
            }

            // A non-null node means a tree node is being dragged. Otherwise the data comes from
            // the device search.
            TreeListNode draggedNode = e.GetNode();

            if (draggedNode != null)
            {
                if (draggedNode.TreeList == m_TreeListLibrary)
                {
                    CreateProjectItem(draggedNode.GetItem<LibraryItemTypeId>().TypeId, targetHandle);
                }
                else
                {
                    // The effect was chosen in OnDragOver. Any effect other than Copy or Move does
                    // nothing here.
                    switch (e.Effect)
                    {
                        case DragDropEffects.Copy:
                            CopyProjectItem(dragHandles, targetHandle);
                            break;

                        case DragDropEffects.Move:
                            MoveProjectItem(dragHandles, targetHandle);
                            break;
                    }
                }
            }
            else
            {
                // Each array type is checked in turn and each match overwrites deviceInfos, so
                // when several are present the last one wins. Only devices whose selected handle
                // has an empty type id are kept.
                IEnumerable<IDeviceInfo> deviceInfos = null;

                var dravAndDropedIpLessDevices = e.Data.GetData(typeof(IpLessDevice[])) as IpLessDevice[];
                if (dravAndDropedIpLessDevices != null)
                {
                    deviceInfos = dravAndDropedIpLessDevices.Where(x => x.SelectedHandle.TypeId == TypeId.Empty);
                }

                var dravAndDropedSerialDevices = e.Data.GetData(typeof(SerialDirectDevice[])) as SerialDirectDevice[];
                if (dravAndDropedSerialDevices != null)
                {
                    deviceInfos = dravAndDropedSerialDevices.Where(x => x.SelectedHandle.TypeId == TypeId.Empty);
                }

                var dravAndDropedSerialGwDevices = e.Data.GetData(typeof(SerialDeviceBehindGateway[])) as SerialDeviceBehindGateway[];
                if (dravAndDropedSerialGwDevices != null)
                {
                    deviceInfos = dravAndDropedSerialGwDevices.Where(x => x.SelectedHandle.TypeId == TypeId.Empty);
                }

                var dravAndDropedProfibusDevices = e.Data.GetData(typeof(ProfibusDevice[])) as ProfibusDevice[];
                if (dravAndDropedProfibusDevices != null)
                {
                    deviceInfos = dravAndDropedProfibusDevices.Where(x => x.SelectedHandle.TypeId == TypeId.Empty);
                }

                if (deviceInfos != null)
                {
                    SearchFunctionality searchFunctionality = new SearchFunctionality(m_Application.ProjectHandler);

                    // Uses a local copy so the adjusted position does not change m_InsertPosition.
                    var newInsertPosition = m_InsertPosition;

                    // If the target cannot take the devices as children and InsertPosition is On then change it to Below
                    if (!IsDropAsChildValid(m_IsDragDropFromSearch) && m_InsertPosition == InsertPosition.On && targetHandle != firstItemHandle)
                    {
                        newInsertPosition = InsertPosition.Below;
                    }

                    // Creates the devices at the chosen position, then runs DeviceValidation on
                    // the new handles with false.
                    IEnumerable<IProjectItemHandle> newProjectItemHandles = searchFunctionality.CreateDevices(deviceInfos, newInsertPosition, targetHandle);
                    searchFunctionality.DeviceValidation(newProjectItemHandles, false);
                }
            }

            // Resets all drag state so OnPaint stops drawing and the next drag starts fresh.
            // Setting DragTargetNode to null also invalidates the tree.
            e.Effect = DragDropEffects.None;
            m_DragDropOperationInProgress = false;
            m_IsDragDropFromSearch = false;

            DragTargetNode = null;
            TreeList.Focus();
        }

        internal void OnDragOver(DragEventArgs e)
        {
            // Each call starts from no effect and an Invalid position. A later check must grant
            // Copy or Move explicitly.
            e.Effect = DragDropEffects.None;

            m_DragDropOperationInProgress = true;
            m_InsertPosition = InsertPosition.Invalid;

            // Only allow dragging if we're not running and this is not a Step 7 project
            if (Runtime.Runtime.Instance.Running ||
                m_Application.Project.IsStep7Project)
                return;

            // e.X and e.Y are screen coordinates, so they are converted to tree-client coordinates
            // before the hit test.
            DragTargetNode = TreeList.GetNodeAt(TreeList.PointToClient(new Point(e.X, e.Y)));

            InsertPosition newInsertPosition = GetInsertPosition(DragTargetNode, e.X, e.Y);
            if (m_InsertPosition != newInsertPosition)
            {
                m_InsertPosition = newInsertPosition;
                TreeList.InvalidateNodes();
            }

            TreeListNode draggedNode = e.GetNode();
            if (draggedNode != null)
            {
                // Allowed only for nodes from the library or from this tree, and never onto a
                // descendant of the dragged node, which would move a node into its own subtree.
                if ((draggedNode.TreeList == m_TreeListLibrary ||
                     draggedNode.TreeList == TreeList) &&
                     (DragTargetNode == null ||
                     !DragTargetNode.HasAsParent(draggedNode)))
                {
                    // Copy when dragging from the library, or when dragging with the left button while holding Ctrl
                    if (draggedNode.TreeList == m_TreeListLibrary || e.KeyState == (1 | 8))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                    else if (GetSelectedHandles().All(x => x != DragTargetNode.GetItem<IProjectItemHandle>()))
                    {
                        e.Effect = DragDropEffects.Move;
                    }

                    // Library drags pass the single library type id. Tree drags pass the type ids
                    // of the top-level selected handles only.
                    if (!IsDropValid(draggedNode.TreeList == m_TreeListLibrary ?
                        new[] {draggedNode.GetItem<LibraryItemTypeId>().TypeId} :
                        TopHandles(GetSelectedHandles()).Select(x => x.TypeId).ToArray()))
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }
            }
            else
            {
                // Each search array type present marks the drag as coming from the search, and
                // grants Copy when at least one device has an empty selected type id.
                if (e.Data.GetDataPresent(typeof(IpLessDevice[])))
                {
                    if (e.Data.GetData<IpLessDevice[]>().Any(x => x.SelectedHandle.TypeId == TypeId.Empty))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }

                    m_IsDragDropFromSearch = true;
                }

                if (e.Data.GetDataPresent(typeof(SerialDirectDevice[])))
                {
                    if (e.Data.GetData<SerialDirectDevice[]>().Any(x => x.SelectedHandle.TypeId == TypeId.Empty))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }

                    m_IsDragDropFromSearch = true;
                }

                if (e.Data.GetDataPresent(typeof(SerialDeviceBehindGateway[])))
                {
                    if (e.Data.GetData<SerialDeviceBehindGateway[]>().Any(x => x.SelectedHandle.TypeId == TypeId.Empty))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }

                    m_IsDragDropFromSearch = true;
                }

                if (e.Data.GetDataPresent(typeof(ProfibusDevice[])))
                {
                    if (e.Data.GetData<ProfibusDevice[]>().Any(x => x.SelectedHandle.TypeId == TypeId.Empty))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }

                    m_IsDragDropFromSearch = true;
                }

                // The subclass check overrides any Copy granted above.
                if (!IsDropFromSearchValid())
                {
                    e.Effect = DragDropEffects.None;
                    m_IsDragDropFromSearch = true;
                }
            }
        }

        internal void OnMouseUp(MouseEventArgs e)
        {
            // Hit-tests the current cursor position instead of the event's coordinates.
            TreeListHitInfo hitInfo = TreeList.CalcHitInfo(TreeList.PointToClient(Control.MousePosition));
            FocusedPopupMenuNode = null;

            // When the menu opens over a node, that node is recorded and the position is set to
            // On, so a later create or paste targets it.
            if (TreeList.ShowPopupMenuOnRightClick(e, m_ContextMenu))
            {
                FocusedPopupMenuNode = hitInfo.Node;
                m_InsertPosition = InsertPosition.On;
            }
            else
            {
                // A plain right click in empty space opens the menu only when no modifier key is
                // held and the tree is not editing. The position is Below so new items go after
                // the last one.
                if (e.Button == MouseButtons.Right && Control.ModifierKeys == Keys.None && TreeList.State == TreeListState.Regular)
                {
                    if (hitInfo.HitInfoType == HitInfoType.Empty ||
                        hitInfo.HitInfoType == HitInfoType.None ||
                        hitInfo.HitInfoType == HitInfoType.AutoFilterRow ||
                        hitInfo.HitInfoType == HitInfoType.NewItemRow)
                    {
                        TreeList.Focus();
                        m_ContextMenu.ShowPopup(Control.MousePosition);
                        m_InsertPosition = InsertPosition.Below;
                    }
                }
            }
        }

        internal void OnPaint(PaintEventArgs e)
        {
            if (!m_DragDropOperationInProgress)
            {
                return;
            }

            Graphics g = e.Graphics;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // The row info is null when the target is null or not currently visible. In that case
            // the fallback branch marks the end of the list.
            if (TreeList.ViewInfo.RowsInfo[DragTargetNode] != null)
            {
                int dragTargetVisibleIndex = TreeList.ViewInfo.RowsInfo[DragTargetNode].VisibleIndex;

                InsertPosition newInsertPosition = m_InsertPosition;

                // Applies the same downgrade to Below as OnDragDrop does, so the marker matches
                // where the items will land.
                if (newInsertPosition == InsertPosition.On && !IsDropAsChildValid(m_IsDragDropFromSearch))
                {
                    newInsertPosition = InsertPosition.Below;
                }

                switch (newInsertPosition)
                {
                    case InsertPosition.Above:
                        {
                            Rectangle cell = TreeList.ViewInfo.RowsInfo[DragTargetNode].Bounds;
                            int bottom = cell.Top + 2;

                            // The Above line sits at the bottom of the previous visible row. For
                            // the first visible row, index 0, there is no previous row, so it sits
                            // 2 px below the target's top.
                            if (dragTargetVisibleIndex > 0)
                            {
                                TreeListNode neighborNode = TreeList.GetNodeByVisibleIndex(dragTargetVisibleIndex - 1);

                                if (TreeList.ViewInfo.RowsInfo[neighborNode] != null)
                                {
                                    cell = TreeList.ViewInfo.RowsInfo[neighborNode].Bounds;
                                    bottom = cell.Bottom;
                                }
                            }

                            Graphic.DrawDragDropLine(g, new Point(cell.Left, bottom), new Point(cell.Right, cell.Bottom));
                            break;
                        }

                    case InsertPosition.On:
                        {
                            // Hatches the data area, shrunk by 1 px on each side, with a 50%
                            // pattern in a partly transparent blue.
                            Rectangle cell = TreeList.ViewInfo.RowsInfo[DragTargetNode].DataBounds;
                            cell.Inflate(-1, -1); // Degenerate rectangle should not be passed in

                            using (HatchBrush brush = new HatchBrush(HatchStyle.Percent50, Color.FromArgb(200, 0, 122, 204),
                                Color.Transparent))
                            {
                                e.Graphics.FillRectangle(brush, cell);
                            }
                            break;
                        }

                    case InsertPosition.Below:
                        {
                            Rectangle cell = TreeList.ViewInfo.RowsInfo[DragTargetNode].Bounds;
                            Graphic.DrawDragDropLine(g, new Point(cell.Left, cell.Bottom), new Point(cell.Right, cell.Bottom));
                            break;
                        }
                }
            }
            else // DragTarget unset, fallback behaviour
            {
                // Draws under the last visible row, or near the top of the tree when no rows
                // exist.
                int rowCount = TreeList.ViewInfo.RowsInfo.Rows.Count;
                TreeListNode node = null;

                if (rowCount > 0)
                {
                    node = TreeList.ViewInfo.RowsInfo.Rows[rowCount - 1].Node;
                }

                if (node != null)
                {
                    Rectangle cell = TreeList.ViewInfo.RowsInfo[node].Bounds;
                    Graphic.DrawDragDropLine(g, new Point(cell.Left, cell.Bottom), new Point(cell.Right, cell.Bottom));
                }
                else
                {
                    Rectangle rect = TreeList.Bounds;
                    Graphic.DrawDragDropLine(g, new Point(rect.Left, rect.Top + 2), new Point(rect.Right, rect.Bottom));
                }
            }
        }

        /// <summary>
        /// The base version only clears FocusedPopupMenuNode. Subclasses supply the actual
        /// creation.
        /// </summary>
        internal virtual void CreateProjectItem(TypeId typeId, IProjectItemHandle targetHandle)
        {
            FocusedPopupMenuNode = null;
        }

        internal void CopyItemsToClipboard()
        {
            // The clipboard and delete commands act on the selected handles together with their
            // descendants, as gathered by GetSelectedHandles.
            CommandProcessor.Instance.Do(new CommandCopyProjectItemsToClipboard(m_Application.Project.ObjectHandler, GetSelectedHandles()));
        }

        internal virtual void CopyProjectItem(IEnumerable<IProjectItemHandle> dragHandles, IProjectItemHandle targetHandle)
        {
        }

        internal void CutItemsToClipboard()
        {
            CommandProcessor.Instance.Do(new CommandCutProjectItemToClipboard(m_Application.Project.ObjectHandler, GetSelectedHandles()));
        }

        internal void DeleteItems()
        {
            CommandProcessor.Instance.Do(new CommandDeleteProjectItem(m_Application.Project.ObjectHandler, GetSelectedHandles()));
        }

        internal void ExportItem()
        {
            // Only an access-denied result produces feedback, which names the project file. Other
            // results are not reported here.
            if (CommandProcessor.Instance.Do(new CommandExportProjectItems(m_Application.Project, GetSelectedHandles())) == CommandResult.Failed_AccessDenied)
            {
                FeedbackHandler.Show(string.Format(Resource.ErrorMsgAccessDenied_CAT_MESSAGE, m_Application.Project.FileName));
            }
        }

        internal virtual void MoveProjectItem(IEnumerable<IProjectItemHandle> dragHandles, IProjectItemHandle targetHandle)
        {
        }

        internal virtual void PasteItemFromClipboard(IProjectItemHandle targetHandle)
        {
            FocusedPopupMenuNode = null;
        }

        internal void ValidateAndSetItemName(BaseContainerValidateEditorEventArgs e)
        {
            // If editing new item and value is null, don't try to assign a name
            if (FocusedNode.GetItem<IProjectItemHandle>() == null && string.IsNullOrEmpty(e.Value as string))
            {
                return;
            }

            if (!string.IsNullOrEmpty(e.Value as string))
            {
                // If editing device, set name
                IProjectItemHandle handle = FocusedNode.GetItem<IProjectItemHandle>();

                // When the focused node has no handle, e.Valid is left as the editor set it.
                if (handle != null)
                {
                    // The rename command takes any name, so a name another item has is refused here.
                    e.Valid = handle.Name == (string)e.Value || ((Project)m_Application.Project).Index.IsUniqueItemName((string)e.Value);
                    if (e.Valid)
                    {
                        CommandProcessor.Instance.Do(new CommandSetProjectItemName(((Project)m_Application.Project).Index, handle, (string)e.Value));
                    }
                }

                if (!e.Valid)
                {
                    e.ErrorText = string.Format(Resource.ErrorMsgDeviceNotUnique_CAT_MESSAGE, e.Value);
                }
            }
            else
            {
                e.ErrorText = Resource.ErrorMsgEmptyDeviceName_CAT_MESSAGE;
                e.Valid = false;
            }
        }

        /// <summary>
        /// Puts the stored name back into the editor, only while the tree is editing and the
        /// focused node has a handle.
        /// </summary>
        internal void ResetHandleName(BaseTreeList treeList)
        {
            if (treeList != null && treeList.State == TreeListState.Editing)
            {
                IProjectItemHandle handle = treeList.FocusedNode.GetItem<IProjectItemHandle>();

                if (handle != null)
                {
                    treeList.EditingValue = handle.Name;
                }
            }
        }

        /// <summary>
        /// Drops each handle whose gateway parent is also in the list. If a gateway and a device
        /// behind it are both selected, only the gateway is kept. The list is materialized so
        /// Contains checks a fixed set.
        /// </summary>
        private IEnumerable<IProjectItemHandle> TopHandles(IEnumerable<IProjectItemHandle> handles)
        {
            var handleList = handles.ToList();
            return handleList.Where(x => !handleList.Contains(x.GetGatewayParent()));
        }

        /// <summary>
        /// Splits the row into quarters: the top quarter gives Above, the middle half gives On and
        /// the rest gives Below. With Top 100 and Height 20, the interval is 5. Y from 100 to 105
        /// gives Above, since 105 is tested first. Y from 106 to 115 gives On, and above 115 gives
        /// Below. A null or invisible target gives Below.
        /// </summary>
        private InsertPosition GetInsertPosition(TreeListNode targetNode, int x, int y)
        {
            if (targetNode == null)
            {
                return InsertPosition.Below;
            }

            Point localPos = TreeList.PointToClient(new Point(x, y));
            RowInfo rowInfo = TreeList.ViewInfo.RowsInfo[targetNode];

            if (rowInfo == null)
            {
                return InsertPosition.Below;
            }

            Rectangle bounds = rowInfo.Bounds;
            int interval = bounds.Height / 4;

            // Insert before target
            int yTopPosition = bounds.Top;
            if (yTopPosition <= localPos.Y && localPos.Y <= (yTopPosition + interval))
            {
                return InsertPosition.Above;
            }

            // Insert onto target
            yTopPosition += interval;
            if (yTopPosition <= localPos.Y && localPos.Y <= (yTopPosition + (interval * 2)))
            {
                return InsertPosition.On;
            }

            return InsertPosition.Below;
        }

        /// <summary>
        /// Takes each selected node plus the nodes GetAllNodes returns for it, orders them by node
        /// Id, and maps them to handles. Duplicates and nulls are removed, so a child selected
        /// together with its parent appears only once. The query is deferred, so it reflects the
        /// selection at the moment it is enumerated.
        /// </summary>
        private IEnumerable<IProjectItemHandle> GetSelectedHandles()
        {
            var selectedNodes = TreeList.Selection.OfType<TreeListNode>();
            var allNodes = selectedNodes.SelectMany(selectedNode => selectedNode
                                    .GetAllNodes(), (selectedNode, node) => new { selectedNode, node })
                                    .OrderBy(c => c.node.Id)
                                    .Select(c => c.node);

            var projectItemHandles = allNodes.Select(x => x.GetItem<IProjectItemHandle>()).Distinct().Where(x => x != null);

            return projectItemHandles;
        }

        #endregion
    }
}
