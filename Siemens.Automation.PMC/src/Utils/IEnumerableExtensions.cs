using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Utils
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// The element at index, or defaultValue where the array is shorter.
        /// </summary>
        public static T Get<T>(this T[] array, int index, T defaultValue)
        {
            return index >= 0 && index < array.Length ? array[index] : defaultValue;
        }

        /// <summary>
        /// The items last to first, by index, so the list may lose its current item meanwhile.
        /// </summary>
        public static IEnumerable<T> Reversed<T>(this IList<T> items)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (i < items.Count)
                {
                    yield return items[i];
                }
            }
        }

        public static void DisposeAll<T>(this IEnumerable<T> items) where T : IDisposable
        {
            Disposer.DisposeAll(items);
        }

        /// <summary>
        /// Joins the items with the separator, each shown by format when given, else by its ToString.
        /// </summary>
        public static string ToString<T>(this IEnumerable<T> items, string separator, Func<T, string> format = null)
        {
            return string.Join(separator, items.Select(x => format != null ? format(x) : Convert.ToString(x)));
        }

        /// <summary>
        /// The records in one array, each behind its length (4 bytes, little endian), so ToByteArrays gives them back.
        /// Null gives an empty array.
        /// </summary>
        public static byte[] ToByteArray(this IEnumerable<byte[]> records)
        {
            return (records ?? Enumerable.Empty<byte[]>()).SelectMany(x => BitConverter.GetBytes(x.Length).Concat(x)).ToArray();
        }

        /// <summary>
        /// The records of an array that ToByteArray wrote; null gives none.
        /// </summary>
        public static IEnumerable<byte[]> ToByteArrays(this byte[] bytes)
        {
            var records = new List<byte[]>();
            for (int offset = 0; bytes != null && offset + 4 <= bytes.Length; )
            {
                int length = BitConverter.ToInt32(bytes, offset);
                records.Add(bytes.Skip(offset + 4).Take(length).ToArray());
                offset += 4 + length;
            }
            return records;
        }

        /// <summary>
        /// Adds the items one by one, e.g. to a BindingList, which has no AddRange of its own.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// Runs the action on each item with its position, counted from 0.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T, int> action)
        {
            int index = 0;
            foreach (T item in items)
            {
                action(item, index++);
            }
        }
    }
}
