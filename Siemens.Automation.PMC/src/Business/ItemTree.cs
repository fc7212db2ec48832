/*
 * Root of an item hierarchy. It holds the top-level items, a name, an untyped Tag and a dictionary
 * from key to item covering the whole tree. An IItemTreeStrategy supplies each item's key and
 * per-item setup; the default uses the name. Items enter the dictionary through InitializeItem
 * when connected and leave through UninitializeItem when removed. The dictionary and the Tree and
 * Parent links are not written to XML, so ConnectItems or InitializeDictionary rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Business
{
    [Serializable]
    public class ItemTree
    {
        [XmlIgnore]
        public Dictionary<string, Item> Dictionary { get; private set; }

        private string m_Name = "";

        [XmlAttribute]
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        private ItemCollection m_Items = new ItemCollection();

        [XmlElement(Type = typeof(Item), ElementName = "Item", IsNullable = true)]
        public ItemCollection Items
        {
            get
            {
                return m_Items;
            }
            set
            {
                m_Items = value;
            }
        }

        [NonSerialized]
        private object m_Tag;

        [XmlIgnore]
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

        [NonSerialized]
        private IItemTreeStrategy m_Strategy;

        [XmlIgnore]
        public IItemTreeStrategy Strategy
        {
            get
            {
                return m_Strategy;
            }
            set
            {
                m_Strategy = value;
            }
        }

        public ItemTree()
        {
            m_Items = new ItemCollection(this);
            Dictionary = new Dictionary<string, Item>();
            m_Strategy = new ItemTreeStrategyDefault();
        }

        public ItemTree(object tag, string name) : this()
        {
            m_Name = name;
            m_Tag = tag;
        }

        /// <summary>
        /// Clearing the items already unregisters each one through ItemCollection.RemoveAt, and the
        /// dictionary is then cleared of any remaining keys.
        /// </summary>
        public void Clear()
        {
            m_Items.Clear();
            if (Dictionary != null)
            {
                Dictionary.Clear();
            }
        }

        /// <summary>
        /// Top-level nodes pass through InitializeItem twice, once inside Item.ConnectItems and
        /// once here. The dictionary write is an indexer set, so the second write overwrites the
        /// first.
        /// </summary>
        public void ConnectItems()
        {
            Dictionary.Clear();
            m_Items.Tag = this;
            foreach (Item node in m_Items)
            {
                node.ConnectItems(this, null);
                InitializeItem(node);
            }
        }

        /// <summary>
        /// Rebuilds keys only, without touching Tree and Parent links or strategy setup, and
        /// returns this for chaining.
        /// </summary>
        public ItemTree InitializeDictionary()
        {
            if (Dictionary != null)
            {
                Dictionary.Clear();
                InitializeDictionary(Dictionary);
            }
            return this;
        }

        public void InitializeDictionary(Dictionary<string, Item> dictionary)
        {
            if (dictionary != null)
            {
                foreach (Item node in m_Items)
                {
                    FillDictionary(dictionary, node);
                }
            }
        }

        /// <summary>
        /// An indexer set, so an item whose key is already taken silently replaces the earlier
        /// entry.
        /// </summary>
        public void InitializeItem(Item item)
        {
            m_Strategy.InitializeItem(item);
            Dictionary[m_Strategy.GetKey(item)] = item;
        }

        /// <summary>
        /// Checks the item and all its descendants against the current dictionary, renaming any
        /// whose key is taken.
        /// </summary>
        public void MakeKeysUnique(Item item)
        {
            MakeKeyUnique(item);
            foreach (Item childItem in item.GetAllItems())
            {
                MakeKeyUnique(childItem);
            }
        }

        /// <summary>
        /// Uses raw names rather than the strategy key, and Dictionary.Add throws if the new name
        /// is already present.
        /// </summary>
        public void UpdateItemName(Item item, string oldName)
        {
            Dictionary.Remove(oldName);
            Dictionary.Add(item.Name, item);
        }

        public void UninitializeItem(Item item)
        {
            Dictionary.Remove(m_Strategy.GetKey(item));
        }

        private void FillDictionary(Dictionary<string, Item> dictionary, Item item)
        {
            string key = m_Strategy.GetKey(item);
            // The first item with a key wins, and a duplicate's whole subtree is skipped: if two
            // top-level items are both "A", the second and its children are left out.
            if (dictionary.ContainsKey(key))
            {
                return;
            }
            dictionary.Add(key, item);
            foreach (Item childNode in item.Items)
            {
                FillDictionary(dictionary, childNode);
            }
        }

        /// <summary>
        /// Appends " #n" starting at 2: with "Motor" and "Motor #2" taken, the key becomes "Motor
        /// #3". An item already in the dictionary under its own key is also renamed.
        /// </summary>
        private void MakeKeyUnique(Item item)
        {
            string existingKey = m_Strategy.GetKey(item);
            int postfix = 2;
            string key = existingKey;
            while (Dictionary.ContainsKey(key))
            {
                key = $"{existingKey} #{postfix++}";
            }
            m_Strategy.SetKey(item, key);
        }
    }
}
