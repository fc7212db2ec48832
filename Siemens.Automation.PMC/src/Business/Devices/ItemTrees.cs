/*
 * Looks up and enumerates parameter set items across a fixed array of item trees. The trees are
 * searched in array order, so when two trees hold the same name, the earlier tree wins.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices
{
	internal class ItemTrees
	{
		private readonly ItemTree[] m_ItemTrees;

		internal ItemTrees(ItemTree[] itemTrees)
		{
			m_ItemTrees = itemTrees;
		}

		internal ParameterSetItem GetItem(string name)
		{
			foreach (ItemTree itemTree in m_ItemTrees)
			{
				Item item;
				if (itemTree.Dictionary.TryGetValue(name, out item))
				{
					// The `as` cast means a match that is not a ParameterSetItem ends the search
					// with null, and later trees are not checked.
					return item as ParameterSetItem;
				}
			}
			return null;
		}

		internal IEnumerable<ParameterSetItem> GetAllItems()
		{
			foreach (ItemTree itemTree in m_ItemTrees)
			{
				foreach (ParameterSetItem paramSetItem in itemTree.Items.GetAllItems())
				{
					yield return paramSetItem;
				}
			}
		}

		internal IEnumerable<T> GetAllItems<T>()
		{
			return GetAllItems().OfType<T>();
		}

		internal IEnumerable<ParameterSetItem> GetFirstItems()
		{
			// Only the first tree's top-level Items are yielded, and First throws if the array is
			// empty.
			foreach (ParameterSetItem item in m_ItemTrees.First().Items)
			{
				yield return item;
			}
		}
	}
}
