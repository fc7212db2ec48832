/*
 * Mirrors a TreeModel of BaseNodes into a WinForms TreeView hosted by its own TreePadView, and
 * turns menu, keyboard and drag-and-drop input into tree-model commands on the project's
 * CommandManager. A dictionary from node ID to TreeNode is the lookup behind FindTreeNode;
 * FillTreeView rebuilds the control from the model, saving and restoring expansion, selection and
 * scroll position. Model events either patch single nodes or set the structureChanged and
 * dataChanged flags and fall back to FillTreeView. Three suspension flags (scoped, bulk and
 * explicit) postpone that work until the last one is lifted. Handlers are always removed before
 * they are added, so RegisterAll and UnregisterAll can be called repeatedly; the TreeModel setter
 * relies on this when it swaps models.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using log4net;

using Janus.Windows.GridEX;
using Janus.Windows.FilterEditor;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Util.Resources;

using Siemens.Automation.PMC.Client.Base.Gui.Common;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;


using Siemens.Automation.PMC.Properties;


namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
    //********************************************************************************
    public class TreePresenter : IPresenter
    {
        //Constants
        protected const int IndexOfEntityDefault = 0;

        /// <summary>
        /// Added to the control's default row height in the constructor; for example a default of
        /// 16 pixels becomes 18.
        /// </summary>
        protected const int ItemHeightOffset = 2;

        /// <summary>
        /// Command keys handed to TreePadView.EnableUICommands in
        /// treePadView_ContextMenuPopupEvent; they must match the command names the pad's context
        /// menu uses, or enabling silently targets nothing.
        /// </summary>
        protected const string MenuCmdPaste = "cmdPaste";
        protected const string MenuCmdCut = "cmdCut";
        protected const string MenuCmdCopy = "cmdCopy";
        protected const string MenuCmdDelete = "cmdDelete";
        /// <summary>
        /// The move, expand and collapse keys are public, unlike the clipboard ones, so code
        /// outside the presenter can address the same menu commands.
        /// </summary>
        public const string MenuCmdUp = "cmdUp";
        public const string MenuCmdDown = "cmdDown";
        public const string MenuCmdExpandAll = "cmdExpandAll";
        public const string MenuCmdCollapsAll = "cmdCollapsAll";

        /// <summary>
        /// DragOver fires continuously while the pointer hovers, so the handler counts events and
        /// auto-scrolls only on every 5th one and tries auto-expansion only on every 20th one.
        /// </summary>
        protected const int SlakefactorForDragDropScrolling = 5;
        protected const int SlakefactorForDragDropExpansion = 20;

        protected const bool KeepMeasuringPointsDefault = false;

        //Variables
        /// <availability> Available since 3.0 </availability>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <availability> Available since 3.0 </availability>
        public static ImageList imageList_16x16 = ImageLists.GetImageList_16x16();

        /// <summary>
        /// Scope guard for BeginUpdate/EndUpdate: used in a using block, it restores repainting
        /// even when the enclosed code throws.
        /// </summary>
        protected class TreeViewUpdate : IDisposable
        {
            /// <summary>
            /// Held so Dispose ends the update on the same control it began on.
            /// </summary>
            private TreeView treeViewControl;
            public TreeViewUpdate(TreeView TreeView)
            {
                treeViewControl = TreeView;
                treeViewControl.BeginUpdate();
            }
            public void Dispose()
            {
                treeViewControl.EndUpdate();
            }
        }


        /// <summary>
        /// Shows the wait cursor for the lifetime of a using block; Dispose sets the Default cursor
        /// rather than the cursor that was active before.
        /// </summary>
        protected class ShowWaitCursor : IDisposable
        {
            public ShowWaitCursor()
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            public void Dispose()
            {
                Cursor.Current = Cursors.Default;
            }
        }

        //Properties and events
        public delegate void MenuChangedEventHandler(object sender, EventArgs e);

        /// <availability> Available since 3.0 </availability>
        public event MenuChangedEventHandler MenuChangedEvent;

        /// <summary>
        /// Source of the Project whose CommandManager runs every tree command; its ProjectCreated
        /// and ProjectClosed events are also subscribed in RegisterAll.
        /// </summary>
        protected ProjectContainer treeProjectContainer;
        protected TreeView treeViewControl;
        /// <summary>
        /// When true, the model root gets no TreeNode and its children become the top-level nodes,
        /// so GetRootTreeNode then returns the first child.
        /// </summary>
        private bool hideRoot;
        /// <summary>
        /// Together with currentCuttedBaseNodeId this marks the node whose cut is pending;
        /// CreateTreeNode and UpdateTreeNode draw that node in GrayText.
        /// </summary>
        protected bool isCurrentCuttedBaseNodeValid;
        /// <summary>
        /// Set only while a SuspendFillTreeView scope is open.
        /// </summary>
        protected bool isSuspendedUsing;
        /// <summary>
        /// Set between the model's BeforeBulkOperation and AfterBulkOperation events.
        /// </summary>
        protected bool isSuspendedBulk;
        /// <summary>
        /// Set by the constructor flag or SuspendTreePresenter, cleared by ResumeTreePresenter;
        /// unlike the other two flags it also makes FillTreeView discard the nodes when structure
        /// changes.
        /// </summary>
        protected bool isSuspendedTreePresenter;
        /// <summary>
        /// When true, deleting a node with children asks whether measuring points found below it
        /// should be kept.
        /// </summary>
        protected bool checkKeepMeasuringPoints;
        /// <summary>
        /// Starting value for the keep-measuring-points choice in a delete; it stays in force when
        /// the extra question is not asked.
        /// </summary>
        protected bool keepMeasuringPointsDefault;
        /// <summary>
        /// Pending full rebuild: FillTreeView recreates all nodes while it is set, and
        /// UpdateTreeNode and the model handlers defer to that rebuild instead of patching single
        /// nodes.
        /// </summary>
        protected bool structureChanged;
        /// <summary>
        /// Pending text, image and colour refresh of existing nodes; when it is the only flag set,
        /// FillTreeView calls RefreshAll instead of rebuilding.
        /// </summary>
        protected bool dataChanged;

        //Constructor----------------------------------
        public TreePresenter(ProjectContainer activeProjectContainer, TreeModel treeModelOfPresenter)
            : this(activeProjectContainer, treeModelOfPresenter, false)
        {
        }

        /// <summary>
        /// Scoped suspension used around multi-step model edits: while open, every FillTreeView
        /// returns early, and Dispose clears the flag and runs FillTreeView once, so several model
        /// events produce a single rebuild.
        /// </summary>
        protected class SuspendFillTreeView : IDisposable
        {
            private TreePresenter treePresenterInstance;

            public SuspendFillTreeView(TreePresenter treePresenter)
            {
                treePresenterInstance = treePresenter;
                // Set before the model is touched so that events raised by the edit find the
                // presenter suspended.
                treePresenter.isSuspendedUsing = true;
            }
            public void Dispose()
            {
                treePresenterInstance.isSuspendedUsing = false;
                // The flag is cleared first because FillTreeView does nothing while IsSuspended()
                // is true.
                treePresenterInstance.FillTreeView();
            }
        }

        /// <summary>
        /// IDGenerator.Empty means no cut node is marked; the value is only trusted while
        /// isCurrentCuttedBaseNodeValid is true.
        /// </summary>
        protected int currentCuttedBaseNodeId = IDGenerator.Empty;
        /// <summary>
        /// Node ID to displayed TreeNode; TreeNodeAdded fills it node by node and FillTreeView
        /// replaces it with a fresh walk of the control, so FindTreeNode only finds nodes that are
        /// currently shown.
        /// </summary>
        protected Dictionary<int, TreeNode> currentTreeNodesDict = new Dictionary<int, TreeNode>();
        /// <summary>
        /// Remembered expanded state per node ID; it survives rebuilds and deletions so a node
        /// coming back reopens as before, and only the TreeModel setter clears it.
        /// </summary>
        protected Dictionary<int, bool> allExpandationsDict = new Dictionary<int, bool>();
        /// <summary>
        /// Cache of image list indices for nodes whose image was appended to the control's list, so
        /// each such image is added once per node ID.
        /// </summary>
        private Dictionary<int, int> indicesOfAdditionalImages = new Dictionary<int, int>();

        protected Dictionary<int, bool> possibleNodes = new Dictionary<int, bool>();

        /// <summary>
        /// Types hidden only when the node has no children in the model; a filtered node with
        /// children stays visible.
        /// </summary>
        protected List<Type> filteredElementList = new List<Type>();
        /// <summary>
        /// Types hidden together with their whole subtree.
        /// </summary>
        protected List<Type> fullFilteredElementList = new List<Type>();

        /// <summary>
        /// Selection and top node remembered by ID across a rebuild; Empty means FillTreeView
        /// should read the current ones itself.
        /// </summary>
        protected int oldSelectedBaseNodeId = IDGenerator.Empty;
        protected int oldTopBaseNodeId = IDGenerator.Empty;

        //****************************************
        public TreePresenter(ProjectContainer activeProjectContainer, TreeModel treeModelOfPresenter, bool suspendTreePresenter)
        //****************************************
        {
            // Stored before the TreeModel setter runs, because RegisterAll subscribes to this
            // container's project events.
            treeProjectContainer = activeProjectContainer;

            // Set before the model is assigned, so a presenter constructed suspended builds no
            // nodes until ResumeTreePresenter is called.
            isSuspendedTreePresenter = suspendTreePresenter;


            // The presenter owns its pad; the TreeView it controls is the one the pad exposes.
            treePadView = new TreePadView();

            treeViewControl = treePadView.TreeView;


            // Goes through the ImageList setter, which clones once more, so images later appended
            // per node never reach the shared static list.
            ImageList = CloneImageList(imageList_16x16);

            // Sorted false does not trigger a refresh, since the setter only calls RefreshAll for
            // true.
            Sorted = false;
            // hideRoot already starts false, so the setter sees no change and no fill happens this
            // early.
            HideRoot = false;
            ShowRootLines = false;
            treeViewControl.HideSelection = false;
            treeViewControl.Scrollable = true;
            treeViewControl.Dock = DockStyle.Fill;
            treePadView.Dock = DockStyle.Fill;

            // Two extra pixels per row on top of the control's default height.
            treeViewControl.ItemHeight = treeViewControl.ItemHeight + ItemHeightOffset; 

            // Both masks start empty and are then built up with OR.
            ClearAllTreeNodeReactions(false);
            ClearAllTreeNodeReactions(true);

            // Non-root nodes get All (copy, paste, cut, delete, expand/collapse but not UpDown),
            // dragging for copy and move, and dropping for copy and move.
            SetTreeNodeReactions(TreeNodeReactions.All, false);
            SetTreeNodeReactions(TreeNodeReactions.DragAll, false);
            SetTreeNodeReactions(TreeNodeReactions.DropAll, false);

            // The root gets only expand/collapse, paste and copy/move drops, so it cannot be cut,
            // copied, deleted or dragged; OR-ing None adds nothing.
            SetTreeNodeReactions(TreeNodeReactions.ExpandCollapsAll, true);
            SetTreeNodeReactions(TreeNodeReactions.Paste, true);

            SetTreeNodeReactions(TreeNodeReactions.None, true);
            SetTreeNodeReactions(TreeNodeReactions.DropAll, true);

            // Assigning through the property subscribes all events and runs the first
            // FillTreeView.
            TreeModel = treeModelOfPresenter;
        }

        //****************************************
        private void TreeView_Disposed(object sender, EventArgs e)
        //****************************************
        {
            // Removing the handlers when the control goes away matters most for the static
            // TransferContainer events, whose delegates would otherwise keep this presenter
            // reachable.
            UnregisterAll();
        }

        //****************************************
        public void UnregisterAll()
        //****************************************
        {
            // Same routine with register false: every handler is removed and none added back.
            RegisterAll(false);
        }

        //****************************************
        public void RegisterAll()
        //****************************************
        {
            // Safe to call repeatedly, because RegisterAll removes each handler before adding it.
            RegisterAll(true);
        }

        //****************************************
        protected virtual void RegisterAll(bool register)
        //****************************************
        {
            // View, pad, clipboard and project events are only touched when a pad exists; the
            // protected constructor that takes a bare TreeView has no pad, so there only the model
            // events below are wired.
            if (treePadView != null)
            {
                //Unregister all static events that may have been registered before
                if (treeViewControl != null)
                {
                    // Removing a delegate that was never added has no effect, so this block is
                    // harmless on a first registration and prevents double subscription on later
                    // ones.
                    treeViewControl.DragOver -= new DragEventHandler(treeView_DragOver);
                    treeViewControl.MouseDown -= new MouseEventHandler(treeView_MouseDown);
                    treeViewControl.DragDrop -= new DragEventHandler(treeView_DragDrop);
                    treeViewControl.ItemDrag -= new ItemDragEventHandler(treeView_ItemDrag);
                    treeViewControl.DragEnter -= new DragEventHandler(treeView_DragEnter);
                    treeViewControl.AfterSelect -= new TreeViewEventHandler(treeView_AfterSelect);
                    treeViewControl.Disposed -= new EventHandler(TreeView_Disposed);
                    treeViewControl.KeyPress -= new KeyPressEventHandler(treeView_KeyPress);
                    treeViewControl.NodeMouseClick -= new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
                    treeViewControl.KeyUp -= new KeyEventHandler(treeView_KeyUp);
                    treeViewControl.BeforeCollapse -= new TreeViewCancelEventHandler(treeView_BeforeCollapse);
                    treeViewControl.DoubleClick -= new EventHandler(treeView_DoubleClick);

                    // Each subscription is guarded separately; with register false the method ends
                    // up with everything removed.
                    if (register)
                        treeViewControl.DragOver += new DragEventHandler(treeView_DragOver);
                    if (register)
                        treeViewControl.MouseDown += new MouseEventHandler(treeView_MouseDown);
                    if (register)
                        treeViewControl.DragDrop += new DragEventHandler(treeView_DragDrop);
                    if (register)
                        treeViewControl.ItemDrag += new ItemDragEventHandler(treeView_ItemDrag);
                    if (register)
                        treeViewControl.DragEnter += new DragEventHandler(treeView_DragEnter);
                    if (register)
                        treeViewControl.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
                    if (register)
                        treeViewControl.Disposed += new EventHandler(TreeView_Disposed);
                    if (register)
                        treeViewControl.KeyPress += new KeyPressEventHandler(treeView_KeyPress);
                    if (register)
                        treeViewControl.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
                    if (register)
                        treeViewControl.KeyUp += new KeyEventHandler(treeView_KeyUp);
                    if (register)
                        treeViewControl.BeforeCollapse += new TreeViewCancelEventHandler(treeView_BeforeCollapse);
                    if (register)
                        treeViewControl.DoubleClick += new EventHandler(treeView_DoubleClick);
                }


                // The pad's context menu events route cut, copy, paste, delete and popup to this
                // presenter.
                treePadView.ContextMenuDeleteEvent -= new ContextMenuEventHandler(treePadView_ContextMenuDeleteEvent);
                treePadView.ContextMenuCutEvent -= new ContextMenuEventHandler(treePadView_ContextMenuCutEvent);
                treePadView.ContextMenuPasteEvent -= new ContextMenuEventHandler(treePadView_ContextMenuPasteEvent);
                treePadView.ContextMenuCopyEvent -= new ContextMenuEventHandler(treePadView_ContextMenuCopyEvent);
                treePadView.ContextMenuPopupEvent -= new ContextMenuPopupEventHandler(treePadView_ContextMenuPopupEvent);


                if (register)
                    treePadView.ContextMenuDeleteEvent += new ContextMenuEventHandler(treePadView_ContextMenuDeleteEvent);
                if (register)
                    treePadView.ContextMenuCutEvent += new ContextMenuEventHandler(treePadView_ContextMenuCutEvent);
                if (register)
                    treePadView.ContextMenuPasteEvent += new ContextMenuEventHandler(treePadView_ContextMenuPasteEvent);
                if (register)
                    treePadView.ContextMenuCopyEvent += new ContextMenuEventHandler(treePadView_ContextMenuCopyEvent);
                if (register)
                    treePadView.ContextMenuPopupEvent += new ContextMenuPopupEventHandler(treePadView_ContextMenuPopupEvent);


                // These events are static on TransferContainer, so every presenter sees clipboard
                // and cut changes made by any other presenter.
                TransferContainer.ContainerOfClipboardChanged -= new TransferContainer.ContainerOfClipboardChangedEventHandler(TransferContainer_ContainerOfClipboardChanged);
                TransferContainer.CuttedBaseNodeChanged -= new TransferContainer.CuttedBaseNodeChangedEventHandler(TransferContainer_CuttedBaseNodeChanged);

                if (register)
                    TransferContainer.ContainerOfClipboardChanged += new TransferContainer.ContainerOfClipboardChangedEventHandler(TransferContainer_ContainerOfClipboardChanged);
                if (register)
                    TransferContainer.CuttedBaseNodeChanged += new TransferContainer.CuttedBaseNodeChangedEventHandler(TransferContainer_CuttedBaseNodeChanged);

                // Uses the container held at call time; Refresh(ProjectContainer, TreeModel)
                // therefore unregisters before it replaces the container.
                if (treeProjectContainer != null)
                {
                    treeProjectContainer.ProjectCreated -= new ProjectCreatedHandler(ProjectContainer_ProjectCreated);
                    treeProjectContainer.ProjectClosed -= new ProjectCloseHandler(ProjectContainer_ProjectClosed);

                    if (register)
                        treeProjectContainer.ProjectCreated += new ProjectCreatedHandler(ProjectContainer_ProjectCreated);
                    if (register)
                        treeProjectContainer.ProjectClosed += new ProjectCloseHandler(ProjectContainer_ProjectClosed);
                }
            }

            // Uses the treeModel field as it is now, which is why the TreeModel setter unregisters
            // before overwriting the field.
            if (treeModel != null)
            {
                treeModel.TreeNodeDataPropertyChanged -= new EventHandler<TreeNodeDataPropertyChangedEventArgs>(treeModel_TreeNodePropertyChanged);
                treeModel.TreeStructureChanged -= new EventHandler<TreeStructureChangedEventArgs>(treeModel_StructureChanged);
                treeModel.BeforeBulkOperation -= new EventHandler(treeModel_BeforeBulkOperation);
                treeModel.AfterBulkOperation -= new EventHandler(treeModel_AfterBulkOperation);


                if (register)
                    treeModel.TreeNodeDataPropertyChanged += new EventHandler<TreeNodeDataPropertyChangedEventArgs>(treeModel_TreeNodePropertyChanged);
                if (register)
                    treeModel.TreeStructureChanged += new EventHandler<TreeStructureChangedEventArgs>(treeModel_StructureChanged);
                if (register)
                    treeModel.BeforeBulkOperation += new EventHandler(treeModel_BeforeBulkOperation);
                if (register)
                    treeModel.AfterBulkOperation += new EventHandler(treeModel_AfterBulkOperation);
            }
        }

        //****************************************
        protected TreePresenter(TreeModel treeModel, TreeView treeView)
        //****************************************
        {
            //Set treeView and treeModel without login of events
            treeViewControl = treeView;
            // The setter runs here with treePadView still null, so no view handlers are attached
            // and no clipboard state is synced; the model events themselves are still subscribed.
            TreeModel = treeModel;
            
        }


        //****************************************
        ~TreePresenter()
        //****************************************
        {
        }

        //****************************************        
        public virtual void Release()
        //****************************************
        {
            // Detaches all handlers; the presenter can be registered again with RegisterAll.
            UnregisterAll();
        }

        //****************************************
        /// <summary>
        /// Returns UI position with selected node.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public UIPosition UIPosition
        //****************************************
        {
            get
            {
                // Captures the selected TreeNode itself, not its BaseNode.
                return getUIPosition();
            }
            set
            {
                // Only a non-null SelectedItem changes the selection, and it is cast to TreeNode.
                setUIPosition(value);
            }
        }

        /// <summary>
        /// Backing field; it is also read directly by RegisterAll and FillTreeView.
        /// </summary>
        protected TreeModel treeModel;
        //****************************************
        /// <summary>
        /// Sets or gets the TreeModel of the Presenter
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public TreeModel TreeModel
        //****************************************
        {
            get
            {
                return treeModel;
            }
            set
            {
                // Handlers must come off the old model before the field changes, otherwise the old
                // model would keep calling into this presenter.
                UnregisterAll();

                // Resetting the saved IDs and clearing the nodes first means the rebuild below
                // finds no selection and selects the new root.
                oldSelectedBaseNodeId = IDGenerator.Empty;
                oldTopBaseNodeId = IDGenerator.Empty;
                DeleteAllTreeNodes();
                // Expansion states belong to the old model's IDs and must not leak onto nodes of
                // the new model.
                allExpandationsDict.Clear();

                // Appended per-node images are dropped by reloading a clean copy of the shared
                // list; when none were appended the current list is kept.
                if (indicesOfAdditionalImages.Count > 0)
                {
                    indicesOfAdditionalImages.Clear();
                    ImageList = CloneImageList(imageList_16x16);
                }

                // Field set before RegisterAll so the new model's events are the ones subscribed.
                treeModel = value;
                RegisterAll();

                if (treeModel != null)
                {
                    // Forces FillTreeView to build every node instead of just refreshing.
                    structureChanged = true;
                    FillTreeView();

                    if (treePadView != null)
                    {
                        // Calls the clipboard handlers directly so menu state and the grey cut
                        // marker reflect a clipboard that was filled before this model was set.
                        TransferContainer_ContainerOfClipboardChanged(this, new EventArgs());
                        TransferContainer_CuttedBaseNodeChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Created only by the public constructor; null for presenters made with the protected one.
        /// </summary>
        protected TreePadView treePadView;
        //****************************************
        /// <summary>
        /// TreePad which contains the PMC Tree.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public TreePadView TreePadView
        //****************************************
        {
            get
            {
                return treePadView;
            }
        }


        //****************************************
        /// <summary>
        /// Gets or sets the ImageList of the Tree
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public ImageList ImageList
        //****************************************
        {
            get
            {
                // Returns the control's own list, which is a clone of what was assigned.
                return treeViewControl.ImageList;
            }
            set
            {
                // Cloning keeps images appended later by GetImageListIndex out of the caller's
                // list.
                treeViewControl.ImageList = CloneImageList(value);
                treeViewControl.Refresh();
            }
        }

        //****************************************
        /// <summary>
        /// Gets or sets the flag whether the tree items should be sorted or not.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public bool Sorted
        //****************************************
        {
            get
            {
                return treeViewControl.Sorted;
            }
            set
            {
                treeViewControl.Sorted = value;
                // Enabling sorting refreshes all nodes; RefreshAll ends with Sort, which only
                // sorts while Sorted is true.
                if (value == true)
                {
                    RefreshAll();
                }
            }
        }


        //****************************************
        /// <summary>
        /// Gets or sets the flag whether the root element of the tree should be hidden or not.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public bool HideRoot
        //****************************************
        {
            get
            {
                return hideRoot;
            }
            set
            {
                // Rebuilds only on an actual change, since switching the root's visibility changes
                // which nodes sit at the top level.
                if (hideRoot != value)
                {
                    hideRoot = value;
                    structureChanged = true;
                    FillTreeView();
                }
            }
        }


        //****************************************
        /// <summary>
        /// Gets or sets the flag whether the tree lines and nodes for the root element of the tree should be drawn or not.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public bool ShowRootLines
        //****************************************
        {
            get
            {
                return treeViewControl.ShowRootLines;
            }
            set
            {
                treeViewControl.ShowRootLines = value;
            }
        }


        //****************************************
        /// <summary>
        /// Gets or sets the currently selected node of the tree.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        /// <remarks>
        /// If the element you want to select is available in another
        /// presenter (which is also presenting the same project) use the setUIPosition method instead.
        /// So the element you want to select will be highlited.
        /// </remarks>
        public TreeNode SelectedNode
        //****************************************
        {
            get
            {
                return treeViewControl.SelectedNode;
            }
            set
            {
                if (value == null)
                {
                    // Null falls back to the first top-level node, or to no selection when the
                    // tree is empty.
                    treeViewControl.SelectedNode = this.GetRootTreeNode();
                }
                else
                {
                    treeViewControl.SelectedNode = value;                
                }
            }
        }

        //****************************************
        /// <summary>
        /// Refreshes the Tree with a new ProjectContainer and a new TreeModel
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public virtual void Refresh(ProjectContainer projectContainer, TreeModel treeModel)
        //****************************************
        {
            //Unregister events before others are changed
            UnregisterAll();

            // The container is replaced after unregistering and before the TreeModel setter
            // re-registers, so the project events move from the old container to the new one.
            treeProjectContainer = projectContainer;
            TreeModel = treeModel;
        }


        //****************************************
        /// <summary>
        /// Releases the lock of the tree content and selects and scrolls to the
        /// currently selected node.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public void ShowSelectedNode()
        //****************************************
        {
            // Only scrolls; EnsureVisible also expands collapsed ancestors of the node.
            TreeNode selectedTreeNode = this.SelectedNode;

            if (null != selectedTreeNode)
            {
                selectedTreeNode.EnsureVisible();
            }
        }

        //****************************************
        /// <summary>
        /// Returns a list of all treeNodes which currently exist in the PMC-Tree.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public Dictionary<int, TreeNode> GetAllTreeNodes()
        //****************************************
        {
            // Walks the control rather than the cached dictionary; FillTreeView uses the result as
            // the new dictionary.
            Dictionary<int, TreeNode> treeNodeDict = new Dictionary<int, TreeNode>();

            TreeNode rootNode = GetRootTreeNode();
            // Top-level siblings are visited because with a hidden root there can be several
            // top-level nodes.
            while (rootNode != null)
            {
                GetAllTreeNodes(treeNodeDict, rootNode);
                rootNode = rootNode.NextNode;
            }

            return treeNodeDict;
        }

        //****************************************
        /// <summary>
        /// Returns a TreeNode from the internal dictionary of existing
        /// TreeNodes for the given guid.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public TreeNode FindTreeNode(int guid)
        //****************************************
        {
            TreeNode treeNode;
            // TryGetValue leaves the result null when the ID is not displayed.
            currentTreeNodesDict.TryGetValue(guid, out treeNode);
            
            return treeNode;
        }

        //****************************************
        /// <summary>
        /// Returns a TreeNode from the internal dictionary of existing
        /// TreeNodes for the given BaseNode.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public TreeNode FindTreeNode(BaseNode baseNodeToSearch)
        //****************************************
        {
            if (baseNodeToSearch != null)
            {
                // Nodes are keyed by Data.ID, so any BaseNode whose data has a displayed ID
                // matches.
                return FindTreeNode(baseNodeToSearch.Data.ID);
            }
            else
            {
                return null;
            }
        }
        //****************************************
        /// <summary>
        /// Refreshes the TreeView completely.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public void RefreshAll()
        //****************************************
        {
            // One BeginUpdate scope around all nodes avoids a repaint per node.
            using (new TreeViewUpdate(treeViewControl))
            {
                foreach (TreeNode treeNode in currentTreeNodesDict.Values)
                {
                    // sort false here so the tree is sorted once, after all texts are updated.
                    UpdateTreeNode(treeNode, false);
                }
            }

            // Sort runs outside the update scope and restores the selection afterwards.
            Sort();
        }
        //****************************************
        /// <summary>
        /// Refreshes the given TreeNode.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public void Refresh(TreeNode treeNode)
        //****************************************
        {
            // sort true: a changed name re-sorts the tree when sorting is on.
            UpdateTreeNode(treeNode, true);
        }


        /// <summary>
        /// Flags for all nodes that have a parent TreeNode; the next field covers top-level nodes,
        /// which are treated as roots.
        /// </summary>
        protected TreeNodeReactions treeNodeReactions;
        protected TreeNodeReactions rootTreeNodeReactions;

        //****************************************
        /// <summary>
        /// Activates the given Reactions for the given TreeNode.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public void SetTreeNodeReactions(TreeNodeReactions newTreeNodeReactions, bool rootTreeNode = false)
        //****************************************
        {
            // OR adds the given flags without touching the ones already set.
            if (rootTreeNode)
                rootTreeNodeReactions |= newTreeNodeReactions;
            else
                treeNodeReactions |= newTreeNodeReactions;
        }

        //****************************************
        /// <summary>
        /// Gets the currently set TreeNodeReactions of the given TreeNode.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public TreeNodeReactions GetTreeNodeReactions(bool rootTreeNode)
        //****************************************
        {
            if (rootTreeNode)
                return rootTreeNodeReactions;
            else
                return treeNodeReactions;
        }

        //****************************************
        /// <summary>
        /// deactives all the given TreeNodeReactions.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public void ClearTreeNodeReactions(TreeNodeReactions treeNodeReactionsToClear, bool rootTreeNode = false)
        //****************************************
        {
            // AND with the complement clears only the given bits; for example clearing Cut (0x04)
            // from 0x2F leaves 0x2B.
            if (rootTreeNode)
                rootTreeNodeReactions &= ~treeNodeReactionsToClear;
            else
                treeNodeReactions &= ~treeNodeReactionsToClear;
        }

        //****************************************
        /// <summary>
        /// Deactivates all TreeReactions for the given TreeNode.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public void ClearAllTreeNodeReactions(bool rootTreeNode = false)
        //****************************************
        {
            // Replaces the whole mask, unlike ClearTreeNodeReactions.
            if (rootTreeNode)
                rootTreeNodeReactions = TreeNodeReactions.None;
            else
                treeNodeReactions = TreeNodeReactions.None;
        }


        //****************************************
        /// <summary>
        /// Checks whether the currently set TreeNodeReactions for the given TreeNode
        /// contain all the TreeNodeReactions to be checked.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public bool CheckTreeNodeReactions(TreeNodeReactions treeNodeReactionsToCheck, bool rootTreeNode)
        //****************************************
        {
            // True as soon as any one of the requested bits is set; for example checking DropAll
            // (0x3000) with only DropCopy (0x1000) set returns true.
            bool res = false;
            if (rootTreeNode)
                res = ((rootTreeNodeReactions & treeNodeReactionsToCheck) != 0 ? true : false);
            else
                res = ((treeNodeReactions & treeNodeReactionsToCheck) != 0 ? true : false);

            return res;
        }


        //****************************************
        /// <summary>
        /// This method updates the fields cutEnable, copyEnable, pasteEnable and deleteEnable.
        /// Presenters and Views should use these fields to check if the associatied menu item should be
        /// enabled or not. Calling this method also triggers the MenuChangedEvent and allows the 
        /// View to update the menus enable/disable state.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public virtual void CheckMenuAndTriggerEvent(bool externalContextMenu)
        //****************************************
        {
            // Up and Down start false and this method never sets them, so the Up and Down actions
            // in ExecuteConextMenu only run when an override of this virtual method enables them.
            bool bCut = false;
            bool bCopy = false;
            bool bDelete = false;
            bool bPaste = false;
            bool bUp = false;
            bool bDown = false;
            bool bExpand = false;
            bool bCollaps = false;

            // Flags are computed only when the pad has a context menu or the caller passes true
            // (as ExecuteConextMenu does); otherwise they are all written back as false below.
            if ((externalContextMenu) || (treePadView.HasContextMenu))
            {
                TreeNode treeNode = SelectedNode;
                if (treeNode != null)
                {
                    // A TreeNode without a parent counts as a root, which selects the root
                    // reaction mask.
                    bool isRootNode = treeNode.Parent == null ? true : false;

                    ProjectTypeEnum projectType = ProjectTypeEnum.None;
                    Guid projectGuid = Guid.Empty;
                    BaseNode baseNode = GetBaseNodeOfTreeNode(treeNode);
                    // projectGuid stays Guid.Empty when the node has no project.
                    if ((baseNode != null) && (baseNode.Data.Project != null))
                        projectGuid = baseNode.Data.Project.Guid;

                    //Needed for ClientUserManagement
                    if ((TreeModel.TreeModelDirector != null) && (TreeModel.TreeModelDirector.ProjectBase != null))
                        projectType = TreeModel.TreeModelDirector.ProjectBase.ProjectType;
                    else
                        projectType = ProjectTypeEnum.None;

                    // Cut and copy depend only on the reaction masks.
                    bCut = CheckTreeNodeReactions(TreeNodeReactions.Cut, isRootNode);
                    bCopy = CheckTreeNodeReactions(TreeNodeReactions.Copy, isRootNode);
                    // Delete also has to pass a check-only DoCommand; because of the short-circuit
                    // &&, the command manager is not asked when the mask forbids delete.
                    bDelete = CheckTreeNodeReactions(TreeNodeReactions.Delete, isRootNode) && DoCommand(GetBaseNodeOfTreeNode(treeNode), projectType, TreeModel.Type, projectGuid, TreeModel, false, null, TreeModel, TreeModelCommandEnum.Delete, true);
                    // Paste additionally requires a valid clipboard and a successful check-only
                    // paste command.
                    bPaste = CheckTreeNodeReactions(TreeNodeReactions.Paste, isRootNode) && DoCommandPaste(true);
                    // Expand and collapse are offered whenever any node is selected.
                    bExpand = true;
                    bCollaps = true;
                }

                // MenuChangedEvent is raised only when at least one flag differs from its previous
                // value, so listeners are not flooded on every selection.
                if (bCut != menuEnabledCut || bCopy != menuEnabledCopy || bDelete != menuEnabledDelete || bPaste != menuEnabledPaste || bUp != menuEnabledUp || bDown != menuEnabledDown || bExpand != menuEnabledExpandAll || bCollaps != menuEnabledCollapsAll)
                {
                    menuEnabledCut = bCut;
                    menuEnabledCopy = bCopy;
                    menuEnabledDelete = bDelete;
                    menuEnabledPaste = bPaste;
                    menuEnabledUp = bUp;
                    menuEnabledDown = bDown;
                    menuEnabledExpandAll = bExpand;
                    menuEnabledCollapsAll = bCollaps;

                    if (MenuChangedEvent != null)
                        MenuChangedEvent(this, new EventArgs());
                }
            }

            // Written again unconditionally so that, without a context menu, all flags are reset
            // to false without raising the event.
            menuEnabledCut = bCut;
            menuEnabledCopy = bCopy;
            menuEnabledDelete = bDelete;
            menuEnabledPaste = bPaste;
            menuEnabledUp = bUp;
            menuEnabledDown = bDown;
            menuEnabledExpandAll = bExpand;
            menuEnabledCollapsAll = bCollaps;
        }

        /// <summary>
        /// Last computed menu states, read by GetStateOfContextMenu, ExecuteConextMenu and the
        /// popup handler.
        /// </summary>
        protected bool menuEnabledCut;
        protected bool menuEnabledCopy;
        protected bool menuEnabledPaste;
        protected bool menuEnabledDelete;
        protected bool menuEnabledUp;
        protected bool menuEnabledDown;
        protected bool menuEnabledExpandAll;
        protected bool menuEnabledCollapsAll;

        //****************************************
        /// <summary>
        /// Enum for context menu.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public enum ContextMenuOfTreeView
        //****************************************
        {
            /// <availability> Available since 3.0 </availability>
            Cut,
            /// <availability> Available since 3.0 </availability>
            Copy,
            /// <availability> Available since 3.0 </availability>
            Paste,
            /// <availability> Available since 3.0 </availability>
            Delete,
            /// <availability> Available since 3.0 </availability>
            Up,
            /// <availability> Available since 3.0 </availability>
            Down,
            /// <availability> Available since 3.0 </availability>
            ExpandAll,
            /// <availability> Available since 3.0 </availability>
            CollapsAll,
            /// <summary>Online menu of a device tree (031 PconfTreePresenter).</summary>
            ONLINE,
        }

        //****************************************
        /// <summary>
        /// Gets the state in the context menu in Tree.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public bool GetStateOfContextMenu(ContextMenuOfTreeView menu)
        //****************************************
        {
            bool state = false;

            // ONLINE and any other value not listed fall through and report false.
            switch (menu)
            {
                case ContextMenuOfTreeView.Cut:
                    state = menuEnabledCut;
                    break;
                case ContextMenuOfTreeView.Copy:
                    state = menuEnabledCopy;
                    break;
                case ContextMenuOfTreeView.Delete:
                    state = menuEnabledDelete;
                    break;
                case ContextMenuOfTreeView.Paste:
                    state = menuEnabledPaste;
                    break;
                case ContextMenuOfTreeView.Up:
                    state = menuEnabledUp;
                    break;
                case ContextMenuOfTreeView.Down:
                    state = menuEnabledDown;
                    break;
                case ContextMenuOfTreeView.ExpandAll:
                    state = menuEnabledExpandAll;
                    break;
                case ContextMenuOfTreeView.CollapsAll:
                    state = menuEnabledCollapsAll;
                    break;
            }

            return state;
        }

        //****************************************
        /// <summary>
        /// Executes the context menu of the tree.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public virtual void ExecuteConextMenu(ContextMenuOfTreeView menu)
        //****************************************
        {
            int newIndex = -1;
            // Recomputes with externalContextMenu true so the flags are current even when the pad
            // has no context menu of its own.
            CheckMenuAndTriggerEvent(true);

            switch (menu)
            {
                case ContextMenuOfTreeView.Cut:
                    // A disabled cut, copy, delete or paste throws InvalidOperationException,
                    // whereas disabled up, down, expand and collapse just return.
                    if (menuEnabledCut)
                        treePadView_ContextMenuCutEvent(this, new EventArgs());
                    else
                        throw new InvalidOperationException();
                    break;
                case ContextMenuOfTreeView.Copy:
                    if (menuEnabledCopy)
                        treePadView_ContextMenuCopyEvent(this, new EventArgs());
                    else
                        throw new InvalidOperationException();
                    break;
                case ContextMenuOfTreeView.Delete:
                    if (menuEnabledDelete)
                        treePadView_ContextMenuDeleteEvent(this, new EventArgs());
                    else
                        throw new InvalidOperationException();
                    break;
                case ContextMenuOfTreeView.Paste:
                    if (menuEnabledPaste)
                        treePadView_ContextMenuPasteEvent(this, new EventArgs());
                    else
                        throw new InvalidOperationException();
                    break;
                case ContextMenuOfTreeView.Up:
                    if (!menuEnabledUp)
                        return;

                    // Each guard returns silently: no node, a move the node refuses, or no parent
                    // to reorder within.
                    BaseNode node = GetBaseNodeOfTreeNode(SelectedNode);
                    if (node == null)
                        return;

                    if (!node.IsAllowedMoveUp())
                        return;

                    BaseNode parentbasenode = node.Parent;
                    if (parentbasenode == null)
                        return;

                    // The Remove and Insert raise model events; the scope makes them wait and
                    // rebuilds once when it closes.
                    using (new SuspendFillTreeView(this))
                    {
                        // Setting the flag inside the scope routes those model events to
                        // FillTreeView, which returns early while suspended, instead of to the
                        // incremental handlers.
                        structureChanged = true;
                        // Example: a node at index 3 is removed and reinserted at 2, so it swaps
                        // places with its previous sibling.
                        newIndex = parentbasenode.GetIndex(node);

                        parentbasenode.Remove(node);
                        parentbasenode.Insert(newIndex - 1, node);
                    }

                    // The rebuild created new TreeNode objects, so the node is looked up again
                    // through its BaseNode.
                    SelectedNode = FindTreeNode(node);
                    ShowSelectedNode();
                    break;
                case ContextMenuOfTreeView.Down:
                    if (!menuEnabledDown)
                        return;

                    BaseNode childbasenode = GetBaseNodeOfTreeNode(SelectedNode);
                    if (childbasenode == null)
                        return;

                    if (!childbasenode.IsAllowedMoveDown())
                        return;

                    BaseNode parentbasenodeOfChild = childbasenode.Parent;
                    if (parentbasenodeOfChild == null)
                        return;

                    using (new SuspendFillTreeView(this))
                    {
                        structureChanged = true;
                        // Example: a node at index 3 is removed, its next sibling slides to 3, and
                        // reinserting at 4 puts the node right after that sibling.
                        newIndex = parentbasenodeOfChild.GetIndex(childbasenode);

                        parentbasenodeOfChild.Remove(childbasenode);
                        parentbasenodeOfChild.Insert(newIndex + 1, childbasenode);
                    }

                    SelectedNode = FindTreeNode(childbasenode);
                    ShowSelectedNode();
                    break;
                case ContextMenuOfTreeView.ExpandAll:
                    if (!menuEnabledExpandAll)
                        return;

                    if (SelectedNode == null)
                        return;

                    // ExpandAll opens the selected node and all of its descendants.
                    SelectedNode.ExpandAll();
                    break;
                case ContextMenuOfTreeView.CollapsAll:
                    if (!menuEnabledCollapsAll)
                        return;

                    if (SelectedNode == null)
                        return;

                    // Collapse(false) also collapses every descendant of the selected node.
                    SelectedNode.Collapse(false);

                    TreeNode rootTreeNode = GetRootTreeNode();

                    // The root is opened again so at least the top level stays visible; if the
                    // root itself was selected, this shows its children all collapsed.
                    rootTreeNode.Expand();
                    break;
            }
        }

        //****************************************
        /// <summary>
        /// Expands the given tree node.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        protected void Expand(TreeNode treeNode)
        //****************************************
        {
            // Null-tolerant so callers can pass the result of FindTreeNode directly.
            if (treeNode != null)
                treeNode.Expand();
        }

        //****************************************
        /// <summary>
        /// Gets the basenode of the given TreeNode.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public BaseNode GetBaseNodeOfTreeNode(TreeNode treeNode)
        //****************************************
        {
            if (treeNode == null)
                return null;

            // CreateTreeNode stores the BaseNode in Tag; any other Tag content yields null.
            BaseNode baseNode = treeNode.Tag as BaseNode;

            return baseNode;
        }

        //****************************************
        /// <summary>
        /// Simulating selection click to refresh the treeViewControl.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        /// <remarks>
        /// This function is used when someone change the tree structure directly(not through a command...like a command pattern),
        /// to make sure the tree has been updated correctly.
        /// </remarks>
        public void TriggerSelectionChanged()
        //****************************************
        {
            // Clearing the selection and setting it again turns the reassignment into a real
            // change, so AfterSelect fires and the menu state is recomputed; the top node is
            // restored so the view does not scroll.
            using (new TreeViewUpdate(treeViewControl))
            {
                TreeNode treeNode = SelectedNode;
                TreeNode topNode = treeViewControl.TopNode;
                treeViewControl.SelectedNode = null;
                SelectedNode = treeNode;
                treeViewControl.TopNode = topNode;
            }
        }

        //****************************************
        /// <summary>
        /// Returns the id of the given tree node.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public int GetIdOfTreeNode(TreeNode treeNode)
        //****************************************
        {
            // Returns IDGenerator.Empty for no node or a node without a BaseNode, which
            // FillTreeView treats as nothing remembered.
            if (treeNode == null)
                return IDGenerator.Empty;

            BaseNode baseNode = GetBaseNodeOfTreeNode(treeNode);
            if (baseNode == null)
                return IDGenerator.Empty;

            return baseNode.Data.ID;
        }


        //****************************************
        /// <summary>
        /// Returns whether the tree is currently suspended or not.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public bool IsSuspended()
        //****************************************
        {
            // Any one of the three suspension sources is enough to postpone FillTreeView.
            return (isSuspendedUsing || isSuspendedBulk || isSuspendedTreePresenter);
        }

        //****************************************
        /// <summary>
        /// Suspends the TreePresenter till Resume get called.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public void SuspendTreePresenter()
        //****************************************
        {
            // With a structure change pending, this FillTreeView saves selection, top node and
            // expansion and empties the tree; otherwise it returns at once.
            isSuspendedTreePresenter = true;

            this.FillTreeView();
        }

        //****************************************
        /// <summary>
        /// Resumes the TreePresenter after it was suspended.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public void ResumeTreePresenter()
        //****************************************
        {
            // This call does whatever was postponed, provided no scope or bulk suspension is still
            // active.
            isSuspendedTreePresenter = false;

            this.FillTreeView();
        }

        //****************************************
        /// <summary>
        /// Does an selection which keeps the selection and eventually sorts the tree.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        private void Sort()
        //****************************************
        {
            if (treeViewControl.Sorted == true)
            {
                // The selection is remembered because sorting reorders the nodes.
                TreeNode oldSelection = SelectedNode;
                using (new TreeViewUpdate(treeViewControl))
                {
                    treeViewControl.Sort();
                    treeViewControl.Sort();
                }
                SelectOldSelectionWithoutEvent(oldSelection);
            }
        }

        //****************************************
        /// <summary>
        /// Sets the given TreeNode as selected without causing the AfterSelect-Event to be triggered.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        private void SelectOldSelectionWithoutEvent(TreeNode oldSelection)
        //****************************************
        {
            treeViewControl.SuspendLayout();

            //Select the node
            SelectedNode = oldSelection;

            treeViewControl.ResumeLayout();        
        }

        //****************************************
        private List<TreeNode> GetAllTreeNodes(TreeNode startTreeNode)
        //****************************************
        {
            // Preorder list: the start node first, then each child's subtree in order.
            List<TreeNode> treeNodeList = new List<TreeNode>();
            treeNodeList.Add(startTreeNode);
            
            foreach (TreeNode treeNode in startTreeNode.Nodes)
            {
                treeNodeList.AddRange(GetAllTreeNodes(treeNode));
            }
            
            return treeNodeList;
        }

        //****************************************
        private void GetAllTreeNodes(Dictionary<int, TreeNode> treeNodeDict, TreeNode startTreeNode)
        //****************************************        
        {
            // Dictionary.Add throws ArgumentException if two displayed nodes carry the same ID,
            // and a node without a BaseNode in Tag throws when its ID is read.
            if (startTreeNode == null)
                return;

            treeNodeDict.Add(GetBaseNodeOfTreeNode(startTreeNode).Data.ID, startTreeNode);

            foreach (TreeNode treeNode in startTreeNode.Nodes)
            {
                GetAllTreeNodes(treeNodeDict, treeNode);
            }
        }

        private delegate void FillTreeViewDelegate();

        //****************************************
        protected virtual void FillTreeView()
        //****************************************
        {          
            // Calls from a non-UI thread are marshalled with Invoke, which blocks until the
            // UI-thread call has finished, and this call then does nothing more.
            if (treeViewControl.InvokeRequired)
            {
                FillTreeViewDelegate fillTreeViewInvoker = new FillTreeViewDelegate(FillTreeView);
                treeViewControl.Invoke(fillTreeViewInvoker);

                return;
            }

            try
            {
                // Explicit suspension with a structure change pending discards the nodes now, so
                // the control does not keep showing nodes for removed model elements while updates
                // are held back.
                if (isSuspendedTreePresenter)
                {
                    if (structureChanged)
                    {
                        // The count check keeps a second suspended call, on an already empty tree,
                        // from overwriting the saved IDs with Empty.
                        if (currentTreeNodesDict.Count > 0)
                        {
                            oldSelectedBaseNodeId = GetIdOfTreeNode(SelectedNode);
                            oldTopBaseNodeId = GetIdOfTreeNode(treeViewControl.TopNode);


                            foreach (KeyValuePair<int, TreeNode> keyTreeNodePair in currentTreeNodesDict)
                            {
                                // Expansion states are saved before deletion so the later rebuild
                                // can reopen the same nodes.
                                allExpandationsDict[keyTreeNodePair.Key] = keyTreeNodePair.Value.IsExpanded;
                            }

                            DeleteAllTreeNodes();
                        }
                    }
                }

                //No FillTreeView is executed if the TreeView is suspended
                if (IsSuspended())
                {
                    // The pending flags stay set, so the call that lifts the last suspension
                    // performs the skipped work.
                    return;
                }

                // Without a model the tree is emptied and nothing remains pending.
                if (treeModel == null)
                {
                    DeleteAllTreeNodes();
                    dataChanged = false;
                    structureChanged = false;
                    return; // Model not available
                }

                if (structureChanged == false)
                {
                    if (dataChanged)
                    {
                        // dataChanged is cleared before RefreshAll because UpdateTreeNode defers,
                        // and only sets the flag again, while dataChanged is true.
                        dataChanged = false;
                        RefreshAll();
                    }
                    return;
                }

                // An ID saved earlier, for example during a suspended call, wins over the current
                // selection, which may already be gone.
                if (oldSelectedBaseNodeId == IDGenerator.Empty)
                {
                    oldSelectedBaseNodeId = GetIdOfTreeNode(SelectedNode);
                }

                if (oldTopBaseNodeId == IDGenerator.Empty)
                {
                    oldTopBaseNodeId = GetIdOfTreeNode(treeViewControl.TopNode);
                }

                TreeNode newTreeNode; 
                TreeNode selectedTreeNode;

                using (new TreeViewUpdate(treeViewControl))
                {
                    // Saves expansion of the nodes about to be deleted; IDs not shown now keep
                    // their older entries.
                    foreach (KeyValuePair<int, TreeNode> keyTreeNodePair in currentTreeNodesDict)
                    {
                        allExpandationsDict[keyTreeNodePair.Key] = keyTreeNodePair.Value.IsExpanded;
                    }

                    DeleteAllTreeNodes();

                    // A visible root gets its own node with the model's children under it; a
                    // hidden root puts those children straight into the top-level collection.
                    if (hideRoot == false)
                    {
                        newTreeNode = CreateTreeNode(treeModel.Root);
                        treeViewControl.Nodes.Add(newTreeNode);
                        // The root is registered by hand here because AddNodes registers only the
                        // nodes it creates.
                        TreeNodeAdded(newTreeNode);
                        AddNodes(newTreeNode.Nodes, treeModel.Root);
                    }
                    else
                    {
                        AddNodes(treeViewControl.Nodes, treeModel.Root);
                    }

                    // Replaced by a walk of the control, so the dictionary holds exactly the
                    // displayed nodes.
                    currentTreeNodesDict = GetAllTreeNodes();

                    // Expand
                    if (allExpandationsDict.Count > 0)
                    {
                        // TryGetValue sets expanded to false for IDs never seen before, so new
                        // nodes start collapsed.
                        bool expanded = false;
                        foreach (KeyValuePair<int, TreeNode> keyTreeNodePair in currentTreeNodesDict)
                        {
                            allExpandationsDict.TryGetValue(keyTreeNodePair.Key, out expanded);
                            if (keyTreeNodePair.Value.IsExpanded != expanded)
                            {
                                if (expanded)
                                {
                                    keyTreeNodePair.Value.Expand();
                                }
                                else
                                {
                                    keyTreeNodePair.Value.Collapse();
                                }
                            }
                        }

                        // The first top-level node is always expanded afterwards, whatever state
                        // was saved for it.
                        Expand(GetRootTreeNode());
                    }
                    else if (hideRoot == false)
                    {
                        // First fill without history: only the root is opened.
                        GetRootTreeNode().Expand();
                    }
                    else
                    {
                        // First fill with a hidden root: everything starts collapsed.
                        treeViewControl.CollapseAll();
                    }

                    // The previous selection is restored when its ID still exists, otherwise the
                    // first top-level node is selected.
                    selectedTreeNode = FindTreeNode(oldSelectedBaseNodeId);
                    if (selectedTreeNode != null)
                    {
                        SelectedNode = selectedTreeNode;
                    }
                    else
                    {
                        SelectedNode = GetRootTreeNode();
                    }
                }

                // Scroll position is restored only when the old top node is still displayed.
                selectedTreeNode = FindTreeNode(oldTopBaseNodeId);
                if (selectedTreeNode != null)
                {
                    treeViewControl.TopNode = selectedTreeNode;
                }

                // Both flags and both saved IDs are cleared, so the next rebuild reads selection
                // and top node afresh.
                dataChanged = false;
                structureChanged = false;

                oldSelectedBaseNodeId = IDGenerator.Empty;
                oldTopBaseNodeId = IDGenerator.Empty;
            }
            catch
            {
                // On failure the half-built tree is emptied and all pending state dropped before
                // the exception is re-thrown, so the dictionary never refers to a partial tree.
                DeleteAllTreeNodes();
                dataChanged = false;
                structureChanged = false;

                oldSelectedBaseNodeId = IDGenerator.Empty;
                oldTopBaseNodeId = IDGenerator.Empty;

                throw;  // re-throw exception
            }
        }


        //****************************************
        protected void Copy2ClipBoard(bool copyOperation)
        //****************************************
        {
            // The last argument of SetObject is the cut flag, so copyOperation true stores a copy
            // and false a cut.
            TransferContainer clipBoard = new TransferContainer(TransferContainer.TransferType.CutAndPaste);
            BaseNode baseNode = GetBaseNodeOfTreeNode(SelectedNode);

            clipBoard.SetObject(treeProjectContainer, baseNode, TreeModel, !copyOperation);

            // The user management and archive management presenters label their clipboard content
            // GlobalConfigType instead of the type chosen by SetObject.
            if (this is UserManagementPresenter)
                clipBoard.ProjectType = ProjectTypeEnum.GlobalConfigType;
            else if (this is ArchiveManagementPresenter)
                clipBoard.ProjectType = ProjectTypeEnum.GlobalConfigType;

            // Requires a selected node with a BaseNode; the menu logic only enables cut and copy
            // when a node is selected.
            TransferContainer.SetClipboard(clipBoard, baseNode.Data.Name);
        }

        //****************************************
        protected void AddNodes(TreeNodeCollection nodes, BaseNode parent)
        //****************************************
        {
            // Depth-first: each child node is created, added and registered before its own
            // children are processed.
            TreeNode treeNode;

            foreach (BaseNode childNode in parent.Children)
            {
                // A fully filtered type is skipped together with its whole subtree.
                if (FullFilterElement(childNode))
                {
                    continue;
                }

                // A partially filtered type is skipped only when it has no model children;
                // Children counts model nodes, so a filtered node whose children are all fully
                // filtered still appears, empty.
                if (FilterElement(childNode) && (childNode.Children.Count == 0))
                {
                    continue;
                }

                treeNode = CreateTreeNode(childNode);
                nodes.Add(treeNode);
                TreeNodeAdded(treeNode);

                AddNodes(treeNode.Nodes, childNode);
            }
        }

        //****************************************
        protected bool FindMeasuringPoint(BaseNode startBaseNode)
        //****************************************
        {
            // Depth-first search below startBaseNode; the start node itself is not tested, and a
            // node with no children gives false.
            bool found = false;
            foreach (BaseNode baseNode in startBaseNode.Children)
            {
                if (baseNode.Data is MeasuringPoint)
                {
                    found = true;
                    break;
                }
                else
                {
                    // A child that is not a MeasuringPoint is searched recursively, and the loop
                    // stops at the first hit.
                    found = FindMeasuringPoint(baseNode);
                    if (found)
                        break;
                }
            }

            return found;
        }

        //****************************************
        public virtual bool DoCommand(List<BaseNode> baseNodeListOfSource, ProjectTypeEnum projectTypeOfSource, TreeTypeEnum treeModelTypeOfSource, Guid projectGuidOfSource, TreeModel treeModelOfSource, bool isInterProcessCommunication, BaseNode baseNodeOfDestination, TreeModel treeModelOfDestination, TreeModelCommandEnum doCommand, bool checkOnly)
        //****************************************
        {
            // pos is 1-based so it equals Count at the last element.
            int pos = 1;
            CommandManagerImpl.CommandStateInBulkOperation cmdState = CommandManagerImpl.CommandStateInBulkOperation.Default;
            // A single node runs as Default; a list runs First, then Middle, with Last on the
            // final node; for three nodes that is First, Middle, Last and for two First, Last.
            if (baseNodeListOfSource.Count > 1)
                cmdState = CommandManagerImpl.CommandStateInBulkOperation.First;

            foreach (BaseNode baseNodeOfSource in baseNodeListOfSource)
            {
                bool retVal = false;

                if ((baseNodeListOfSource.Count > 1) && (pos == baseNodeListOfSource.Count))
                    cmdState = CommandManagerImpl.CommandStateInBulkOperation.Last;

                retVal = DoCommand(baseNodeOfSource, projectTypeOfSource, treeModelTypeOfSource, projectGuidOfSource, treeModelOfSource, isInterProcessCommunication, baseNodeOfDestination, treeModelOfDestination, doCommand, checkOnly, cmdState);

                pos++;
                cmdState = CommandManagerImpl.CommandStateInBulkOperation.Middle;
                // Stops at the first failing node; nodes processed before it keep their result
                // when checkOnly is false.
                if (retVal == false)
                    return false;
            }
         
            // An empty list returns true without running anything.
            return true;
        }

        //****************************************
        public bool DoCommand(BaseNode baseNodeOfSource, ProjectTypeEnum projectTypeOfSource, TreeTypeEnum treeModelTypeOfSource, Guid projectGuidOfSource, TreeModel treeModelOfSource, bool isInterProcessCommunication, BaseNode baseNodeOfDestination, TreeModel treeModelOfDestination, TreeModelCommandEnum doCommand, bool checkOnly)
        //****************************************
        {
            // Single-node calls run outside any bulk sequence, with state Default.
            return this.DoCommand(baseNodeOfSource, projectTypeOfSource, treeModelTypeOfSource, projectGuidOfSource, treeModelOfSource, isInterProcessCommunication, baseNodeOfDestination, treeModelOfDestination, doCommand, checkOnly, CommandManagerImpl.CommandStateInBulkOperation.Default);
        }

        //****************************************
        public virtual bool DoCommand(BaseNode baseNodeOfSource, ProjectTypeEnum projectTypeOfSource, TreeTypeEnum treeModelTypeOfSource, Guid projectGuidOfSource, TreeModel treeModelOfSource, bool isInterProcessCommunication, BaseNode baseNodeOfDestination, TreeModel treeModelOfDestination, TreeModelCommandEnum doCommand, bool checkOnly, CommandManagerImpl.CommandStateInBulkOperation state)
        //****************************************
        {
            bool retVal = false;
            DialogResult deleteDialogResult;

            //Don't do a drop if the project is already deleted
            if (baseNodeOfDestination != null && baseNodeOfDestination.Data.Project == null)
                return false;

            //Build input parameters for commands
            SourceParameters sourceParameters = new SourceParameters(treeModelTypeOfSource, baseNodeOfSource, projectGuidOfSource, projectTypeOfSource);
            // The destination is the drop or paste target; the delete branches replace it with the
            // source node itself.
            DestinationParameters destinationParameters = new DestinationParameters(treeModelOfDestination, baseNodeOfDestination);

            //Commands with checkOnly = true don't need an offical context -however we might need "state" to do a proper check.. : PM 11922
            GenericCommandParameters inParameters = new GenericCommandParameters(!checkOnly, true, true, null, null, state);
     

            // Differs from inParameters only in its first flag, which is false as in a check-only
            // call; the delete path uses it to probe references first.
            GenericCommandParameters outParameters = new GenericCommandParameters(false, true, true, null, null, state);

            //Do a checkOnly for choosen command-operation
            if (checkOnly == true)
            {
                // Only Clone, Move and Delete are checked; any other command leaves retVal false.
                switch (doCommand)
                {
                    // Clone is checked even for content from another process.
                    case TreeModelCommandEnum.Clone:
                        retVal = treeProjectContainer.Project.CommandManager.DoTreeModelCommand(TreeModelCommandEnum.Clone, sourceParameters, destinationParameters, inParameters);
                        break;

                    case TreeModelCommandEnum.Move:
                        // Content from another process can be cloned but never moved or deleted.
                        if (isInterProcessCommunication == true)
                            return false;
                        retVal = treeProjectContainer.Project.CommandManager.DoTreeModelCommand(TreeModelCommandEnum.Move, sourceParameters, destinationParameters, inParameters);
                        break;

                    case TreeModelCommandEnum.Delete:
                        if (isInterProcessCommunication == true)
                            return false;
                        // For delete, the node to delete is also passed as destination.
                        destinationParameters = new DestinationParameters(treeModelOfDestination, baseNodeOfSource);
                        retVal = treeProjectContainer.Project.CommandManager.DoTreeModelCommand(TreeModelCommandEnum.Delete, sourceParameters, destinationParameters, inParameters);
                        break;
                }
            }
            //Do the choosen command-operation
            else
            {
                try
                {
                    // The wait cursor covers dialogs and command execution, and is reset even when
                    // an exception leaves the block.
                    using (new ShowWaitCursor())
                    {
                        switch (doCommand)
                        {

                            case TreeModelCommandEnum.Move:
                                retVal = treeProjectContainer.Project.CommandManager.DoTreeModelCommand(TreeModelCommandEnum.Move, sourceParameters, destinationParameters, inParameters);
                                // The destination is expanded so the moved or cloned node becomes
                                // visible; Expand ignores a destination that is not displayed.
                                Expand(FindTreeNode(baseNodeOfDestination));
                                break;

                            case TreeModelCommandEnum.Clone:
                                retVal = treeProjectContainer.Project.CommandManager.DoTreeModelCommand(TreeModelCommandEnum.Clone, sourceParameters, destinationParameters, inParameters);
                                Expand(FindTreeNode(baseNodeOfDestination));
                                break;

                            case TreeModelCommandEnum.Delete:
                                // Chooses between the plain and the with-children wording of the
                                // question and of the references message.
                                int countChildren = (baseNodeOfSource.Children.Count);

                                bool keepMP = keepMeasuringPointsDefault;

                                bool dataLoss = false;
                                string nameChild = "";

                                // First confirmation; any answer other than Yes ends the delete
                                // with false.
                                deleteDialogResult = MessageBox.Show((countChildren > 0) ? Resources.msgTreeModel_DeleteQuestion_Children : Resources.msgTreeModel_DeleteQuestion,
                                                                     Resources.msgTreeModel_DeleteQuestion_Caption,
                                                                     MessageBoxButtons.YesNo,
                                                                     MessageBoxIcon.Warning);

                                if (deleteDialogResult != DialogResult.Yes)
                                {
                                    // termination of command
                                    retVal = false;
                                    break;
                                }

                                // Deleting a measuring point that is not a FormulaMeasuringPoint
                                // needs a second OK, with Cancel as default button.
                                if (baseNodeOfSource.Data is MeasuringPointBase)
                                {
                                    MeasuringPointBase mpBase = baseNodeOfSource.Data as MeasuringPointBase;
                                    if (!(mpBase is FormulaMeasuringPoint))
                                        dataLoss = true;
                                }

                                if (dataLoss == true)
                                {
                                    deleteDialogResult = MessageBox.Show(Resources.msgTreeModel_Delete_Question_DataLoss,
                                                                         Resources.msgTreeModel_DeleteQuestion_Caption,
                                                                         MessageBoxButtons.OKCancel,
                                                                         MessageBoxIcon.Warning,
                                                                         MessageBoxDefaultButton.Button2);
                                    if (deleteDialogResult != DialogResult.OK)
                                    {
                                        // termination of command
                                        retVal = false;
                                        break;
                                    }
                                }

                                // The keep-measuring-points question is asked only when enabled,
                                // the node has children and a MeasuringPoint exists somewhere
                                // below it.
                                if ((countChildren > 0) && checkKeepMeasuringPoints)
                                {
                                    if (FindMeasuringPoint(baseNodeOfSource))
                                    {
                                        deleteDialogResult = MessageBox.Show(Resources.msgTreeModel_DeleteQuestion_MP,
                                                                             Resources.msgTreeModel_DeleteQuestion_Caption,
                                                                             MessageBoxButtons.YesNo,
                                                                             MessageBoxIcon.Warning,
                                                                             MessageBoxDefaultButton.Button2);

                                        // Yes keeps the measuring points, No deletes them too.
                                        if (deleteDialogResult == DialogResult.Yes)
                                        {
                                            keepMP = true;
                                        }
                                        else if (deleteDialogResult == DialogResult.No)
                                        {
                                            keepMP = false;
                                        }
                                        else
                                        {
                                            // termination of command
                                            retVal = false;
                                            break;
                                        }
                                    }
                                }

                                // Rebuilt because the parameters now depend on the keep choice.
                                destinationParameters = new DestinationParameters(treeModelOfDestination, baseNodeOfSource);
								
                                inParameters = new GenericCommandParameters(!checkOnly, true, keepMP, null, null, state);
                                outParameters = new GenericCommandParameters(false, true, keepMP, null, null, state);
                                // First pass with outParameters: when it reports a UsedByElement,
                                // the referencing element is shown and nothing is deleted.
                                retVal = treeProjectContainer.Project.CommandManager.DoTreeModelCommand(TreeModelCommandEnum.Delete, sourceParameters, destinationParameters, outParameters);

                                if (retVal && outParameters.UsedByElement != null)
                                {
                                    // An element without a name is shown by its DefaultName.
                                    if (outParameters.UsedByElement.Name == null || outParameters.UsedByElement.Name.Length == 0)
                                        nameChild = outParameters.UsedByElement.DefaultName;
                                    else
                                        nameChild = outParameters.UsedByElement.Name;

                                    deleteDialogResult = MessageBox.Show(String.Format((countChildren>0) ? Resources.msgNoDeleteItemHasReferences_Plural : Resources.msgNoDeleteItemHasReferences, nameChild),
                                                                         Resources.msgTreeModel_DeleteQuestion_Caption,
                                                                         MessageBoxButtons.OK,
                                                                         MessageBoxIcon.Warning);

                                    retVal = false;
                                    break;
                                }

                                // Second pass with inParameters, whose first flag is true here,
                                // performs the actual delete.
                                retVal = treeProjectContainer.Project.CommandManager.DoTreeModelCommand(TreeModelCommandEnum.Delete, sourceParameters, destinationParameters, inParameters);
                                break;
                        }
                    }
                }
                catch (DeviceModuleAssignmentException dmae)
                {
                    // Known domain errors are logged as warnings and shown to the user, and the
                    // command reports false.
                    logger.Warn("DoCommand() failed", dmae);
                    ExceptionService.Show(dmae.Message);
                    retVal = false;
                }
                catch (PMCException pex)
                {
                    logger.Warn("DoCommand() failed", pex);
                    ExceptionService.Show(pex);
                    retVal = false;
                }
                catch (Exception e)
                {
                    // Any other exception is logged as an error and re-thrown to the caller.
                    logger.Error("DoCommand() failed", e);

                    throw;
                }
            }

            return retVal;
        }

        //****************************************
        protected bool DoCommandPaste(bool checkOnly)
        //****************************************
        {
            // The paste target is the currently selected node.
            TreeNode selectedNode = SelectedNode;
            bool ret = false;

            TransferContainer clipBoard = TransferContainer.GetClipboard();

            // No clipboard or no valid node gives false; the error is logged only for a real
            // paste, since check-only calls happen on every menu update.
            if (clipBoard == null || (clipBoard.IsValidBaseNode() == false))
            {
                if (!checkOnly)
                    logger.Error("Clipboard action failed");
                return false;
            }

            // Copied content is cloned into the target, cut content is moved.
            if (clipBoard.CutAction == false)
                ret = DoCommand(clipBoard.GetBaseNode(), clipBoard.ProjectType, clipBoard.TreeModelType, clipBoard.ProjectGuid, clipBoard.GetTreeModel(), clipBoard.IsInterProcessCommunication(), GetBaseNodeOfTreeNode(selectedNode), TreeModel, TreeModelCommandEnum.Clone, checkOnly);
            else
            {
                // For a real cut-and-paste the Windows clipboard is emptied before the move is
                // attempted.
                if (!checkOnly)
                    Clipboard.Clear();

                ret = DoCommand(clipBoard.GetBaseNode(), clipBoard.ProjectType, clipBoard.TreeModelType, clipBoard.ProjectGuid, clipBoard.GetTreeModel(), clipBoard.IsInterProcessCommunication(), GetBaseNodeOfTreeNode(selectedNode), TreeModel, TreeModelCommandEnum.Move, checkOnly);
            }

            return ret;
        }

        //****************************************
        protected TreeNode TreeNodeAtMousePointer(Point mousePointer)
        //****************************************
        {
            TreeNode treeNode = null;
            // Drag event coordinates are in screen space, so they are converted to client
            // coordinates before hit-testing.
            Point point = treeViewControl.PointToClient(mousePointer);
            treeNode = treeViewControl.GetNodeAt (point);
            return treeNode;
        }

        //****************************************
        protected TreeNode GetRootTreeNode()
        //****************************************
        {
            // The first top-level node, or null for an empty tree; with a hidden root this is the
            // root's first visible child.
            TreeNode rootTreeNode = null;
            if (treeViewControl.Nodes.Count > 0)
            {
                rootTreeNode = treeViewControl.Nodes[0];
            }

            return rootTreeNode;
        }

        //****************************************
        protected ImageList CloneImageList(ImageList imageListToClone)
        //****************************************
        {
            ImageList clonedImageList = new ImageList();

            // A null input returns null.
            if (imageListToClone == null)
            {
                return null;
            }

            // Transparency, size and colour depth are copied before the images are added.
            clonedImageList.TransparentColor = imageListToClone.TransparentColor;
            clonedImageList.ImageSize = imageListToClone.ImageSize;
            clonedImageList.ColorDepth = imageListToClone.ColorDepth;

            for (int index = 0; index < imageListToClone.Images.Count; index++)
            {
                // The same Image objects are added to the new list.
                clonedImageList.Images.Add(imageListToClone.Images[index]);
            }

            return clonedImageList;
        }

        //****************************************
        protected virtual int GetImageListIndex(BaseNode baseNode)
        //****************************************
        {
            Image image = null;
            int indexOfImage = -1;

            if (baseNode == null)
            {
                // No BaseNode uses the default image at index 0.
                return IndexOfEntityDefault;
            }

            // A non-negative ImageIndex in the data is used directly.
            if (baseNode.Data.ImageIndex >= 0)
            {
                return baseNode.Data.ImageIndex;
            }

            // Cached index for a node whose image was appended earlier; the cache is cleared only
            // by the TreeModel setter, so a later change of Data.Image keeps the old index.
            if (indicesOfAdditionalImages.ContainsKey(baseNode.Data.ID))
            {
                return indicesOfAdditionalImages[baseNode.Data.ID];
            }


            image = baseNode.Data.Image;
            if (image == null)
            {
                indexOfImage = IndexOfEntityDefault; // Default image index
            }
            else
            {
                // The image is appended and its position used; for example with 40 images in the
                // list it gets index 40.
                treeViewControl.ImageList.Images.Add(image);
                indexOfImage = treeViewControl.ImageList.Images.Count - 1;
            }

            // A node without an image is cached with index 0 as well, so its Image is not read
            // again.
            indicesOfAdditionalImages.Add(baseNode.Data.ID, indexOfImage);

            return indexOfImage;
        }

        //****************************************
        protected List<BaseNode> GetAllBaseNodes(BaseNode startBaseNode)
        //****************************************        
        {
            // Preorder list: the start node, then each child's subtree in order.
            List<BaseNode> baseNodeList = new List<BaseNode>();
            baseNodeList.Add(startBaseNode);

            foreach (BaseNode baseNode in startBaseNode.Children)
            {
                baseNodeList.AddRange(GetAllBaseNodes(baseNode));
            }

            return baseNodeList;
        }

        //****************************************
        private UIPosition getUIPosition()
        //****************************************
        {
            object seletedItem = null;
            if (treeViewControl.SelectedNode != null)
            {
                // The TreeNode itself is the position item, which setUIPosition casts back.
                seletedItem = treeViewControl.SelectedNode;
            }

            return new UIPosition(TreeModel, seletedItem);
        }

        //****************************************
        private void setUIPosition(UIPosition value)
        //****************************************
        {
            if (value != null && value.SelectedItem != null)
            {
                treeViewControl.SelectedNode = (TreeNode)value.SelectedItem;
            }
        }

        //****************************************
        /// <summary>
        /// Selects the given configurable element and scrolls to it.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public bool setUIPosition(ConfigurableElement value)
        //****************************************
        {
            bool isElementFound = false;

            if (value != null)
            {
                TreeNode treeNode = this.FindTreeNode(value.ID);
                if (treeNode != null)
                {
                    // Clearing first makes the assignment fire AfterSelect even when the node was
                    // already selected.
                    treeViewControl.SelectedNode = null;
                    treeViewControl.SelectedNode = treeNode;
                    isElementFound = true;
                }
            }

            // False when the element is not displayed, for example because it is filtered or the
            // tree is suspended and empty.
            return isElementFound;
        }

        //****************************************
        /// <summary>
        /// Adds a filter for the given element type. The element will then be filtered but it's subelements not.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public void AddFilter(Type filteredElement, bool full)
        //****************************************
        {
            // Lists accept duplicates; each call triggers a full rebuild.
            if(full)
                fullFilteredElementList.Add(filteredElement);
            else
                filteredElementList.Add(filteredElement);

            structureChanged = true;
            FillTreeView();
        }

        //****************************************
        /// <summary>
        /// Adds a filter for the given element type. The element will then be filtered but not it's subelements.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public void AddFilter(List<Type> filteredElementList, bool full)
        //****************************************
        {
            // Same as the single-type overload, but adds all types before the one rebuild.
            if (full)
                fullFilteredElementList.AddRange(filteredElementList);
            else
                this.filteredElementList.AddRange(filteredElementList);

            structureChanged = true;
            FillTreeView();
        }

        //****************************************
        /// <summary>
        /// Removes all filters.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public void ClearFilter()
        //****************************************
        {
            // Both lists are emptied and the tree rebuilt.
            filteredElementList.Clear();
            fullFilteredElementList.Clear();
            structureChanged = true;
            FillTreeView();
        }

        //****************************************
        /// <summary>
        /// Returns whether there are any filters active or not.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        public bool Filtered()
        //****************************************
        {
            // While any filter is active, model additions are handled by full rebuilds.
            return ((fullFilteredElementList.Count > 0) || (filteredElementList.Count > 0));
        }


        //****************************************
        /// <summary>
        /// Returns whether the BaseNode is filtered or not.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        protected bool FilterElement(BaseNode baseNode)
        //****************************************
        {
            bool retVal;
            if (baseNode == null)
            {
                return false;
            }

            // Compares the exact runtime type of the data, so subclasses of a filtered type are
            // not filtered.
            retVal = filteredElementList.Contains(baseNode.Data.GetType());

            return retVal;
        }

        //****************************************
        /// <summary>
        /// Returns whether the BaseNode is filtered or not without checking subelements.
        /// </summary>
        /// <availability> Available since 3.0 </availability>
        protected bool FullFilterElement(BaseNode baseNode)
        //****************************************
        {
            if (baseNode == null)
            {
                return false;
            }

            // Exact runtime type match, as in FilterElement.
            return fullFilteredElementList.Contains(baseNode.Data.GetType());
        }

        //****************************************
        protected virtual TreeNode CreateTreeNode(BaseNode baseNode)
        //****************************************
        {
            int imageIndex = GetImageListIndex(baseNode);
            
            // The same index is used for the selected image so the icon does not change on
            // selection.
            TreeNode treeNode = new TreeNode(baseNode.Data.Name, imageIndex, imageIndex);
            // Tag links the TreeNode back to its BaseNode for GetBaseNodeOfTreeNode.
            treeNode.Tag = baseNode;

            // The node with a pending cut is greyed; all others get the normal text colour.
            if (isCurrentCuttedBaseNodeValid && currentCuttedBaseNodeId == baseNode.Data.ID)
            {
                treeNode.ForeColor = SystemColors.GrayText;
            }
            else
            {
                treeNode.ForeColor = SystemColors.ControlText;
            }

            return treeNode;
        }

        //****************************************
        protected virtual void TreeNodeAdded(TreeNode treeNode)
        //****************************************
        {
            BaseNode baseNode = GetBaseNodeOfTreeNode(treeNode);

            // The indexer overwrites an existing entry for the same ID instead of throwing.
            currentTreeNodesDict[baseNode.Data.ID] = treeNode;
        }

        //****************************************
        protected virtual void UpdateTreeNode(TreeNode treeNode, bool sort)
        //****************************************
        {
            // While a rebuild is pending or the presenter is suspended, the node is left as it is
            // and dataChanged marks a refresh for the next FillTreeView.
            if (structureChanged || dataChanged || isSuspendedTreePresenter)
            {
                dataChanged = true;
                return;
            }

            if (treeNode == null)
            {
                return;
            }
            
            BaseNode baseNode = treeNode.Tag as BaseNode;
            
            // The image index is resolved again, which can append the node's image once.
            treeNode.ImageIndex = this.GetImageListIndex(baseNode);
            treeNode.SelectedImageIndex = treeNode.ImageIndex;

            // The tree is re-sorted only when the name changed and the caller asked for sorting.
            if (treeNode.Text != baseNode.Data.Name)
            {
                treeNode.Text = baseNode.Data.Name;

                if(sort) 
                    Sort();
            }
            // Recolours in case the cut marker moved onto or away from this node.
            if (isCurrentCuttedBaseNodeValid && (currentCuttedBaseNodeId == baseNode.Data.ID))
            {
                treeNode.ForeColor = SystemColors.GrayText;
            }
            else
            {
                treeNode.ForeColor = SystemColors.ControlText;
            }
        }

        //****************************************
        protected virtual void DeleteTreeNode(BaseNode baseNode)
        //****************************************
        {
            TreeNode treeNode = this.FindTreeNode(baseNode);
            TreeNode parentTreeNode = null;
            bool expanded = true;

            if (treeNode != null)
            {
                // A node without children is recorded as expanded, so if it reappears later with
                // children it opens; otherwise its current state is kept.
                expanded = treeNode.IsExpanded;
                if (treeNode.Nodes.Count == 0)
                    expanded = true;

                allExpandationsDict[baseNode.Data.ID] = expanded;

                // Removing the selected node moves the selection to its parent; a top-level node
                // has none, and the SelectedNode setter then picks the first top-level node.
                if (treeNode == this.SelectedNode)
                {
                    parentTreeNode = treeNode.Parent;
                    treeNode.Remove();

                    this.SelectedNode = parentTreeNode;
                }
                else
                {
                    treeNode.Remove();
                }
            }

            // Deleting the node with a pending cut empties the Windows clipboard and drops the
            // grey marker.
            if (isCurrentCuttedBaseNodeValid && (baseNode.Data.ID == currentCuttedBaseNodeId))
            {
                //Clear clipboard
                Clipboard.Clear();
                isCurrentCuttedBaseNodeValid = false;
            }

            // Removes the entry even when no TreeNode was displayed for it.
            currentTreeNodesDict.Remove(baseNode.Data.ID);
        }

        //****************************************
        protected virtual void DeleteAllTreeNodes()
        //****************************************
        {
            if (treeViewControl != null)
            {
                // Clearing the control and the dictionary together keeps FindTreeNode consistent
                // with what is shown.
                treeViewControl.Nodes.Clear();
            }

            currentTreeNodesDict.Clear();
        }

        //****************************************
        protected virtual void treeView_DoubleClick(object sender, EventArgs e)
        //****************************************
        {
        }

        //****************************************
        private void treeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        //****************************************
        {
            BaseNode node = GetBaseNodeOfTreeNode(e.Node);

            // The model root can never be collapsed from the UI.
            if ((node != null) && node.IsRoot())
            {
                e.Cancel = true;
            }
        }

        //****************************************
        private void treeView_KeyUp(object sender, KeyEventArgs e)
        //****************************************
        {
            // The Apps key opens the pad's popup only when the pad has no context menu of its own.
            if ((e.KeyCode == Keys.Apps) && (this.TreePadView.HasContextMenu == false))
            {
                this.TreePadView.TriggerContextMenuPopupEvent();
            }
        }

        //****************************************
        private void treeView_KeyPress(object sender, KeyPressEventArgs e)
        //****************************************
        {
            // Keyboard shortcuts: '<' expands all, '>' collapses all, '+' moves up, '-' moves
            // down; disabled actions return without effect.
            if (e.KeyChar == '<')
            {
                this.ExecuteConextMenu(ContextMenuOfTreeView.ExpandAll);
            }
            else if (e.KeyChar == '>')
            {
                this.ExecuteConextMenu(ContextMenuOfTreeView.CollapsAll);
            }
            else if (e.KeyChar == '+')
            {
                this.ExecuteConextMenu(ContextMenuOfTreeView.Up);
            }
            else if (e.KeyChar == '-')
            {
                this.ExecuteConextMenu(ContextMenuOfTreeView.Down);
            }
        }

        //****************************************
        protected void treePadView_ContextMenuDeleteEvent(object sender, EventArgs e)
        //****************************************
        {
            // Derives project GUID and project type the same way as CheckMenuAndTriggerEvent, then
            // runs a real delete with no separate destination.
            TreeNode selectedNode = this.SelectedNode;

            ProjectTypeEnum projectType = ProjectTypeEnum.None;
            Guid projectGuid = Guid.Empty;
            BaseNode baseNode = GetBaseNodeOfTreeNode(selectedNode);
            if ((baseNode != null) && (baseNode.Data.Project != null))
                projectGuid = baseNode.Data.Project.Guid;

            //Needed for ClientUserManagement
            if ((TreeModel.TreeModelDirector != null) && (TreeModel.TreeModelDirector.ProjectBase != null))
                projectType = TreeModel.TreeModelDirector.ProjectBase.ProjectType;
            else
                projectType = ProjectTypeEnum.None;

            this.DoCommand(GetBaseNodeOfTreeNode(selectedNode), projectType, TreeModel.Type, projectGuid, TreeModel, false, null, TreeModel, TreeModelCommandEnum.Delete, false);
        }

        //****************************************
        protected void treePadView_ContextMenuPasteEvent(object sender, EventArgs e)
        //****************************************
        {
            TreeNode selectedNode = this.SelectedNode;

            // Pastes onto the current selection; DoCommandPaste reads the selection itself.
            this.DoCommandPaste(false);
        }

        //****************************************
        protected void treePadView_ContextMenuPopupEvent(object sender, EventArgs e)
        //****************************************
        {
            // Recomputes the flags before pushing each one to the matching command in the pad.
            this.CheckMenuAndTriggerEvent(false);

            treePadView.EnableUICommands(MenuCmdCut, menuEnabledCut);
            treePadView.EnableUICommands(MenuCmdCopy, menuEnabledCopy);
            treePadView.EnableUICommands(MenuCmdDelete, menuEnabledDelete);
            treePadView.EnableUICommands(MenuCmdPaste, menuEnabledPaste);

            treePadView.EnableUICommands(MenuCmdUp, menuEnabledUp);
            treePadView.EnableUICommands(MenuCmdDown, menuEnabledDown);
            treePadView.EnableUICommands(MenuCmdExpandAll, menuEnabledExpandAll);
            treePadView.EnableUICommands(MenuCmdCollapsAll, menuEnabledCollapsAll);
        }

        //****************************************
        protected void treePadView_ContextMenuCutEvent(object sender, EventArgs e)
        //****************************************
        {
            // false marks the clipboard content as a cut, which later pastes as a move.
            Copy2ClipBoard(false);
        }

        //****************************************
        protected void treePadView_ContextMenuCopyEvent(object sender, EventArgs e)
        //****************************************
        {
            // true stores a copy, which later pastes as a clone.
            Copy2ClipBoard(true);
        }

        //****************************************
        protected virtual void ProjectContainer_ProjectClosed(object sender, EventArgs e)
        //****************************************
        {
            // The shared clipboard state is cleared first.
            TransferContainer.ClearDictsAndClipboard();

            //Let the TreeModel and by that the TreeView be set to null first.
            //That will unregister the events.
            this.TreeModel = null;
            //Then unregister all.
            this.UnregisterAll();

            // The setter with a null model sets no flag and does not fill, so both are cleared
            // here explicitly.
            dataChanged = false;
            structureChanged = false;
        }

        //****************************************
        protected virtual void ProjectContainer_ProjectCreated(object sender, EventArgs e)
        //****************************************
        {
            // Any clipboard content left from before is discarded when a project is created.
            TransferContainer.ClearDictsAndClipboard();
        }


        //****************************************
        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        //****************************************
        {
            // Clicking the node that is already selected re-fires the selection so the menu state
            // is refreshed.
            if (e.Node == this.SelectedNode)
            {
                this.TriggerSelectionChanged();
            }
        }

        //****************************************
        protected void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        //****************************************
        {
            //Update the menu
            CheckMenuAndTriggerEvent(false);
        }

        //****************************************
        protected void treeView_MouseDown(object sender, MouseEventArgs e)
        //****************************************
        {
            // A right click selects the node under the pointer, or the first top-level node on
            // empty space; mouse coordinates are already client coordinates here.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode targetNode = treeViewControl.GetNodeAt(new Point(e.X, e.Y));
                if (targetNode == null)
                {                    
                    this.SelectedNode = this.GetRootTreeNode();
                }
                else
                {
                    this.SelectedNode = targetNode;
                }
            }
        }

        //****************************************
        protected void treeView_DragOver(object sender, DragEventArgs e)
        //****************************************
        {
            try
            {
                // Starts from None so every early return refuses the drop.
                e.Effect = DragDropEffects.None;

                //Get data and check if data is a valid TransferContainer
                TransferContainer transContainer = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
                if (transContainer == null)
                {
                    // Only TransferContainer payloads are accepted.
                    return;  // Ignore wrong DragDrop-Operations
                }

                if (transContainer.AreValidBaseNodes() == false)
                {
                    return;
                }

                //Get the TreeNode which is under the mouse pointer
                TreeNode selectedTreeNode = TreeNodeAtMousePointer(new Point(e.X, e.Y));
                // Counted only for events with a valid payload; this counter paces both
                // auto-scrolling and auto-expansion.
                dragDropSlakeCounter++;

                //Dragover only does something if we have a target treeNode under the mouse pointer
                if (selectedTreeNode != null)
                {
                    // The target's position (top-level or not) selects which reaction mask governs
                    // the drop.
                    bool isRootNode = selectedTreeNode.Parent == null ? true : false;
					
                    e.Effect = DragDropEffects.None;

                    bool isInnerProjectMove = false;

                    //Needed for ClientUserManagement
                    if ((transContainer.TreeModelType == TreeModel.Type) && (TreeModel.TreeModelDirector != null) && (TreeModel.TreeModelDirector.ProjectBase != null) && (TreeModel.TreeModelDirector.ProjectBase.ProjectType == transContainer.ProjectType))
                        isInnerProjectMove = true;

                    bool isValidDropMove = false;
                    bool isValidDropCopy = false;
                    bool isValidLink = false;

                    // Initial effect: Move within the same model type and project type, Link when
                    // link drops are enabled and offered, Copy otherwise.
                    if (isInnerProjectMove)
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                    else if ((CheckTreeNodeReactions(TreeNodeReactions.DropLink, isRootNode)) && (e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
                    {
                        e.Effect = DragDropEffects.Link;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.Copy;
                    }

                    // Content from another process always starts as Copy.
                    if (transContainer.IsInterProcessCommunication())
                    {
                        e.Effect = DragDropEffects.Copy;
                    }


                    // Only the first dragged node decides the command manager's default; Clone
                    // maps to Copy and Move to Move, and any other value keeps the effect chosen
                    // above.
                    BaseNode baseNodeSource = transContainer.GetBaseNodes()[0];
                    BaseNode baseNodeDestination = GetBaseNodeOfTreeNode(selectedTreeNode);

                    if ((baseNodeSource.Data.Project!=null) && (baseNodeDestination.Data.Project!=null))
                    {
                        TreeModelCommandEnum defaultDragDrop = treeProjectContainer.Project.CommandManager.GetDefaultDragDrop(transContainer.TreeModelType, baseNodeSource, baseNodeSource.Data.Project.Guid, TreeModel, baseNodeDestination);
                        switch (defaultDragDrop)
                        {
                            case TreeModelCommandEnum.Clone:
                                e.Effect = DragDropEffects.Copy;
                                break;
                            case TreeModelCommandEnum.Move:
                                e.Effect = DragDropEffects.Move;
                                break;
                        }
                    }


                    // Each candidate is probed with a check-only DoCommand over all dragged nodes;
                    // the link probe also uses the Move command.
                    if ((isInnerProjectMove == false) && (CheckTreeNodeReactions(TreeNodeReactions.DropLink, isRootNode)) && (e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
                    {
                        if (DoCommand(transContainer.GetBaseNodes(), transContainer.ProjectType, transContainer.TreeModelType, transContainer.ProjectGuid, transContainer.GetTreeModel(), transContainer.IsInterProcessCommunication(), GetBaseNodeOfTreeNode(selectedTreeNode), TreeModel, TreeModelCommandEnum.Move, true))
                        {
                            isValidLink = true;
                        }
                    }

                    // Move is a candidate only when the target allows move drops and the source
                    // offers Move.
                    if ((CheckTreeNodeReactions(TreeNodeReactions.DropMove, isRootNode)) && (e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                    {
                        if (DoCommand(transContainer.GetBaseNodes(), transContainer.ProjectType, transContainer.TreeModelType, transContainer.ProjectGuid, transContainer.GetTreeModel(), transContainer.IsInterProcessCommunication(), GetBaseNodeOfTreeNode(selectedTreeNode), TreeModel, TreeModelCommandEnum.Move, true))
                        {
                            isValidDropMove = true;
                        }
                    }

                    // Copy is probed with the Clone command.
                    if ((CheckTreeNodeReactions(TreeNodeReactions.DropCopy, isRootNode)) && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                    {
                        if (DoCommand(transContainer.GetBaseNodes(), transContainer.ProjectType, transContainer.TreeModelType, transContainer.ProjectGuid, transContainer.GetTreeModel(), transContainer.IsInterProcessCommunication(), GetBaseNodeOfTreeNode(selectedTreeNode), TreeModel, TreeModelCommandEnum.Clone, true))
                        {
                            isValidDropCopy = true;
                        }
                    }


                    // Modifier keys override the default only when their probe succeeded; Alt is
                    // tested last, so with Ctrl and Alt both held and both valid the effect is
                    // Link.
                    if ((e.KeyState & 4) == 4) //Shift
                    {
                        if (isValidDropMove)
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                    }

                    if ((e.KeyState & 8) == 8) //Ctrl
                    {
                        if (isValidDropCopy)
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                    }

                    if ((e.KeyState & 32) == 32) //Alt
                    {
                        if (isValidLink)
                        {
                            e.Effect = DragDropEffects.Link;
                        }
                    }


                    //Just to make sure that this is the right effect
                    //If no link is allowed however it is enforced by the above Check for Link
                    if ((!isValidLink) && (e.Effect == DragDropEffects.Link))
                    {
                        // Fallback chain for invalid effects: Link becomes Move, an invalid Move
                        // becomes Copy, and an invalid Copy becomes a valid Move, else a valid
                        // Link, else None.
                        e.Effect = DragDropEffects.Move;
                    }
                    
                    //If only a copy is allowed its enforced.
                    if ((!isValidDropMove) && (e.Effect == DragDropEffects.Move))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }

                    //If inter project move is not allowed, we have to check if copy is allowed.
                    if ((!isValidDropCopy) && (e.Effect == DragDropEffects.Copy))
                    {
                        // Example: a Link default with no valid link, invalid move and valid copy
                        // goes Link, then Move, then Copy and stays Copy.
                        if (isValidDropMove)
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else if (isValidLink)
                        {
                            e.Effect = DragDropEffects.Link;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                }

                // Every 5th event: with bottomDistance = Height - Y, a pointer in the lower half
                // reveals the next visible node and one in the upper half the previous one; for
                // Height 200 and Y 150, 50 is below 100, so the view scrolls down.
                if (dragDropSlakeCounter % SlakefactorForDragDropScrolling == 0)
                {
                    TreeView senderTree = sender as TreeView;
                    Point mousePos = senderTree.PointToClient(new Point(e.X, e.Y));
                    int bottomDistance = senderTree.Height - mousePos.Y;

                    if (bottomDistance < senderTree.Height / 2 && bottomDistance > 0)
                    {
                        TreeNode node = senderTree.GetNodeAt(mousePos.X, mousePos.Y);
                        if (node != null && node.NextVisibleNode != null)
                        {
                            node.NextVisibleNode.EnsureVisible();
                        }
                    }
                    if (bottomDistance > senderTree.Height / 2 && bottomDistance < senderTree.Height)
                    {
                        TreeNode node = senderTree.GetNodeAt(mousePos.X, mousePos.Y);
                        if (node != null && node.PrevVisibleNode != null)
                        {
                            node.PrevVisibleNode.EnsureVisible();
                        }
                    }
                }

                // Hover expansion restarts whenever the pointer is over a different node.
                if (lastDragOverTreeNodeForExpansion != selectedTreeNode)
                {
                    lastDragOverTreeNodeForExpansion = null;
                }

                // Every 20th event the hovered node is recorded; if it is still the hovered node
                // at the next 20th event it is expanded, for example recorded at 20 and expanded
                // at 40.
                if (dragDropSlakeCounter % SlakefactorForDragDropExpansion == 0)
                {

                    if (lastDragOverTreeNodeForExpansion == null)
                    {
                        lastDragOverTreeNodeForExpansion = selectedTreeNode;
                    }
                    else
                    {
                        lastDragOverTreeNodeForExpansion.Expand();
                    }
                }
            }
            catch (Exception ex)
            {
                // Drag errors are shown to the user and then re-thrown.
                ExceptionService.Show(ex);
                throw;
            }
        }
        /// <summary>
        /// Never reset, so the scroll and expansion intervals of one drag continue from where the
        /// previous drag left them.
        /// </summary>
        uint dragDropSlakeCounter;
        /// <summary>
        /// Node waiting for auto-expansion, or null when none is recorded.
        /// </summary>
        protected TreeNode lastDragOverTreeNodeForExpansion;

        //****************************************
        protected void treeView_DragDrop(object sender, DragEventArgs e)
        //****************************************
        {
            try
            {
                //Get the TreeNode which is under the mouse pointer
                TreeNode selectedTreeNode = TreeNodeAtMousePointer(new Point(e.X, e.Y));
                TransferContainer transContainer = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;

                // A drop that lands on no node does nothing.
                if (selectedTreeNode == null)
                {
                    e.Effect = DragDropEffects.None;

                    return; //Error occurs if no treeNode can get fetched (eg drop outside the window)
                }

                // The effect left by the last DragOver selects the command: Link and Move both run
                // Move, Copy runs Clone.
                if (e.Effect == DragDropEffects.Link)
                {
                    DoCommand(transContainer.GetBaseNodes(), transContainer.ProjectType, transContainer.TreeModelType, transContainer.ProjectGuid, transContainer.GetTreeModel(), transContainer.IsInterProcessCommunication(), GetBaseNodeOfTreeNode(selectedTreeNode), TreeModel, TreeModelCommandEnum.Move, false);
                }
                else if (e.Effect == DragDropEffects.Move)
                {
                    DoCommand(transContainer.GetBaseNodes(), transContainer.ProjectType, transContainer.TreeModelType, transContainer.ProjectGuid, transContainer.GetTreeModel(), transContainer.IsInterProcessCommunication(), GetBaseNodeOfTreeNode(selectedTreeNode), TreeModel, TreeModelCommandEnum.Move, false);
                }
                else if (e.Effect == DragDropEffects.Copy)
                {
                    DoCommand(transContainer.GetBaseNodes(), transContainer.ProjectType, transContainer.TreeModelType, transContainer.ProjectGuid, transContainer.GetTreeModel(), transContainer.IsInterProcessCommunication(), GetBaseNodeOfTreeNode(selectedTreeNode), TreeModel, TreeModelCommandEnum.Clone, false);
                }
            }
            catch (Exception ex)
            {
                ExceptionService.Show(ex);
                throw;
            }
        }

        //****************************************
        protected virtual void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        //****************************************
        {
            try
            {
                TreeNode transferTreeNode = (TreeNode)e.Item;
                // The dragged node's position selects between the root and non-root drag masks.
                bool isRootNode = transferTreeNode.Parent == null ? true : false;

                DragDropEffects dragDropEffects = DragDropEffects.None;

                // Allowed effects are the union of the enabled drag reactions; with the
                // constructor's defaults a non-root node offers Copy and Move and a top-level node
                // offers nothing.
                if (CheckTreeNodeReactions(TreeNodeReactions.DragCopy, isRootNode))
                {
                    dragDropEffects |= DragDropEffects.Copy;
                }

                if (CheckTreeNodeReactions(TreeNodeReactions.DragMove, isRootNode))
                {
                    dragDropEffects |= DragDropEffects.Move;
                }

                if (CheckTreeNodeReactions(TreeNodeReactions.DragLink, isRootNode))
                {
                    dragDropEffects |= DragDropEffects.Link;
                }

                // When no effect is allowed, no drag operation is started.
                if (dragDropEffects != DragDropEffects.None)
                {
                    TransferContainer transContainer = new TransferContainer(TransferContainer.TransferType.DragAndDrop);
                    transContainer.SetBaseNode(treeProjectContainer, transferTreeNode, TreeModel);

                    if (this is UserManagementPresenter)
                        transContainer.ProjectType = ProjectTypeEnum.GlobalConfigType;
                    else if (this is ArchiveManagementPresenter)
                        transContainer.ProjectType = ProjectTypeEnum.GlobalConfigType;

                    // DoDragDrop returns only after the drop or cancellation, so the finally block
                    // runs after the whole drag.
                    treeViewControl.DoDragDrop(transContainer, dragDropEffects);
                }
            }
            catch (Exception ex)
            {
                ExceptionService.Show(ex);
                throw;
            }
            finally
            {
                // The drag-and-drop entries are cleared whether the drag succeeded, was cancelled
                // or threw.
                TransferContainer.ClearDict(TransferContainer.TransferType.DragAndDrop);
            }



        }

        //****************************************
        protected void treeView_DragEnter(object sender, DragEventArgs e)
        //****************************************
        {
        }

        //****************************************
        protected void treeModel_TreeNodePropertyChanged(object sender, TreeNodeDataPropertyChangedEventArgs e)
        //****************************************
        {
            // While a rebuild is pending or the presenter is suspended, the change is folded into
            // dataChanged and FillTreeView decides whether to rebuild, refresh or wait.
            if (structureChanged || dataChanged || isSuspendedTreePresenter)
            {
                dataChanged = true;
                FillTreeView();
                return;
            }

            // Otherwise only the affected node is updated, with re-sorting if its name changed.
            this.Refresh(FindTreeNode (e.node));
        }

        //****************************************
        protected void treeModel_StructureChanged(object sender, TreeStructureChangedEventArgs e)
        //****************************************
        {
            // Same deferral as for property changes, but structureChanged requests a full rebuild.
            if (structureChanged || dataChanged || isSuspendedTreePresenter)
            {
                structureChanged = true;
                FillTreeView();
                return;
            }

            TreeNode parentTreeNode = null;
            TreeNode treeNode = null;

            // Removals delete each listed node incrementally inside one update scope.
            if (e.changeType == TreeStructureChangeTypeEnum.Remove)
            {
                using (new TreeViewUpdate(treeViewControl))
                {
                    foreach (BaseNode baseNode in e.nodes)
                    {
                        DeleteTreeNode(baseNode);
                    }
                }
            }
            else if (e.changeType == TreeStructureChangeTypeEnum.Add)
            {
                using (new TreeViewUpdate(treeViewControl))
                {
                    foreach (BaseNode baseNode in e.nodes)
                    {
                        // Processing stops at the first node that is already displayed, so later
                        // nodes in the same event are not added.
                        if (currentTreeNodesDict.ContainsKey(baseNode.Data.ID))
                        {
                            break;
                        }

                        // While filters are active, additions go through a full rebuild because
                        // this incremental path does not evaluate filters.
                        if (Filtered())
                        {
                            structureChanged = true;
                            FillTreeView();
                            return;
                        }

                        treeNode = CreateTreeNode(baseNode);
                        parentTreeNode = FindTreeNode(baseNode.Parent);
                        // The new node is inserted under its parent's TreeNode at the model index
                        // of the node.
                        parentTreeNode.Nodes.Insert(baseNode.Parent.GetIndex(baseNode), treeNode);

                        TreeNodeAdded(treeNode);

                        // The first top-level node is opened so additions at the top are visible.
                        this.GetRootTreeNode().Expand();

                        // A node previously removed regains its remembered expanded or collapsed
                        // state.
                        if (allExpandationsDict.ContainsKey(baseNode.Data.ID))
                        {
                            if (allExpandationsDict[baseNode.Data.ID])
                            {
                                treeNode.Expand();
                            }
                            else
                            {
                                treeNode.Collapse();
                            }
                        }
                    }
                }
            }
            else
            {
                // Every other change type triggers a full rebuild.
                structureChanged = true;
                FillTreeView();
            }
        }

        //****************************************
        private void TransferContainer_ContainerOfClipboardChanged(object sender, EventArgs e)
        //****************************************
        {
            // Null-guarded because these static events can arrive while no control is attached.
            if (treeViewControl != null)
            {
                if (treeViewControl.InvokeRequired)
                {
                    // Set again into the correct thread
                    TransferContainer.ContainerOfClipboardChangedEventHandler tch = new TransferContainer.ContainerOfClipboardChangedEventHandler(TransferContainer_ContainerOfClipboardChanged);
                    // Re-enters this handler on the control's UI thread with the same arguments.
                    treeViewControl.Invoke(tch, new Object[] { sender, e });
                    return;
                }

                // Clipboard content affects paste availability, so the menu flags are recomputed.
                CheckMenuAndTriggerEvent(false);
            }
        }



        //****************************************
        private void TransferContainer_CuttedBaseNodeChanged(object sender, EventArgs e)
        //****************************************
        {
            if (treeViewControl.InvokeRequired)
            {
                // Set again into the correct thread
                TransferContainer.CuttedBaseNodeChangedEventHandler tch = new TransferContainer.CuttedBaseNodeChangedEventHandler(TransferContainer_CuttedBaseNodeChanged);
                // Marshalled to the UI thread because the colour changes below touch the control.
                treeViewControl.Invoke(tch, new Object[] { sender, e });
                return;
            }

            TransferContainer clipboard = TransferContainer.GetClipboard();

            BaseNode newCuttedBaseNode = null;
            int newCuttedBaseNodeId = IDGenerator.Empty;
            // The old marker is kept so that node can be repainted after the marker is cleared.
            int oldCuttedBaseNodeId = this.currentCuttedBaseNodeId;
            bool wasCuttedBaseNodeValid = this.isCurrentCuttedBaseNodeValid;

            if (TreeModel == null)
            {
                // Without a model no node can be marked.
                isCurrentCuttedBaseNodeValid = false;
                return;
            }

            // The marker is cleared before repainting, so UpdateTreeNode gives the old node its
            // normal colour again.
            currentCuttedBaseNodeId = IDGenerator.Empty;            
            isCurrentCuttedBaseNodeValid = false;

            if (wasCuttedBaseNodeValid)
            {
                this.UpdateTreeNode(FindTreeNode(oldCuttedBaseNodeId), false);
            }

            if (clipboard != null)
            {
                // Content from another process is never greyed in this tree.
                if (clipboard.IsInterProcessCommunication())
                {
                    return;
                }

                if (clipboard.IsValidBaseNode())
                {
                    if (clipboard.CutAction)
                    {
                        newCuttedBaseNode = clipboard.GetBaseNode();

                        //Needed for ClientUserManagement
                        bool isInnerProjectMove = false;
                        if ((this.TreeModel.Type == clipboard.TreeModelType) &&
                            (this.TreeModel.TreeModelDirector != null) &&
                            (this.TreeModel.TreeModelDirector.ProjectBase != null) &&
                            (this.TreeModel.TreeModelDirector.ProjectBase.ProjectType == clipboard.ProjectType))
                            isInnerProjectMove = true;

                        // Only a cut from the same model type and project type is greyed here;
                        // cuts from other trees leave this tree unmarked.
                        if (isInnerProjectMove)
                        {
                            if (newCuttedBaseNode != null)
                            {
                                currentCuttedBaseNodeId = newCuttedBaseNode.Data.ID;
                                isCurrentCuttedBaseNodeValid = true;
                            }
                        }
                    }
                }
            }

            if (isCurrentCuttedBaseNodeValid)
            {
                // The newly cut node is repainted grey, provided it is displayed and no rebuild is
                // pending.
                this.UpdateTreeNode(FindTreeNode(currentCuttedBaseNodeId), false);
            }
        }

        //****************************************
        private void treeModel_BeforeBulkOperation(object sender, EventArgs e)
        //****************************************
        {
            // Suspends FillTreeView and layout for the whole bulk operation; events during it only
            // set the pending flags.
            isSuspendedBulk = true;         // suspend update                        
            treeViewControl.SuspendLayout();
        }

        //****************************************
        private void treeModel_AfterBulkOperation(object sender, EventArgs e)
        //****************************************
        {
            // The flag is cleared before FillTreeView, which then applies everything collected
            // during the bulk operation in one pass.
            isSuspendedBulk = false;        // resume update
            treeViewControl.ResumeLayout();
            FillTreeView();  // refresh
        }

     
        //****************************************
        private void treePadView_VisibleChanged(object sender, EventArgs e)
        //****************************************
        {
            FillTreeView();
        }

        //****************************************
        [Flags]
        public enum TreeNodeReactions
        //****************************************
        {
            /// <summary>
            /// None, DragNone and DropNone share the value 0.
            /// </summary>
            None = 0x00,  //Needed for Inverse
            DragNone = 0x00,
            DropNone = 0x00,

            /// <summary>
            /// Low byte holds menu reactions, bits 0x0F00 drag reactions and bits 0xF000 drop
            /// reactions.
            /// </summary>
            Copy = 0x01,
            Paste = 0x02,
            Cut = 0x04,
            Delete = 0x08,

            UpDown       = 0x10,
            ExpandCollapsAll    = 0x20,


            /// <summary>
            /// 0x2F is Copy, Paste, Cut, Delete and ExpandCollapsAll; UpDown (0x10) is not
            /// included.
            /// </summary>
            All = 0x2F,
            Mask = 0xFF,

            //Drag
            DragCopy = 0x0100,
            DragMove = 0x0200,
            DragGlobalMove = 0x0400,
            DragLink = 0x0800,            

            /// <summary>
            /// 0x0300 is DragCopy plus DragMove only; global move and link are left out.
            /// </summary>
            DragAll = 0x0300,
            /// <summary>
            /// Evaluates to 0x0F00, every drag bit.
            /// </summary>
            DragMask = DragCopy | DragMove | DragGlobalMove | DragLink,

            //Drop
            DropCopy = 0x1000,
            DropMove = 0x2000,
            DropGlobalMove = 0x4000,
            DropLink = 0x8000,

            /// <summary>
            /// 0x3000 is DropCopy plus DropMove only.
            /// </summary>
            DropAll = 0x3000,
            /// <summary>
            /// Evaluates to 0xF000, every drop bit.
            /// </summary>
            DropMask = DropCopy | DropMove | DropGlobalMove | DropLink,
        }
    }
}
