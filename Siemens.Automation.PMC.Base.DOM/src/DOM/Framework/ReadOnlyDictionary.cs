using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// Read-only view of a dictionary.
    /// </summary>
    [Serializable]
    public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
    {
        public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        {
        }

        /// <summary>
        /// Returns a read-only view of the given dictionary.
        /// </summary>
        public static ReadOnlyDictionary<TKey, TValue> ReadOnly(IDictionary<TKey, TValue> dictionary)
        {
            return new ReadOnlyDictionary<TKey, TValue>(dictionary);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)this).Contains(item);
        }
    }
}
