using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using System.Collections.ObjectModel;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	public class Helpers
	{
		private Helpers()
		{
		}

		

		/// <summary>
		/// This method creates a list of generic items which contain all the ids of the given configurable elements.
		/// </summary>
		/// <typeparam name="T">The type of the items</typeparam>
		/// <param name="list">List containing items of type T</param>
		/// <returns>List containing the id's of the T-list</returns>
		public static List<int> CreateIDList<T>(ReadOnlyCollection<T> list) where T : ConfigurableElement
		{
			// Capacity is preset to the source count; result order follows the input order.
			List<int> retList = new List<int>(list.Count);
			foreach (T item in list)
			{
				retList.Add(item.ID);
			}
			return retList;
		}

		/// <summary>
		/// This method creates a list of generic items which contain all the ids of the given configurable elements.
		/// </summary>
		/// <typeparam name="T">The type of the items</typeparam>
		/// <param name="list">List containing items of type T</param>
		/// <returns>List containing the id's of the T-list</returns>
		public static List<int> CreateIDList<T>(IList<T> list) where T : ConfigurableElement
		{
			// Same as the overload above, for any IList; an empty list yields an empty result.
			List<int> retList = new List<int>(list.Count);
			foreach (T item in list)
			{
				retList.Add(item.ID);
			}
			return retList;
		}

		/// <summary>
		/// This method creates a dictionary of measuring points with ids as keys and the items themselves as its values.
		/// </summary>
		/// <param name="list">List containing measuring points</param>
		/// <returns>Dictionary with the ids as keys and the items as values</returns>
		public static IDictionary<int, MeasuringPointBase> CreateDictWithIDsAsKeys(ReadOnlyCollection<MeasuringPointBase> list)
		{

			// Dictionary.Add throws ArgumentException on a duplicate ID, so every ID in the list
			// must be unique.
			Dictionary<int, MeasuringPointBase> dict = new Dictionary<int, MeasuringPointBase>(list.Count);
			foreach (MeasuringPointBase item in list)
			{
				dict.Add(item.ID, item);
			}
			return dict;
		}

		/// <summary>
		/// This method creates a dictionary of generic items with ids as keys and the items themselves as its values.
		/// </summary>
		/// <typeparam name="T">The type of the items</typeparam>
		/// <param name="list">List containing items of type T</param>
		/// <returns>Dictionary with the ids as keys and the items as values</returns>
		public static IDictionary<int, ConfigurableElement> CreateDictWithIDsAsKeys<T>(IList<T> list) where T : ConfigurableElement
		{

			// Values are stored as the base type, so callers must cast back to T. Duplicate IDs
			// throw.
			Dictionary<int, ConfigurableElement> dict = new Dictionary<int, ConfigurableElement>(list.Count);

			ConfigurableElement item;
			foreach (T elem in list)
			{
				item = (ConfigurableElement)elem;
				dict.Add(item.ID, item);
			}
			return dict;
		}

		/// <summary>
		/// This method creates a dictionary of generic items with ids as keys and the name of the items as its values.
		/// </summary>
		/// <typeparam name="T">The type of the items</typeparam>
		/// <param name="list">List containing items of type T</param>
		/// <returns>Dictionary with the ids as keys and the names as values</returns>
		public static IDictionary<int, string> CreateDictWithIDsAsKeysAndNamesAsValues<T>(ReadOnlyCollection<T> list) where T : ConfigurableElement
		{

			// Duplicate IDs throw; names need not be unique and may repeat as values.
			Dictionary<int, string> dict = new Dictionary<int, string>(list.Count);
			foreach (T item in list)
			{
				dict.Add(item.ID, item.Name);
			}
			return dict;
		}

		/// <summary>
		/// This method creates a dictionary of generic items with ids as keys and the name of the items as its values.
		/// </summary>
		/// <typeparam name="T">The type of the items</typeparam>
		/// <param name="list">List containing items of type T</param>
		/// <returns>Dictionary with the ids as keys and the names as values</returns>
		public static IDictionary<int, string> CreateDictWithIDsAsKeysAndNamesAsValues<T>(IList<T> list) where T : ConfigurableElement
		{
			// Same rule as the overload above: each ID may appear once only.
			Dictionary<int, string> dict = new Dictionary<int, string>(list.Count);
			foreach (T item in list)
			{
				dict.Add(item.ID, item.Name);
			}
			return dict;
		}
	}
}
