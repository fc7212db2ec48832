#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Runtime.Serialization;

using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.InterfacesPure;
using System.Reflection;
using log4net;

#endregion

namespace Siemens.Automation.PMC.Base.DOMPure.Framework.Tree
{

    /// <summary>
    /// Every TreeModel contains at least one BaseNode, the root node / data. The TreeModel may contain
    /// further sub nodes. A TreeModel and the nodes it includes form a tree.
    /// </summary>
    [DataContract(Name = "TreeModel")]
    public abstract class TreeModel : IObservableObject, ILifecycle
    {

        #region Private Attributes

        [DataMember(Name = "TreeModelRoot")]
        private BaseNode root;
        [DataMember(Name = "TreeModelType")]
        protected TreeTypeEnum type;
        protected BaseNode lostAndFoundFolderNode;
        [DataMember(Name = "TreeModelTreeModelDirector")]
        private TreeModelDirector treeModelDirector;
        [DataMember(Name = "TreeModelContainedBaseNodes")]
        private IDictionary<int, BaseNode> containedBaseNodes = new Dictionary<int, BaseNode>();

        [NonSerialized]
        private EventHandler<TreeStructureChangedEventArgs> treeStructureChanged;
        [NonSerialized]
        private EventHandler<TreeNodeDataPropertyChangedEventArgs> treeNodeDataPropertyChanged;
        [NonSerialized]
        private EventHandler beforeBulkOperation;
        [NonSerialized]
        private EventHandler afterBulkOperation;
        private EventHandler<PropertyChangedEventArgs> propertyChanged;

        #endregion

        /// <summary>
        /// Sets and gets the TreeModel's TreeModelDirector.
        /// </summary>
        public TreeModelDirector TreeModelDirector
        {
            get
            {
                return treeModelDirector;
            }
            set
            {
                treeModelDirector = value;
            }
        }

        /// <summary>
        /// Returns the TreeModel's TreeTypeEnum
        /// </summary>
        public TreeTypeEnum Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// If loaded from a DataStore or set up properly, returns the TreeModel's LostAndFoundFolder; null otherwise.
        /// </summary>
        public BaseNode LostAndFoundFolderNode
        {
            get
            {
                return lostAndFoundFolderNode;
            }
        }


        /// <summary>
        /// Every TreeModel has a root node. 
        /// </summary>
        public BaseNode Root
        {
            get
            {
                return this.root;
            }
            // Sets a new Rootnode for the tree and updates child nodes accordingly
            protected set
            {
                // The old root is first unhooked from the insert-index hook. It is then reported
                // as removed, which drops it and its subtree from the ID map.
                if (this.root != null)
                {
                    this.root.NodeAdding -= this.OnAddingNodeUnderRoot;
                    this.OnNodeRemoved(this, new TreeStructureChangedEventArgs(new BaseNode[] { this.root }, TreeStructureChangeTypeEnum.Remove));
                    this.root = null;
                }

                if (value != null)
                {
                    this.root = value;
                    // The new root is reported as added before the NodeAdding hook is attached.
                    // This fills the ID map with the root and all its descendants.
                    this.OnNodeAdded(this, new TreeStructureChangedEventArgs(new BaseNode[] { this.root }, TreeStructureChangeTypeEnum.Add));
                    this.root.NodeAdding += this.OnAddingNodeUnderRoot;
                }
            }

        }

        /// <summary>
        /// Use to bind to changes to the TreeModel's structure, i.e. node adding/removing
        /// </summary>
        public event EventHandler<TreeStructureChangedEventArgs> TreeStructureChanged
        {
            add
            {
                // Subscriptions are changed under a lock on this instance. The Fire methods read
                // the delegate without that lock.
                lock (this)
                {
                    treeStructureChanged += value;
                }
            }
            remove
            {
                lock (this)
                {
                    treeStructureChanged -= value;
                }
            }
        }

