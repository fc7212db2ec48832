using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using Siemens.Automation.PMC.Base.Datatypes.Events;


namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
	// Helper class: usually derived classes will be used.
	[Serializable()]
	public class BaseNode
	{
		#region Events
		/// <summary>
		/// The field: target keeps subscribers out of serialization, so a deserialized node starts
		/// with no listeners.
		/// </summary>
		[field:NonSerialized()]
		public event EventHandler<PropertyChangedEventArgs> NodeDataPropertyChanged;

		[field:NonSerialized()]
		public event EventHandler<TreeStructureChangedEventArgs> NodeAdded;
		
		[field:NonSerialized()]
		public event EventHandler<TreeStructureChangedEventArgs> NodeRemoved;

		[field:NonSerialized()]
		public event EventHandler<TreeStructureChangingEventArgs> NodeAdding;

		#region Event Support

		protected void FireNodeDataPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (NodeDataPropertyChanged != null)
			{
				// Passes this node as sender rather than the sender argument, unlike the other
				// Fire methods, which forward the sender they are given.
				NodeDataPropertyChanged(this, e);
			}
		}

		protected void FireNodeAdded(object sender, TreeStructureChangedEventArgs e)
		{
			if (NodeAdded != null)
			{
				NodeAdded(sender, e);
			}
		}

		protected void FireNodeRemoved(object sender, TreeStructureChangedEventArgs e)
		{
			if (NodeRemoved != null)
			{
				NodeRemoved(sender, e);
			}
		}

		protected void FireNodeAdding(object sender, TreeStructureChangingEventArgs e)
		{
			if (NodeAdding != null)
			{
				NodeAdding(sender, e);
			}
		}
		#endregion Event Support

		/// <summary>
		/// Listen to Data.PropertyChanged and route it to Node.PropertyChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDataPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			FireNodeDataPropertyChanged(this, e);
		}

		#endregion Events

		#region Members

		protected BaseNode parent;
		IList<BaseNode> children = new List<BaseNode>();
		protected ConfigurableElement data;

		#endregion Members

		#region Constructor

		/// <summary>
		/// ctor: pass data to be represented by this instance of Node.
		/// </summary>
		/// <param name="data"></param>
		public BaseNode(ConfigurableElement data)
		{
			this.data = data;
			// Data must not be null; a null data element throws here, because the subscription
			// dereferences it.
			this.data.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(this.OnDataPropertyChanged);
		}

		#endregion Constructor
        
        #region Properties

		/// <summary>
		/// Gets a value indicating whether move up is allowed.
		/// </summary>
		/// <returns></returns>
		public bool IsAllowedMoveUp()
		{
			// Requires a parent; calling this on a root node throws, because parent is null.
			if (this.parent.Children.IndexOf(this) == 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gets a value indicating whether or not move down is allowed.
		/// </summary>
		/// <returns></returns>
		public bool IsAllowedMoveDown()
		{
			// Also returns false for a node that is not in its parent's list, since IndexOf then
			// gives -1, which equals Count - 1 only when the list is empty.
			if (this.parent.Children.IndexOf(this) == (parent.Children.Count - 1))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the index of the given node.
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public int GetIndex(BaseNode node)
		{
			return children.IndexOf(node);
		}

		/// <summary>
		/// Indexer. Accesses child nodes based on the passed index (0-based).
		/// </summary>
		public BaseNode this[int index]
		{
			get { return children[index]; }
		}

		/// <summary>
		/// Gets a value indicating whether this node is a root node. 
		/// </summary>
		/// <returns></returns>
		public bool IsRoot()
		{
			return parent == null;
		}

		// Parent property ...
		/// <summary>
		/// Gets/sets parent of node.
		/// </summary>
		/// <value> Parent element. </value>
		public BaseNode Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		/// <summary>
		/// Gets list of child nodes.
		/// </summary>
		/// <value> List of child nodes. </value>
		public IList<BaseNode> Children
		{
			get { return children; }
		}

		/// <summary>
		/// Gets data (business object, such as a CoreAllocationRule) for which this object serves as the node.
		/// </summary>
		/// <value> Data (business object) for which this object serves as the node. </value>
		public ConfigurableElement Data
		{
			get { return data; }
		}
		#endregion Properties

        #region Methods

		public bool IsOfTypeOrHasAncestorOfType(Type type)
		{
			if (this.Data.GetType() == type)
			{
				return true;
			}

			// This is an exact type match only; derived types do not count here, unlike
			// GetFirstAncestorOfType.
			return (!this.IsRoot()) && parent.IsOfTypeOrHasAncestorOfType(type);
		}

		public bool IsChildOf(BaseNode ancestorNode)
		{
			if (System.Object.ReferenceEquals(this, ancestorNode))
			{
				return true;
			}

			// Returns true for the node itself, so any node counts as a child of itself.
			return (!this.IsRoot()) && parent.IsChildOf(ancestorNode);
		}

		/// <param name="type"></param>
		/// <returns>The first ancestor of the given type (including the node itself)</returns>
		public BaseNode GetFirstAncestorOfType(Type type)
		{
			// check exact match
			if (this.Data.GetType() == type)
			{
				return this;
			}

			// check if the expected type is a base type of the TypeOf(Data)
			if (this.Data.GetType().IsSubclassOf(type))
			{
				// Unlike the exact check above, this also accepts data of a derived type.
				return this;
			}

			if (!this.IsRoot())
			{
				return parent.GetFirstAncestorOfType(type);
			}
			else
			{
				return null;
			}			
		}

		/// <param name="typeToBeIgnored"></param>
		/// <returns>The first ancestor not of the type to be ignored or null (including the node itself)</returns>
		public BaseNode GetFirstAncestorNotOfType(Type typeToBeIgnored)
		{
			// check exact match
			if (this.Data.GetType() != typeToBeIgnored)
			{
				return this;
			}

			if (!this.IsRoot())
			{
				return parent.GetFirstAncestorNotOfType(typeToBeIgnored);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Checks whether the child is of the child type and the parent or its ancestors are of the parent type (ignoring nodes of the type to be ignored)
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="parentType"></param>
		/// <param name="child"></param>
		/// <param name="childType"></param>
		/// <param name="typeToBeIgnored"></param>
		/// <returns></returns>
		public static bool IsTypeOverTypeIgnoreType(BaseNode parent, Type parentType, BaseNode child, Type childType, Type typeToBeIgnored)
		{
			return child.Data.GetType() == childType && parent.IsOfTypeOrHasAncestorOfTypeIgnoreType(parentType, typeToBeIgnored);
		}

		public bool IsOfTypeOrHasAncestorOfTypeIgnoreType(Type type, Type typeToBeIgnored)
		{
			if (this.Data.GetType() == type)
			{
				return true;
			}

			// Climbing only continues through nodes of the ignored type; the first node of any
			// other type ends the search with false.
			if (this.Data.GetType() != typeToBeIgnored)
			{
				return false;
			}

			return (!this.IsRoot()) && parent.IsOfTypeOrHasAncestorOfTypeIgnoreType(type, typeToBeIgnored);
		}

		/// <summary>
		/// Checks whether the child is of the child type and the parent or one of its ancestors is of the parent type
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="parentType"></param>
		/// <param name="child"></param>
		/// <param name="childType"></param>
		/// <returns></returns>
		public static bool IsTypeOverType(BaseNode parent, Type parentType, BaseNode child, Type childType)
		{
			return child.Data.GetType() == childType && parent.IsOfTypeOrHasAncestorOfType(parentType);
		}
		
		/// <summary>
		/// Checks whether the data member of this node instance is part of the visible library tree.
		/// </summary>
		/// <param name="sourceTreeModel"></param>
		/// <param name="destinationTreeModel"></param>
		/// <returns></returns>
		public bool IsVisibleElementForTreeModel(TreeModel sourceTreeModel, TreeModel destinationTreeModel)
		{
			if (sourceTreeModel == null)
			{
				throw new ArgumentNullException("sourceTreeModel");
			}
			if (destinationTreeModel == null)
			{
				throw new ArgumentNullException("destinationTreeModel");
			}

			return TreeModel.IsVisibleElementForTreeModel(sourceTreeModel, destinationTreeModel, Data);
		}
       
		public virtual void Add(BaseNode child)
		{
			Insert(children.Count, child);
		}

		public BaseNode Add(ConfigurableElement data)
		{
			BaseNode child = new BaseNode(data);
			Add(child);
			return child;
		}

		public virtual void Insert(int index, BaseNode child)
		{
			// Handlers of NodeAdding may change e.Index, and the changed index is the one used for
			// the insert.
			TreeStructureChangingEventArgs e = new TreeStructureChangingEventArgs(child, index);

			// Fire NodeAdding-event
			FireNodeAdding(this, e);

			// Insert child
			child.Parent = this;
			// The index must be in the range 0 to Count, or the insert throws after Parent has
			// already been set.
			this.children.Insert(e.Index, child);
			FireNodeAdded(this, new TreeStructureChangedEventArgs(new BaseNode[] { child }, TreeStructureChangeTypeEnum.Add));
		}

		public virtual void Remove(BaseNode child)
		{
			int index = 0;

			// A child that is not in the list gives -1, and RemoveAt then throws.
			index = this.children.IndexOf(child);
			RemoveAt(index);
		}

		public virtual void RemoveAt(int index)
		{
			BaseNode child = this.children[index];
			// Parent is cleared before the child is removed and before NodeRemoved fires, so
			// handlers already see the child as detached.
			child.Parent = null;
			this.children.RemoveAt(index);
			FireNodeRemoved(this, new TreeStructureChangedEventArgs(new BaseNode[] { child }, TreeStructureChangeTypeEnum.Remove));
		}

		/// <summary>
		/// ToString indicates the data element represented by this node as string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder ret = new StringBuilder();
			ret.Append("Data: ");
			if (this.data == null)
			{
				ret.Append("<null>");
			}
			else
			{
				ret.Append(this.data.ToString());
			}
			return ret.ToString();
		}

        #endregion Methods

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Event subscriptions are not serialized, so the data listener is attached again after
			// deserialization.
			this.data.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(this.OnDataPropertyChanged);
		}
	}

	/// <summary>
	/// Node to represent the MeasuringPointLibrary's OtherFolder special node.
	/// </summary>
	[Serializable()]
	public class LostAndFoundFolderNode : BaseNode
	{
		public LostAndFoundFolderNode()
			: base(new Siemens.Automation.PMC.Base.DOM.Common.Entities.ReadOnlyFolder("[lost+found]", ""))
		{
		}
	}
}
