/*
 * Enumerates an ArrayList of CustomCollectionKeyValuePair items as an IDictionaryEnumerator. A
 * single cursor index starts before the first item and is advanced by MoveNext. Entry reads the
 * item under that index, and Current, Key and Value all go through Entry.
 */
using System;
using System.Collections;


namespace Siemens.Automation.PMC.Base.Util.Collections
{
    // class to implement CustomCollectionEnumerator (obtained by calling GetEnumerator on
    // CustomCollection class)
    public class CustomCollectionEnumerator : IDictionaryEnumerator
    {
        #region Private members
        /// <summary>
        /// Holds the caller's ArrayList instance itself, with no snapshot, so changes made to the
        /// list during enumeration show up in later reads.
        /// </summary>
        private ArrayList items;
        private int index = -1;
        #endregion

        #region Constructors
        public CustomCollectionEnumerator(ArrayList list) 
        {
            items = list;
        }

        #endregion

        #region IEnumerator Methods
        public bool MoveNext() 
        {
            // Starting from -1, the first call lands on index 0; for a two-item list the calls
            // return true, true, false.
            index++;
            if (index >= items.Count)
                return false;
            else
                return true;
        }

        public void Reset() 
        {
            index = -1;
        }

        public object Current
        {
            get
            {
                // Valid only after MoveNext has returned true. Otherwise the ArrayList indexer
                // throws. As IDictionaryEnumerator requires, it is a DictionaryEntry.
                return Entry;
            }
        }
        #endregion

        #region IDictionaryEntry Methods
        public DictionaryEntry Entry
        {
            get
            {
                    // Throws InvalidCastException if the item is not a
                    // CustomCollectionKeyValuePair. Each read builds a new DictionaryEntry,
                    // including the reads made through Key and Value.
                    return ((CustomCollectionKeyValuePair)items[index]).ToDictionaryEntry();
            }
        }
        public object Key
        {
            get
            {
                return Entry.Key;
            }
        }

        public object Value
        {
            get
            {
                return Entry.Value;
            }
        }
        #endregion
    }
}
