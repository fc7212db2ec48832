/*
 * Holds one untyped key and value, compares with other pairs by value only, and converts to the
 * DictionaryEntry that the enumerator returns.
 */
using System;
using System.Collections;

namespace Siemens.Automation.PMC.Base.Util.Collections
{
    [Serializable]
    public class CustomCollectionKeyValuePair : IComparable
    {
        #region Private members
        private object key;
        private object value;
        #endregion

        #region Constructors
        public CustomCollectionKeyValuePair() : this(null,null)
        {
        }
        public CustomCollectionKeyValuePair(object objectKey, object objectValue)
        {
            key = objectKey;
            value = objectValue;
        }
        #endregion

        #region Sub-Properties
        public object Key 
        {
            get { return key; }
            // The != on object compares references, so the field is assigned unless the very same
            // instance is passed in.
            set { if (key != value) key = value; }
        }

        public object Value
        {
            get { return value; }
            set { if (this.value != value) this.value = value; }
        }
        #endregion

        #region IComparable methods
        public int CompareTo(object obj) 
        {
            int result = 0;
            if (obj is CustomCollectionKeyValuePair) 
            {
                // Casts this Value to IComparable and ignores both keys, so values 3 and 5 give a
                // negative result. A null or non-comparable Value throws. Any argument that is not
                // a pair compares as equal (0).
                result = ((IComparable)Value).CompareTo(((CustomCollectionKeyValuePair)obj).Value);
            }
            return result;
        }
        #endregion

        #region Helper methods
        public System.Collections.DictionaryEntry ToDictionaryEntry()
        {
            return new DictionaryEntry(key, value);
        }
        #endregion
    }
}