        /// <summary>
        /// Use to bind to changes to a node's Data contents, i.e. changes to data of a ConfigurableElement
        /// </summary>
        public event EventHandler<TreeNodeDataPropertyChangedEventArgs> TreeNodeDataPropertyChanged
        {
            add
            {
                lock (this)
                {
                    treeNodeDataPropertyChanged += value;
                }
            }
            remove
            {
                lock (this)
                {
                    treeNodeDataPropertyChanged -= value;
                }
            }
        }

        /// <summary>
        /// Raised before a bulk operation on the TreeModel starts
        /// </summary>
        public event EventHandler BeforeBulkOperation
        {
            add
            {
                lock (this)
                {
                    beforeBulkOperation += value;
                }
            }
            remove
            {
                lock (this)
                {
                    beforeBulkOperation -= value;
                }
            }
        }

        /// <summary>
        /// Raised after a bulk operation on the TreeModel has finished
        /// </summary>
        public event EventHandler AfterBulkOperation
        {
            add
            {
                lock (this)
                {
                    afterBulkOperation += value;
                }
            }
            remove
            {
                lock (this)
                {
                    afterBulkOperation -= value;
                }
            }
        }

        /// <summary>
        /// Use this internal method in extensions of this class to fire the BeforeBulkOperation event
        /// </summary>
        /// <param name="sender">the object calling this method</param>
        /// <param name="e">the EventArgs</param>
        protected void FireBeforeBulkOperation(object sender, EventArgs e)
        {
            if (this.beforeBulkOperation != null)
            {
                this.beforeBulkOperation(sender, e);
            }
        }
        /// <summary>
        /// Use this internal method in extensions of this class to fire the AfterBulkOperation event
        /// </summary>
        /// <param name="sender">the object calling this method</param>
        /// <param name="e">the EventArgs</param>
        protected void FireAfterBulkOperation(object sender, EventArgs e)
        {
            if (this.afterBulkOperation != null)
            {
                this.afterBulkOperation(sender, e);
            }
        }


        /// <summary>
        /// Use this internal method in extensions of this class to fire the TreeStructureChanged event
        /// </summary>
        /// <param name="sender">the object calling this method</param>
        /// <param name="e">the EventArgs</param>
        protected void FireTreeStructureChanged(object sender, TreeStructureChangedEventArgs e)
        {
            if (treeStructureChanged != null)
            {
                treeStructureChanged(sender, e);
            }
        }

