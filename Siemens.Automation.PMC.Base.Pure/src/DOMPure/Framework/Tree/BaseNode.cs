using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework.Tree
{
	/// <summary>
	/// Tree node wrapping one ConfigurableElement. It forwards the element's PropertyChanged and
	/// raises add and remove events. Handlers are not data members and are lost on deserialization.
	/// </summary>
	[DataContract(Name = "BaseNode")]
	public class BaseNode
	{
		/// <summary>
		/// Indicates the Data.PropertyChanged-event.
		/// </summary>
		[NonSerialized]
		private EventHandler<PropertyChangedEventArgs> nodeDataPropertyChanged;

		/// <summary>
		/// Indicates the NodeAdded-event.
		/// </summary>
		[NonSerialized]
		private EventHandler<TreeStructureChangedEventArgs> nodeAdded;

		/// <summary>
		/// Indicates the NodeRemoved-event.
		/// </summary>
		[NonSerialized]
		private EventHandler<TreeStructureChangedEventArgs> nodeRemoved;

		/// <summary>
		/// Indicates the NodeAdding-event.
		/// </summary>
		[NonSerialized]
		private EventHandler<TreeStructureChangingEventArgs> nodeAdding;

		/// <summary>
		/// Delegates the PropertyChanged-event of data.
		/// </summary>
		public event EventHandler<PropertyChangedEventArgs> NodeDataPropertyChanged
		{
			add
			{
				nodeDataPropertyChanged += value;
			}
			remove
			{
				nodeDataPropertyChanged -= value;
			}
		}

		/// <summary>
		/// Occurs, after a node was added.
		/// </summary>
		public event EventHandler<TreeStructureChangedEventArgs> NodeAdded
		{
			add
			{
				nodeAdded += value;
			}
			remove
			{
				nodeAdded -= value;
			}
		}

		/// <summary>
		/// Occurs, after a node was removed.
		/// </summary>
		public event EventHandler<TreeStructureChangedEventArgs> NodeRemoved
		{
			add
			{
				nodeRemoved += value;
			}
			remove
			{
				nodeRemoved -= value;
			}
		}

		/// <summary>
		/// Occures, before a node will be added.
		/// </summary>
		public event EventHandler<TreeStructureChangingEventArgs> NodeAdding
		{
			add
			{
				nodeAdding += value;
			}
			remove
			{
				nodeAdding -= value;
			}
		}

		/// <summary>
		/// Invoked, if a NodeData.PropertyChanged-event occurs.
		/// </summary>
		protected void FireNodeDataPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(nodeDataPropertyChanged != null)
			{
				// The node, not the original sender, is passed as sender.
				nodeDataPropertyChanged(this, e);
			}
		}

		/// <summary>
		/// Invoked, if a NodeAdded-event occurs.
		/// </summary>
		protected void FireNodeAdded(object sender, TreeStructureChangedEventArgs e)
		{
			if(nodeAdded != null)
			{
				nodeAdded(sender, e);
			}
		}

		/// <summary>
		/// Invoked, if a NodeRemoved-event occurs.
		/// </summary>
		protected void FireNodeRemoved(object sender, TreeStructureChangedEventArgs e)
		{
			if(nodeRemoved != null)
			{
				nodeRemoved(sender, e);
			}
		}

		/// <summary>
		/// Invoked, if a NodeAdding-event occurs.
		/// </summary>
		protected void FireNodeAdding(object sender, TreeStructureChangingEventArgs e)
		{
			if(nodeAdding != null)
			{
				nodeAdding(sender, e);
			}
		}

		/// <summary>
		/// Called, if the Data.PropertyChanged-event occurs.
		/// </summary>
		private void OnDataPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// forward the event
			FireNodeDataPropertyChanged(this, e);
		}


		/// <summary>
		/// The parent node.
		/// </summary>
		[DataMember(Name="BaseNodeParent")]
		protected BaseNode parent;

		/// <summary>
		/// Child nodes.
		/// </summary>
		[DataMember(Name = "BaseNodeChildren")]
		private List<BaseNode> children = new List<BaseNode>();

		/// <summary>
		/// The element, represented by this node.
		/// </summary>
		[DataMember(Name="BaseNodeData")]
		protected ConfigurableElement data;

		/// <summary>
		/// Represents all children.
		/// </summary>
		public IList<BaseNode> Children
		{
			get
			{
				// This is the live list. Changing it directly bypasses Insert and RemoveAt, so
				// Parent is not set and no events fire.
				return children;
			}
		}

		/// <summary>
		/// The element, represented by this node.
		/// </summary>
		public ConfigurableElement Data
		{
			get
			{
				return data;
			}
		}

		public BaseNode (ConfigurableElement data)
		{
			this.data = data;
			// data must not be null. The subscription gives data a reference to this node.
			this.data.PropertyChanged += OnDataPropertyChanged;
		}


		/// <summary>
		/// Throws NullReferenceException on a root node. A node missing from its parent's list gets
		/// index -1 and returns true.
		/// </summary>
		public bool IsAllowedMoveUp()
		{
			// has parent and it is not the first element
			if(parent.Children.IndexOf(this) == 0)
				return false;
		   	return true;
		}

		/// <summary>
		/// Throws NullReferenceException on a root node. Only the last position in the parent's
		/// list returns false.
		/// </summary>
		public bool IsAllowedMoveDown()
		{
			// has parent and it is not the last element
			if(parent.Children.IndexOf(this) == (parent.Children.Count-1))
				return false;
			return true;
		}

		/// <summary>
		///     Returns index of given node according to this node's children order
		/// </summary>
		public int GetIndex(BaseNode node)
		{
			return children.IndexOf(node);
		}

		public BaseNode this[int index]
		{
			// Throws ArgumentOutOfRangeException outside 0..Count-1.
			get { return children[index];	}
		}

		public bool IsRoot()
		{
			return (parent == null);
		}

		public BaseNode Parent
		{
			get
			{
				return parent;
			}
			set
			{
				parent = value;
			}
		}

		public bool IsOfTypeOrHasAncestorOfType(Type type)
		{
			// Exact type match only; subclasses do not count. The walk starts with this node.
			if (Data.GetType() == type)			return true;
			else if (!this.IsRoot())			return parent.IsOfTypeOrHasAncestorOfType(type);
			else								return false;
		}

		/// <summary>
		///     Returns whether a node is a descendant of the ancestorNode or not.
		/// </summary>
		/// <returns>
		///     True if ancestorNode is reached by traversing up the parents from the current node.
		/// </returns>
		public bool IsChildOf(BaseNode ancestorNode)
		{
			// A node counts as a child of itself.
			if (object.ReferenceEquals(this, ancestorNode))	return true;
			else if (!IsRoot())								return parent.IsChildOf(ancestorNode);
			else											return false;
		}

		public BaseNode GetFirstAncestorOfType(Type type)
		{
			// Unlike IsOfTypeOrHasAncestorOfType, a subclass also matches.
			if (Data.GetType() == type) return this;
			else if (Data.GetType().IsSubclassOf(type)) return this;
			else if (!this.IsRoot()) return parent.GetFirstAncestorOfType(type);
			else return null;
		}

		public BaseNode GetFirstAncestorNotOfType(Type typeToBeIgnored)
		{
			// Returns this node when its data is not of the ignored type. Null results only when
			// every node up to the root is exactly that type.
			if (Data.GetType() != typeToBeIgnored) return this;
			else if (!this.IsRoot()) return parent.GetFirstAncestorNotOfType(typeToBeIgnored);
			else return null;
		}


		public static bool IsTypeOverTypeIgnoreType(BaseNode parent, Type parentType, BaseNode child, Type childType, Type typeToBeIgnored)
		{
			// The child's data type must match exactly. The parent side checks the parent node
			// itself first, then its ancestors.
			return (child.Data.GetType() == childType) && parent.IsOfTypeOrHasAncestorOfTypeIgnoreType(parentType, typeToBeIgnored);
		}

		public bool IsOfTypeOrHasAncestorOfTypeIgnoreType(Type type, Type typeToBeIgnored)
		{
			// Only nodes of exactly typeToBeIgnored are skipped. For example,
			// Ignored→Ignored→Target gives true, but Other→Target gives false because any other
			// type stops the walk.
			if (Data.GetType() == type) return true;
			else if (Data.GetType() != typeToBeIgnored) return false;
			else if (!this.IsRoot()) return parent.IsOfTypeOrHasAncestorOfTypeIgnoreType(type, typeToBeIgnored);
			else return false;
		}


		public static bool IsTypeOverType(BaseNode parent, Type parentType, BaseNode child, Type childType)
		{
			return (child.Data.GetType() == childType) && parent.IsOfTypeOrHasAncestorOfType(parentType);
		}

		public bool IsVisibleElementForTreeModel(TreeModel sourceTreeModel, TreeModel destinationTreeModel)
		{
			if (sourceTreeModel == null) throw new ArgumentNullException("sourceTreeModel");
			if (destinationTreeModel == null) throw new ArgumentNullException("destinationTreeModel");

			return TreeModel.IsVisibleElementForTreeModel(sourceTreeModel, destinationTreeModel, Data);
		}

		/// <summary>
		/// Adds an existing node at the end.
		/// </summary>
		/// <param name="child">The node to add.</param>
		public virtual void Add(BaseNode child)
		{
			// insert at the end
			Insert(children.Count, child);
		}

		/// <summary>
		/// Creates a new node. The node to the given data will be added.
		/// </summary>
		/// <param name="data">The data, represented by the node.</param>
		public BaseNode Add(ConfigurableElement data)
		{
			// The new node joins through Add, so NodeAdding and NodeAdded fire for it.
			BaseNode newNode = new BaseNode(data);
			Add(newNode);
			return newNode;
		}

		/// <summary>
		/// Inserts a node at the given index.
		/// </summary>
		/// <param name="index">The insert position.</param>
		/// <param name="child">The node to insert.</param>
		public virtual void Insert(int index, BaseNode child)
		{
			// give chance to change the index, etc.
			TreeStructureChangingEventArgs beforeAdd = new TreeStructureChangingEventArgs(child, index);
			// Handlers may change beforeAdd.Index. The index is read after the event, so it must
			// lie in 0..Count. A child still listed under another parent stays in that list too.
			FireNodeAdding(this, beforeAdd);

			child.Parent = this;
			children.Insert(beforeAdd.Index, child);
			FireNodeAdded(this, new TreeStructureChangedEventArgs(new BaseNode[1] { child }, TreeStructureChangeTypeEnum.Add));
		}

		/// <summary>
		/// Removes a node from the tree.
		/// </summary>
		/// <param name="child">The node to remove.</param>
		public virtual void Remove(BaseNode child)
		{
			int index = 0;
			// A node that is not a child gives -1, and RemoveAt then throws
			// ArgumentOutOfRangeException.
			index = children.IndexOf(child);
			RemoveAt(index);
		}

		/// <summary>
		/// Removes the node at the given child.
		/// </summary>
		/// <param name="index">The index of the node to remove.</param>
		public virtual void RemoveAt(int index)
		{
			BaseNode child = this.children[index];
			// Parent is cleared and the node removed before NodeRemoved fires, so handlers see the
			// child already detached.
			child.Parent = null;
			children.RemoveAt(index);

			FireNodeRemoved(this, new TreeStructureChangedEventArgs(new BaseNode[1]{child}, TreeStructureChangeTypeEnum.Remove));
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("Data: ");
			if (data == null) sb.Append("<null>");
			else sb.Append(data.ToString());

			return sb.ToString();
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// The constructor does not run on deserialization, so the PropertyChanged subscription
			// is made again here. Requires data to be non-null.
			data.PropertyChanged += OnDataPropertyChanged;
		}
	}
}
