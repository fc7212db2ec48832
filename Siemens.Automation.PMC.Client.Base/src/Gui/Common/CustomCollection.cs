/*
 * Stores key/value pairs in insertion order in one ArrayList of CustomCollectionKeyValuePair
 * objects and exposes them through the non-generic IDictionary interface. A lookup by key rebuilds
 * a key list from the pairs and searches it with ArrayList.IndexOf. Each lookup is therefore
 * linear in the number of entries, and keys are matched by Equals. Enumeration hands the live list
 * to CustomCollectionEnumerator, which turns each pair into a DictionaryEntry when it is read.
 * Index-based accessors let callers also read or remove entries by position.
 */
using System;
using System.Collections;

namespace Siemens.Automation.PMC.Client.Base.Gui.Common
{
    /// <summary>
    /// Holds one key and one value as plain object references; CompareTo orders pairs by their
    /// values, not their keys.
    /// </summary>
    [Serializable]
    public class CustomCollectionKeyValuePair : IComparable
    {
        //Constructors
        public CustomCollectionKeyValuePair()
            : this(null, null)
        {
        }

        /// <summary>
        /// Both arguments may be null; the parameterless constructor relies on that to create an
        /// empty pair.
        /// </summary>
        public CustomCollectionKeyValuePair(object objectKey, object objectValue)
        {
            key = objectKey;
            value = objectValue;
        }

        //Properties
        public object Key
        {
            get { return (this.key); }
            set
            {
                // The != on object compares references, so an equal but distinct instance still
                // replaces the stored key.
                if (key != value)
                {
                    key = value;
                }
            }
        }

