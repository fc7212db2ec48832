/*
 * Serializable holder for an item. When the item is a ParameterSetItem, the constructor also
 * fetches its Language-to-text resource dictionaries from the ParameterSet factory; otherwise
 * ItemResources stays null.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business
{
  [Serializable]
  public class ItemSerializer
  {
    private readonly Item m_Item;
    private readonly List<Dictionary<Language, string>> m_ItemResource;


    public Item Item
    {
      get { return m_Item; }
    }

    public List<Dictionary<Language, string>> ItemResources
    {
      get { return m_ItemResource; }
    }

    public ItemSerializer(Item item)
    {
      m_Item = item;

      if (item is ParameterSetItem)
      {
        ParameterSet parameterSetFactory = ParameterSet.GetFactory();
        m_ItemResource = parameterSetFactory.GetItemResources(m_Item as ParameterSetItem);                
      }
    }
  }
}
