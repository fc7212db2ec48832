/*
 * Keeps key/value pairs in an ArrayList of CollectionItem and re-sorts it after every add, remove
 * or replace, either by key or by value according to the mode fixed in the constructor. Lookup by
 * key works by sorting, projecting the keys in that same order and taking the index of the key, so
 * _items and the key list share positions. Keys and values must implement IComparable for sorting
 * to work. Display strings come from an optional delegate, with ToString as the fallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Utils
{
    public  class SortedCollection
    {
        public enum SortTypeEnum { ByKey, ByValue }

        /// <summary>
        /// Passed to every item this collection creates, so all items compare the same way.
        /// </summary>
        SortTypeEnum _sortType;

        #region class CollectionItem

        /// <summary>
        /// Compares by Value or by Key depending on its own sort type; comparing with anything that
        /// is not a CollectionItem yields 0.
        /// </summary>
        public class CollectionItem : IComparable
        {
            private object _key;
            private object _value;
            /// <summary>
            /// The (key, value) constructor leaves this at its default, ByKey.
            /// </summary>
            SortTypeEnum _sortType;


            public object Key
            {
                set
                {
                    if (_key != value)
                    {
                        _key = value;
                    }
                }
                get
                {
                    return _key;
                }
            }

            public object Value
            {
                set
                {
                    if (_value != value)
                    {
                        _value = value;
                    }
                }
                get
                {
                    return _value;
                }
            }

            public CollectionItem(SortTypeEnum SortType)
                : this(null, null)
            {
                _sortType = SortType;
            }

            public CollectionItem(object key, object value)
            {
                Key = key;
                Value = value;
            }

            #region IComparable

            /// <summary>
            /// Casts Key or Value to IComparable, so a non-comparable or null entry throws once the
            /// list is sorted.
            /// </summary>
            public int CompareTo(object obj)
            {
                int ret = 0;
                if (obj is CollectionItem)
                {
                    if (_sortType == SortTypeEnum.ByValue)
                    {
                        ret = ((IComparable)Value).CompareTo((IComparable)((CollectionItem)obj).Value);
                    }
                    else
                    {
                        ret = ((IComparable)Key).CompareTo((IComparable)((CollectionItem)obj).Key);
                    }
                }
                return ret;
            }
            #endregion

            public DictionaryEntry ToDictionaryEntry()
            {
                return new DictionaryEntry(Key, Value);
            }
        }

        #endregion


        private ArrayList _items = new ArrayList();

        public SortedCollection(SortTypeEnum SortType)
        {
            _sortType = SortType;
        }

        /// <summary>
        /// Reading an absent key returns null, which is indistinguishable from a stored null value.
        /// </summary>
        public object this[object key]
        {
            get
            {
                object value = null;
                CollectionItem item = GetByKey(key);
                if (item != null)
                {
                    value = item.Value;
                }

                return value;
            }
            // Only replaces an existing key; SetByKey returns false for an unknown key and nothing
            // is added, so new keys need Add.
            set
            {
                CollectionItem item = new CollectionItem(_sortType);
                item.Key = key; item.Value = value;
                SetByKey(item);
            }
        }

        /// <summary>
        /// Sorts _items in place first; GetByKey and SetByKey rely on this so the key positions
        /// match _items positions.
        /// </summary>
        public ArrayList Keys
        {
            get
            {
                ArrayList keyValues = new ArrayList();
                _items.Sort();

                foreach (CollectionItem item in _items)
                {
                    keyValues.Add(item.Key);
                }

                return keyValues;
            }
        }

        /// <summary>
        /// Not re-sorted here; the order comes from the sort done after the last change.
        /// </summary>
        public ArrayList Values
        {
            get
            {
                ArrayList valuesValues = new ArrayList();

                foreach (CollectionItem item in _items)
                {
                    valuesValues.Add(item.Value);
                }

                return valuesValues;
            }
        }

        /// <summary>
        /// Uses ToStringDelegate if set, otherwise each value's ToString, so a null value throws.
        /// </summary>
        public  ArrayList ValuesToString
        {
            get
            {
                ArrayList lValues = new ArrayList();

                foreach (CollectionItem item in _items)
                {
                    lValues.Add(this.ToString(item.Value));
                }

                return lValues;
            }
        }

        /// <summary>
        /// Duplicate keys are not rejected; both items are stored, and key lookups find whichever
        /// sorts first.
        /// </summary>
        public void Add(object key, object value)
        {
            CollectionItem item = new CollectionItem(_sortType);
            item.Key = key; 
            item.Value = value;
            _items.Add(item);
            _items.Sort();
        }

        public bool ContainsKey(object key)
        {
            return GetByKey(key) != null;
        }

        public void Clear()
        {
            _items.Clear();
        }

        public void Remove(object key)
        {
            CollectionItem item = GetByKey(key);
            if (item != null)
            {
                _items.Remove(item);
                _items.Sort();
            }
        }
        public int Count
        {
            get
            {
                return _items.Count;
            }
        }

        #region private helper functions

        /// <summary>
        /// IndexOf uses Equals on the keys, so boxed values with equal content match.
        /// </summary>
        private CollectionItem GetByKey(object key)
        {
            CollectionItem ret = null;
           
            int keyIndex = -1;
            ArrayList keys = Keys;
            if (_items.Count > 0)
            {
                keyIndex = keys.IndexOf(key);
                if (keyIndex >= 0)
                {
                    ret = (CollectionItem)_items[keyIndex];
                }
            }

            return ret;
        }

        private bool SetByKey(CollectionItem item)
        {
            bool ret = false;
            int keyIndex = -1;
            ArrayList keys = Keys;
            if (_items.Count > 0)
            {
                keyIndex = keys.IndexOf(item.Key);
                if (keyIndex >= 0)
                {
                    // Swaps the item at the matching position, then re-sorts, because in ByValue
                    // mode the new value can change its place.
                    _items[keyIndex] = item;
                    _items.Sort();
                    ret = true;
                }
            }
            return ret; 
        }

        /// <summary>
        /// Negative indexes return null; an index at or past Count throws from ArrayList.
        /// </summary>
        public object GetByIndex(int keyIndex)
        {
            CollectionItem ret = null;
            if (keyIndex >= 0)
            {
                ret = (CollectionItem)_items[keyIndex];
            }
            if (ret == null)
            {
                return null;
            }
            else
            {
                return ret.Value;
            }
        }

        /// <summary>
        /// Dictionary.Add throws on duplicate or null keys, both of which Add allows into the
        /// collection.
        /// </summary>
        public Dictionary<object, object> ToDictionary
        {
            get
            {
                Dictionary<object, object> ret = new Dictionary<object, object>();
                object[] buf = _items.ToArray();
                for (int i = 0; i < buf.Length; i++)
                {
                    ret.Add(((CollectionItem)buf[i]).Key, ((CollectionItem)buf[i]).Value);
                }
                return ret;
            }
        }

        #endregion

        #region For Stringconversion (defaults on value.ToString())
        /// <summary>
        /// Lets callers control how values are shown in ValuesToString.
        /// </summary>
        public delegate string DelegateToString(object Value);

        DelegateToString _dlgToString = null;

        public DelegateToString ToStringDelegate
        {
            set
            {
                _dlgToString = value;
            }
        }

        private string ToString(object values)
        {
            string Ret = string.Empty;

            if (_dlgToString == null)
            {
                Ret = values.ToString();
            }
            else
            {
                Ret = _dlgToString(values);
            }
            return Ret;
        }

        #endregion end For Stringconversion
    }
}