        public object Value
        {
            get { return (this.value); }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                }
            }
        }

        //Methods
        public int CompareTo(object obj)
        {
            // An argument that is not a pair leaves the result at 0, which reports the two as
            // equal.
            int returnValue = 0;

            if (obj is CustomCollectionKeyValuePair)
            {
                // Casts this pair's value to IComparable, so this throws InvalidCastException when
                // the value does not implement it and NullReferenceException when it is null.
                // Example: values 3 and 5 give a negative result, ordering this pair first.
                returnValue = ((IComparable)this.Value).CompareTo(((CustomCollectionKeyValuePair)obj).Value);
            }

            return (returnValue);
        }

        public DictionaryEntry ToDictionaryEntry()
        {
            // DictionaryEntry is a struct built from the current references, so later assignments
            // to Key or Value do not change an entry already handed out.
            return (new DictionaryEntry(key, value));
        }

        //Private members
        private object key;
        private object value;
    }

    /// <summary>
    /// Walks a list of pairs by position without copying it, so changes made to the list during
    /// enumeration show up at once.
    /// </summary>
    public class CustomCollectionEnumerator : IDictionaryEnumerator
    {
        private ArrayList items;
        /// <summary>
        /// Starts before the first element; MoveNext must be called before Current, Entry, Key or
        /// Value are read.
        /// </summary>
        private int index = -1;

        public CustomCollectionEnumerator(ArrayList list)
        {
            items = list;
        }

        //Methods
        public bool MoveNext()
        {
            // Advances first and tests afterwards, so on an empty list the first call moves index
            // to 0 and returns false. With two items the calls return true, true, false.
            index++;
            if (index >= items.Count)
            {
                return (false);
            }

            return (true);
        }

        public void Reset()
        {
            index = -1;
        }

        public object Current
        {
            // Returns a boxed DictionaryEntry, as IDictionaryEnumerator callers expect, built
            // fresh on each read.
            get { return (((CustomCollectionKeyValuePair)items[index]).ToDictionaryEntry()); }
        }

        //Properties
        public DictionaryEntry Entry
        {
            get { return (((CustomCollectionKeyValuePair)items[index]).ToDictionaryEntry()); }
        }

        public object Key
        {
            get { return (this.Entry.Key); }
        }

        public object Value
        {
            get { return (this.Entry.Value); }
        }
    }

    /// <summary>
    /// Ordered dictionary that accepts any non-null object as key and keeps entries in the order
    /// they were added.
    /// </summary>
    [Serializable]
    public class CustomCollection : IDictionary
    {
        //Constructors
        public CustomCollection()
        {
        }

        //Properties
        public int Count
        {
            get { return (items.Count); }
        }

        public bool IsSynchronized
        {
            get { return (false); }
        }

        public object SyncRoot
        {
            get { return (this); }
        }

        public bool IsFixedSize
        {
            get { return (false); }
        }

        public bool IsReadOnly
        {
            get { return (false); }
        }

        //Methods
        public void Add(object key, object value)
        {
            // Only the key is checked; a null value is stored as is.
            if (key == null)
            {
                throw (new ArgumentNullException("key is a null reference"));
            }

            CustomCollectionKeyValuePair customCollectionKeyValuePairInstance = new CustomCollectionKeyValuePair(key, value);

            // Appends without looking for an existing key, so duplicate keys are kept and every
            // lookup returns the earliest of them.
            items.Add(customCollectionKeyValuePairInstance);
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool Contains(object key)
        {
            // Because Add rejects null keys, Contains(null) finds no match and returns false.
            return (GetByKey(key) != null);
        }

        public void CopyTo(Array array, int index)
        {
            // Copies the pair objects themselves, not DictionaryEntry values, into the target
            // array.
            items.CopyTo(array, index);
        }

        public IDictionaryEnumerator GetEnumerator()
        {
            return (new CustomCollectionEnumerator(this.items));
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (new CustomCollectionEnumerator(this.items));
        }

        public void Remove(object key)
        {
            if (key == null)
            {
                throw (new ArgumentNullException("key is a null reference"));
            }

            CustomCollectionKeyValuePair customCollectionKeyValuePairInstance = GetByKey(key);

            if (customCollectionKeyValuePairInstance != null)
            {
                // A key that is not present is ignored without an error.
                items.Remove(customCollectionKeyValuePairInstance);
            }
        }

        //Indexer
        public object this[object key]
        {
            get
            {
                if (key == null)
                {
                    throw (new ArgumentNullException("key is a null reference"));
                }

                // A missing key yields null, which looks the same as a stored null value.
                object returnValue = null;
                CustomCollectionKeyValuePair customCollectionKeyValuePairInstance = GetByKey(key);
                if (customCollectionKeyValuePairInstance != null)
                {
                    returnValue = customCollectionKeyValuePairInstance.Value;
                }
                return (returnValue);
            }
            set
            { }
        }

        public object GetValueAt(int index)
        {
            // ArrayList range rules apply, so an index outside 0 to Count-1 throws
            // ArgumentOutOfRangeException.
            CustomCollectionKeyValuePair customCollectionKeyValuePairInstance = this.items[index] as CustomCollectionKeyValuePair;
            return (customCollectionKeyValuePairInstance.Value);
        }

        public void RemoveAt(int index)
        {
            CustomCollectionKeyValuePair customCollectionKeyValuePairInstance = this.items[index] as CustomCollectionKeyValuePair;
            // The pair class does not override Equals, so Remove matches by reference and deletes
            // exactly the instance found at that index.
            items.Remove(customCollectionKeyValuePairInstance);
        }

        #region Private and protected methods
        private CustomCollectionKeyValuePair GetByKey(Object key)
        {
            CustomCollectionKeyValuePair returnValue = null;

            int index = -1;

            // Builds a fresh key list in the same order as items on every call, so a position in
            // keys is also a position in items.
            ArrayList keys = (ArrayList)this.Keys;

            if (items.Count > 0)
            {
                // IndexOf compares with Equals, so two boxed ints of the same value match, and the
                // first matching position wins.
                index = keys.IndexOf(key);
                if (index >= 0)
                {
                    returnValue = (CustomCollectionKeyValuePair)items[index];
                }
            }

            return (returnValue);
        }
        #endregion

        //Private members

        private ArrayList items = new ArrayList();


        #region ICollection Members

        /// <summary>
        /// Returns a new snapshot list; changing it does not affect the collection.
        /// </summary>
        public ICollection Keys
        {
            get
            {
                ArrayList keys = new ArrayList();
                foreach (CustomCollectionKeyValuePair item in this.items)
                {
                    keys.Add(item.Key);
                }
                return keys;
            }
        }

        public ICollection Values
        {
            get
            {
                ArrayList values = new ArrayList();
                foreach (CustomCollectionKeyValuePair item in this.items)
                {
                    values.Add(item.Value);
                }
                return values;
            }
        }

        #endregion


    }
}
