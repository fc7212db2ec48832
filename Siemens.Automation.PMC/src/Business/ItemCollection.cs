/*
 * An ArrayList of Items that keeps the owning ItemTree in step with its contents. Tag holds either
 * the ItemTree, for top-level items, or the owning Item, and GetItemTree resolves the tree from
 * either. Add and InsertRange go through Insert, which connects the new subtree to the tree and
 * raises after-create notifications for the item and each descendant. Remove, Clear and
 * RemoveRange go through RemoveAt, which disconnects the subtree and raises after-delete
 * notifications with the deepest descendants first. Clone and SetRange throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Siemens.Automation.PMC.Business.Notification;

namespace Siemens.Automation.PMC.Business
{
    [Serializable]
    public class ItemCollection : ArrayList
    {
        /// <summary>
        /// Not serialized; Item.ConnectItems and ItemTree.ConnectItems set it again.
        /// </summary>
        [NonSerialized]
        private object m_Tag;

        public object Tag
        {
            get
            {
                return m_Tag;
            }
            set
            {
                m_Tag = value;
            }
        }

        public ItemCollection()
        {
        }

        public ItemCollection(object tag)
        {
            m_Tag = tag;
        }

        public IEnumerable<Item> GetAllItems()
        {
            foreach (Item item in this)
            {
                yield return item;
                foreach (Item childItem in item.Items.GetAllItems())
                {
                    yield return childItem;
                }
            }
        }

        public IEnumerable<Item> GetAllItems(Func<Item, bool> validElement)
        {
            foreach (Item item in this)
            {
                if (validElement(item))
                {
                    yield return item;
                    foreach (Item childItem in item.Items.GetAllItems(validElement))
                    {
                        yield return childItem;
                    }
                }
            }
        }

        /// <summary>
        /// A Tag that is an ItemTree is returned as is, an Item tag yields that item's Tree, and a
        /// null Tag yields null.
        /// </summary>
        public ItemTree GetItemTree()
        {
            return m_Tag as ItemTree ?? ((Item)m_Tag)?.Tree;
        }

        /// <summary>
        /// Reorders in place through ArrayList.Sort and raises no notifications.
        /// </summary>
        public void SortByName()
        {
            Sort(new Item.ComparerName());
        }

        public override int Add(object value)
        {
            // The count before inserting is the new item's index.
            int index = this.Count;
            Insert(index, value);
            return index;
        }

        public override void Clear()
        {
            // Needed because RemoveRange rejects index 0 on an empty list.
            if (base.Count > 0)
            {
                RemoveRange(0, base.Count);
            }
        }

        public override object Clone()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Rejects null and non-Item values, so the list only ever holds Items. The subtree is
        /// connected before it is added, so dictionary keys exist when the notifications fire. The
        /// item is announced first, then its descendants in pre-order.
        /// </summary>
        public override void Insert(int position, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (position < 0 || position > base.Count)
            {
                throw new ArgumentOutOfRangeException("position");
            }
            Item item = value as Item;
            if (item == null)
            {
                throw new ArgumentException("Argument must be of Type " + typeof(Item).FullName, "value");
            }
            lock (SyncRoot)
            {
                ItemTree tree = GetItemTree();
                // A null parent is passed when Tag is the tree, which marks the item as top-level.
                item.ConnectItems(tree, m_Tag as Item);
                base.Insert(position, value);
                tree.Trigger(x => x.TriggerAfterCreateItem(new CreateItemEventArgs(item)));
                foreach (Item childItem in item.GetAllItems())
                {
                    tree.Trigger(x => x.TriggerAfterCreateItem(new CreateItemEventArgs(childItem)));
                }
            }
        }

        /// <summary>
        /// Inserts at consecutive positions, keeping the order of c: index 2 with [x, y] puts x at
        /// 2 and y at 3.
        /// </summary>
        public override void InsertRange(int index, ICollection c)
        {
            int pos = index;
            foreach (object item in c)
            {
                Insert(pos, item);
                ++pos;
            }
        }

        /// <summary>
        /// A value that is not in the list is ignored without error.
        /// </summary>
        public override void Remove(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (!(value is Item))
            {
                throw new ArgumentException("Argument must be of Type Siemens.Automation.PMC.Business.Item.", "value");
            }
            int index = base.IndexOf(value);
            if (index != -1)
            {
                RemoveAt(index);
            }
        }

        /// <summary>
        /// Only the removed item leaves this list; its descendants stay in their own collections.
        /// That lets each notification report the descendant's container and current index, in
        /// reverse pre-order, before the removed item is reported with its former index.
        /// </summary>
        public override void RemoveAt(int index)
        {
            if (index < 0 || index >= base.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            lock (SyncRoot)
            {
                Item item = base[index] as Item;
                if (item != null)
                {
                    ItemTree tree = GetItemTree();
                    item.DisconnectItems(tree);
                    base.RemoveAt(index);

                    foreach (Item childItem in item.GetAllItems().Reverse())
                    {
                        var childItems = childItem.GetContainer();
                        int childIndex = childItems.IndexOf(childItem);
                        tree.Trigger(x => x.TriggerAfterDeleteItem(new DeleteItemEventArgs(childItems, childItem, childIndex)));
                    }
                    tree.Trigger(x => x.TriggerAfterDeleteItem(new DeleteItemEventArgs(this, item, index)));
                }
            }
        }

        /// <summary>
        /// Removes at the same index count times, because each removal shifts the rest left. For
        /// [a, b, c, d] with index 1 and count 2, b and then c go, leaving [a, d].
        /// </summary>
        public override void RemoveRange(int index, int count)
        {
            if (index < 0 || index >= base.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            if (count < 0 || index + count > base.Count)
            {
                throw new ArgumentOutOfRangeException("count");
            }
            for (int i = 0; i < count; i++)
            {
                RemoveAt(index);
            }
        }

        public override void SetRange(int index, ICollection c)
        {
            throw new NotSupportedException();
        }
    }
}