        /// <summary>
        /// Use this internal method in extensions of this class to fire the TreeNodeDataPropertyChanged event
        /// </summary>
        /// <param name="sender">the object calling this method</param>
        /// <param name="e">the EventArgs</param>
        protected void FireTreeNodeDataPropertyChanged(object sender, TreeNodeDataPropertyChangedEventArgs e)
        {
            if (treeNodeDataPropertyChanged != null)
            {
                treeNodeDataPropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Method called by a BaseNode when it registers a node add from itself or a child node and informs
        /// TreeModel of a request
        /// </summary>
        /// <param name="sender">the object calling this method</param>
        /// <param name="e">the EventArgs</param>
        protected void OnNodeAdded(Object sender, TreeStructureChangedEventArgs e)
        {
            // Every structural change marks the tree dirty. Data property changes on nodes do not.
            this.dirty = true;

            foreach (BaseNode n in e.nodes)
            {
                // first, keep track of world outside the Tree
                this.containedBaseNodes.Add(n.Data.ID, n);

                this.RegisterForNodeEvents(n);
                // This fires once per node in e.nodes, and each time it passes only that node.
                // Listeners receive the parent's notification before the recursive calls report
                // its descendants.
                this.FireTreeStructureChanged(this, new TreeStructureChangedEventArgs(new BaseNode[] { n }, e.changeType));

                if (n.Children.Count > 0)
                {
                    // The children are copied into an array first, so handlers that change
                    // n.Children during the recursion do not disturb the enumeration.
                    BaseNode[] children = new BaseNode[n.Children.Count];
                    n.Children.CopyTo(children, 0);
                    TreeStructureChangedEventArgs args = new TreeStructureChangedEventArgs(children, e.changeType);
                    // Recursion registers the whole subtree by ID and for events. Only the top
                    // node of an added subtree raises its own NodeAdded.
                    this.OnNodeAdded(n, args);
                }
            }
        }

        /// <summary>
        /// Keeps the LostAndFound folder as the last child of the root. An insert index at or past
        /// the end is pulled back one slot. For example, with 3 children an index of 3 becomes 2,
        /// so the new node lands before the folder. Nothing is adjusted while the tree has no
        /// LostAndFound folder, no root or an empty root.
        /// </summary>
        protected void OnAddingNodeUnderRoot(object sender, TreeStructureChangingEventArgs e)
		{
        	// The Lost&Found is always the last child of the root node
			if(this.LostAndFoundFolderNode == null || this.Root == null || this.Root.Children.Count == 0)
				return;
			// Only indexes at or beyond the child count are clamped. A smaller index is left as
			// given, even one that points at the folder's own slot.
			if(e.Index >= Root.Children.Count)
				e.Index = this.Root.Children.Count-1;
		}
		
        
        /// <summary>
        /// Method called by a BaseNode when it registers a node removal from itself or a child node and informs
        /// TreeModel of a request
        /// </summary>
        /// <param name="sender">the object calling this method</param>
        /// <param name="e">the EventArgs</param>
        protected void OnNodeRemoved(Object sender, TreeStructureChangedEventArgs e)
        {
            this.dirty = true;

            // if we have children, remove them from this.TreeModel.NodesContained
            foreach (BaseNode n in e.nodes)
            {
                // Handlers are detached before the subtree is walked, so events from removed nodes
                // no longer reach this tree.
                this.DeregisterFromNodeEvents(n);

                // Removing an ID that is not present is a no-op in Dictionary, so nodes that were
                // never registered pass through.
                this.containedBaseNodes.Remove(n.Data.ID);

                if (n.Children.Count > 0)
                {
                    // recursive iteration 
                    BaseNode[] children = new BaseNode[n.Children.Count];
                    n.Children.CopyTo(children,0);
                    TreeStructureChangedEventArgs args = new TreeStructureChangedEventArgs(children, e.changeType);
                    this.OnNodeRemoved(n, args);
                }
            }
            // Unlike OnNodeAdded, the structure event fires once per call, after the whole subtree
            // has been unregistered. Nested calls fire for each level of children before the
            // caller's own event.
            this.FireTreeStructureChanged(this, e);
        }

        /// <summary>
        /// Method called by BaseNode when its Data's content has been changed and registers this information.
        /// </summary>
        /// <param name="sender">the object calling this method</param>
        /// <param name="e">the EventArgs</param>
        protected void OnNodeDataPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            this.FireTreeNodeDataPropertyChanged(this, new TreeNodeDataPropertyChangedEventArgs((BaseNode)sender, e));
        }

        /// <summary>
        /// The constructor to be used to setup a new TreeModel and ist sole root node; setting up of TreeModels with null 
        /// is not admitted.
        /// </summary>
        /// <param name="rootData">the root data that will be the Data entity of the TreeModel's root BaseNode</param>
        public TreeModel(ConfigurableElement rootData)
            : this(new BaseNode(rootData))
        {
        }


        #region Private/protected Methods

        /// <summary>
        /// constructor for setting up new <code>TreeModel</code>s
        ///
        /// </summary>
        /// <param name="rootNode">must be non-null</param>
        public TreeModel(BaseNode rootNode)
        {
            if (rootNode == null)
            {
                throw new ArgumentNullException("rootNode");
            }

            // The Root setter registers the root and its subtree. The ID map is filled once
            // construction finishes.
            this.Root = rootNode;
        }

        /// <summary>
        /// Is T an allowed visible element for the specialized treemodels?
        /// </summary>
        /// <param name="sourceTreeModel">source tree</param>
        /// <param name="destinationTreeModel">destination tree, may be null</param>
        /// <param name="configurableElement">the element to be checked</param>
        /// <returns></returns>
        public static bool IsVisibleElementForTreeModel(TreeModel sourceTreeModel, TreeModel destinationTreeModel, ConfigurableElement configurableElement)
        {
            // The first branch whose tree type matches decides the result.
            if (sourceTreeModel is EDTTree)
            {
                if (configurableElement.DoesStandFor(typeof(MeasuringDevice)))
                {
                    return true;
                }
            }
            else if (sourceTreeModel is HardwareTree)
            {
                if (configurableElement.DoesStandFor(typeof(MeasuringDevice)))
                {
                    return true;
                }
            }
            // Element types not listed for the tree, and trees of any other type, are never
            // visible.
            return false;
        }

        /// <summary>
        /// This allows to access this TreeModel's nodes using the Nodes' Data's ID
        /// </summary>
        /// <param name="id">the ID of the node's data</param>
        /// <returns>Node with given ID in this TreeModel</returns>
        public BaseNode GetNodeWithDataID(int id)
        {
            // Returns null rather than throwing when no node carries this ID.
            if (containedBaseNodes.Keys.Contains(id))
            {
                return containedBaseNodes[id];
            }
            return null;
        }

        /// <summary>
        /// checks if this TreeModel contains a node with given ID in its Data entity
        /// </summary>
        /// <param name="id">the ID of the node's data</param>
        /// <returns>true if tree contains node, false if not</returns>
        public bool HasNodeWithDataID(int id)
        {
            return containedBaseNodes.Keys.Contains(id);
        }

        /// <summary>
        /// Checks if the TreeModel still has the ConfigurableElement as its data in one of its nodes.
        /// </summary>
        /// <param name="configurableElement">the ConfigurableElement to be checked</param>
        /// <returns>true if TreeModel has configurableElement as its data in the sense that the node contains the configurableElement instance too</returns>
        public bool HasEntity(ConfigurableElement configurableElement)
        {
            // Beyond the ID, this checks that the node holds this very instance. A different
            // object that shares the ID yields false.
            if (containedBaseNodes.Keys.Contains(configurableElement.ID) && ReferenceEquals(containedBaseNodes[configurableElement.ID].Data, configurableElement))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fires the BeforeBulkOperation event
        /// </summary>
        internal void OnBeforeBulkOperation()
        {
            this.FireBeforeBulkOperation(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fires the AfterBulkOperation event
        /// </summary>
        internal void OnAfterBulkOperation()
        {
            this.FireAfterBulkOperation(this, EventArgs.Empty);
        }

        /// <summary>
        /// Checks if the two given nodes are compatible to the allowed add operation rules of the TreeModel. This method must not change the underlying internal structures!
        /// </summary>
        /// <param name="parent">as new parent node</param>
        /// <param name="child">as to be added node</param>
        /// <returns></returns>
        public virtual bool IsAllowedAdd(BaseNode parent, BaseNode child)
        {
            if (parent == null)
            {
                 throw new ArgumentNullException("parent");
            }

            if (child == null)
            {
                throw new ArgumentNullException("child");
            }

            // The LostAndFound folder and LocalizedFolder nodes may never be attached as a child
            // elsewhere.
            if (this.LostAndFoundFolderNode != null && ReferenceEquals(child, this.LostAndFoundFolderNode))
            {
                return false;
            }

            if (child.Data is Siemens.Automation.PMC.Base.DOMPure.Common.Entities.LocalizedFolder)
            {
                return false;
            }

            // This rejects adding a node beneath itself or one of its own descendants, which would
            // create a cycle.
            if (parent.IsChildOf(child))
                return false;
            
            return true;
        }

        /// <summary>
        /// Checks if the two given nodes are compatible to the allowed remove operation rules of the TreeModel. This method must not change the underlying internal structures!
        /// </summary>
        /// <param name="nodeToBeMoved">The node which is to be moved</param>
        /// <param name="sourceNode">The source node from which is to be removed</param>
        /// <param name="destinationNode">The destination node to which is to be moved</param>
        /// <returns></returns>
        public virtual bool IsAllowedMove(BaseNode nodeToBeMoved, BaseNode sourceNode, BaseNode destinationNode)
        {
            if (nodeToBeMoved == null)
            {
                throw new ArgumentNullException("nodeToBeMoved");
            }

            if (sourceNode == null)
            {
                throw new ArgumentNullException("sourceNode");
            }

            if (destinationNode == null)
            {
                throw new ArgumentNullException("destinationNode");
            }

            // The root and the LostAndFound folder cannot be moved.
            if (nodeToBeMoved.IsRoot() || (this.LostAndFoundFolderNode != null && ReferenceEquals(nodeToBeMoved, this.LostAndFoundFolderNode)))
            {
                return false;
            }

            if (nodeToBeMoved.Data is Siemens.Automation.PMC.Base.DOMPure.Common.Entities.LocalizedFolder)
            {
                return false;
            }

            // A node cannot be moved into its own subtree.
            if (destinationNode.IsChildOf(nodeToBeMoved))
                return false;

            // A node that is already a direct child of the destination is rejected, so no move
            // happens without a change of parent.
            if (destinationNode.GetIndex(nodeToBeMoved) != -1)
                return false;

            return true;
        }

        /// <summary>
        /// Checks if the target node is compatible to the allowed remove operation rules of the TreeModel. This method must not change the underlying internal structures
        /// </summary>
        /// <param name="nodeToBeRemoved">as to be removed node</param>
        /// <param name="usedByElement">returns if the node can not be removed since the node must not be an endpoint, the parent, child, medium or agreement is used in the measuring point that is using the medium</param>
        /// <returns></returns>
        public virtual bool IsAllowedRemove(BaseNode nodeToBeRemoved, out ConfigurableElement usedByElement)
        {
            usedByElement = null;
            if (nodeToBeRemoved == null)
            {
                throw new ArgumentNullException("nodeToBeRemoved");
            }

            // if the data type is folder check if all childs can be removed -> IsAllowedRemove(child)
            if (nodeToBeRemoved.Data.GetType() == typeof(Folder) || nodeToBeRemoved.Data.GetType().IsSubclassOf(typeof(Device)))
            {
                // For a node whose data type is exactly Folder, or derives from Device, every
                // child must pass IsAllowedRemove. The first child that fails makes the whole node
                // fail.
                foreach (BaseNode child in nodeToBeRemoved.Children)
                {
                    // usedByElement is overwritten by each recursive call. Saving it here keeps an
                    // earlier non-null usage when a later child reports none. Across the children
                    // the last non-null usage is kept.
                    ConfigurableElement butUsedByElementOnCurrentIteration = usedByElement;

                    // there is a child that can not be removed
                    if (!(this.IsAllowedRemove(child, out usedByElement)))
                    {
                        return false;
                    }

                    if(usedByElement == null && butUsedByElementOnCurrentIteration != null) {
                        usedByElement = butUsedByElementOnCurrentIteration;
                    }
                }
            }

            // This holds the usage found among the children, so the element's own check below
            // cannot erase it.
            ConfigurableElement preUsedByElement = usedByElement;

            if (nodeToBeRemoved.IsRoot() || (this.LostAndFoundFolderNode != null && ReferenceEquals(nodeToBeRemoved, this.LostAndFoundFolderNode)))
            {
                return false;
            }

            // Exact type match only. Subclasses of Folder skip the children loop above and fall
            // through to CanBeRemoved below.
            if (nodeToBeRemoved.Data.GetType() == typeof(Folder))
            {
                return true;
            }           

            // default for single BaseNodes
            nodeToBeRemoved.Data.CanBeRemoved(out usedByElement);
            if (usedByElement == null && preUsedByElement != null) {
                usedByElement = preUsedByElement;
            }
            return true;
        }

        /// <summary>
        /// Register this.TreeModel for node change events for the given <code>newNode</code>
        /// </summary>
        /// <param name="newNode"></param>
        protected virtual void RegisterForNodeEvents(BaseNode newNode)
        {
            if (newNode == null)
            {
                throw new ArgumentNullException("newNode");
            }

            // The null check above has already thrown for null, so the following test always
            // passes.
            BaseNode node = newNode;
            if (node != null)
            {
                node.NodeRemoved += this.OnNodeRemoved;
                node.NodeAdded += this.OnNodeAdded;
                node.NodeDataPropertyChanged += this.OnNodeDataPropertyChanged;
            }
        }

        /// <summary>
        /// Registers TreeModel for node change events in children nodes of given <code>node</code> recursively
        /// </summary>
        /// <param name="newNode"></param>
        protected virtual void RegisterForNodeEventsRecursive(BaseNode newNode)
        {
            if (newNode == null)
            {
                throw new ArgumentNullException("newNode");
            }

            this.RegisterForNodeEvents(newNode);

            foreach (BaseNode child in newNode.Children)
            {
                this.RegisterForNodeEventsRecursive(child);
            }

        }

        /// <summary>
        /// Deregister from node events
        /// </summary>
        /// <param name="node"></param>
        protected virtual void DeregisterFromNodeEvents(BaseNode node)
        {
            // Null is ignored here, unlike in RegisterForNodeEvents, which throws.
            BaseNode currentNode = node;
            if (currentNode != null)
            {
                currentNode.NodeAdded -= this.OnNodeAdded;
                currentNode.NodeRemoved -= this.OnNodeRemoved;
                currentNode.NodeDataPropertyChanged -= this.OnNodeDataPropertyChanged;
            }
        }

        /// <summary>
        /// This is a no-op by default. Subclasses may override it to adjust the command for their
        /// own tree type.
        /// </summary>
        internal virtual void CreateCommandToUpdateTreeModel(CmdTreeModel command, BaseNode destinationParentNode)
        {
        }

        #endregion

        /// <summary>
        /// Enforces unique textual representation of a TreeModel
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            StringBuilder tmp = new StringBuilder();
            tmp.Append("TreeModel: ");
            // The text depends only on the tree type, so two trees of the same type print
            // identically.
            tmp.Append(this.type.ToString());
            return tmp.ToString();
        }

        /// <summary>
        /// initializes the previously nonserializable node event handlers (tree structure changed and data property changed)
        /// </summary>
        /// <param name="context">streaming context will be ignored</param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // The event fields are NonSerialized, and node subscriptions to this tree's handlers
            // are re-attached here. containedBaseNodes is serialized with the tree and is not
            // rebuilt.
            try
            {
                // Exceptions are caught, so deserialization continues even if re-attaching the
                // handlers throws part way through.
                this.Root.NodeAdding += this.OnAddingNodeUnderRoot;
                this.RegisterForNodeEventsRecursive(this.Root);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Hook for consistency checks in debug builds
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        protected void CheckConsistency()
        {
        }

        /// <summary>
        /// Hook for BaseNode consistency checks in debug builds
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        protected void CheckBaseNodeConsistency(BaseNode node)
        {
        }

        #region ILifeCycle Members

        /// <summary>
        /// A new tree starts as dirty, and construction also sets it through OnNodeAdded.
        /// </summary>
        [DataMember(Name = "TreeModelDirty")]
        private bool dirty = true;
        public bool Dirty
        {
            get
            {
                return this.dirty;
            }
            set
            {
                this.dirty = value;
            }
        }
        public abstract void OnLoad(ProjectBase prj);

        #endregion

        #region IObservableObject-Klasse Members

        public event EventHandler<PropertyChangedEventArgs> PropertyChanged
        {
            add
            {
                lock (this)
                {
                    this.propertyChanged += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.propertyChanged -= value;
                }
            }
        }
        #endregion
        static private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
