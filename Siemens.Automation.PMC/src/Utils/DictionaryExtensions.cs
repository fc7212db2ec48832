using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Utils
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value of the key. A missing key gives default(TValue), except for values of a class
        /// with a parameterless constructor (lists and the like): a new one is stored and returned.
        /// </summary>
        public static TValue Get<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            if (dictionary.TryGetValue(key, out value))
            {
                return value;
            }
            Type type = typeof(TValue);
            if (type.IsClass && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                value = (TValue)Activator.CreateInstance(type);
                dictionary[key] = value;
            }
            return value;
        }
    }
}
