using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.Util
{
    public class CollectionHelpers
    {
        // this class is only meant to contain static methods.
        // make constructor private to prohibit instantiation
        private CollectionHelpers() { }

        /// <summary>
        /// Convert a Collection<K> to a List<K>
        /// </summary>
        /// <param name="dict">the dictionary containing the required key collection</param>
        /// <returns>the List (generic) corresponding to the Key collection of a dictionary</returns>
        public static IList<T> Keys2List<T, K>(IDictionary<T, K> dict)
        {
            return Collection2List<T>(dict.Keys);
        }

        /// <summary>
        /// Convert a Collection<K> to a List<K>
        /// </summary>
        /// <param name="coll">the collection to convert</param>
        /// <returns>the converted list</returns>
        public static IList<T> Collection2List<T>(ICollection<T> coll)
        {
            // The list is presized from Count, and elements are copied in enumeration order.
            IList<T> list = new List<T>(coll.Count);
            foreach (T element in coll)
            {
                list.Add(element);
            }
            return list;
        }
    }
}
