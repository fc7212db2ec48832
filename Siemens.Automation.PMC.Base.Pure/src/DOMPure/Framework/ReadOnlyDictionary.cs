using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// Read-only view of a dictionary: DOMPure's name for the DOM generation's one (013).
    /// </summary>
    [Serializable]
    public class ReadOnlyDictionary<TKey, TValue> : Siemens.Automation.PMC.Base.DOM.Framework.ReadOnlyDictionary<TKey, TValue>
    {
        public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        {
        }

        public static new ReadOnlyDictionary<TKey, TValue> ReadOnly(IDictionary<TKey, TValue> dictionary)
        {
            return new ReadOnlyDictionary<TKey, TValue>(dictionary);
        }
    }
}
