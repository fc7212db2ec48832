/*
 * Keeps key/value pairs in an ArrayList of CollectionItem entries that is re-sorted after each
 * Add, Remove and replacement, by key or by value as chosen at construction. Lookups go through
 * the Keys property, which sorts the list and copies out its keys, so a key's position in that
 * copy is its index in the backing list. Values and ValuesToString read the list in its current
 * sorted order, and the latter formats each value through an optional delegate. CollectionItem
 * supplies the comparison that ArrayList.Sort uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    public class SortedCollection
    {
        public delegate string DelegateToString(object Value);
        public enum SortTypeEnum { ByKey, ByValue };
        /// <summary>
        /// Fixed at construction and passed to each new CollectionItem, so all items built by this
        /// collection compare the same way.
        /// </summary>
        private SortTypeEnum _sortType;
        private DelegateToString _dlgToString;

        private System.Collections.ArrayList _items = new System.Collections.ArrayList();
        public SortedCollection(SortTypeEnum SortType)
        {
            _sortType = SortType;
        }

        /// <summary>
        /// Builds a new Dictionary from a snapshot of the items; Dictionary.Add throws if two items
        /// share a key, which Add allows, or if a key is null.
        /// </summary>
        public Dictionary<object,object> ToDictionary
        {
            get
            {
                Dictionary<object, object> list = new Dictionary<object , object>();
                foreach (CollectionItem item in _items.ToArray())
                    list.Add(item.Key, item.Value);
                return list;
            }
        }

        public int Count
        {
            get { return _items.Count; }
        }
        public DelegateToString ToStringDelegate
        {
            set { _dlgToString = value; }
        }

        /// <summary>
        /// Get returns null both for a missing key and for a key stored with a null value;
        /// ContainsKey tells the two apart.
        /// </summary>
        public object this[object key]
        {
            get
            {
                object value = null;
                CollectionItem item = GetByKey(key);
                if (item != null)
                    value = item.Value;
                return value;
            }
            set
            {
                CollectionItem newItem = new CollectionItem(_sortType);
                newItem.Key = key;
                newItem.Value = value;
                SetByKey(newItem);
            }
        }
        public System.Collections.ArrayList Keys
        {
            get
            {
                System.Collections.ArrayList items = new ArrayList();
                // Sorting first keeps the returned keys aligned index for index with _items, which
                // GetByKey and SetByKey rely on. Example: with ByKey and keys added as "b" then
                // "a", the list sorts to a, b and IndexOf("b") gives 1, the slot of the b item.
                _items.Sort();
                foreach (CollectionItem item in _items)
                {
                    items.Add(item.Key);
                }
                return items;
            }            
        }
        public System.Collections.ArrayList Values
        {
            get
            {
                System.Collections.ArrayList items = new ArrayList();
                // No sort here; the order is the one left by the last change, and every method
                // that adds, replaces or removes an item re-sorts.
                foreach (CollectionItem item in _items)
                {
                    items.Add(item.Value);
                }
                return items;
            }
        }
        public System.Collections.ArrayList ValuesToString
        {
            get
            {
                System.Collections.ArrayList items = new ArrayList();
                foreach (CollectionItem item in _items)
                {
                    items.Add(ToString(item.Value));
                }
                return items;
            }
        }

        /// <summary>
        /// Appends without checking for an existing key, so duplicates can exist, and GetByKey then
        /// returns the first in sorted order. ArrayList.Sort is not stable, so items that compare
        /// equal may swap places.
        /// </summary>
        public void Add(object key, object value)
        {
            CollectionItem newItem = new CollectionItem(_sortType);
            newItem.Key = key;
            newItem.Value = value;

            _items.Add(newItem);
            _items.Sort();
        }

        // Summary:
        //     Determines if a key is in the dictionary
        // Parameters:
        //   key:
        //     The key to find in the dictionary
        //
        // Returns:
        //     True if the dictionary contains an element
        //     with the given key
        public bool ContainsKey(object key)
        {
            return (GetByKey(key) != null);
        }

        //
        // Summary:
        //     Clears the dictionary
        public void Clear()
        {
            _items.Clear();
        }

        //
        // Summary:
        //     Removes a key-value pair from the dictionary
        // Parameters:
        //   key:
        //     The key to remove
        public void Remove(object key)
        {
            CollectionItem item = GetByKey(key);
            if (item != null)
            {
                _items.Remove(item);
                _items.Sort();
            }
        }

        /// <summary>
        /// Reading Keys re-sorts _items before matching; IndexOf compares keys with Equals and the
        /// first match wins.
        /// </summary>
        private CollectionItem GetByKey(object key)
        {
            CollectionItem item = null;
            int keyIndex = -1;
            ArrayList keys = Keys;
            if (_items.Count > 0)
            {
                keyIndex = keys.IndexOf(key);
                if (keyIndex >= 0)
                {
                    item = (CollectionItem)_items[keyIndex];
                }
            }
            return item;
        }
        /// <summary>
        /// Re-sorts after replacing because under ByValue the new value can move the item; returns
        /// false and changes nothing when the key is absent.
        /// </summary>
        private bool SetByKey(CollectionItem item)
        {
            bool didSet = false;
            int keyIndex = -1;
            ArrayList keys = Keys;
            if (_items.Count > 0)
            {
                keyIndex = keys.IndexOf(item.Key);
                if (keyIndex >= 0)
                {
                    _items[keyIndex] = item;
                    _items.Sort();
                    didSet = true;
                }
            }
            return didSet;
        }
        /// <summary>
        /// The index counts positions in the current sorted order.
        /// </summary>
        public object GetByIndex(int keyIndex)
        {
            CollectionItem item = null;
            if (keyIndex >= 0)
            {
                item = (CollectionItem)_items[keyIndex];
            }
            return item.Value;
        }

        /// <summary>
        /// Convert.ToString returns an empty string for null; a set delegate receives the raw
        /// value, null included.
        /// </summary>
        private string ToString(object values)
        {
            string returnString = string.Empty;
            if (_dlgToString == null)
            {
                returnString = Convert.ToString(values);
            }
            else
            {
                returnString = _dlgToString(values);
            }
            return returnString;
        }

        #region class CollectionItem
        public class CollectionItem : IComparable
        {
            public object Key
            {
                get { return _key; }
                set
                {
                    if (_key != value)
                    {
                        _key = value;
                    }
                }
            }
            public object Value
            {
                get { return _value; }
                set
                {
                    if (_value != value)
                    {
                        _value = value;
                    }
                }
            }

            private object _key;
            private object _value;
            /// <summary>
            /// Set only by the SortType constructor; the (key, value) constructor leaves it at its
            /// default, ByKey, the enum's first member.
            /// </summary>
            private SortTypeEnum _sortType;


            public CollectionItem(SortTypeEnum SortType)
                : this(null, null)
            {
                this._sortType = SortType;
            }
            public CollectionItem(object key, object value)
            {
                this.Key = key;
                this.Value = value;
            }

            /// <summary>
            /// Returns 0 for any object that is not a CollectionItem, so such objects count as
            /// equal.
            /// </summary>
            public int CompareTo(object obj)
            {
                int result = 0;
                if (obj is CollectionItem)
                {
                    if (_sortType == SortTypeEnum.ByValue)
                    {
                        // Compares through Comparer.Default, which puts null first; for example,
                        // with int values 3 and 7 this returns a negative number and 3 sorts first.
                        result = Comparer.Default.Compare(Value, ((CollectionItem)obj).Value);
                    }
                    else
                    {
                        // Casts both keys to IComparable, so keys must implement it and be
                        // comparable with each other, or the sort throws.
                        result = ((IComparable)Key).CompareTo(((IComparable)((CollectionItem)obj).Key));
                    }
                }
                return result;
            }

            public System.Collections.DictionaryEntry ToDictionaryEntry()
            {
                return new DictionaryEntry(Key, Value);
            }           
        }
        #endregion
    }
}
