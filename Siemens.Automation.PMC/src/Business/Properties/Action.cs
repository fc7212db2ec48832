/*
 * Defines the Action parameter-set item; its NewItem factory gives each instance a fresh GUID as
 * both ID and name and, when a ParameterSet is available, registers empty _Text and _Description
 * resources under that name.
 */
using System;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Business.Properties
{
	[Serializable]
	public class Action : ParameterSetItem
	{
		public Action()
			:base(41)
		{
		}

		public static Action NewItem()
		{
			Action item = new Action();
			item.ID = System.Guid.NewGuid();
			item.m_Name = item.ID.ToString();
			item.ParameterSet = ParameterSet.GetFactory();
			if (item.ParameterSet != null)
			{
				item.ParameterSet.AddResource(item.m_Name + "_Text", "");
				item.ParameterSet.AddResource(item.m_Name + "_Description", "");
			}
			return item;
		}

        
	}

}
